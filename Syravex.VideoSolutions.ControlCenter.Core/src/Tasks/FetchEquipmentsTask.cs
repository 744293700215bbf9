/*
 * Loads the equipment list from the business logic service and the equipment groups from the data
 * layer, then hands both to the equipment controller; the task hooks just call the static routine.
 */
using System;
using System.Collections;
using Syravex.Video.Data.TypedDataSet;
using Syravex.VideoSolutions.ControlCenter.DataAccesslayer;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.VideoSolutions.Services.Common.Diagnostics.Logging;
namespace Syravex.VideoSolutions.ControlCenter.Core.Tasks
{
    class FetchEquipmentsTask : Task
    {
        #region Keys
        private enum Keys
        {
            Equipment
        }
        #endregion Keys

        public FetchEquipmentsTask()
        {

        }

        public override void StartTask(ref Hashtable map)
        {
            DoTask();
        }

        public static void DoTask()
        {
            try
            {
                PerfWrapper perfWrapper = new PerfWrapper(GlobalLogManager.GetClassLogger(), "Fetch Equipment Task");

                IService service = (IService)ServiceFactory.GetService(typeof(IService), "BusinessLogicService", NextivaSDKConnector.NextivaSite);
                Syravex.VideoSolutions.Business.Services.Common.DataObject[] equipments = ((Syravex.VideoSolutions.Business.Services.Common.IEquipment)service).GetEquipmentGroup("");
                // Both fetches finish before either value is assigned, so a failure in either one
                // leaves the controller's equipment and groups both unchanged.
                EquipmentGroupsDS groups = GetDataSetForEquipments();

                EquipmentController.Instance.EquipmentGroup = groups;
                EquipmentController.Instance.Equipment = equipments;


                perfWrapper.Stop();
            }
            catch (Exception e)
            {
                // Exceptions are published and not rethrown, so callers of DoTask never see a
                // failure.
                UIExceptionManager.PublishNow(null, e);
            }
        }

        public override void EndTask(ref Hashtable map, Exception e)
        {

        }

        /// <summary>
        /// A thin wrapper over the data layer call that returns its typed data set as is.
        /// </summary>
        private static EquipmentGroupsDS GetDataSetForEquipments()
        {
            return VulcanSdkDalManager.Instance.GetEquipmentGroups();
        }
    }
}
