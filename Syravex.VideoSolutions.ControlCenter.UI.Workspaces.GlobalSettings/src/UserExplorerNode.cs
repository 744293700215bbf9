/*
 * Wraps a HierarchicalEntity in a tree node that shows the entity's name and picks an icon from
 * the entity's kind and state. The constructor stores the entity in Tag, and both the Entity
 * property and the icon logic read it back from there. Update re-reads the name and reruns the
 * icon choice after the entity has changed. Security entities are split into users, keyboards,
 * special groups and security groups. Under Windows authentication, unmapped groups get distinct
 * icons.
 */
using System.Windows.Forms;
using Syravex.VideoSolutions.Collections;
using Syravex.VideoSolutions.ControlCenter.Core;
using Syncfusion.Windows.Forms.Tools;
using Syravex.VideoSolutions.ControlCenter.UI.Controls;
using Syravex.VideoSolutions.Diagnostics.Logging;

namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
	/// <remarks>
	/// This node type is used
	/// in user management tree only
	/// </remarks>
    public class UserExplorerNode : TreeNodeAdv
	{
        /// <summary>
        /// Shared by all nodes; it is used only to report entity types that SetIcon cannot match.
        /// </summary>
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();

        const short ICON_USER_OLD = 0;
        const short ICON_UNMAPPED_USER_OLD = 1;
        const short ICON_GROUP_OLD = 2;
        const short ICON_UNMAPPED_GROUP_OLD = 3;
        const short ICON_KEYBOARD_OLD = 4;
        const short ICON_GLOBAL_GROUP_OLD = 5;
        const short ICON_UNMAPPED_GLOBAL_GROUP_OLD = 6;
        const short ICON_WORKSTATION_OLD = 7;
        const short ICON_RECIPIENT_GROUP_OLD = 8;

		/// <summary>
		/// These values go into LeftImageIndices, so each one must match a position in the image
		/// list the tree draws from.
		/// </summary>
		const short ICON_USER = 9;
        const short ICON_WORKSTATION = 10;
		const short ICON_KEYBOARD = 11;
        const short ICON_ALL_KEYBOARDS = 12;
        const short ICON_ALL_WORKSTATIONS = 13;
        const short ICON_ALL_GLOBAL_USERS = 14;
        const short ICON_GROUP = 15;
        const short ICON_GROUP_UNMAPPED = 16;
        const short ICON_ALL_GLOBAL_USERS_UNMAPPED = 17;
		const short ICON_USER_UNMAPPED = 18;
		const short ICON_GLOBAL_USER_UNMAPPED = 19;
        const short ICON_GLOBAL_USER = 20;
        const short ICON_ALARM_RECIPIENTS = 21;
        const short ICON_ALARM_RECIPIENT = 22;
        /// <summary>
        /// Constructor
        /// </summary>
		public UserExplorerNode(HierarchicalEntity entity)
		{
			// Tag must be set before SetIcon runs, because SetIcon reads the entity through the
			// Entity property, which reads Tag. A null entity throws here at entity.Name.
			Tag = entity;
			Text = entity.Name;
			SetIcon();
        }

		/// <summary>
		/// Return the entity of this node as hierarchical entity.
		/// </summary>
		/// <returns>
		/// HierarchicalEntity.
		/// </returns>
		public HierarchicalEntity Entity
		{
			get
			{
				// The "as" cast yields null if Tag was replaced by something that is not a
				// HierarchicalEntity. Update would then throw at Entity.Name.
				return Tag as HierarchicalEntity;
			}
		}


		/// <summary>
        /// Update the node and its icon.
        /// </summary>
        public void Update()
        {
            // Call this after the entity's name, active state or mapping changes, so the node
            // shows the new text and icon.
            Text = Entity.Name;
            SetIcon();
        }

		/// <summary>
		/// Set the icon depends on the type of node
		/// </summary>
		private void SetIcon()
		{
			if (Entity is SecurityEntity)
			{
				SecurityEntity entity = Entity as SecurityEntity;
                if (entity.IsUser)
                {
                    // This relies on every entity that reports IsUser being a UserSecurityEntity.
                    // Otherwise the cast yields null and reading IsActive throws.
                    if ((entity as UserSecurityEntity).IsActive)
                    {                        
                        LeftImageIndices = new int[] { ICON_USER };
                    }
                    else
                    {
                        LeftImageIndices = new int[] { ICON_USER_UNMAPPED };
                    }
                }
                else if (entity.IsKeyboard)
                {                    
                    LeftImageIndices = new int[] { ICON_KEYBOARD };
                }
                else if (entity.IsSpecialGroup)
                {
                    // The order of the checks matters, because the first matching flag wins. A
                    // special group that matches none of the three gets the plain group icon.
                    if (entity.IsAllKeyboardsGroup)
                    {                        
                        LeftImageIndices = new int[] { ICON_ALL_KEYBOARDS };
                    }
                    else if (entity.IsAllWorkstationsGroup)
                    {                        
                        LeftImageIndices = new int[] { ICON_ALL_WORKSTATIONS };
                    } 
                    else if (entity.IsAllRecipientGroups)
                    {                        
                        LeftImageIndices = new int[] { ICON_ALARM_RECIPIENTS };
                    }
                    else
                    {                        
                        LeftImageIndices = new int[] { ICON_GROUP };
                    }
                }
                else if (entity.IsSecurityGroup)
                {
                    if (entity.IsGlobalSecurityGroup)
                    {
                        // The unmapped icon applies only under Windows authentication. With any
                        // other authentication, an unmapped global group still gets
                        // ICON_ALL_GLOBAL_USERS.
                        if (UserManager.IsWindowsAuthentication() && !(entity as GroupSecurityEntity).IsMapped())
                        {                            
                            LeftImageIndices = new int[] { ICON_ALL_GLOBAL_USERS_UNMAPPED };
                        }
                        else
                        {                            
                            LeftImageIndices = new int[] { ICON_ALL_GLOBAL_USERS };
                        }
                    }
                    else
                    {
                        // This follows the same rule for ordinary security groups. For example, a
                        // group whose IsMapped() is false shows ICON_GROUP_UNMAPPED only when
                        // Windows authentication is on.
                        if (UserManager.IsWindowsAuthentication() && !(entity as GroupSecurityEntity).IsMapped())
                        {                            
                            LeftImageIndices = new int[] { ICON_GROUP_UNMAPPED };
                        }
                        else
                        {                            
                            LeftImageIndices = new int[] { ICON_GROUP };
                        }
                    }
                }
			}
            else if (Entity is WorkstationEntity)
            {                
                LeftImageIndices = new int[] { ICON_WORKSTATION };
            }
            else if (Entity is RecipientGroupEntity)
            {                
                LeftImageIndices = new int[] { ICON_ALARM_RECIPIENT };
            }
            else
            {
                // No icon is assigned here, so the node keeps whatever LeftImageIndices it already
                // had. A SecurityEntity that matches none of the flags above also gets no icon,
                // and nothing is logged for it.
                m_logger.Error(string.Format("Unsupported member type: {0}", Entity.GetType()));
            }
		}
	}
}
