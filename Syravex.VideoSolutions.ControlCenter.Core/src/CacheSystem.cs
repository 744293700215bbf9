using System;
using System.Collections;
using Syravex.VideoSolutions.Business.Services.Common;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
	/// <summary>
	/// Defines a new CacheSystem class.
	/// </summary>
	public class CacheSystem
	{
		/// <summary>
		/// The four tables are separate indexes: objects by Id, folders by Id, objects by GUID and
		/// objects by DataGUID. Every mutator has to keep the object tables in step by hand.
		/// </summary>
		static private IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
		#region Member Variables.

		/// <summary>
		/// Member types:
		/// dataObject types.		
		/// </summary>
		private Hashtable m_dataObjectIndex; // <Id ,dataObject> the excess of this table is a itarator Id
		private Hashtable m_dataObjectGroupIndex;   //  <Id ,dataObject> the folders actually
		private Hashtable m_dataObjectGUIDIndex;   // <GUID, dataObject> based on GUID
		private Hashtable m_dataObjectDataGUIDIndex;   //  <SystemGuid,dataObject> based on DataGUID
		#endregion

		#region Constructors

		public CacheSystem()
		{
			ResetList();
		}

		/// <summary>
		/// This constructor is meant to be used internally with Clone()
		/// </summary>
		/// <param name="dataObjectIndex">Hashtables to be set as cache tables</param>
		/// <param name="dataObjectGroupIndex">Hashtables to be set as cache tables</param>
		/// <param name="dataObjectGUIDIndex">Hashtables to be set as cache tables</param>
		/// <param name="dataObjectDataGUIDIndex">Hashtables to be set as cache tables</param>
		private CacheSystem(Hashtable dataObjectIndex, Hashtable dataObjectGroupIndex, Hashtable dataObjectGUIDIndex,		Hashtable dataObjectDataGUIDIndex)
		{
			// Hashtable.Clone is shallow, so the copy has its own tables but shares the same
			// DataObject instances with the source cache.
			m_dataObjectIndex = (Hashtable)dataObjectIndex.Clone();
			m_dataObjectGroupIndex = (Hashtable)dataObjectGroupIndex.Clone();
			m_dataObjectGUIDIndex = (Hashtable)dataObjectGUIDIndex.Clone();
			m_dataObjectDataGUIDIndex = (Hashtable)dataObjectDataGUIDIndex.Clone();
		}
		#endregion

		#region None group Object manipulation Functions

		/// <summary>
		/// Return an array list with the names of the DataObjects
		/// </summary>
		public ArrayList ObjectListNames
		{
			// Built on every read with linear Contains, so the cost is quadratic in the object
			// count. Each distinct name appears once, in table order.
			get 
			{
				ArrayList nameList = new ArrayList();
				foreach(DataObject dataObj in m_dataObjectIndex.Values)
				{
					if (!nameList.Contains(dataObj.Name))
					{
						nameList.Add(dataObj.Name);
					}
				}
				return nameList;
			}
		}

		/// <summary>
		/// Return a list of the elements in the DeviceTree structure including the primary groups.
		/// </summary>
		public DataObject[] ObjectList
		{
			// The result lists primary groups first, then the other folders, both ordered by name,
			// then the non-folder objects ordered by name. Objects with a duplicate name are
			// logged and dropped, so the array length is the folder count plus the distinct
			// object-name count.
			get 
			{
				// Sorted list for the None group item
				SortedList objectList = new SortedList();

				// Sorted list for the groups
				SortedList groupList = new SortedList();

				// Sorted list for the primary group, there can be multiple primary groups and the list will 
				// contain multiple arraylists
				SortedList primaryGroupList = new SortedList();

				// Enumerate on all the elements in the group list and seperate the items based on groups and
				// primarygroups
				foreach(DictionaryEntry de in m_dataObjectGroupIndex)
				{
					DataObject dataObj = (DataObject)de.Value;

					// The name is upper-cased before the check, so primary-group detection ignores
					// case. Folders that share a name stay together in one list.
					if (PrimaryGroupIdentificationConstants.IsPrimaryGroup(dataObj.Name.ToUpper()) == true)
					{
						// record as primary group
						if (primaryGroupList.Contains(dataObj.Name))
						{
							// add this item to the exsisting primary group
							ArrayList primaryNodeList = (ArrayList)primaryGroupList[dataObj.Name];
							primaryNodeList.Add(dataObj);
						}
						else
						{
							// create and add this item as new primary group
							ArrayList primaryNodeList = new ArrayList();
                            primaryNodeList.Add(dataObj);						
							primaryGroupList.Add(dataObj.Name, primaryNodeList);
						}
					}
					else
					{
						// record as group
						if (groupList.Contains(dataObj.Name))
						{
							// add this item to the exsisting group
							ArrayList nodeList = (ArrayList)groupList[dataObj.Name];
							nodeList.Add(dataObj);
						}
						else
						{
							// create and add this item as new group
							ArrayList nodeList = new ArrayList();
							nodeList.Add(dataObj);
							groupList.Add(dataObj.Name, nodeList);
						}
					}
				}

				// Enumerate all the items in the None group and merge it with the exising list of groups
				foreach(DictionaryEntry de in m_dataObjectIndex)
				{
					DataObject dataObj = (DataObject)de.Value;
					if (objectList.Contains(dataObj.Name) == false)
					{
						objectList.Add(dataObj.Name, dataObj);
					}
					else
					{
						// Hashtable order is arbitrary, so which of two same-named objects is
						// "last" and dropped is not predictable.
						m_logger.Error(string.Format(
							"Data corruption - The object name '{0}' is duplicated. Last occurrence will be ignored.",
							dataObj.Name
							));					
					}
				}

				// Arrange the primarygroup items in one array
				// Arrange the group items in one array
				// Arrange the None group items in one array
				// Merge the arrays as a whole list and return it
				DataObject[] returnList = new DataObject[objectList.Count + m_dataObjectGroupIndex.Count];
				int index = 0;

				foreach (ArrayList primaryGroup in primaryGroupList.Values)
				{
					primaryGroup.CopyTo(returnList, index);
					index += primaryGroup.Count;
				}
								
				foreach (ArrayList group in groupList.Values)
				{
					group.CopyTo(returnList, index);
					index += group.Count;
				}

				// The objects are written at the folder count, which is the offset where the
				// folder loops stop, because every folder went into exactly one of the two lists.
				// For example, with 3 folders and 5 objects they fill slots 3 to 7.
				objectList.Values.CopyTo(returnList, m_dataObjectGroupIndex.Count);
				return returnList;
			}
			set 
			{
				// The setter replaces the whole cache. Folders go only into the folder table.
				// Objects go into the Id and GUID tables, and into the DataGUID table when they
				// have one. A later duplicate key overwrites an earlier one.
				ResetList();
				foreach(DataObject node in value)
				{
					if(node.IsGroup)
					{
						if(!m_dataObjectGroupIndex.Contains(node.ID))
						{
							m_dataObjectGroupIndex.Add(node.ID, node);
						}
						else 
						{
							m_dataObjectGroupIndex[node.ID] = node;
						}
					}
					else
					{
						if(!m_dataObjectIndex.Contains(node.ID))
						{
							m_dataObjectIndex.Add(node.ID, node);
						}
						else
						{
							m_dataObjectIndex[node.ID] = node;
						}
						if(!m_dataObjectGUIDIndex.Contains(node.GUID))
						{
							m_dataObjectGUIDIndex.Add(node.GUID, node);
						}
						else
						{
							m_dataObjectGUIDIndex[node.GUID] = node;
						}
						if(node.DataGUID!=null)
						{
							if(!m_dataObjectDataGUIDIndex.Contains(node.DataGUID))
							{
								m_dataObjectDataGUIDIndex.Add(node.DataGUID, node);
							}
							else
							{
								m_dataObjectDataGUIDIndex[node.DataGUID] = node;
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Get DataObject by DataGUID
		/// </summary>
		/// <param name="objectDataGuid">Object DataGuid</param>
		/// <returns>Corresponding DataObject or null</returns>
		public DataObject GetDataObjectByDataGuid(string objectDataGuid)
		{
			// Returns null both for an unknown key and for a null stored value. Hashtable.Contains
			// throws on a null key.
			if(m_dataObjectDataGUIDIndex.Contains(objectDataGuid))
			{
				return (DataObject)m_dataObjectDataGUIDIndex[objectDataGuid];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Get DataObject by GUID
		/// </summary>
		/// <param name="objectGuid">Object GUID</param>
		/// <returns>Corresponding DataObject or null</returns>

		public DataObject GetDataObject(string objectGuid)
		{
			if(m_dataObjectGUIDIndex.Contains(objectGuid))
			{
				return (DataObject)m_dataObjectGUIDIndex[objectGuid];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Get DataObject by Id
		/// </summary>
		/// <param name="objectId">Object Id</param>
		/// <returns>Corresponding DataObject or null</returns>
		public DataObject GetDataObjectById(string objectId)
		{
			if(m_dataObjectIndex.Contains(objectId))
			{
				return (DataObject)m_dataObjectIndex[objectId];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Adding object to the cache system
		/// </summary>
		/// <param name="name">also the name of the object</param>
		/// <param name="guid">The GUID of the object</param>
		/// <param name="id">The Id of the object in the data base</param>
		/// <param name="dataGuid">Used for traffic counters</param>
		public void AddObject(string name, string guid, long id, string dataGuid)
		{
			// The Id is the database id as a string, and every Id-table lookup in this class uses
			// that same long.ToString form.
			DataObject dataObj = new DataObject();
			dataObj.IsGroup = false;
			dataObj.Name = name;
			dataObj.ID = id.ToString();
			dataObj.GUID = guid;
			dataObj.DataGUID = dataGuid;

			// add the object itself
			if(!m_dataObjectIndex.Contains(id.ToString()))
			{
				m_dataObjectIndex.Add(id.ToString(), dataObj);
			}
			else
			{
				m_dataObjectIndex[id.ToString()] = dataObj;
			}

			//add the guid index
			if(!m_dataObjectGUIDIndex.Contains(guid))
			{
				m_dataObjectGUIDIndex.Add(guid, dataObj);
			}
			else
			{
				m_dataObjectGUIDIndex[guid] = dataObj;
			}

			//add the data guid index
			if(dataGuid!=null)
			{
				if(!m_dataObjectDataGUIDIndex.Contains(dataGuid))
				{
					m_dataObjectDataGUIDIndex.Add(dataGuid,dataObj);
				}
				else
				{
					m_dataObjectDataGUIDIndex[dataGuid] = dataObj;
				}
			}
		}

		/// <summary>
		/// Remove Object from the cache system
		/// </summary>
		/// <param name="objectId">The Id of the object to remove</param>
		public void RemoveObject(long objectId)
		{
			// The Hashtable indexer returns null for a missing key, so removing an unknown id does
			// nothing.
			DataObject dataObj = m_dataObjectIndex[objectId.ToString()] as DataObject;

			if (dataObj != null)
			{
				m_dataObjectIndex.Remove(objectId.ToString());
				// Both secondary indexes are cleaned up: the DataGUID entry when the object has
				// one, and the GUID entry.
				if (!string.IsNullOrEmpty(dataObj.DataGUID))
				{
					if(m_dataObjectDataGUIDIndex.Contains(dataObj.DataGUID))
					{
						m_dataObjectDataGUIDIndex.Remove(dataObj.DataGUID);
					}
				}
				if(!string.IsNullOrEmpty(dataObj.GUID) && m_dataObjectGUIDIndex.Contains(dataObj.GUID))
				{
					m_dataObjectGUIDIndex.Remove(dataObj.GUID);
				}
			}		
		}

		// update the properties in the existing data objects
		public void UpdateDataObjectByID(DataObject newDataObject)
		{
			// Only existing non-folder objects are updated. The instance is kept and its fields
			// are overwritten in place, so outside references stay valid.
			if (newDataObject != null && !newDataObject.IsGroup && m_dataObjectIndex.ContainsKey(newDataObject.ID))
			{
				DataObject dataObject = m_dataObjectIndex[newDataObject.ID] as DataObject;
				if (dataObject != null)
				{
					string oldGuid = dataObject.GUID;
					// Old keys must be removed before Copy, because after Copy the old GUID and
					// DataGUID can no longer be read to find the stale entries.
					if(!string.IsNullOrEmpty(oldGuid) && m_dataObjectGUIDIndex.ContainsKey(oldGuid))
					{
						m_dataObjectGUIDIndex.Remove(oldGuid);
					}
					
					string oldDataGuid = dataObject.DataGUID;
					if(!string.IsNullOrEmpty(oldDataGuid) && m_dataObjectDataGUIDIndex.ContainsKey(oldDataGuid))
					{
						m_dataObjectDataGUIDIndex.Remove(oldDataGuid);
					}

					dataObject.Copy(newDataObject);

					//add the guid index
					if(!string.IsNullOrEmpty(dataObject.GUID))
					{
						m_dataObjectGUIDIndex[dataObject.GUID] = dataObject;
					}

					//add the data guid index
					if (!string.IsNullOrEmpty(dataObject.DataGUID))
					{
						m_dataObjectDataGUIDIndex[dataObject.DataGUID] = dataObject;
					}
				}
			}
		}

		/// <summary>
		/// force the new GUID in a DataObject instead of the returned from recording plugin.
		/// </summary>
		/// <param name="objectId">Object Id, to which we want to apply the new GUID</param>
		/// <param name="newGuid">New GUID which will be applied to the object</param>
		public void ReplaceGuids(string objectId, string newGuid)
		{
			// A null or empty Id or GUID, or an unknown Id, makes this a no-op.
			if (!string.IsNullOrEmpty(objectId) && !string.IsNullOrEmpty(newGuid) && m_dataObjectIndex.ContainsKey(objectId))
			{
				DataObject dataObject = m_dataObjectIndex[objectId] as DataObject;
				if (dataObject != null)
				{
					string oldGuid = dataObject.GUID;
					// The stale entry is removed first, so a lookup by the old GUID returns null
					// afterwards.
					if(!string.IsNullOrEmpty(oldGuid) && m_dataObjectGUIDIndex.ContainsKey(oldGuid))
					{
						m_dataObjectGUIDIndex.Remove(oldGuid);
					}

					// replace GUID
					dataObject.GUID = newGuid;
					m_dataObjectGUIDIndex[newGuid] = dataObject;
				}
			}
		}

		/// <summary>
		/// force the new Data GUID in a DataObject instead of the returned from recording plugin.
		/// </summary>
		/// <param name="objectId">Object Id, to which we want to apply the new Data GUID</param>
		/// <param name="newDataGuid">New Data GUID which will be applied to the object</param>
		public void ReplaceDataGuids(string objectId, string newDataGuid)
		{
			// The same rules as ReplaceGuids apply, but to the DataGUID table only.
			if (!string.IsNullOrEmpty(objectId) && !string.IsNullOrEmpty(newDataGuid) && m_dataObjectIndex.ContainsKey(objectId))
			{
				DataObject dataObject = m_dataObjectIndex[objectId] as DataObject;
				if (dataObject != null)
				{
					//remove the previous data guid index
					string oldDataGuid = dataObject.DataGUID;
					if(!string.IsNullOrEmpty(oldDataGuid) && m_dataObjectDataGUIDIndex.ContainsKey(oldDataGuid))
					{
						m_dataObjectDataGUIDIndex.Remove(oldDataGuid);
					}

					// replace datGUID
					dataObject.DataGUID = newDataGuid;
					m_dataObjectDataGUIDIndex[newDataGuid] = dataObject;
				}
			}
		}

		#endregion

		#region Group Object Manipulation Functions
		/// <summary>
		/// Create group hierarchy from a list of DataObjects.
		/// </summary>
		/// <param name="groupList">List of DataObjects</param>
		public void AddObjectGroup(DataObject[] groupList)
		{
			// Folders are only stored in the folder table. Adding a folder with an existing ID
			// replaces the earlier one.
			foreach (DataObject group in groupList)
			{
				// add the folder hashtable
				if(!m_dataObjectGroupIndex.Contains(group.ID))
				{
					m_dataObjectGroupIndex.Add(group.ID, group);
				}
				else
				{
					m_dataObjectGroupIndex[group.ID] = group;
				}
			}
		}

		/// <summary>
		/// Add one Object group to the cache system
		/// </summary>
		/// <param name="groupName">group name</param>
		/// <param name="groupId">The id of the group in the data base</param>
		/// <param name="parentObjectGroupId">The id of the parent group in the data base</param>
		public void AddObjectGroup(string groupName, long groupId, long parentObjectGroupId)
		{
			DataObject dataObj = new DataObject();
			dataObj.IsGroup = true;
			dataObj.Name = groupName;
			dataObj.ID = groupId.ToString();
			// The new folder starts with exactly one parent.
			dataObj.ParentIDList.Add(parentObjectGroupId.ToString());

			// add the folder hashtable
			if(!m_dataObjectGroupIndex.Contains(dataObj.ID))
			{
				m_dataObjectGroupIndex.Add(dataObj.ID, dataObj);
			}
			else
			{
				m_dataObjectGroupIndex[dataObj.ID] = dataObj;
			}
		}

		/// <summary>
		/// Move the Object group in the logical tree to diferent folder.
		/// </summary>
		/// <param name="groupId">Group id</param>
		/// <param name="currentParentObjectGroupId">Parent Group Id in the database</param>
		/// <param name="newParentObjectGroupId">New Parent Group Id in the database</param>
		public void MoveObjectGroup(long groupId, long currentParentObjectGroupId, long newParentObjectGroupId)
		{
			// key of the group
			string strObjectKey = groupId.ToString();
			// Removing a parent that is not in the list leaves the list unchanged, but the new
			// parent is always appended. A repeated move can therefore leave duplicate entries.
			if (m_dataObjectGroupIndex.Contains(strObjectKey))
			{
				DataObject dataObj = m_dataObjectGroupIndex[strObjectKey] as DataObject;
				if (dataObj != null)
				{	
					// replace the parent identifier 
					dataObj.ParentIDList.Remove(currentParentObjectGroupId.ToString());
					dataObj.ParentIDList.Add(newParentObjectGroupId.ToString());
				}
			}
		}

		/// <summary>
		/// Remove Object group from the cache system.
		/// </summary>
		/// <param name="nodeId">Group id</param>
		public void RemoveObjectGroup(long nodeId)
		{
			// Only the folder entry is removed. Objects still list this id in their ParentIDList.
			if(m_dataObjectGroupIndex.Contains(nodeId.ToString()))
			{				
				m_dataObjectGroupIndex.Remove(nodeId.ToString());				
			}
		}

		/// <summary>
		/// Remove the Object from a group in the cache system.
		/// </summary>
		/// <param name="groupId">Group id</param>
		/// <param name="objectId">Object id</param>
		public void RemoveObjectFromGroup(long groupId, long objectId)
		{
			// The object stays in the cache. Only its membership in the group is dropped.
			DataObject dataObj = m_dataObjectIndex[objectId.ToString()] as DataObject;
			if (dataObj != null)
			{
				dataObj.ParentIDList.Remove(groupId.ToString());
			}
		}

		public void RenameObjectGroup(long objectId, string objectName)
		{
			DataObject dataObj = m_dataObjectGroupIndex[objectId.ToString()] as DataObject;
			if (dataObj != null)
			{
                dataObj.Name = objectName;
			}
		}

		public void RenameObject(long objectId, string objectName)
		{
			DataObject dataObj = m_dataObjectIndex[objectId.ToString()] as DataObject;
			if (dataObj != null)
			{
				dataObj.Name = objectName;
			}
		}

		/// <summary>
		/// Add a cache object to cache group
		/// </summary>
		/// <param name="groupId">Group Id in the logical tree</param>
		/// <param name="objectId">node to be added</param>		
		public void AddObjectToGroup(long groupId, long objectId)
		{
			DataObject dataObj = m_dataObjectIndex[objectId.ToString()] as DataObject;
			// The membership is added only once per group.
			if (dataObj != null && !dataObj.ParentIDList.Contains(groupId.ToString()))
			{
				dataObj.ParentIDList.Add(groupId.ToString());
			}
		}
		/// <summary>
		/// Adding one node to multiple groups
		/// </summary>
		/// <param name="groupsId">Array list group Ids</param>
		/// <param name="objectId">The id of the node</param>		
		public void AddObjectToGroup(ArrayList groupsId, long objectId)
		{
			DataObject dataObj = m_dataObjectIndex[objectId.ToString()] as DataObject;
			if (dataObj != null) 
			{
				// The caller's list becomes the object's own parent list instead of a copy, so
				// later changes on either side are shared.
				dataObj.ParentIDList.Clear();
				dataObj.ParentIDList = groupsId;
			}
		}
		#endregion

		#region common Fucntions for the cache system

		/// <summary>
		/// Check if the cache system contains a specific Object GUID
		/// </summary>
		/// <param name="objectGuid">Object GUID</param>
		/// <returns>Returns true if the cache object exists</returns>
		public bool Contains(string objectGuid)
		{
			return m_dataObjectGUIDIndex.Contains(objectGuid);
		}

		/// <summary>
		/// Check if the cache system contains a specific Object by DataGUID
		/// </summary>
		/// <param name="objectDataGuid">Object DataGUID</param>
		/// <returns>Returns true if the cache object exists</returns>
		public bool ContainsDataGuid(string objectDataGuid)
		{
			return m_dataObjectDataGUIDIndex.Contains(objectDataGuid);
		}

		/// <summary>
		/// test if an object name already exists in the cache
		/// </summary>
		/// <param name="objectName">Name to look for</param>
		/// <returns>True if an object with this name exists</returns>
		public bool ExistObjectName(string objectName)
		{
			bool bResult = false;
			// This is a linear scan over non-folder objects only, so folder names are never
			// matched.
			foreach(DictionaryEntry dictEntry in m_dataObjectIndex)
			{
				if (((DataObject)dictEntry.Value).Name== objectName)
				{
					bResult = true;
					break;
				}
			}
			return bResult;
		}

		/// <summary>
		/// Reset the cache system
		/// </summary>
		public void ResetList()
		{
			// New tables are allocated instead of clearing the old ones, so clones keep their own
			// tables.
			m_dataObjectIndex = new Hashtable();
			m_dataObjectGroupIndex = new Hashtable();
			m_dataObjectGUIDIndex = new Hashtable();
			m_dataObjectDataGUIDIndex = new Hashtable();
		}

		/// <summary>
		/// Clone the Cache System
		/// </summary>
		/// <returns>the clone of the cache system</returns>
		public CacheSystem Clone()
		{
			return new CacheSystem(m_dataObjectIndex,m_dataObjectGroupIndex,m_dataObjectGUIDIndex,m_dataObjectDataGUIDIndex);
		}

		/// <summary>
		/// Get Count of elements in ObjectList
		/// </summary>
		public int GetNonGroupItemCount()
		{
			return m_dataObjectIndex.Count;
		}
		#endregion
	}
}
