/*
 * Shows a custom modal message dialog in place of the standard message box, with localized text
 * and up to three right-aligned buttons. Both static ShowMessage overloads first move themselves
 * onto the UI thread through the control that ReviewHelper supplies. When error messages are
 * switched off, they can skip the dialog, log the text and return an affirmative result instead.
 * Otherwise they build a new instance, whose constructor also refreshes the shared static action
 * catalog, and PrepareDialog fills in message, icon and buttons before placing the form. The
 * overload without an owner also writes errors and warnings to the client log, and the catalog can
 * veto its dialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Summary description for ExtendedMessage.
    /// </summary>
    public class ExtendedMessageBox : System.Windows.Forms.Form
    {

        #region Fields

        /// <summary>
        /// Shared by every caller on every thread; when false, error-style messages are logged and
        /// answered automatically instead of shown. Only the ShowErrorMessages setter changes it.
        /// </summary>
        private static bool m_ShowErrorMessages = true;
        private static ExtendedMessageBox m_Instance;
        private System.Windows.Forms.Control m_UISyncContextControl;

        /// <summary>
        /// Static and overwritten by each constructor call, so it holds whatever the most recently
        /// built dialog found; when the lookup throws it keeps its earlier value, or stays null.
        /// </summary>
        private static IActionCatalogService _ActionCatalog = null;
        
        #endregion //Fields


        #region Delegates

        /// <summary>
        /// Each delegate matches one ShowMessage signature so that overload can pass itself to
        /// Control.Invoke.
        /// </summary>
        public delegate DialogResult ShowMessageDelegate1(IWin32Window owner, string message, MessageBoxButtons buttons, MessageBoxIcon icon);
        public delegate DialogResult ShowMessageDelegate2(string message, MessageBoxButtons buttons, MessageBoxIcon icon);
        public delegate DialogResult ShowMessageDelegate3(string message, string caption, MessageBoxButtons buttons, MessageBoxIcon icon);

        #endregion //Delegates


        #region UI Controls

        private PictureBox m_MessageIcon;
        private Label m_MessageHolder;
        private XPButton m_LeftButton;
        private XPButton m_RightButton;
        private XPButton m_MiddleButton;

        #endregion //UI Controls


        #region C'Tor/D'Tor
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Initializes a new instance of the ExtendedMessageBox.
        /// </summary>
        public ExtendedMessageBox()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // Accessible and control names are set after InitializeComponent so they replace the
            // designer values.
            m_MiddleButton.AccessibleName = "OKButtonAccessible";
            m_RightButton.Name = "m_RightButton";
            m_RightButton.AccessibleName = "m_RightButton";
            m_LeftButton.AccessibleName = "YesButtonAccessible";

            try
            {
                // Any failure in the service lookup is swallowed; the dialog still works, and the
                // ShowMessage overload without an owner skips the catalog check while the field is
                // null.
                _ActionCatalog = ReviewHelper.Instance.WorkItem.RootWorkItem.Services.Get<IActionCatalogService>();
            }
            catch (Exception)
            { }
                
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Designer components are released only on an explicit dispose; the base call runs
                // in both cases.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion C'Tor/D'Tor

        #region Public Methods and Properties

        /// <summary>
        /// Method for displaying the dialog
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static DialogResult ShowMessage(IWin32Window owner, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            // Off the UI thread the call is re-issued on it through Invoke, which blocks until the
            // dialog closes; the re-entered call sees InvokeRequired as false and runs the rest
            // normally. With no sync control the dialog is shown on the calling thread.
            if (UISyncContextControl != null && UISyncContextControl.InvokeRequired)
            {
                ShowMessageDelegate1 d = new ShowMessageDelegate1(ShowMessage);
                return (DialogResult)UISyncContextControl.Invoke(d, owner, message, buttons, icon);
            }

            // Because Exclamation equals Warning and Asterisk equals Information in the enum, this
            // also covers warning and information icons. Suppression answers OK for OK or OKCancel
            // and Yes for YesNo or YesNoCancel; for AbortRetryIgnore or RetryCancel nothing is
            // returned here, so control falls through and the dialog is shown even when
            // suppressed.
            if (icon == MessageBoxIcon.Error || icon == MessageBoxIcon.Exclamation || icon == MessageBoxIcon.Asterisk)
            {
                if (!m_ShowErrorMessages)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error Message hidden: " + message);

                    if ((buttons == MessageBoxButtons.OK) || (buttons == MessageBoxButtons.OKCancel))
                    {
                        return DialogResult.OK;
                    }
                    if ((buttons == MessageBoxButtons.YesNo) || (buttons == MessageBoxButtons.YesNoCancel))
                    {
                        return DialogResult.Yes;
                    }
                }
            }
            
            ExtendedMessageBox mbox = new ExtendedMessageBox();
            PrepareDialog(mbox, message, buttons, icon);
            // Each button's DialogResult was set in AddButtonsToMessageBox, so the clicked
            // button's value is what ShowDialog returns; passing the owner makes the dialog modal
            // to that window.
            return mbox.ShowDialog(owner);
        }


        /// <summary>
        /// Method for displaying the dialog
        /// </summary>
        /// <param name="message"></param>
        /// <param name="buttons"></param>
        /// <param name="icon"></param>
        /// <returns></returns>
        public static DialogResult ShowMessage(string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            if (UISyncContextControl != null && UISyncContextControl.InvokeRequired)
            {
                ShowMessageDelegate2 d = new ShowMessageDelegate2(ShowMessage);
                return (DialogResult)UISyncContextControl.Invoke(d, message, buttons, icon);
            }

            // Unlike the overload that takes an owner, Asterisk (Information) is not checked here,
            // so information messages are shown even when error messages are switched off.
            if (icon == MessageBoxIcon.Error || icon == MessageBoxIcon.Exclamation)
            {
                if (!m_ShowErrorMessages)
                {
                    ReviewHelper.Instance.WriteToLog(TraceLevel.Error, "Error Message hidden: " + message);
                    // Hidden messages still reach the client log at the level from
                    // ConvertIconToTraceLevel; for example, Exclamation maps to Warning.
                    ReviewHelper.Instance.WriteToClientLog(ConvertIconToTraceLevel(icon), message);
                    
                    if ((buttons == MessageBoxButtons.OK) || (buttons == MessageBoxButtons.OKCancel))
                    {
                        return DialogResult.OK;
                    }
                    if ((buttons == MessageBoxButtons.YesNo) || (buttons == MessageBoxButtons.YesNoCancel))
                    {
                        return DialogResult.Yes;
                    }
                }
            }
            
            
            // The instance is created before the catalog check because its constructor is what
            // loads _ActionCatalog; moving the check above this line would read a stale or null
            // field on the first call.
            ExtendedMessageBox mbox = new ExtendedMessageBox();
            //log to client when showing message box with error or warning icon
            if (ConvertIconToTraceLevel(icon) == TraceLevel.Error || icon == MessageBoxIcon.Exclamation) //Stop = Hand, Warning = Exclamation, Error = Hand, Question = Question, Information = Asterisk
            {
                ReviewHelper.Instance.WriteToClientLog(ConvertIconToTraceLevel(icon), message);

                if (_ActionCatalog != null)
                {
                    // If the catalog refuses the action, no dialog is shown and Abort is returned
                    // whatever buttons were requested.
                    if (!_ActionCatalog.CanExecute("LogMessageBoxRequested"))
                    {
                        return DialogResult.Abort;
                    }
                    _ActionCatalog.Execute("LogMessageBoxRequested", ReviewHelper.Instance.WorkItem.RootWorkItem, null, null);
                }

            }

            PrepareDialog(mbox, message, buttons, icon);
            return mbox.ShowDialog();
        }

        /// <summary>
        /// Only four cases are listed because the other icon names are aliases of the same values:
        /// Asterisk reaches Information, Exclamation reaches Warning, and Hand and Stop reach
        /// Error. None, and any undefined value, fall to Verbose.
        /// </summary>
        private static TraceLevel ConvertIconToTraceLevel(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Information:
                case MessageBoxIcon.Question:
                    return TraceLevel.Info;

                case MessageBoxIcon.Error:
                    return TraceLevel.Error;

                case MessageBoxIcon.Warning:
                    return TraceLevel.Warning;

                default:
                    return TraceLevel.Verbose;

            }
        }

        /// <summary>
        /// The location is computed from the form's size after the content is set, and
        /// StartPosition must become Manual, or the CenterScreen value from InitializeComponent
        /// would override Location when the form is shown.
        /// </summary>
        [Action("LogMessageBoxRequested")]
        private static void PrepareDialog(ExtendedMessageBox mbox, string message, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            AddMessageToMessageBox(mbox, message);
            AddIconToMessageBox(mbox, icon);
            AddButtonsToMessageBox(mbox, buttons);

            Point target = MonitorHelper.GetDialogLocationToDisplay(mbox.Size);
            mbox.StartPosition = FormStartPosition.Manual;
            mbox.Location = target;
        }



        /// <summary>
        /// Buttons fill from the right: the right button is visible in every listed layout and
        /// carries the last choice, the middle one is added for two choices, and the left one only
        /// for three. A value with no case leaves all three as InitializeComponent created them.
        /// </summary>
        private static void AddButtonsToMessageBox(ExtendedMessageBox mbox, MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.AbortRetryIgnore:
                    mbox.m_LeftButton.Visible = true;
                    mbox.m_MiddleButton.Visible = true;
                    mbox.m_RightButton.Visible = true;
                    mbox.m_LeftButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Abort");
                    mbox.m_MiddleButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Retry");
                    mbox.m_RightButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Ignore");
                    mbox.m_LeftButton.DialogResult = DialogResult.Abort;
                    mbox.m_MiddleButton.DialogResult = DialogResult.Retry;
                    mbox.m_RightButton.DialogResult = DialogResult.Ignore;
                    break;

                case MessageBoxButtons.OK:
                    mbox.m_LeftButton.Visible = false;
                    mbox.m_MiddleButton.Visible = false;
                    mbox.m_RightButton.Visible = true;
                    mbox.m_RightButton.Text = ReviewLocalizationManager.Instance.LocalizeString("OK");
                    mbox.m_RightButton.DialogResult = DialogResult.OK;
                    break;

                case MessageBoxButtons.OKCancel:
                    mbox.m_LeftButton.Visible = false;
                    mbox.m_MiddleButton.Visible = true;
                    mbox.m_RightButton.Visible = true;
                    mbox.m_MiddleButton.Text = ReviewLocalizationManager.Instance.LocalizeString("OK");
                    mbox.m_RightButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");

                    // Only this layout resizes and repositions buttons through the localization
                    // manager; the middle button is moved after both sizes are set.
                    mbox.m_RightButton.Size = ReviewLocalizationManager.Instance.GetDynamicSize(mbox.m_RightButton, "Syravex.Video.Modules.Infrastructure.UI.Controls");
                    mbox.m_MiddleButton.Size = ReviewLocalizationManager.Instance.GetDynamicSize(mbox.m_MiddleButton, "Syravex.Video.Modules.Infrastructure.UI.Controls");
                    mbox.m_MiddleButton.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(mbox.m_MiddleButton, "Syravex.Video.Modules.Infrastructure.UI.Controls");

                    mbox.m_MiddleButton.DialogResult = DialogResult.OK;
                    mbox.m_RightButton.DialogResult = DialogResult.Cancel;
                    break;

                case MessageBoxButtons.RetryCancel:
                    mbox.m_LeftButton.Visible = false;
                    mbox.m_MiddleButton.Visible = true;
                    mbox.m_RightButton.Visible = true;
                    mbox.m_MiddleButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Retry");
                    mbox.m_RightButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
                    mbox.m_MiddleButton.DialogResult = DialogResult.Retry;
                    mbox.m_RightButton.DialogResult = DialogResult.Cancel;
                    break;

                case MessageBoxButtons.YesNo:
                    mbox.m_LeftButton.Visible = false;
                    mbox.m_MiddleButton.Visible = true;
                    mbox.m_RightButton.Visible = true;
                    mbox.m_MiddleButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Yes");
                    mbox.m_RightButton.Text = ReviewLocalizationManager.Instance.LocalizeString("No");
                    mbox.m_MiddleButton.DialogResult = DialogResult.Yes;
                    mbox.m_RightButton.DialogResult = DialogResult.No;
                    break;

                case MessageBoxButtons.YesNoCancel:
                    mbox.m_LeftButton.Visible = true;
                    mbox.m_MiddleButton.Visible = true;
                    mbox.m_RightButton.Visible = true;
                    mbox.m_LeftButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Yes");
                    mbox.m_MiddleButton.Text = ReviewLocalizationManager.Instance.LocalizeString("No");
                    mbox.m_RightButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
                    mbox.m_LeftButton.DialogResult = DialogResult.Yes;
                    mbox.m_MiddleButton.DialogResult = DialogResult.No;
                    mbox.m_RightButton.DialogResult = DialogResult.Cancel;
                    break;
            }


        }

        private static void AddMessageToMessageBox(ExtendedMessageBox mbox, string message)
        {
            // The caption is fixed for every dialog, and the message text itself is passed through
            // LocalizeString before display.
            mbox.Text = "VMS Review";
            mbox.m_MessageHolder.Text = ReviewLocalizationManager.Instance.LocalizeString(message); ;
        }

        private static void AddIconToMessageBox(ExtendedMessageBox mbox, MessageBoxIcon icon)
        {
            // Alias names share values, so Warning also handles Exclamation, Information handles
            // Asterisk, and Error handles Hand and Stop; the default is reached only by undefined
            // values and shows the error icon.
            switch (icon)
            {
                case MessageBoxIcon.Information:
                    mbox.m_MessageIcon.Image = SystemIcons.Information.ToBitmap();
                    break;

                case MessageBoxIcon.Warning:
                    mbox.m_MessageIcon.Image = SystemIcons.Exclamation.ToBitmap();
                    break;

                case MessageBoxIcon.Question:
                    mbox.m_MessageIcon.Image = SystemIcons.Question.ToBitmap();
                    break;

                case MessageBoxIcon.Error:
                    mbox.m_MessageIcon.Image = SystemIcons.Error.ToBitmap();
                    break;

                case MessageBoxIcon.None:
                    mbox.m_MessageIcon.Image = SystemIcons.Application.ToBitmap();
                    break;

                default:
                    mbox.m_MessageIcon.Image = SystemIcons.Error.ToBitmap();
                    break;
            }
        }
	
		/// <summary>
		/// Read from ReviewHelper on every access, so each ShowMessage check queries it twice.
		/// </summary>
		public static Control UISyncContextControl
		{
			get { return ReviewHelper.Instance.UISyncContextControl; }
		}

        /// <summary>
        /// Write-only and static, so setting it changes the behaviour of all later ShowMessage
        /// calls.
        /// </summary>
        public static bool ShowErrorMessages
        {
            set
            {
                m_ShowErrorMessages = value;
            }
        }
        
    #endregion  

		 #region InitializeComponent
        

        /// <summary>
        /// Builds a fixed 490 by 168 dialog with three 75 by 23 buttons at x 241, 322 and 403 on
        /// one row, anchored top-right. Fonts take their name from ReviewHelper, so it must be
        /// ready before any dialog is constructed. TopMost keeps the box above other windows.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExtendedMessageBox));
			this.m_MessageIcon = new System.Windows.Forms.PictureBox();
			this.m_MessageHolder = new System.Windows.Forms.Label();
            m_LeftButton = new XPButton();
            m_RightButton = new XPButton();
            m_MiddleButton = new XPButton();
			((System.ComponentModel.ISupportInitialize)(this.m_MessageIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// m_MessageIcon
			// 
            this.m_MessageIcon.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(220)), ((System.Byte)(220)), ((System.Byte)(221)));
			this.m_MessageIcon.Location = new System.Drawing.Point(12, 54);
			this.m_MessageIcon.Name = "m_MessageIcon";
			this.m_MessageIcon.Size = new System.Drawing.Size(32, 32);
            this.m_MessageIcon.SizeMode = PictureBoxSizeMode.StretchImage;
			this.m_MessageIcon.TabIndex = 0;
			this.m_MessageIcon.TabStop = false;
			// 
			// m_MessageHolder
			// 
			this.m_MessageHolder.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.m_MessageHolder.Font = new System.Drawing.Font(ReviewHelper.Instance.NGFontName, 8.25F);
			this.m_MessageHolder.Location = new System.Drawing.Point(54, 18);
			this.m_MessageHolder.Name = "m_MessageHolder";
			this.m_MessageHolder.AccessibleName = "m_MessageHolder";
			this.m_MessageHolder.Size = new System.Drawing.Size(424, 104);
			this.m_MessageHolder.TabIndex = 1;
			this.m_MessageHolder.Text = "label1";
			this.m_MessageHolder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// m_LeftButton
			// 
            this.m_LeftButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.m_LeftButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_LeftButton.AutoFitText = false;
            this.m_LeftButton.BtnShape = emunType.BtnShape.Rectangle;
            this.m_LeftButton.BtnStyle = emunType.XPStyle.Blue;
            this.m_LeftButton.Font = new System.Drawing.Font(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.m_LeftButton.Location = new System.Drawing.Point(241, 133);
            this.m_LeftButton.Name = "m_LeftButton";
            this.m_LeftButton.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_LeftButton.Size = new System.Drawing.Size(75, 23);
            this.m_LeftButton.TabIndex = 56;
            this.m_LeftButton.ToolTip = null;
            this.m_LeftButton.UseVisualStyleBackColor = true;
			// 
			// m_RightButton
			// 
            this.m_RightButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.m_RightButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_RightButton.AutoFitText = false;
            this.m_RightButton.BtnShape = emunType.BtnShape.Rectangle;
            this.m_RightButton.BtnStyle = emunType.XPStyle.Blue;
            this.m_RightButton.Font = new System.Drawing.Font(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.m_RightButton.Location = new System.Drawing.Point(403, 133);
            this.m_RightButton.Name = "m_RightButton";
            this.m_RightButton.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_RightButton.Size = new System.Drawing.Size(75, 23);
            this.m_RightButton.TabIndex = 58;
            this.m_RightButton.ToolTip = null;
            this.m_RightButton.UseVisualStyleBackColor = true;
			// 
			// m_MiddleButton
			// 
            this.m_MiddleButton.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.m_MiddleButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.m_MiddleButton.AutoFitText = false;
            this.m_MiddleButton.BtnShape = emunType.BtnShape.Rectangle;
            this.m_MiddleButton.BtnStyle = emunType.XPStyle.Blue;
            this.m_MiddleButton.Font = new System.Drawing.Font(Syravex.Video.Modules.Infrastructure.Interface.Helpers.ReviewHelper.Instance.NGFontName, 8.25F, System.Drawing.FontStyle.Bold);
            this.m_MiddleButton.Location = new System.Drawing.Point(322, 133);
            this.m_MiddleButton.Name = "m_MiddleButton";
            this.m_MiddleButton.Shortcut = System.Windows.Forms.Shortcut.None;
            this.m_MiddleButton.Size = new System.Drawing.Size(75, 23);
            this.m_MiddleButton.TabIndex = 57;
            this.m_MiddleButton.ToolTip = null;
            this.m_MiddleButton.UseVisualStyleBackColor = true;
			// 
			// ExtendedMessageBox
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(220)), ((System.Byte)(220)), ((System.Byte)(221)));
			this.ClientSize = new System.Drawing.Size(490, 168);
			this.Controls.Add(this.m_LeftButton);
			this.Controls.Add(this.m_RightButton);
			this.Controls.Add(this.m_MiddleButton);
			this.Controls.Add(this.m_MessageHolder);
			this.Controls.Add(this.m_MessageIcon);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;  
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExtendedMessageBox";
            this.AccessibleName = "ExtendedMessageBox";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.TopMost = true;
			((System.ComponentModel.ISupportInitialize)(this.m_MessageIcon)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion
    }
}
