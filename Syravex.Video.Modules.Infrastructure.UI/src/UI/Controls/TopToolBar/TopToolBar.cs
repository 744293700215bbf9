/*
 * Builds the top toolbar's designed layout, then loads the logo image by file name through
 * ReviewHelper and sets it as the background of the logo panel. The image must be set after
 * InitializeComponent, which creates pnlLogo.
 */
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls.TopToolBar
{
    public partial class TopToolBar : UserControl
    {
        public TopToolBar()
        {
            InitializeComponent();
            pnlLogo.BackgroundImage = ReviewHelper.Instance.GetImage("TransparentLogo.gif");
        }
    }
}
