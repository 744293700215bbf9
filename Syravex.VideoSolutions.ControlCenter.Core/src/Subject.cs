namespace Syravex.VideoSolutions.ControlCenter.Core
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;

	using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
	using Syravex.VideoSolutions.ControlCenter.Shared;
	using Syravex.VideoSolutions.Diagnostics.Logging;

	/// <summary>
	/// Base for objects that publish named trees and per-tree selections to observers.
	/// </summary>
	public class Subject : ISubject
	{
		/// <summary>
		/// Maps each tree name to its root DataNode. SortedList keys cannot be null, so a null tree
		/// name passed to Contains throws ArgumentNullException.
		/// </summary>
		protected SortedList m_treeList = new SortedList();
		/// <summary>
		/// Holds the same keys as m_treeList. Each key maps to an ArrayList of the nodes currently
		/// selected in that tree. Both lists are filled together by CreateTree.
		/// </summary>
		protected SortedList m_selectedNodes = new SortedList();
		private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        #region "Event Implementations Methods"

        #region "Tree Changed"
        public delegate void TreeChangedEventHandler(string treeName);
		public event TreeChangedEventHandler TreeChangedEvent;

		protected void OnTreeChanged(string treeName)
		{
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("Subject.OnTreeChanged", treeName));
			}
			// The multicast delegate is copied to a local, so a handler added or removed during
			// notification does not change the list being walked.
			TreeChangedEventHandler handler = TreeChangedEvent;
			if(handler != null)
			{
				// Notify each delegated event handler on the Thread on which the delegate was declared
				// in a thread safe manner

				foreach(Delegate del in handler.GetInvocationList())
				{
					// Only targets that implement ISynchronizeInvoke, such as WinForms controls,
					// can be marshaled. Static handlers have a null Target and are called
					// directly.
					ISynchronizeInvoke syncInvoke = del.Target as ISynchronizeInvoke;

					try
					{
						if(m_logger.IsDebugEnabled)
						{
							m_logger.Debug(string.Format("Notifying Delegate '{0}.{1}' for TreeChanged({2})", del.Method.ReflectedType.FullName, del.Method.Name, treeName));
						}

						if(syncInvoke != null && syncInvoke.InvokeRequired)
						{
							// Invoke is synchronous, so this thread blocks until the handler has
							// run on the target's thread.
							syncInvoke.Invoke(del, new object[]{treeName});
						}
						else
						{
							((TreeChangedEventHandler)del)(treeName);
						}
					}
					catch(Exception e)
					{
						// The exception is published and the loop continues, so one failing
						// handler does not keep the later handlers from being notified.
						UIExceptionManager.PublishNow(this, e);
					}
				}
			}
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("Subject.OnTreeChanged", treeName));
			}
		}
		#endregion

		#region "Tree Selection Changed"
		public delegate void TreeSelectionChangedEventHandler(string treeName);
		public event TreeSelectionChangedEventHandler TreeSelectionChangedEvent;

		/// <summary>
		/// Unlike the other notifiers, this one calls handlers on the caller's thread without
		/// marshaling or catching exceptions. An exception from a handler reaches the selection
		/// method that raised the event, and later handlers are skipped.
		/// </summary>
		protected void OnTreeSelectionChanged(string treeName)
		{
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("Subject.OnTreeSelectionChanged", treeName));
			}
			if(TreeSelectionChangedEvent != null)
			{
				TreeSelectionChangedEvent(treeName);
			}
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("Subject.OnTreeSelectionChanged", treeName));
			}
		}
		#endregion

		#region "Data Node Changed Event"
		public delegate void DataNodeChangedEventHandler(object sender, DataNodeChangedEventArgs e);
		public event DataNodeChangedEventHandler DataNodeChangedEvent;

		protected void OnDataNodeChanged(object sender, DataNodeChangedEventArgs e)
		{
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("Subject.OnDataNodeChanged", e.DataNode.ToString()));
			}
            if (m_logger.IsInfoEnabled)
			{
				m_logger.Info(string.Format("DataNodeChangedEvent raised for ({0})", e.DataNode.ToString()));
			}

			// The same marshal-and-continue pattern as OnTreeChanged, passing both sender and e to
			// each handler.
			DataNodeChangedEventHandler handler = DataNodeChangedEvent;
			if(handler != null)
			{
				// Notify each delegated event handler on the Thread on which the delegate was declared
				// in a thread safe manner

				foreach(Delegate del in handler.GetInvocationList())
				{
					ISynchronizeInvoke syncInvoke = del.Target as ISynchronizeInvoke;

					try
					{
						if(m_logger.IsDebugEnabled)
						{
							m_logger.Debug(string.Format("Notifying Delegate '{0}.{1}' for DataNodeChanged({2})", del.Method.ReflectedType.FullName, del.Method.Name, e.ToString()));
						}

						if(syncInvoke != null && syncInvoke.InvokeRequired)
						{
							syncInvoke.Invoke(del, new object[]{sender, e});
						}
						else
						{
							((DataNodeChangedEventHandler)del)(sender, e);
						}
					}
					catch(Exception exp)
					{
						UIExceptionManager.PublishNow(this, exp);
					}
				}
			}
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("Subject.OnDataNodeChanged", e.ToString()));
			}
		}
		#endregion

        #region "Data Group Node Moved Event"
        public delegate void DataGroupNodeMovedEventHandler(object sender, DataGroupNodeMovedEventArgs e);
        public event DataGroupNodeMovedEventHandler DataGroupNodeMoved;

        protected void OnDataGroupNodeMoved(object sender, DataGroupNodeMovedEventArgs e)
        {
            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("Subject.OnDataGroupNodeMoved({0})", e.ToString()));
            }
            if (m_logger.IsInfoEnabled)
            {
                m_logger.Info(string.Format("DataGroupNodeMovedEvent raised for ({0})", e.Group.ToString()));
            }

            DataGroupNodeMovedEventHandler handler = DataGroupNodeMoved;
            if (handler != null)
            {
                // Notify each delegated event handler on the Thread on which the delegate was declared
                // in a thread safe manner

                foreach (Delegate del in handler.GetInvocationList())
                {
                    ISynchronizeInvoke syncInvoke = del.Target as ISynchronizeInvoke;

                    try
                    {
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(string.Format("Notifying Delegate '{0}.{1}' for DataGroupNodeMoved({2})", del.Method.ReflectedType.FullName, del.Method.Name, e.Group.NodeName));
                        }

                        if (syncInvoke != null && syncInvoke.InvokeRequired)
                        {
                            syncInvoke.Invoke(del, new object[] { sender, e });
                        }
                        else
                        {
                            ((DataGroupNodeMovedEventHandler)del)(sender, e);
                        }
                    }
                    catch (Exception exp)
                    {
                        UIExceptionManager.PublishNow(this, exp);
                    }
                }
            }
            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("Subject.OnDataGroupNodeMoved", e.ToString()));
            }
        }
        #endregion

		#region "Data Node Added Event"
		public delegate void DataNodeAddedEventHandler(object sender, DataNodeAddedEventArgs e);
		public event DataNodeAddedEventHandler DataNodeAddedEvent;

		protected void OnDataNodeAdded(object sender, DataNodeAddedEventArgs e)
		{
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("Subject.OnDataNodeAdded", e.ToString()));
			}

			if (m_logger.IsInfoEnabled)
			{
				// One info line is written per added node, so an event carrying three nodes logs
				// three lines.
				foreach (DataNode dataNode in e.DataNodes)
				{
					m_logger.Info(string.Format("DataNodeAddedEvent raised for ({0})", dataNode.ToString()));
				}
			}

			if (DataNodeAddedEvent != null)
			{
				// Notify each delegated event handler on the Thread on which the delegate was declared
				// in a thread safe manner

				foreach (Delegate del in DataNodeAddedEvent.GetInvocationList())
				{
					ISynchronizeInvoke syncInvoke = del.Target as ISynchronizeInvoke;

					try
					{
						if (m_logger.IsDebugEnabled)
						{
							// This logs every added node for each handler. Three nodes and two
							// handlers produce six debug lines.
							foreach (DataNode dataNode in e.DataNodes)
							{
								m_logger.Debug(string.Format("Notifying Delegate '{0}.{1}' for DataNodeAdded({2})", del.Method.ReflectedType.FullName, del.Method.Name, dataNode.NodeName));
							}	
						}

						if(syncInvoke != null && syncInvoke.InvokeRequired)
						{
							syncInvoke.Invoke(del, new object[]{sender, e});
						}
						else
						{
							((DataNodeAddedEventHandler)del)(sender, e);
						}
					}
					catch(Exception exp)
					{
						UIExceptionManager.PublishNow(this, exp);
					}
				}
			}
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("Subject.OnDataNodeAdded", e.ToString()));
			}
		}
		#endregion

		#region "Data Node Deleted Event"
		public delegate void DataNodeDeletedEventHandler(object sender, DataNodeDeletedEventArgs e);
		public event DataNodeDeletedEventHandler DataNodeDeletedEvent;

		/// <summary>
		/// The same pattern as OnDataNodeChanged, but it raises the delete event for a single node
		/// taken from e.DataNode.
		/// </summary>
		protected void OnDataNodeDeleted(object sender, DataNodeDeletedEventArgs e)
		{
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("Subject.OnDataNodeDeleted", e.DataNode.ToString()));
			}
			if (m_logger.IsInfoEnabled)
			{
				m_logger.Info(string.Format("DataNodeDeletedEvent raised for ({0})", e.DataNode.ToString()));
			}
			if(DataNodeDeletedEvent != null)
			{
				// Notify each delegated event handler on the Thread on which the delegate was declared
				// in a thread safe manner

				foreach(Delegate del in DataNodeDeletedEvent.GetInvocationList())
				{
					ISynchronizeInvoke syncInvoke = del.Target as ISynchronizeInvoke;
					
					try
					{
						if(m_logger.IsDebugEnabled)
						{
							m_logger.Debug(string.Format("Notifying Delegate '{0}.{1}' for DataNodeDeleted({2})", del.Method.ReflectedType.FullName, del.Method.Name, e.DataNode.NodeName));
						}

						if(syncInvoke != null && syncInvoke.InvokeRequired)
						{
							syncInvoke.Invoke(del, new object[]{sender, e});
						}
						else
						{
							((DataNodeDeletedEventHandler)del)(sender, e);
						}
					}
					catch(Exception exp)
					{
						UIExceptionManager.PublishNow(this, exp);
					}
				}
			}
			if (m_logger.IsDebugEnabled)
			{
				m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("Subject.OnDataNodeDeleted", e.DataNode.NodeName));
			}
		}
		#endregion

        #region "Data Node List changed event"
        /// <summary>
        /// Each list entry is a DataNode array. The whole list is passed to every handler
        /// unchanged.
        /// </summary>
        public delegate void DataNodeListChangedEventHandler(string treeName, List<Shared.DataNode[]> dataNodeList);
        public event DataNodeListChangedEventHandler DataNodeListChangedEvent;

        protected void OnDataNodeListChanged(string treeName, List<Shared.DataNode[]> dataNodeList)
        {
            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodEnter("Subject.OnDataNodeListChanged", treeName));
            }
            DataNodeListChangedEventHandler handler = DataNodeListChangedEvent;
            if (handler != null)
            {
                // Notify each delegated event handler on the Thread on which the delegate was declared
                // in a thread safe manner

                foreach (Delegate del in handler.GetInvocationList())
                {
                    ISynchronizeInvoke syncInvoke = del.Target as ISynchronizeInvoke;

                    try
                    {
                        if (m_logger.IsDebugEnabled)
                        {
                            m_logger.Debug(string.Format("Notifying Delegate '{0}.{1}' for DataNodeListChangedEvent({2})", del.Method.ReflectedType.FullName, del.Method.Name, treeName));
                        }

                        if (syncInvoke != null && syncInvoke.InvokeRequired)
                        {
                            syncInvoke.Invoke(del, new object[] { treeName, dataNodeList });
                        }
                        else
                        {
                            ((DataNodeListChangedEventHandler)del)(treeName, dataNodeList);
                        }
                    }
                    catch (Exception e)
                    {
                        UIExceptionManager.PublishNow(this, e);
                    }
                }
            }
            if (m_logger.IsDebugEnabled)
            {
                m_logger.Debug(Diagnostics.Logging.StdFormatter.MethodLeave("Subject.OnDataNodeListChanged", treeName));
            }
        }
        #endregion

        #endregion

        #region "Helper Methods"
		/// <summary>
		/// Creates an empty root node with a fresh DataNodeIndex and an empty selection list under
		/// the same name. A tree must exist before any selection method can act on it.
		/// </summary>
		public void CreateTree(string treeName)
		{
			m_logger.Debug(StdFormatter.MethodEnter("Subject.CreateTree", treeName));
			// The check runs before either list is changed, so a duplicate name leaves both lists
			// as they were.
			if(m_treeList.Contains(treeName))
			{
				throw new ElementAlreadyExistsException("A tree with name " + treeName + " already exists");
			}

			DataNode node = new DataNode();
			DataNodeIndex index = new DataNodeIndex();
			node.DataNodeIndex = index; 
			m_treeList.Add(treeName, node);

			ArrayList list = new ArrayList();
			m_selectedNodes.Add(treeName, list);
			m_logger.Debug(StdFormatter.MethodLeave("Subject.CreateTree", treeName));
		}

		/// <summary>
		/// Returns null rather than throwing when no tree with that name exists.
		/// </summary>
		public DataNode GetTree(string treeName)
		{
			if(m_treeList.Contains(treeName))
			{
				return (DataNode)m_treeList[treeName];
			}
			return null;
		}
		#endregion

        #region "Tree Selection Methods"
		public void AddSelectionNode(string treeName, DataNode node)
		{
			if(m_selectedNodes.Contains(treeName))
			{
				ArrayList selectedNodes = (ArrayList)m_selectedNodes[treeName];
				// ArrayList.Contains compares with Equals, so a node that is already selected is
				// not added twice and raises no event.
				if(!selectedNodes.Contains(node))
				{
					selectedNodes.Add(node);
					OnTreeSelectionChanged(treeName);
				}
			}
		}

		/// <summary>
		/// Each item is cast to DataNode. An item of another type throws InvalidCastException part
		/// way through, leaving the items before it selected and raising no event.
		/// </summary>
		public void AddMultiSelectionsNode(string treeName, ArrayList itemsSelectedArray)
		{
			if(m_selectedNodes.Contains(treeName))
			{
				ArrayList selectedNodes = (ArrayList)m_selectedNodes[treeName];
				foreach (DataNode dataNode in itemsSelectedArray)
				{
					if (!selectedNodes.Contains(dataNode))
						selectedNodes.Add(dataNode);
				}
				// Raised once after the loop, even when every item was already selected.
				OnTreeSelectionChanged(treeName);
			}
		}
		/// <summary>
		/// The selection is replaced rather than merged. Duplicates in the input collapse to one
		/// entry, and the event is raised even if the new selection equals the old one.
		/// </summary>
		public void SetSelectionNodes(string treeName, List<DataNode> selectedNodes)
		{
			// There is no existence check here, so treeName must already have been created by
			// CreateTree. The as cast yields null for an unknown name.
			ArrayList arrayList = m_selectedNodes[treeName] as ArrayList;
			arrayList.Clear();
			foreach (DataNode dataNode in selectedNodes)
			{
				if (!arrayList.Contains(dataNode))
					arrayList.Add(dataNode);
			}
			OnTreeSelectionChanged(treeName);
		}

		/// <summary>
		/// Raises the selection event without changing the selection, so observers can refresh
		/// after a selected node itself has changed.
		/// </summary>
		public void UpdateNode(string treeName)
		{
			if(m_selectedNodes.Contains(treeName))
			{
				OnTreeSelectionChanged(treeName);
			}
		}

		/// <summary>
		/// Does nothing and raises no event when the node is not selected.
		/// </summary>
		public void RemoveSelectionNode(string treeName, DataNode node)
		{
			if(m_selectedNodes.Contains(treeName))
			{
				ArrayList selectedNodes = (ArrayList)m_selectedNodes[treeName];
				if(selectedNodes.Contains(node))
				{
					selectedNodes.Remove(node);
					OnTreeSelectionChanged(treeName);
				}
			}
		}

		public void ClearSelectionNodes(string treeName)
		{
			// Null and empty names are rejected before Contains, which would throw on a null key.
			if(treeName != null && treeName.Length > 0 && m_selectedNodes.Contains(treeName))
			{
				ArrayList selectedNodes = (ArrayList)m_selectedNodes[treeName];
				selectedNodes.Clear();
				OnTreeSelectionChanged(treeName);
			}
		}

		/// <summary>
		/// Passing needUpdate as false clears the selection silently. This is useful when a
		/// SetSelectionNodes or another change will raise the event right after.
		/// </summary>
		public void ClearSelectionNodes(string treeName, bool needUpdate)
		{
			if(m_selectedNodes.Contains(treeName))
			{
				ArrayList selectedNodes = (ArrayList)m_selectedNodes[treeName];
				selectedNodes.Clear();
				if (needUpdate)
					OnTreeSelectionChanged(treeName);
			}
		}

		public bool IsSelected(string treeName, DataNode node)
		{
			if(m_selectedNodes.Contains(treeName))
			{
				ArrayList selectedNodes = (ArrayList)m_selectedNodes[treeName];
				return selectedNodes.Contains(node);
			}
			return false;
		}

		/// <summary>
		/// Returns null for an unknown tree and an empty array for a known tree with nothing
		/// selected. Callers must tell these two cases apart.
		/// </summary>
		public DataNode[] SelectedNodes(string treeName)
		{
			if(m_selectedNodes.Contains(treeName))
			{
				ArrayList selectedNodes = (ArrayList)m_selectedNodes[treeName];
				// ToArray builds a new array, so callers get a snapshot that later selection
				// changes do not alter.
				return (DataNode[])selectedNodes.ToArray(typeof(DataNode));
			}
			return null;
		}
		#endregion
	}
}
