/*
 * Contract that exposes the PTZ toolbar's controls as settable properties, so a presenter can
 * reach and replace each button directly instead of going through wrapper methods. Focus and iris
 * use plus/minus buttons, while presets and patterns each have their own drop-down image button
 * next to the separate pattern button. The lock button sits beside an image list of its own.
 * Beyond the controls, the view only offers a visibility toggle for the whole toolbar and a way to
 * show a message.
 */
using System.Windows.Forms;

using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.Video.Modules.Infrastructure.Interface.UI;

namespace Syravex.Video.Modules.Ptz
{
    public interface IPtzToolBarView
    {
        NGImageButton MenuBtn
        {
            get;
            set;
        }

        NGImageButton PtzLockBtn
        {
            get;
            set;
        }

        NGPlusMinusButton FocusButton
        {
            get;
            set;
        }

        NGPlusMinusButton IrisButton
        {
            get;
            set;
        }

        NGDropDownImageButton PatternBtn
        {
            get;
            set;
        }

        NGDropDownImageButton CmbPresets
        {
            get;
            set;
        }

        NGDropDownImageButton CmbPatterns
        {
            get;
            set;
        }
        
        ImageList PtzLockImages
        {
            get;
            set;
        }

        ToolStrip PtzToolStrip
        {
            get;
            set;
        }

        NGImageButton AuxiliaryBtn
        {
            get;
            set;
        }

        void SetVisibility(bool enable);

        void ShowMessage(string message);
    }
}
