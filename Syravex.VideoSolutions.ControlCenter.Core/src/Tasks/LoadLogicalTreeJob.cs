/*
 * Loads the controller's startup data in a fixed order. Recording, service status, screens and the
 * logical tree come first, then cameras, monitors, equipment and the physical tree. After that it
 * starts device discovery, the recorder fetches, the connection state timer and the tree
 * properties.
 */
namespace Syravex.VideoSolutions.ControlCenter.Core.Tasks
{
    using System;

    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.Diagnostics.Logging;

    public class LoadLogicalTreeJob : Job
    {
        #region Ctor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">controllerName</param>
        public LoadLogicalTreeJob(string owner) : base("LoadLogicalTreeJob", owner)
        {

        }

        #endregion Ctor

        #region Implements Job

        /// <summary>
        /// Executes the instance of the job
        /// </summary>
        /// <exception cref="Exception">Unhandled exceptions</exception>
        protected override void DoExecute()
        {
            // The steps up to the physical tree run one after another on this thread, so an
            // exception stops the rest of the sequence.
            DualRecordingManager.Instance.Initialize();
            ServicesManager.GetInstance().LoadBusinessLogicServiceStatusListFromServerCache(true);
            DeviceManager.Instance.LoadScreensData();
            DeviceManager.Instance.LoadLogicalTree(DeviceManager.LOGICAL);

            CameraController.Instance.FetchCameras();
            MonitorController.Instance.FetchMonitors();
            EquipmentController.Instance.FetchEquipments();
            // The physical tree (with the cameras' output relays) and the tours and salvos, which
            // the privileges' components are made of.
            DeviceManager.Instance.LoadPhysicalTree(DeviceManager.PHYSICAL, false);
            // Tours and salvos are set up only when the virtual matrix configuration loads.
            if (VirtualMatrixConnector.GetInstance().LoadVMConfiguration())
            {
                VirtualMatrixManager.GetInstance().Initialize(VirtualMatrixManager.TOURS);
                VirtualMatrixManager.GetInstance().Initialize(VirtualMatrixManager.SALVO);
            }
            // Started only after every tree above has been loaded.
            Syravex.VideoSolutions.ControlCenter.Core.DeviceDiscoveryManager.Instance.LoadAllNewDevicesAsync();
            Syravex.VideoSolutions.ControlCenter.Core.RecorderController.Instance.StartFetchRecordersTask();
            Syravex.VideoSolutions.ControlCenter.Core.RecorderController.Instance.StartFetchUnAssignedRecordersTask();
            ServicesManager.GetInstance().StartDeviceConnectionStateTimer();

            // Tree properties are requested last, once every earlier step has returned.
            DeviceManager.Instance.GetTreePropertiesAsync();
        }

        #endregion Implements Job
    }
}
