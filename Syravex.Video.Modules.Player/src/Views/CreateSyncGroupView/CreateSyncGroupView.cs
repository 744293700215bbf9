/*
 * A WinForms control that lists players in a checked list box and passes the checked ones to its
 * presenter when the user confirms. The presenter is injected through the Presenter property,
 * which links it back to this view. ShowPlayers fills the list. OK collects the checked entries,
 * calls KeepPlayers and closes the hosting form with OK; Cancel closes it without calling the
 * presenter.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Player.UIEntities;

namespace Syravex.Video.Modules.Player
{
    /// <summary>
    /// The "create sync group" dialog: lists the players that can join the clicked player's group,
    /// each checked item joins it. OK leaves only the checked players in the presenter's list.
    /// </summary>
    [SmartPart]
    public class CreateSyncGroupView : UserControl
    {
        /// <summary>
        /// The OK handler uses this field, so it must be set before OK can be pressed.
        /// </summary>
        private CreateSyncGroupViewPresenter m_Presenter;
        private CheckedListBox m_PlayersList;
        private Button m_OkButton;
        private Button m_CancelButton;

        /// <summary>
        /// Creates the dialog's controls.
        /// </summary>
        public CreateSyncGroupView()
        {
            m_PlayersList = new CheckedListBox();
            // One click toggles an item's check instead of only selecting it first.
            m_PlayersList.CheckOnClick = true;
            m_PlayersList.Dock = DockStyle.Top;
            m_PlayersList.Height = 160;
            m_PlayersList.Name = "m_PlayersList";
            m_OkButton = new Button();
            m_OkButton.Name = "m_OkButton";
            m_OkButton.Text = ReviewLocalizationManager.Instance.LocalizeString("OK");
            // The buttons sit under the list, which is docked at the top and 160 high: y 170
            // leaves a 10-pixel gap, inside the 310 by 200 size set below.
            m_OkButton.SetBounds(150, 170, 75, 23);
            m_OkButton.Click += new EventHandler(m_OkButton_Click);
            m_CancelButton = new Button();
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            m_CancelButton.SetBounds(230, 170, 75, 23);
            m_CancelButton.Click += new EventHandler(m_CancelButton_Click);
            Controls.Add(m_OkButton);
            Controls.Add(m_CancelButton);
            Controls.Add(m_PlayersList);
            Size = new System.Drawing.Size(310, 200);
        }

        /// <summary>
        /// The presenter, which holds the players.
        /// </summary>
        [CreateNew]
        public CreateSyncGroupViewPresenter Presenter
        {
            get { return m_Presenter; }
            set
            {
                m_Presenter = value;
                // Passing null throws here, because View is set on the value at once.
                m_Presenter.View = this;
            }
        }

        /// <summary>
        /// Shows the players to choose from, none checked.
        /// </summary>
        public void ShowPlayers(IList<IPlayer> players)
        {
            // Clearing first means a repeat call replaces the items rather than appending, and
            // every item starts unchecked.
            m_PlayersList.Items.Clear();
            foreach (IPlayer player in players)
            {
                m_PlayersList.Items.Add(new ExtendedListBoxItem(player));
            }
        }

        private void m_OkButton_Click(object sender, EventArgs e)
        {
            List<IPlayer> chosen = new List<IPlayer>();
            // Only checked entries are listed here. The cast holds because ShowPlayers adds only
            // ExtendedListBoxItem. If nothing is checked, KeepPlayers gets an empty list.
            foreach (ExtendedListBoxItem item in m_PlayersList.CheckedItems)
            {
                chosen.Add(item.Player);
            }
            m_Presenter.KeepPlayers(chosen);
            // Setting DialogResult closes a form shown modally.
            ParentForm.DialogResult = DialogResult.OK;
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            // The presenter is not called, so nothing chosen here reaches it.
            ParentForm.DialogResult = DialogResult.Cancel;
        }
    }
}
