/*
 * Pairs two recorder nodes in the setup-wizard tree for dual recording and undoes that pairing,
 * keeping a group map in step and raising events for listeners. Combining links the recorders
 * through their Tag fields, marks the secondary by giving it a NodeLink, adds or updates a group
 * entry and moves the secondary's cameras to the primary. Splitting removes the group entry first,
 * and only then clears those links and moves cameras back. The static helpers read the same Tag
 * and NodeLink marks to find the primary recorder and to build a display name.
 */
using System;
using System.Collections.Generic;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{   
	/// <summary>
	/// Summary description for SystemSetupWizardDualRecordingManager.
	/// </summary>
	public class SystemSetupWizardDualRecordingManager : DualRecordingManager
	{
        #region Singleton
        
        private static SystemSetupWizardDualRecordingManager m_instance = null;
        private static object m_lock = new object();

        private SystemSetupWizardDualRecordingManager()
        {
        }

        /// <summary>
        /// Created on first use under m_lock; later calls return the same object.
        /// </summary>
        public static SystemSetupWizardDualRecordingManager Instance
        {
            get
            {
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new SystemSetupWizardDualRecordingManager();
                    }
                }

                return m_instance;
            }
        }

        #endregion Singleton

        #region Public Events and Delegates

        public delegate void CombinedRecorderEventHandler(string treeName, DataNode recorderNode1, DataNode recorderNode2);
        /// <summary>
        /// Raised after a successful combine, with the tree name, the primary recorder and then the
        /// secondary.
        /// </summary>
        public event CombinedRecorderEventHandler CombinedRecorderEvent;

        public delegate void SplitRecorderEventHandler(string treeName, DataNode recorderNode1, DataNode recorderNode2);
        /// <summary>
        /// Raised after a successful split, with the same argument order as the combine event.
        /// </summary>
        public event SplitRecorderEventHandler SplitRecorderEvent;

        #endregion Public Events and Delegates

        #region Public Methods
        /// <summary>
        /// Convenience overload that discards the list of cameras blocking the combine.
        /// </summary>
        public bool CombineRecorderNodes(string treeName, DataNode firstRecorder, DataNode secondRecorder)
        {
            List<DataNode> camerasNotSupportingDualRecording = null; 

            return CombineRecorderNodes(treeName, firstRecorder, secondRecorder, out camerasNotSupportingDualRecording);
        }
        
        /// <summary>
        /// Returns true only when both nodes are recorders and no camera in either lacks
        /// dual-recording support. When cameras block the combine, they are returned in the out
        /// list and nothing is changed. If either lookup returns null, false is returned with no
        /// change, and any exception is logged and also gives false.
        /// </summary>
        public bool CombineRecorderNodes(string treeName, DataNode firstRecorder, DataNode secondRecorder, out List<DataNode> camerasNotSupportingDualRecording)
        {
            bool retVal = false;
            camerasNotSupportingDualRecording = null;

            try
            {
                if (firstRecorder.Type == (byte)TYPES.DATANODE_RECORDER && secondRecorder.Type == (byte)TYPES.DATANODE_RECORDER)
                {                    
                    DeviceManager dm = DeviceManager.Instance;

                    // Get all cameras, within both recorders, that are owned by a manufacturer that does not support dual recording
                    camerasNotSupportingDualRecording = GetCamerasNotSupportingDualRecording(firstRecorder);
                    List<DataNode> camerasOfSecondRecorderNotSupportingDualRecording = GetCamerasNotSupportingDualRecording(secondRecorder); 
                    
                    if (camerasNotSupportingDualRecording != null && camerasOfSecondRecorderNotSupportingDualRecording != null)
                    {
                        // Get all cameras, within both recorders, that are owned by a manufacturer that does not support dual recording
                        camerasNotSupportingDualRecording.AddRange(camerasOfSecondRecorderNotSupportingDualRecording);

                        // Make sure no camers was found that does not support dual recording
                        if (camerasNotSupportingDualRecording.Count == 0)
                        {
                            // Each recorder's Tag points at its partner, and
                            // IsRecorderNodeCombined relies on this link. GetPrimaryRecorder and
                            // GetFormattedRecorderName treat the recorder with a non-null NodeLink
                            // as the secondary.
                            firstRecorder.Tag = secondRecorder;
                            secondRecorder.Tag = firstRecorder;

                            // Set a special node link for secondRecorder, to distinguish it from firstRecorder
                            secondRecorder.NodeLink = firstRecorder.NodeName;

                            // Get the recorder IDs
                            int firstRecorderID = Convert.ToInt32(firstRecorder.NodeID);
                            // Convert.ToInt32 turns a NodeID such as "12" into 12; a non-numeric
                            // ID throws and is caught below.
                            int secondRecorderID = Convert.ToInt32(secondRecorder.NodeID);

                            // Add or update a dual recording group
                            AddOrUpdateDualRecordingGroup(firstRecorderID, secondRecorderID);
                            
                            // Set the cameras of the primary recorder with a specific image 
                            // to indicate that all cameras of the primary recorder supporting dual recording
                            DataNode[] cameras = firstRecorder.Childs;
                            // The image is set on the primary's children as they are before the
                            // move loop below runs.
                            foreach (DataNode camera in cameras)
                            {
                                camera.ImageIndex = new int[] { (int)TREEIMAGES.DUAL_RECORDING };
                            }

                            // Move all cameras of secondary recorder to primary recorder (in the tree):
                            // - All cameras of secondary recorder that are already defined as offline cameras of the primary recorder 
                            //   will remain under "Offline cameras" folder
                            // - All other cameras of secondary recorder will be moved to be under primary recorder
                            string movedCameraDBKey;
                            string movedCameraPrevRecorderDBKey;
                            // The secondary's children are copied into a list first, so the loop
                            // walks a fixed snapshot while cameras are moved out.
                            List<DataNode> camerasOfSecondRecorder = new List<DataNode>(secondRecorder.Childs);
                            foreach (DataNode cameraToMove in camerasOfSecondRecorder)
                            {
                                // A camera whose NodeID already appears among the primary's
                                // children is skipped. Every other camera is moved in the tree,
                                // and its load is counted against the primary's ID.
                                DataNode cameraIfAlreadyOnPrimaryRecorder = firstRecorder.GetChildByID(cameraToMove.NodeID);

                                if (cameraIfAlreadyOnPrimaryRecorder == null)
                                {
                                    dm.MoveCameraToRecorder(DeviceManager.RECORDER_OFFLINE, firstRecorder, cameraToMove, false, false, out movedCameraDBKey, out movedCameraPrevRecorderDBKey);
                                    dm.ServicesManager.MoveCameraForLoadCalculation(cameraToMove, firstRecorderID);
                                }
                            }
                            
                            if (CombinedRecorderEvent != null)
                            {
                                CombinedRecorderEvent(treeName, firstRecorder, secondRecorder);   
                            }

                            retVal = true;
                        }
                    }   
                }
            }
            catch (Exception ex)
            {
                m_logger.Error("CombineRecorderNodes: failed.", ex);
            }

            return retVal;
        }

        /// <summary>
        /// A recorder counts as combined when its Tag holds another DataNode; null and non-recorder
        /// nodes give false.
        /// </summary>
        public bool IsRecorderNodeCombined(DataNode recorderNode)
        {
            bool retVal = false;

            if (recorderNode != null && recorderNode.Type == (byte)TYPES.DATANODE_RECORDER)
            {
                DataNode secondDualRecorderNode = recorderNode.Tag as DataNode;
                retVal = (secondDualRecorderNode != null) ? true : false;
            }

            return retVal;
        }

        /// <summary>
        /// Returns false without touching the nodes when no group is found for the pair or it
        /// cannot be removed; exceptions are logged and also give false.
        /// </summary>
        public bool SplitRecorderNodes(string treeName, DataNode firstRecorder, DataNode secondRecorder)
        {
            bool retVal = false;

            try
            {
                if (firstRecorder.Type == (byte)TYPES.DATANODE_RECORDER && secondRecorder.Type == (byte)TYPES.DATANODE_RECORDER)
                {                                        
                    // Get the recorder IDs
                    int firstRecorderID = Convert.ToInt32(firstRecorder.NodeID);
                    int secondRecorderID = Convert.ToInt32(secondRecorder.NodeID);

                    // Remove the dual recording group
                    // We have to use the GetDualRecordingGroupID method to retreive the correct group key
                    int? groupID = GetDualRecordingGroupID(firstRecorderID, secondRecorderID);
                    // The group is removed before any node changes, so the tree is reset only when
                    // the group entry existed.
                    retVal = RemoveDualRecordingGroup(groupID);
                

                    if (retVal)
                    {
                        DeviceManager dm = DeviceManager.Instance;

                        firstRecorder.Tag = null;
                        secondRecorder.Tag = null;

                        // Remove the special node links of both recorders
                        firstRecorder.NodeLink = null;
                        secondRecorder.NodeLink = null;

                        string movedCameraDBKey;
                        string movedCameraPrevRecorderDBKey;

                        // Set the non-offline cameras of the primary recorder with the default image 
                        foreach (DataNode camera in firstRecorder.Childs)
                        {
                            // Resets the primary's cameras to the plain camera image.
                            camera.ImageIndex = new int[] { (int)TREEIMAGES.CAMERA };
                        }
                    
                        // Move back cameras of secondary recorder to the offline cameras of the primary recorder
                        foreach (DataNode cameraToMove in secondRecorder.Childs)
                        {
                            // Each secondary camera goes back to the primary recorder through the
                            // offline recorder argument, and its load-calculation recorder ID is
                            // set to -1.
                            dm.MoveCameraToRecorder(DeviceManager.RECORDER_OFFLINE, firstRecorder, cameraToMove, false, false, out movedCameraDBKey, out movedCameraPrevRecorderDBKey);
                            dm.ServicesManager.MoveCameraForLoadCalculation(cameraToMove, -1);
                        }

                        if (SplitRecorderEvent != null)
                        {
                            SplitRecorderEvent(treeName, firstRecorder, secondRecorder);
                        }                                              
                    }
                }
            }
            catch (Exception ex)
            {
                m_logger.Error("SplitRecorderNodes: failed.", ex);
            }

            return retVal;
        }

        /// <summary>
        /// Example: with primary "R1" and secondary "R2", passing either node yields "R1 / R2",
        /// because a node carrying a NodeLink is swapped into second place. An uncombined recorder
        /// yields its own name, and null or non-recorder nodes give an empty string.
        /// </summary>
        public static string GetFormattedRecorderName(DataNode recorderNode)
        {
            string formattedRecorderName = string.Empty;
            if (recorderNode != null && recorderNode.Type == (byte)TYPES.DATANODE_RECORDER)
            {
                formattedRecorderName = recorderNode.NodeName;

                DataNode firstRecorder = recorderNode;
                DataNode secondRecorder = recorderNode.Tag as DataNode;
                if (secondRecorder != null)
                {
                    if (firstRecorder.NodeLink != null)
                    {
                        firstRecorder = secondRecorder;
                        secondRecorder = recorderNode;
                    }

                    formattedRecorderName = firstRecorder.NodeName + " / " + secondRecorder.NodeName;
                }
            }

            return formattedRecorderName;
        }

        /// <summary>
        /// Returns the partner when the given node carries a NodeLink, which marks it as the
        /// secondary. Otherwise it returns the node passed in, including for null, non-recorder and
        /// uncombined nodes.
        /// </summary>
        public static DataNode GetPrimaryRecorder(DataNode recorderNode)
        {
            DataNode retVal = recorderNode;

            if (recorderNode != null && recorderNode.Type == (byte)TYPES.DATANODE_RECORDER)
            {
                DataNode secondRecorder = retVal.Tag as DataNode;
                if (secondRecorder != null && retVal.NodeLink != null)
                {
                    retVal = secondRecorder;
                    secondRecorder = recorderNode;
                }
            }

            return retVal;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Reconciles this instance's group map with the ID that DualRecordingManager.Instance
        /// reports for the pair. A differing ID is replaced by the one reported there, an ID known
        /// only there is added, and when neither side knows the pair a new negative ID is
        /// allocated. When only this instance knows the pair, nothing changes.
        /// </summary>
        private void AddOrUpdateDualRecordingGroup(int recorder1ID, int recorder2ID)
        {
            int? groupID = DualRecordingManager.Instance.GetDualRecordingGroupID(recorder1ID, recorder2ID);
            int? groupID2 = GetDualRecordingGroupID(recorder1ID, recorder2ID);

            if (groupID.HasValue && groupID2.HasValue)
            {
                if (groupID.Value != groupID2.Value)
                {
                    lock (m_dualRecordingGroups)
                    {
                        m_dualRecordingGroups.Remove(groupID2.Value);
                        m_dualRecordingGroups.Add(groupID.Value, new int[] { recorder1ID, recorder2ID });
                    }
                }
            }
            else if (groupID.HasValue && !groupID2.HasValue)
            {
                lock (m_dualRecordingGroups)
                {
                    m_dualRecordingGroups.Add(groupID.Value, new int[] { recorder1ID, recorder2ID });
                }
            }
            else if (!groupID.HasValue && !groupID2.HasValue)
            {
                lock (m_dualRecordingGroups)
                {
                    // Picks the first free ID counting down from -1. Example: with -1 and -2
                    // taken, the pair gets -3.
                    int dualRecordingGroupID = -1;
                    while (m_dualRecordingGroups.ContainsKey(dualRecordingGroupID))
                    {
                        dualRecordingGroupID--;
                    }
                    m_dualRecordingGroups.Add(dualRecordingGroupID, new int[] { recorder1ID, recorder2ID });
                }
            }
        }

        /// <summary>
        /// A null ID or an ID not in the map gives false; the map is locked while it is checked and
        /// changed.
        /// </summary>
        private bool RemoveDualRecordingGroup(int? dualRecordingGroupID)
        {
            bool retVal = false;

            if (dualRecordingGroupID.HasValue)
            {
                lock (m_dualRecordingGroups)
                {
                    if (m_dualRecordingGroups.ContainsKey(dualRecordingGroupID.Value))
                    {
                        retVal = m_dualRecordingGroups.Remove(dualRecordingGroupID.Value);
                    }
                }
            }

            return retVal;
        }

        #endregion Private Methods
    }


}
