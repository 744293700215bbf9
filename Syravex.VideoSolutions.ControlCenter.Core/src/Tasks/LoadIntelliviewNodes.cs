namespace Syravex.VideoSolutions.ControlCenter.Core.Tasks
{
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.Diagnostics.Logging;
    using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
    /// <summary>
    /// Job for Loading Intelliview Nodes on Physical Tree
    /// </summary>
    public class LoadIntelliviewNodes : Job
    {
        #region Ctor

        /// <summary>
        /// Initializes the Job
        /// </summary>
        /// <param name="owner">Owner of the instance of the Job</param>
        public LoadIntelliviewNodes(string owner) : base("LoadIntelliviewNodes", owner)
        {

        }

        #endregion Ctor

        #region Implements Job


        /// <summary>
        /// Runs the Intelliview manager's initialisation as a named job owned by the given owner;
        /// exceptions propagate to the job framework.
        /// </summary>
        protected override void DoExecute()
        {
            IntelliviewManager.GetInstance().Initialize();
        }
        #endregion Implements Job
    }
}
