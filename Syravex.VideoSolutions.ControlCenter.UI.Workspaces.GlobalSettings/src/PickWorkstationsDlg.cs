/*
 * Dialog that lists workstations as checkboxes, mirroring PickUsersDlg but keyed by Int32.
 * AllWorkstations must be assigned first: it fills the list in display order. Assigning
 * Workstations ticks the matching entries and moves them to the top, and reading Workstations
 * returns the ticked ones keyed by UniqueId. The null check on m_allWorkstations is what enforces
 * that call order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	public partial class PickWorkstationsDlg : ControlCenterForm
	{
		Dictionary<Int32, WorkstationEntity> m_allWorkstations;

		public PickWorkstationsDlg()
		{
			InitializeComponent();

			// Clears the designer's placeholder entries and leaves sorting off, so later
			// reordering is kept.
			m_workstationsListBox.Sorted = false;
			m_workstationsListBox.Items.Clear();
		}

		public Dictionary<Int32, WorkstationEntity> AllWorkstations
		{
			set
			{
				m_workstationsListBox.BeginUpdate();
				// Sorting is on only while adding, so entries arrive in display order; it is
				// switched off afterwards so the Workstations setter can place items by index.
				m_workstationsListBox.Sorted = true;

				m_allWorkstations = value;
				m_workstationsListBox.Items.Clear();

				foreach (WorkstationEntity workstation in value.Values)
				{
					m_workstationsListBox.Items.Add(workstation, false);
				}

				m_workstationsListBox.Sorted = false;
				m_workstationsListBox.EndUpdate();
			}
		}

		public Dictionary<Int32, WorkstationEntity> Workstations
		{
			get
			{
				Dictionary<Int32, WorkstationEntity> workstations = new Dictionary<Int32, WorkstationEntity>(m_workstationsListBox.CheckedItems.Count);

				// Keyed by UniqueId; two ticked workstations sharing one would make Add throw.
				foreach (WorkstationEntity workstation in m_workstationsListBox.CheckedItems)
				{
					workstations.Add(workstation.UniqueId, workstation);
				}

				return workstations;
			}
			set
			{
				if (m_allWorkstations == null)
				{
					throw new Exception("Must set AllWorkstations before assigning workstations.");
				}

				m_workstationsListBox.BeginUpdate();

				for (int i = 0; i < m_workstationsListBox.Items.Count; ++i)
				{
					m_workstationsListBox.SetItemChecked(i, false);
				}

				foreach (WorkstationEntity workstation in value.Values)
				{
					// Matching here uses Id, while the getter keys its result by UniqueId. The
					// first match is ticked, and workstations not in the list are ignored.
					for (int i = 0; i < m_workstationsListBox.Items.Count; ++i)
					{
						WorkstationEntity workstation2 = m_workstationsListBox.Items[i] as WorkstationEntity;

						if (workstation.Id == workstation2.Id)
						{
							m_workstationsListBox.SetItemChecked(i, true);
							break;
						}
					}
				}


				// Moves the ticked items to the front in their existing order, with j as the next
				// front slot. For [A,B,C] with C ticked, C is removed and inserted at 0, giving
				// [C,A,B]. The tick is set again because removal drops it.
				int j = 0;
				{
					CheckedListBox chk = m_workstationsListBox;
					{
						for (int i = 0; i < chk.Items.Count; ++i)
						{
							object obj = chk.Items[i];

							// is this item checked?
							if (chk.GetItemChecked(i) == true)
							{
								// move this item to the top

								// but only if it's not already at the top
								if (i > 0)
								{
									chk.Items.RemoveAt(i);
									chk.Items.Insert(j, obj);
									chk.SetItemChecked(j, true);
								}

								// advance top pointer
								j++;
							}
						}
						m_workstationsListBox.EndUpdate();
					}
				}
			}
		}
	}
}
