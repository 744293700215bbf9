/*
 * Orders tree nodes by the text of one sub-item column, as a non-generic IComparer. Nodes that
 * have no sub-item at that index sort after nodes that have one.
 */
using System;
using System.Collections.Generic;
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface.UI
{
    public class NGCustomTreeLostComparer : System.Collections.IComparer
    { 
	/// <summary>
	/// Index into SubItems whose text is compared. The default 1 skips index 0.
	/// </summary>
	private int columnNumber = 1;

    public int ColumnNumber
    {
        get { return columnNumber; }
        set { columnNumber = value; }
    }


	public virtual int Compare(object x, object y)
	{
        TreeNodeAdv node1 =x as TreeNodeAdv;
        TreeNodeAdv node2 =y as TreeNodeAdv;


        // A node has the column only when SubItems.Count > columnNumber. With ColumnNumber 1, a
        // node with one sub-item lacks it. Two nodes that both lack it compare equal, and a node
        // lacking it returns 1 so it sorts after one that has it.
        if (node1.SubItems.Count <= columnNumber && node2.SubItems.Count <= columnNumber)
        {
            return 0;
        }
        else if (node1.SubItems.Count <= columnNumber && node2.SubItems.Count > columnNumber)
        {
            return 1;
        }
        else if (node1.SubItems.Count > columnNumber && node2.SubItems.Count <= columnNumber)
        {
            return -1;
        }
        else
        {
            // Both nodes have the column, so the result is the culture-sensitive string comparison
            // of the two sub-item texts.
            return node1.SubItems[columnNumber].Text.CompareTo(node2.SubItems[columnNumber].Text);
        }
        
        
	}
    }
}
