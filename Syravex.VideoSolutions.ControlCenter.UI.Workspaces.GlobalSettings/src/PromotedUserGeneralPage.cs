namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    /// <summary>The general page of a promoted user: a user made global is shown as a global user is.</summary>
    public class PromotedUserGeneralPage : GlobalUserGeneralPage
    {
    }
}
