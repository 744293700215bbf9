/*
 * Forwards a request to show the image toolkit for a player to the module's
 * ImageToolKitModuleController. Each call starts from the injected work item, moves to its root,
 * and checks the root and then its direct child work items for a ControlledWorkItem bound to that
 * controller type. The match is not cached, so the search repeats on every call.
 */
using System.Collections.Generic;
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
        
        /// <summary>
        /// Set once by the constructor; only its RootWorkItem is ever read.
        /// </summary>
        private WorkItem m_WorkItem;
        #endregion VARIABLE

        #region CONSTRUCTOR
        /// <summary>
        /// ObjectBuilder builds the service through this constructor, supplying the WorkItem as a
        /// resolved service dependency.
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
            // The controller is reached through the module's ControlledWorkItem, looked up from the
            // root work item (the root itself or one of its child work items).
            ControlledWorkItem<ImageToolKitModuleController> rootWorkItem = FindModuleWorkItem();
            // A null result from the lookup makes this call throw. The player is passed on
            // unchanged.
            rootWorkItem.Controller.ShowImageToolKit(player);
        }
        #endregion PUBLIC

        #region PRIVATE
        private ControlledWorkItem<ImageToolKitModuleController> FindModuleWorkItem()
        {
            WorkItem root = m_WorkItem.RootWorkItem;
            ControlledWorkItem<ImageToolKitModuleController> found = root as ControlledWorkItem<ImageToolKitModuleController>;
            if (found != null)
                return found;
            // Only direct children are searched, not deeper descendants, and the first match in
            // the collection's enumeration order is returned.
            foreach (KeyValuePair<string, WorkItem> child in root.WorkItems)
                if (child.Value is ControlledWorkItem<ImageToolKitModuleController>)
                    return (ControlledWorkItem<ImageToolKitModuleController>)child.Value;
            return null;
        }
        #endregion PRIVATE

        #endregion METHODS
    }
}
