/*
 * Provides the presenter for the timeline host and an ElementHost that hands keys to its parent.
 * KeyPreviewEnabledElementHost forwards command keys that the hosted WPF content does not process
 * to the parent window. This lets the surrounding Windows Forms UI still react to them.
 */
using System;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Timeline.ViewModel;


namespace Syravex.Video.Modules.Timeline
{
    public class TimelineViewHostPresenter : Presenter<TimelineViewHost>
    {
        public override void OnViewReady()
        {
            base.OnViewReady();
        }

        public void OnCloseView()
        {
            CloseView();
        }
    }


    public class KeyPreviewEnabledElementHost : ElementHost
    {
        public KeyPreviewEnabledElementHost()
        {
            // The host itself is skipped when tabbing, so focus moves through the WPF content
            // instead.
            this.TabStop = false;          }

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message m, System.Windows.Forms.Keys keyData)
        {
          
            bool result = base.ProcessCmdKey(ref m, keyData);

            // An unprocessed key is re-sent to the parent window with the same message and
            // parameters, but the base result is still returned; Parent must be non-null here.
            if (result == false)
                SendMessage(Parent.Handle, m.Msg, m.WParam, m.LParam);

            return result;
        }
    }
}
