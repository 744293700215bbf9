/*
 * Contract ConfigureKeyboardViewPresenter uses to reach the configure view's controls: the port
 * combo, the active-keyboard label and picture, the image list, both settings grids and their data
 * sets.
 */
namespace Syravex.Video.Modules.Keyboards
{
    using System.Data;
    using System.Windows.Forms;

    public interface IConfigureKeyboardView
    {
        ComboBox ComboPorts { get; set; }
        Label LabelActive { get; set; }
        PictureBox PictureKeyboard { get; set; }
        ImageList ImageList { get; set; }
        DataGridView DgBasicSettings { get; set; }
        DataGridView DgAdvancedSettings { get; set; }
        DataSet DsBasicSettings { get; set; }
        DataSet DsdvancedSettings { get; set; }
    }
}
