/*
 * Records setup-wizard changes as numbered pending actions and applies each one to the local cache
 * and device tree once the server confirms it. A caller stores an action type and an argument
 * array with AddAction and gets back an ID. That ID returns in a ServicesManager status event, and
 * the handler then runs ExecuteAction, which switches on the stored type. Responses are processed
 * only after RegisterToEvents has been called. Executing an action does not remove it, so entries
 * and the recorder-adaptor flag remain until ClearActions.
 */
using System.Collections.Generic;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.ControlCenter.Shared;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
    /// Holds a map of action identifiers to Key-Value pairs.</br>
    /// <code>external operation identifier (long value) ==> { operation type (string value) ; operation arguments (object value) }.</br></code>
    /// 
    /// </summary>
    public class SystemSetupWizardActionManager
    {
        /// <summary>
        /// Created on first access to Instance, guarded by m_lock.
        /// </summary>
        private static SystemSetupWizardActionManager m_instance = null;
        private static object m_lock = new object();
        private static Syravex.VideoSolutions.Diagnostics.Logging.IExtendedLog m_logger = Syravex.VideoSolutions.Diagnostics.Logging.GlobalLogManager.GetClassLogger();
        /// <summary>
        /// Action type keys stored with each action and matched by the switch in ExecuteAction; any
        /// other string can be stored but does nothing when executed.
        /// </summary>
        public const string cAddGroup = "AddGroup";
        public const string cAddObject = "AddObject";
        public const string cAddObjectToGroup = "AddObjectToGroup";
        public const string cMoveObject = "MoveObject";
        public const string cMoveObjectGroup = "MoveObjectGroup";
        public const string cRenameObject = "RenameObject";
        public const string cRenameObjectGroup = "RenameObjectGroup";
        public const string cRemoveObject = "RemoveObject";
        public const string cRemoveObjectGroup = "RemoveObjectGroup";
        public const string cRemoveObjectFromGroup = "RemoveObjectFromGroup";
        public const string cSplitObject = "SplitObject";
        public const string cCombineObject = "CombineObject";
        public const string cUpdateObject = "UpdateObject";
        /// <summary>
        /// Static counter that starts at 0, so the first ID handed out is 1; ClearActions does not
        /// reset it. Because IDs start at 1 and only grow, they never equal -1, which the status
        /// handler treats as carrying no action.
        /// </summary>
        private static long m_nextActionID = 0;

        /// <summary>
        /// Maps action ID to (action type, arguments). The arguments are expected to be an object
        /// array holding a CacheSystem at index 0, a DataNode at index 1 and, for some types, an
        /// extra value at index 2.
        /// </summary>
        private System.Collections.Generic.Dictionary<long, System.Collections.Generic.KeyValuePair<string, object>> m_actionsToExecute = null;
        /// <summary>
        /// Set when a recorder adaptor node is renamed, moved or removed, and cleared only by
        /// ClearActions.
        /// </summary>
        private bool m_notifyRecorderAdaptorsRequired = false;//BugID 614

        private SystemSetupWizardActionManager()
        {
            m_actionsToExecute = new Dictionary<long, KeyValuePair<string, object>>();
        }

        public static SystemSetupWizardActionManager Instance
        {
            get
            {
                // The null check and the creation both run inside the lock, so concurrent first
                // calls build only one instance.
                lock (m_lock)
                {
                    if (m_instance == null)
                    {
                        m_instance = new SystemSetupWizardActionManager();
                    }
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Indicates whether the recorder adaptors in the devices tree in the client machine were modified.
        /// </summary>
        public bool NotifyRecorderAdaptorsRequired
        {
            get
            {
                return m_notifyRecorderAdaptorsRequired;
            }
        }

        /// <summary>
        /// Gets a copy of the actions to execute.
        /// </summary>
        public Dictionary<long, KeyValuePair<string, object>> ActionsToExecute
        {
            get
            {
                Dictionary<long, KeyValuePair<string, object>> actions = null;

                if (m_actionsToExecute != null)
                {
                    // The copy is shallow: adding or removing entries in it leaves the internal
                    // map unchanged, but the argument objects are shared with it.
                    actions = new Dictionary<long, KeyValuePair<string, object>>(m_actionsToExecute);
                }

                return actions;
            }
        }

        /// <summary>
        /// Adds an action to the SystemSetupWizardActionManager and returns the related action identifier.
        /// </summary>
        /// <param name="actionName">The name of the action</param>
        /// <param name="args">The arguments for the action</param>
        /// <returns>Returns the new created identifier</returns>
        public long AddAction(string actionName, object args)
        {
            // Example: after three calls the IDs 1, 2 and 3 have been returned; after ClearActions
            // the next call returns 4, so a late response for an old ID finds no entry.
            m_nextActionID++;

            m_actionsToExecute.Add(m_nextActionID, new KeyValuePair<string, object>(actionName, args));

            return m_nextActionID;
        }

        /// <summary>
        /// Clears the table of actions and its members to execute
        /// </summary>
        public void ClearActions()
        {
            // Resetting the flag here means NotifyRecorderAdaptorsRequired reports only changes
            // made since the last clear.
            m_notifyRecorderAdaptorsRequired = false;               
            m_actionsToExecute.Clear();
        }

        /// <summary>
        /// Gets the action type by its identifier
        /// </summary>
        /// <param name="actionID">The action identifier</param>
        public string GetActionType(long actionID)
        {
            string actionType = null;
            // Returns null for IDs that were never added or have already been cleared.
            if (m_actionsToExecute.ContainsKey(actionID))
            {
                actionType = m_actionsToExecute[actionID].Key;
            }
            return actionType;
        }
        
        /// <summary>
        /// Subscribe to ServicesManager status event.
        /// </summary>
        public void RegisterToEvents()
        {
            // Each call adds another subscription, so calling it twice makes each response execute
            // its action twice; pair it with UnregisterFromEvents.
            ServicesManager.GetInstance().StatusEvent += new ServicesManager.StatusEventHandler(ServicesManager_StatusEvent);
        }
        
        /// <summary>
        /// UnSubscribe from ServicesManager status event.
        /// </summary>
        public void UnregisterFromEvents()
        {
            // A freshly built delegate removes the earlier one because delegates with the same
            // target and method compare equal.
            ServicesManager.GetInstance().StatusEvent -= new ServicesManager.StatusEventHandler(ServicesManager_StatusEvent);
        }

        /// <summary>
        /// Callback function to handle server response
        /// </summary>
        private void ServicesManager_StatusEvent(object sender, ServicesManager.StatusEventArgs e)
        {
            // On success the server's DBKey and ServiceID are passed on so the local node can take
            // them; the boolean returned by ExecuteAction is not used.
            if (e.Success)
            {
                ExecuteAction(e.ActionID, e.DBKey, e.ServiceID);
            }
            else if (e.ActionID != -1)
            {
                m_logger.Warn("SSW not executing local action due to unsuccessful server action: " + e.Message);
            }
        }
        
        /// <summary>
        /// Executes an action by its type and a set of parameters
        /// </summary>
        /// <param name="actionID">The action id</param>
        /// <param name="newObjectID">The object identifier returned by the server</param>
        /// <param name="newServiceID">The service identifier returned by the server</param>
        /// <returns>True if successful otherwise False</returns>
        private bool ExecuteAction(long actionID, long newObjectID, string newServiceID)
        {
            // Stays true for -1, for unknown IDs, for types with no local work and when the
            // arguments are not an object array; only a caught exception makes it false.
            bool bRet = true;
            if( actionID != -1 && m_actionsToExecute.ContainsKey( actionID ) )
            {
                KeyValuePair<string,object> member = m_actionsToExecute[actionID];
                // Any exception raised by parsing IDs, casting arguments, or the cache and tree
                // calls is caught below and logged with the action ID, and the result becomes
                // false.
                try
                {
                    switch (member.Key)
                    {
                        case cAddGroup:
                        case cAddObjectToGroup:
                            {
                                // Arguments not stored as an object array skip the action without
                                // error.
                                object[] arrayOfParams = member.Value as object[];
                                if (arrayOfParams != null)
                                {
                                    // Extract the parameters
                                    CacheSystem cacheSys = arrayOfParams[0] as CacheSystem;
                                    Syravex.VideoSolutions.ControlCenter.Shared.DataNode node = arrayOfParams[1] as Syravex.VideoSolutions.ControlCenter.Shared.DataNode;

                                    // Prepare the object and group
                                    if (node != null && cacheSys != null)
                                    {
                                        // Update the new id only if different than the old one
                                        long nodeID = long.Parse(node.NodeID);
                                        long parentID = long.Parse(node.Parent.NodeID);

                                        // The server ID replaces the node ID only when it is
                                        // positive and different. Example: node ID "-5" with
                                        // newObjectID 42 gives node.NodeID "42" and the cache
                                        // receives 42, while newObjectID 0 keeps -5.
                                        if (newObjectID > 0 && newObjectID != nodeID)
                                        {
                                            nodeID = newObjectID;
                                            node.NodeID = newObjectID.ToString();
                                        }
                                        if (newServiceID != null)
                                        {
                                            // A numeric service ID becomes the parent ID in both
                                            // the cache call and the tree. Example: "17" sets the
                                            // parent's NodeID to "17", while a non-numeric value
                                            // keeps the parent ID parsed from the tree.
                                            if (long.TryParse(newServiceID, out long newServiceIDInt))//BugID 612
                                            {
                                                parentID = newServiceIDInt;
                                                node.Parent.NodeID = newServiceIDInt.ToString();
                                            }
                                        }      
                                        // AddGroup registers the group by name under the parent,
                                        // while AddObjectToGroup only links the node's ID to the
                                        // parent group.
                                        if (member.Key == cAddGroup)
                                        {
                                            cacheSys.AddObjectGroup(node.NodeName, nodeID, parentID);
                                        }
                                        else
                                        {                                            
                                            cacheSys.AddObjectToGroup(parentID, nodeID);
                                        }                                        
                                    }                                    
                                }
                            }
                            break;
                        case cAddObject:
                            {
                                object[] arrayOfParams = member.Value as object[];
                                
                                if (arrayOfParams != null)
                                {
                                    // Extract the parameters
                                    CacheSystem cacheSys = arrayOfParams[0] as CacheSystem;
                                    Syravex.VideoSolutions.ControlCenter.Shared.DataNode node = arrayOfParams[1] as Syravex.VideoSolutions.ControlCenter.Shared.DataNode;                                    
                                    // The third entry is optional; a missing entry or a non-string
                                    // value gives a null primary recorder.
                                    string primaryRecorder = (arrayOfParams.Length > 2) ? arrayOfParams[2] as string : null;
                                    
                                    // Prepare the node
                                    if (node != null && cacheSys != null)
                                    {
                                        // Set the new node identifier
                                        node.NodeID = newObjectID.ToString();
                                       
                                        // Remap the GUID for the new object and update the indexes.
                                        DeviceManager.Instance.RemapNodeGuidAndIndexes(node, newServiceID, primaryRecorder, false);
                                        
                                        // Update decoder list if needed
                                        if (node.Type == (byte)TYPES.DATANODE_DECODER || node.Type == (byte)TYPES.DATANODE_TWOWAYAUDIOSERVER)
                                        {
                                            // Reached only for decoder and two-way audio server
                                            // nodes, which update the decoder list and raise the
                                            // equipment-modified notification with true; other
                                            // node types skip both steps.
                                            ServicesManager.GetInstance().UpdateDecoderList(node);

                                            // Notify equipment modification on decoder and tw way audio dive in order to update related video matrix views
                                            // The call to equipment modification is asynchronized by using a task in the VMS Application gateway
                                            ServicesManager.GetInstance().OnEquipmentModified(node.NodeGUID, true);
                                        }

                                        // Unlike the group path, the node ID here is set to
                                        // newObjectID unconditionally, even when it is 0. The
                                        // cache then receives the node's GUID as it stands after
                                        // the remap call, together with newObjectID and the
                                        // primary recorder.
                                        cacheSys.AddObject(node.NodeName, node.NodeGUID, newObjectID, primaryRecorder);                                        
                                    }
                                }
                            }
                            break;
                        // These types are accepted but need no local change once the server
                        // confirms them.
                        case cCombineObject://BugID 624
                        case cSplitObject:
                        case cUpdateObject:
                            break;                        
                        case cRenameObjectGroup:
                        case cMoveObjectGroup:
                            {
                                object[] arrayOfParams = member.Value as object[];
                                if (arrayOfParams != null)
                                {
                                    // Extract the parameters
                                    CacheSystem cacheSys = arrayOfParams[0] as CacheSystem;
                                    Syravex.VideoSolutions.ControlCenter.Shared.DataNode node = arrayOfParams[1] as Syravex.VideoSolutions.ControlCenter.Shared.DataNode;
                                    // Both group rename and group move only push the node's
                                    // current ID and name to the cache; the tree is left as it is.
                                    cacheSys.RenameObjectGroup(long.Parse(node.NodeID), node.NodeName);
                                }
                            }
                            break;

                        case cRenameObject:
                        case cMoveObject:
                            {
                                object[] arrayOfParams = member.Value as object[];
                                if (arrayOfParams != null)
                                {
                                    // Extract the parameters
                                    CacheSystem cacheSys = arrayOfParams[0] as CacheSystem;
                                    Syravex.VideoSolutions.ControlCenter.Shared.DataNode node = arrayOfParams[1] as Syravex.VideoSolutions.ControlCenter.Shared.DataNode;
                                    // When present, the optional third entry must be a bool; any
                                    // other type throws, and the action is logged and reported as
                                    // false.
                                    bool moveToBranch = (arrayOfParams.Length > 2) ? (bool)arrayOfParams[2] : false;
                                    // A rename and a move of a recorder adaptor both set the flag,
                                    // even when only the name changed.
                                    if (node.Type == (byte)TYPES.DATANODE_RECORDERADAPTOR)//BugID 341, 614
                                    {
                                        m_notifyRecorderAdaptorsRequired = true;
                                    }
                                    // The cache only receives the current ID and name. A move with
                                    // moveToBranch set also detaches the node from its current
                                    // tree parent.
                                    cacheSys.RenameObject(long.Parse(node.NodeID), node.NodeName);

                                    // When we move object to another group: remove it from the old one
                                    if (moveToBranch && node.Parent != null)
                                    {
                                        node.Parent.RemoveChild(node);
                                    }
                                }
                            }
                            break;
                        case cRemoveObject:
                            {
                                object[] arrayOfParams = member.Value as object[];
                                if (arrayOfParams != null)
                                {
                                    // Extract the parameters
                                    CacheSystem cacheSys = arrayOfParams[0] as CacheSystem;
                                    Syravex.VideoSolutions.ControlCenter.Shared.DataNode node = arrayOfParams[1] as Syravex.VideoSolutions.ControlCenter.Shared.DataNode;

                                    if (node.Type == (byte)TYPES.DATANODE_RECORDERADAPTOR)//BugID 341, 614
                                    {
                                        m_notifyRecorderAdaptorsRequired = true;
                                    }
                                    // The cache removal and the equipment-modified notification
                                    // with false happen before the tree clean-up below.
                                    cacheSys.RemoveObject(long.Parse(node.NodeID));
                                    // Remove references from the DevicesIndex and notify equipment modification in order to update related video matrix views
                                    // The call to equipment modification is asynchronized by using a task in the VMS Application gateway
                                    ServicesManager.GetInstance().OnEquipmentModified(node.NodeGUID, false);

                                    if (node.DataNodeIndex != null)
                                    {
                                        // Every node the index returns for this GUID is detached
                                        // from its parent, provided it has one.
                                        DataNode[] allReferencedNodes = node.DataNodeIndex.GetDataNodesByGuid(node.NodeGUID);
                                        foreach (DataNode dn in allReferencedNodes)
                                        {
                                            bool isNodeTypeSame = true;//Video Out (Analog CCTV) BugID 569
                                            if (dn.Type == (byte)TYPES.DATANODE_BROADCAST_VIDEOOUTPUT)
                                            {
                                                // Broadcast video outputs are detached only when
                                                // their NodeLink matches the removed node's,
                                                // ignoring case. Example: "Out1" and "out1" match,
                                                // while "Out1" and "Out2" do not, so the second
                                                // output stays.
                                                isNodeTypeSame = (string.Compare(dn.NodeLink, node.NodeLink, true) == 0 );
                                            }
                                            if (isNodeTypeSame && dn.Parent != null)
                                            {
                                                dn.Parent.RemoveChild(dn);
                                            }
                                        }
                                    }
                                }
                            }
                            break;
                        case cRemoveObjectGroup:
                            {
                                object[] arrayOfParams = member.Value as object[];
                                if (arrayOfParams != null)
                                {
                                    // Extract the parameters
                                    CacheSystem cacheSys = arrayOfParams[0] as CacheSystem;
                                    Syravex.VideoSolutions.ControlCenter.Shared.DataNode node = arrayOfParams[1] as Syravex.VideoSolutions.ControlCenter.Shared.DataNode;
                                    // The cache removal comes first; then the node leaves its
                                    // parent in the tree if it has one.
                                    cacheSys.RemoveObjectGroup(long.Parse(node.NodeID));
                                    if (node.Parent != null)
                                    {
                                        node.Parent.RemoveChild(node);
                                    }
                                }
                            }
                            break;
                        case cRemoveObjectFromGroup:
                            {
                                object[] arrayOfParams = member.Value as object[];
                                if (arrayOfParams != null)
                                {
                                    // Extract the parameters
                                    CacheSystem cacheSys = arrayOfParams[0] as CacheSystem;
                                    Syravex.VideoSolutions.ControlCenter.Shared.DataNode node = arrayOfParams[1] as Syravex.VideoSolutions.ControlCenter.Shared.DataNode;
                                    if (node.Parent != null)//BugID 469 - BugID 514
                                    {
                                        // Nothing happens for a node without a parent. Otherwise
                                        // the cache call reads the parent's ID before RemoveChild
                                        // detaches the node.
                                        cacheSys.RemoveObjectFromGroup(long.Parse(node.Parent.NodeID) , long.Parse(node.NodeID));
                                        node.Parent.RemoveChild(node);
                                    }
                                }
                            }
                            break;
                    }
                }
                catch( System.Exception exp )
                {
                    bRet = false;
                    m_logger.Warn("Exception while executing action: " + actionID, exp);
                }
            }
            return bRet;
        }


    }//class SystemSetupWizardActionManager
}//namespace Syravex.VideoSolutions.ControlCenter.Core
