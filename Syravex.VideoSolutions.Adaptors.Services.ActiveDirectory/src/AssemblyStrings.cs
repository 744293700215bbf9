namespace Syravex.VideoSolutions.Adaptors.Services.ActiveDirectory {
	using Syravex.VideoSolutions.Resources;

	/// <summary>The messages of the Active Directory adaptor.</summary>
	static internal class AssemblyStrings {
		/// <summary>The error messages.</summary>
		internal static readonly IErrorStrings Error = MessageInterface.Implement<IErrorStrings>();
	}

	/// <summary>Error messages of the Active Directory adaptor.</summary>
	[MessageInterfaceInternal]
	internal interface IErrorStrings {
		/// <summary>Lost communication with the directory server (error {0}).</summary>
		[DefaultMessage("Lost communication with the directory server (error {0}).")]
		MessageString ADLostComm { get; }
	}
}
