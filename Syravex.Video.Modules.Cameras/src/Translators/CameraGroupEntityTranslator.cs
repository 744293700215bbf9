/*
 * Converts camera groups between the service ICameraGroup type and the review IReviewCameraGroup
 * entity, keeping translated groups in a shared cache keyed first by site ID and then by resource
 * ID. A group already in the cache is returned instead of being rebuilt, and a new group is cached
 * before its children are handled. Only the group named "Cameras" has its child groups translated,
 * through the translator service or the cache, and added to InnerCameraGroups. The "Camera Groups
 * by Recorder" child is left out unless the settings enable it. BusinessToService returns the
 * service group stored in ExtensionData when translating.
 */
namespace Syravex.Video.Modules.Cameras.Translators
{
    using System;
    using System.Diagnostics;
    using Microsoft.Practices.CompositeUI;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
    using Syravex.Video.Modules.Infrastructure.Interface.Services;
    using Syravex.Video.Modules.Infrastructure.Library.EntityTranslators;
    using Syravex.VideoSolutions.Business.Common;

    public class CameraGroupEntityTranslator :
        EntityMapperTranslator<IReviewCameraGroup, VideoSolutions.Business.Common.ICameraGroup>
    {
        private const string ALL_CAMERAS_GROUP_NAME = "All Cameras";
        private const string RECORDER_GROUP_NAME = "Camera Groups by Recorder";

        private WorkItem m_WorkItem;
        private SynchronizedDictionary<string, SynchronizedDictionary<string, IReviewCameraGroup>> m_GroupsCache;
        private bool m_ShowCameraGroupsByRecorded;

        public CameraGroupEntityTranslator(WorkItem workItem,
            SynchronizedDictionary<string, SynchronizedDictionary<string, IReviewCameraGroup>> groupsCache,
            SynchronizedDictionary<string, SynchronizedDictionary<string, IReviewCamera>> camerasCache)
        {
            m_WorkItem = workItem;
            m_GroupsCache = groupsCache;
            // The setting is read once, at construction; later changes do not affect this
            // translator.
            m_ShowCameraGroupsByRecorded = ReviewHelper.Instance.Settings.GetBoolean("ShowCAmeraGroupsByRecorder");
        }

        protected override ICameraGroup BusinessToService(IEntityTranslatorService service, IReviewCameraGroup value)
        {
            VideoSolutions.Business.Common.ICameraGroup nextivaGroupEntity = null;
            // Returns the service group stored by ServiceToBusiness, or null when the key is
            // absent or the object is not an ICameraGroup.
            if (value.ExtensionData != null && value.ExtensionData.ContainsKey("NextivaCameraGroupExtenstion"))
            {
                nextivaGroupEntity = value.ExtensionData["NextivaCameraGroupExtenstion"] as VideoSolutions.Business.Common.ICameraGroup;
            }

            return nextivaGroupEntity;
        }

        protected override IReviewCameraGroup ServiceToBusiness(IEntityTranslatorService service, VideoSolutions.Business.Common.ICameraGroup value)
        {
            ReviewCameraGroup retVal = null;
            try
            {
                // A null group or one without a site ID is logged and gives null rather than an
                // exception.
                if (value == null)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Camera group cannot be null");
                    return null;
                }

                if (value.Identifier == null || string.IsNullOrEmpty(value.Identifier.SiteID))
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Camera group id is null");
                    return null;
                }

                // Cache hit: the as cast gives null if the cached entry is an IReviewCameraGroup
                // of another class.
                if (m_GroupsCache != null
                    && m_GroupsCache.ContainsKey(value.Identifier.SiteID)
                    && m_GroupsCache[value.Identifier.SiteID].ContainsKey(value.Identifier.ResourceID))
                {
                    return m_GroupsCache[value.Identifier.SiteID][value.Identifier.ResourceID] as ReviewCameraGroup;
                }

                retVal = new ReviewCameraGroup();
                retVal.ResourceID = value.ResourceID;
                retVal.Name = value.Name;
                retVal.ChildGroupCount = value.GroupChildCount;
                retVal.SiteID = value.Identifier.SiteID;
                retVal.ExtensionData.Add("NextivaCameraGroupExtenstion", value);
                // A site's inner dictionary is created on its first group; an existing cache entry
                // is never overwritten.
                if (m_GroupsCache != null && !m_GroupsCache.ContainsKey(retVal.SiteID))
                {
                    m_GroupsCache.Add(retVal.SiteID, new SynchronizedDictionary<string, IReviewCameraGroup>());
                }

                // Caching before the children loop means a nested translation that reaches this
                // same group finds it in the cache instead of building it again.
                if (m_GroupsCache != null && m_GroupsCache.ContainsKey(retVal.SiteID) && !m_GroupsCache[retVal.SiteID].ContainsKey(retVal.ResourceID))
                {
                    m_GroupsCache[retVal.SiteID].Add(retVal.ResourceID, retVal);
                }

                // Only a group named exactly "Cameras" gets its children expanded; any other group
                // keeps just its ChildGroupCount.
                if (value.Name == "Cameras")
                {
                    // The time taken to fetch ChildrenGroups is measured and logged at Error
                    // level.
                    var stopwatch = new Stopwatch();
                    stopwatch.Start();
                    DataObjectCollection cameraGroups = value.ChildrenGroups;
                    stopwatch.Stop();
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Get ChildrenGroups took: " + stopwatch.ElapsedMilliseconds);

                    foreach (ICameraGroup cameraGroup in cameraGroups)
                    {
                        IReviewCameraGroup cameraGroupEntity = null;
                        // The recorder group is skipped by its service-side name before any
                        // translation or cache lookup.
                        if (cameraGroup.Name == RECORDER_GROUP_NAME && !m_ShowCameraGroupsByRecorded)
                        {
                            continue;
                        }

                        if (m_GroupsCache != null
                            && m_GroupsCache.ContainsKey(cameraGroup.Identifier.SiteID)
                            && m_GroupsCache[cameraGroup.Identifier.SiteID].ContainsKey(cameraGroup.ResourceID))
                        {
                            cameraGroupEntity = m_GroupsCache[cameraGroup.Identifier.SiteID][cameraGroup.ResourceID];
                        }
                        else
                        {
                            // An uncached child is translated through the service, which may build
                            // and cache it.
                            cameraGroupEntity = service.Translate<IReviewCameraGroup>(cameraGroup);
                        }

                        if (cameraGroupEntity != null && !string.IsNullOrEmpty(cameraGroupEntity.Name))
                        {
                            // The same check is repeated on the translated name, so a cached or
                            // translated entity named as the recorder group is also left out.
                            if (cameraGroupEntity.Name == RECORDER_GROUP_NAME && !m_ShowCameraGroupsByRecorded)
                            {
                                continue;
                            }

                            // Children are keyed by name joined to resource ID, so a group "Lobby"
                            // with ID "12" is stored under "Lobby12".
                            retVal.InnerCameraGroups.Add(cameraGroupEntity.Name + cameraGroupEntity.ResourceID, cameraGroupEntity);
                        }
                        else
                        {
                            // A child that translates to null or has no name is logged and
                            // skipped; the remaining children are still added.
                            ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Camera sub group is null");
                        }
                    }
                }

                return retVal;
            }
            catch (Exception e)
            {
                ReviewHelper.Instance.WriteToLog(TraceLevel.Error, e.ToString());
                // The error is logged and rethrown with its original stack.
                throw;
            }
        }
    }
}
