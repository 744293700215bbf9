/*
 * Contract for an add-keyboard view: its keyboard picture, lists of supported and active
 * keyboards, left, right and close buttons, and an image list.
 */
using System.Windows.Forms;


namespace Syravex.Video.Modules.Keyboards
{
    public interface IAddNewKeyboardView
    {
        PictureBox PictureKeyboard { get; set; }
        ListBox ListSupportedKeyboards { get; set; }
        ListBox ListActiveKeyboard { get; set; }
        Button BtnLeft { get; set; }
        Button BtnRight { get; set; }

        Button BtnClose { get; set; }
        ImageList ImageList { get; set; }

    }
}
