/*
 * A node in a tree of camera groups with a path, a parent, child groups and cameras. Cameras and
 * subgroups are filled by the three Load calls, and IsCamerasLoaded reports the camera loading
 * state.
 */
using System;
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public interface IReviewCameraGroup : IReviewObject, IExtensibleObject, IDisplayableGroup
    {
        string CameraGroupPath { get; }
        IReviewCameraGroup Parent { get; }
        IList<IReviewCamera> Cameras { get; }
        IList<IReviewCameraGroup> CameraGroups { get; }
        int ChildGroupCount { get; }
        void LoadCamerasOnDemand();
        void LoadSubGroupsOnDemand();
        void LoadEntireSubGroupsTree();
        Boolean IsCamerasLoaded { get; }   
    }
}
