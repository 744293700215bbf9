namespace Syravex.VideoSolutions.Resources
{

	/// <summary>
	/// Exception strings defined in the messages.properties resource file.
	/// </summary>
	[MessageInterfaceInternal]
	public interface IExceptionStrings
	{
		/// <summary>
		/// "The interfaceType argument must represent an interface".
		/// Exception thrown by the StringInterfaceImplementor.Implement(Type) method.
		/// </summary>
		[DefaultMessage("The interfaceType argument must represent an interface")]
		string NotInterfaceType { get; }

		/// <summary>
		/// "The interfaceType argument must have the DynamicInterfaceAttribute attribute defined."
		/// Exception thrown by the StringInterfaceImplementor.Implement(Type) method.
		/// </summary>
		[DefaultMessage("The interfaceType argument must have the DynamicInterfaceAttribute attribute defined.")]
		string NoInterfaceAttribute { get; }

		/// <summary>
		/// "Could not create a Type from the interface provided".
		/// Exception thrown by the StringInterfaceImplementor.Implement(Type) method.
		/// </summary>
		[DefaultMessage("Could not create a Type from the interface provided")]
		string CannotCreateType { get; }

		/// <summary>
		/// Could not create the requested type. Invalid reference type : {0}
		/// </summary>
		[DefaultMessage("Could not create the requested type. Invalid reference type : {0}")]
		string InvalidReferenceType { get; }

		/// <summary>
		/// Member has an invalid return type.
		/// </summary>
		/// <remarks>{0} : member name</remarks>
		[DefaultMessage("Member <{0}> has an invalid return type. Supported return types are: System.String and Syravex.VideoSolutions.Resources.MessageString.")]
		MessageString InvalidReturnType { get; }

		/// <summary>
		/// Return ServiceNotFound exception message.
		/// </summary>
		/// <remarks>{0} : service name</remarks>
		[DefaultMessage("Could not retreive the requested service : {0}")]
		string ServiceNotFound { get; }

		/// <summary>
		/// Return MessageStringIsNotAccessible exception message.
		/// </summary>
		[DefaultMessage("The MessageString class can only be instanciated by a dynamic assembly created by StringInterfaceImplementor class.")]
		string MessageStringIsNotAccessible { get; }

		/// <summary>
		/// Return EmptyMessageArgument exception message.
		/// </summary>
		[DefaultMessage("The message argument cannot be empty.")]
		string EmptyMessageArgument { get; }

		/// <summary>
		/// Return InvalidMemberInfo exception message.
		/// </summary>
		[DefaultMessage("The argument must represent a PropertyInfo object.")]
		string InvalidMemberInfo { get; }

		/// <summary>
		/// Return ConfigurationError exception message.
		/// </summary>
		[DefaultMessage("Configuration error in the {0} section during the VVS Agent initialization.")]
		string ConfigurationError { get; }

		/// <summary>
		/// Return ConfigurationFileError exception message.
		/// </summary>
		[DefaultMessage("An error occurs when loading the configuration file : {0}")]
		string ConfigurationFileError { get; }

		/// <summary>
		/// Return {0} configuration file not found
		/// </summary>
		[DefaultMessage("The configuration file {0} not found")]
		string ConfigurationFileNotFound { get; }

		/// <summary>
		/// Reporter configuration file not found: {0}
		/// </summary>
		[DefaultMessage("Reporter configuration file not found: {0}")]
		MessageString ReporterConfigFileNotFound { get; }
	}
}
