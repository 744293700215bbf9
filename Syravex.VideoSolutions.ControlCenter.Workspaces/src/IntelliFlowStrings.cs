using Syravex.VideoSolutions.Resources;

namespace Syravex.VideoSolutions.ControlCenter.Workspaces.IntelliFlow
{
    /// <summary>The texts of the IntelliFlow (PTZ control) settings.</summary>
    public static class AssemblyStrings
    {
        /// <summary>The texts the control center shows.</summary>
        public static readonly IUserInterfaceStrings UserInterface = MessageInterface.Implement<IUserInterfaceStrings>();
    }

    /// <summary>The texts the control center shows.</summary>
    [MessageInterfaceInternal]
    public interface IUserInterfaceStrings
    {
        /// <summary>PTZ priority</summary>
        [DefaultMessage("PTZ priority")]
        MessageString PTZPriority { get; }
    }
}
