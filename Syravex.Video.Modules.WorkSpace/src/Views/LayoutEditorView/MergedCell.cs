/*
 * Holds one cell changed by a merge, which WorkSpaceLayoutConfigurator pushes on its undo stack
 * and writes back as arr[Y][X] = Value: X is the cell's column, Y its row and Value the id it held
 * before.
 */
using System.Windows.Forms;
using System.Xml.XPath;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.Utility;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.UI;

using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.WorkSpace.Views.LayoutEditorView
{
    public class MergedCell
    {
        int m_X = 0,
            m_Y = 0,
            m_Value = 0;

        public int X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public int Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public int Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
    }
}
