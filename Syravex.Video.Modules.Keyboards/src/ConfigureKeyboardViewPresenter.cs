/*
 * Drives the keyboard configuration view once it is ready. It fills the serial-port combo from the
 * machine's port names, picks a keyboard picture from the view's image list, and appends a row to
 * the basic-settings table. It reaches the screen only through IConfigureKeyboardView's control
 * properties.
 */
using System.Data;
using System.IO.Ports;
using Syravex.Video.Modules.Infrastructure.Interface;

namespace Syravex.Video.Modules.Keyboards
{
    public class ConfigureKeyboardViewPresenter : Presenter<IConfigureKeyboardView>
    {

        #region public methods
        public override void OnViewReady()
        {
            base.OnViewReady();
            FillListOfSerialPorts();
            DisplayKeyboard();
            FillBasicSettings();
        }

        public void FillBasicSettings()
        {
            // Tables[0] is the view's three-column Table1. Each call appends one more row, with
            // all three cells set to the same literal.
            DataRow dt = View.DsBasicSettings.Tables[0].NewRow();
            dt[0] = "asd";
            dt[1] = "asd";
            dt[2] = "asd";
            View.DsBasicSettings.Tables[0].Rows.Add(dt);
            View.DgBasicSettings.Refresh();
        }

        public void DisplayKeyboard()
        {
            // The designer sets this label to "label1" and nothing shown changes it, so index 1 is
            // chosen; an empty label picks index 0. Both indexes must exist in the image list.
            if (View.LabelActive.Text == "")
            {
                View.PictureKeyboard.Image = View.ImageList.Images[0];
            }
            else
            {
                View.PictureKeyboard.Image = View.ImageList.Images[1];
            }
        }
        #endregion

        #region private methods
        private void FillListOfSerialPorts()
        {
            // Entries are added in the order GetPortNames returns them, and a second call would
            // add them again.
            string[] allPorts = SerialPort.GetPortNames();

            foreach (string port in allPorts)
            {
                View.ComboPorts.Items.Add(port);
            }
            // With no ports the combo stays empty with no selection; setting SelectedIndex to 0 on
            // an empty list would throw.
            if (View.ComboPorts.Items.Count > 0)
            {
                View.ComboPorts.SelectedIndex = 0;
            }
        }

        #endregion

        #region actions
        public void OnCloseView()
        {
            CloseView();
        }

        internal void HelpRequested()
        {

        }
        #endregion
    }
}
