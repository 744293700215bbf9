namespace Syravex.VideoSolutions.Resources
{

	/// <summary>
	/// Log strings defined in the messages.properties resource file.
	/// </summary>
	[MessageInterfaceInternal]
	public interface ILogStrings
	{
		/// <summary>
		/// Could not generate a member method for the following interface member: {0}
		/// </summary>
		[DefaultMessage("Could not generate a member method for the following interface member: {0}")]
		MessageString CannotGenerateMember { get; }

		/// <summary>
		/// A new ResourceManager object was created with the following basename: {0}
		/// </summary>
		[DefaultMessage("A new ResourceManager object was created with the following basename: {0}")]
		MessageString ResourceManagerCreated { get; }

		/// <summary>
		/// Using the default message...
		/// </summary>
		[DefaultMessage("Using the default message for key [{0}]. In release builds, this compile flag should not be specified.")]
		MessageString UseDefaultMode { get; }

		/// <summary>
		/// No message was found for the key [{0}].
		/// </summary>
		[DefaultMessage("No message was found for the key [{0}].")]
		MessageString NoMessage { get; }

		/// <summary>
		/// StringManager.GetString({0}, {1}, {2}) returned: {3}
		/// </summary>
		[DefaultMessage("StringManager.GetString({0}, {1}, {2}) returned: {3}")]
		MessageString MessageReturn { get; }

		/// <summary>
		/// Using a previously cached type implementing a dynamic interface
		/// </summary>
		[DefaultMessage("Using a previously cached dynamic object implementing the interface <{0}>")]
		MessageString UsingCachedDynamicObject { get; }

		/// <summary>
		/// Caching the dynamic type
		/// </summary>
		[DefaultMessage("Caching a dynamic object implementing the string interface <{0}>")]
		MessageString CachingDynamicObject { get; }

		/// <summary>
		/// A ResourceBaseName Attribute was found for [{0}]. The value is [{1}]
		/// </summary>
		[DefaultMessage("A ResourceBaseName Attribute was found for [{0}]. The value is [{1}]")]
		MessageString ResourceBaseNameAttributeFound { get; }

		/// <summary>
		/// Returning a previously cached message matching the requested culture and key.
		/// </summary>
		[DefaultMessage("Returning a previously cached message matching the following culture and key: {0}, {1}. Message returned: {2}")]
		MessageString UsingCachedMessage { get; }

		/// <summary>
		/// The member has some invalid attributes
		/// </summary>
		/// <remarks>{0} : member name</remarks>
		[DefaultMessage("Member <{0}> has some invalid attributes.")]
		MessageString InvalidInterfaceMemberAttributes { get; }

		/// <summary>
		/// The member signature is invalid.
		/// </summary>
		/// <remarks>{0} : member name</remarks>
		[DefaultMessage("Member <{0}> has an invalid signature.")]
		MessageString InvalidInterfaceMember { get; }


		/// <summary>
		/// DiscoveryProcess cannot be started
		/// </summary>
		[DefaultMessage("Cannot start the Discovery process for the generator : {0}")]
		MessageString CannotStartDiscoveryProcess { get; }
	}
}
