using Syravex.Video.Modules.Infrastructure.UI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.CompositeUI;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.ImageToolKit.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.ImageToolKit.Services
{
    class ImageToolkitService : IImageToolkitService
    {
        #region VARIABLE
        
        private WorkItem m_WorkItem;
        #endregion VARIABLE

        #region CONSTRUCTOR
        /// <summary>
        /// ObjectBuilder builds the service through this constructor and injects the work item it
        /// is registered in.
        /// </summary>
        [InjectionConstructor]
        public ImageToolkitService([ServiceDependency] WorkItem workItem)
        {
            m_WorkItem = workItem;
        }
        #endregion CONSTRUCTOR

        #region METHODS
        #region PUBLIC
        public void ShowImageToolKit(IPlayer player)
        {
            // The controller is reached through the root work item, not the injected one. The root
            // must be a ControlledWorkItem of this module's controller, or the cast yields null.
            ControlledWorkItem<ImageToolKitModuleController> rootWorkItem = m_WorkItem.RootWorkItem as ControlledWorkItem<ImageToolKitModuleController>;
            // A null result from the cast makes this call throw. The player is passed on
            // unchanged.
            rootWorkItem.Controller.ShowImageToolKit(player);
        }
        #endregion PUBLIC

        #endregion METHODS
    }
}
