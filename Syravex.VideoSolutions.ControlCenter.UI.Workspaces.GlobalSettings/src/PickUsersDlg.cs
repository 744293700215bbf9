/*
 * Dialog that lists users as checkboxes and reports which are ticked. AllUsers must be set first:
 * it fills the list in display order. Assigning Users then ticks the matching entries and moves
 * them to the top, and reading Users returns the ticked ones keyed by Id. The null check on
 * m_allUsers is what enforces that call order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	public partial class PickUsersDlg : ControlCenterForm
	{
		Dictionary<String, UserSecurityEntity> m_allUsers;

		public PickUsersDlg()
		{
			InitializeComponent();

			// Drops the designer's placeholder entries and turns sorting off, so the order the
			// Users setter builds is kept.
			m_usersListBox.Sorted = false;
			m_usersListBox.Items.Clear();
		}

		public Dictionary<String, UserSecurityEntity> AllUsers
		{
			set
			{
				m_usersListBox.BeginUpdate();
				// Sorting is on only while adding, so entries land in display order; it is
				// switched off again at the end.
				m_usersListBox.Sorted = true;

				m_allUsers = value;
				m_usersListBox.Items.Clear();

				foreach (UserSecurityEntity user in value.Values)
				{
					m_usersListBox.Items.Add(user, false);
				}

				m_usersListBox.Sorted = false;
				m_usersListBox.EndUpdate();
			}
		}

		public Dictionary<String, UserSecurityEntity> Users
		{
			get
			{
				Dictionary<String, UserSecurityEntity> users = new Dictionary<String, UserSecurityEntity>(m_usersListBox.CheckedItems.Count);

				// Two ticked users with the same Id would make Add throw.
				foreach (UserSecurityEntity user in m_usersListBox.CheckedItems)
				{
					users.Add(user.Id, user);
				}

				return users;
			}
			set
			{
				if (m_allUsers == null)
				{
					throw new Exception("Must set AllUsers before assigning users.");
				}

				m_usersListBox.BeginUpdate();

				for (int i = 0; i < m_usersListBox.Items.Count; ++i)
				{
					m_usersListBox.SetItemChecked(i, false);
				}

				foreach (UserSecurityEntity user in value.Values)
				{
					// Linear search by Id: the first match is ticked, and users that are not in
					// the list are skipped.
					for (int i = 0; i < m_usersListBox.Items.Count; ++i)
					{
						UserSecurityEntity user2 = m_usersListBox.Items[i] as UserSecurityEntity;

						if (user.Id == user2.Id)
						{
							m_usersListBox.SetItemChecked(i, true);
							break;
						}
					}
				}


				// Moves the ticked items to the top and keeps their relative order; j is the next
				// free top slot. For [A,B,C,D] with B and D ticked, B goes to 0 and D to 1, giving
				// [B,D,A,C]. Removing an item loses its tick, so the tick is set again at j.
				int j = 0;
				{
					CheckedListBox chk = m_usersListBox;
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
						m_usersListBox.EndUpdate();
					}
				}
			}
		}
	}
}
