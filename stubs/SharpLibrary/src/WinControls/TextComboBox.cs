// Part of the SharpLibrary stand-in (see ImageListEx.cs), written from 019's ExtendedComboBox
// adapter, which fills one of these with items shown by their text and selects among them.
using System.Windows.Forms;

namespace SharpLibrary.WinControls
{
    /// <summary>
    /// A combo box whose items are shown by their text.
    /// </summary>
    public class TextComboBox : ComboBox
    {
    }
}
