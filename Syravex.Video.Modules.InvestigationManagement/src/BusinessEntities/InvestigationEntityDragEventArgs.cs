/*
 * Event data for dragging an investigation entity, pairing the player involved with the
 * investigation tree node being dragged. The constructor stores both references unchecked, and the
 * properties can swap either one afterwards.
 */
using System;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.InvestigationManagement.Entities;

namespace Syravex.Video.Modules.InvestigationManagement.BusinessEntities
{
        public class InvestigationEntityDragEventArgs : EventArgs
        {
                private IPlayer m_Player;
                private InvestigationTreeNode m_InvestigationTreeNode;

                /// <summary>
                /// Handlers should expect either value to be null, since the constructor accepts
                /// nulls without complaint.
                /// </summary>
                public InvestigationEntityDragEventArgs(IPlayer player , InvestigationTreeNode treenode) 
                {
                        m_Player = player;
                        m_InvestigationTreeNode = treenode;
                }
                public IPlayer Player
                {
                        get { return m_Player; }
                        set { m_Player = value; }
                }

                public InvestigationTreeNode InvestigationTreeNode
                {
                        get { return m_InvestigationTreeNode; }
                        set { m_InvestigationTreeNode = value; }
                }
                
        }
}
