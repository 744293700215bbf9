/*
 * Lets the user pick an attachment type with six radio buttons and shows the matching detail view
 * in a deck workspace beside them. The constructor localizes the labels, sets each button's size
 * and location, and wires the handlers. Each handler forwards to a presenter Show method only when
 * its button becomes checked. The presenter arrives through the Presenter property, which links it
 * back to this view; it must be set before OnLoad, SetSize or any handler runs, since all of them
 * use _presenter. On load the view notifies the presenter, fires a global topic carrying the group
 * box, and shows the video view by default.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.InvestigationManagement
{
    [SmartPart()]
    public class AddAttachmentView : UserControl, IAddAttachmentView
    {
        /// <summary>
        /// Assigned only through the Presenter setter and null until then.
        /// </summary>
        private AddAttachmentViewPresenter _presenter;

        public AddAttachmentView()
        {
            // Must run first, because every following line reads controls that InitializeComponent
            // creates.
            InitializeComponent();
            radioButtonAlarm.Text = ReviewLocalizationManager.Instance.LocalizeString("Alarm");
            radioButtonFile.Text = ReviewLocalizationManager.Instance.LocalizeString("File");
            radioButtonPicture.Text = ReviewLocalizationManager.Instance.LocalizeString("Picture or Image");
            radioButtonPicture.AccessibleName = "radioButtonPicture";
            radioButtonFile.AccessibleName = "radioButtonFile";
            radioButtonInvestigation.AccessibleName = "radioButtonInvestigation";
            radioButtonPlayingItem.AccessibleName = "radioButtonPlayingItem";
            radioButtonAlarm.AccessibleName = "radioButtonAlarm";
            radioButtonVideo.Text = ReviewLocalizationManager.Instance.LocalizeString("Video");
            groupBoxAttachmentType.Text = ReviewLocalizationManager.Instance.LocalizeString("Attachment Type");
            
            // These two use the designer's Text as the lookup key, so editing that text changes
            // which string is localized.
            radioButtonPlayingItem.Text = ReviewLocalizationManager.Instance.LocalizeString(radioButtonPlayingItem.Text);
            radioButtonInvestigation.Text = ReviewLocalizationManager.Instance.LocalizeString(radioButtonInvestigation.Text);
           

            // Size and location for each button come from the localization manager, keyed by the
            // control and this module's name; these calls run after the Text assignments above.
            radioButtonVideo.Size = ReviewLocalizationManager.Instance.GetDynamicSize(radioButtonVideo, "Syravex.Video.Modules.InvestigationManagement");
            radioButtonVideo.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(radioButtonVideo, "Syravex.Video.Modules.InvestigationManagement");
            
            radioButtonAlarm.Size = ReviewLocalizationManager.Instance.GetDynamicSize(radioButtonAlarm, "Syravex.Video.Modules.InvestigationManagement");
            radioButtonAlarm.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(radioButtonAlarm, "Syravex.Video.Modules.InvestigationManagement");
            
            radioButtonFile.Size = ReviewLocalizationManager.Instance.GetDynamicSize(radioButtonFile, "Syravex.Video.Modules.InvestigationManagement");
            radioButtonFile.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(radioButtonFile, "Syravex.Video.Modules.InvestigationManagement");
            
            radioButtonPicture.Size = ReviewLocalizationManager.Instance.GetDynamicSize(radioButtonPicture, "Syravex.Video.Modules.InvestigationManagement");
            radioButtonPicture.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(radioButtonPicture, "Syravex.Video.Modules.InvestigationManagement");

            radioButtonPlayingItem.Size = ReviewLocalizationManager.Instance.GetDynamicSize(radioButtonPlayingItem, "Syravex.Video.Modules.InvestigationManagement");
            radioButtonPlayingItem.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(radioButtonPlayingItem, "Syravex.Video.Modules.InvestigationManagement");

            radioButtonInvestigation.Size = ReviewLocalizationManager.Instance.GetDynamicSize(radioButtonInvestigation, "Syravex.Video.Modules.InvestigationManagement");
            radioButtonInvestigation.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(radioButtonInvestigation, "Syravex.Video.Modules.InvestigationManagement");

            this.HelpRequested += AddAttachmentView_HelpRequested;
            // Wired after InitializeComponent, so the designer's initial Checked = true on
            // radioButtonVideo raises no handler while _presenter is still null.
            radioButtonAlarm.CheckedChanged += radioButtonAlarm_CheckedChanged;
            radioButtonFile.CheckedChanged += radioButtonFile_CheckedChanged;
            radioButtonInvestigation.CheckedChanged += radioButtonInvestigation_CheckedChanged;
            radioButtonPicture.CheckedChanged += radioButtonPicture_CheckedChanged;
            radioButtonPlayingItem.CheckedChanged += radioButtonPlayingItem_CheckedChanged;
            radioButtonVideo.CheckedChanged += radioButtonVideo_CheckedChanged;
            AttachmentDetailsWorkSpace.SmartPartActivated += AttachmentDetailsWorkSpace_SmartPartActivated;
            // Records the designer size (213x314) as a floor, which SetSize uses for the workspace
            // height.
            groupBoxAttachmentType.MinimumSize = groupBoxAttachmentType.Size;
            AttachmentDetailsWorkSpace.SizeChanged += AttachmentDetailsWorkSpace_SizeChanged;
        }

        /// <summary>
        /// Requires a "VideoAttachmentView" smart part in the presenter's WorkItem that is a
        /// Control. Example: if that part's minimum is 280x300, the workspace becomes 280 by
        /// max(314, 300) = 314. This control then becomes (237+280+10) by (max(16+314, 16+314)+10),
        /// which is 527x340.
        /// </summary>
        public void SetSize()
        {
            int width = ((Control)_presenter.WorkItem.SmartParts["VideoAttachmentView"]).MinimumSize.Width;
            int height = Math.Max(groupBoxAttachmentType.MinimumSize.Height, 
                                  ((Control)_presenter.WorkItem.SmartParts["VideoAttachmentView"]).MinimumSize.Height);
            DetailsWorskpace.Size = new System.Drawing.Size(width, height);

            this.Size = new System.Drawing.Size(DetailsWorskpace.Right + 10, Math.Max(groupBoxAttachmentType.Bottom, DetailsWorskpace.Bottom) + 10);
            // Each call to SetSize adds another subscription to this empty handler.
            groupBoxAttachmentType.SizeChanged += groupBoxAttachmentType_SizeChanged;
        }

        private void groupBoxAttachmentType_SizeChanged(object sender, System.EventArgs e)
        {
        }

        void AttachmentDetailsWorkSpace_SizeChanged(object sender, System.EventArgs e)
        { 
        }

        protected override void OnLoad(System.EventArgs eventArgs)
        {
            // Runs before base.OnLoad, so the presenter is ready before the Load event handlers
            // run.
            _presenter.OnViewReady();
            base.OnLoad(eventArgs);
            // Published with global scope and the group box wrapped in EventArgs, so subscribers
            // outside this WorkItem can reach the selection panel.
            _presenter.WorkItem.EventTopics["InvestigationAttachmentsViewOpened"].Fire(this, new
                                                                                                  EventArgs<GroupBox>(groupBoxAttachmentType), 
                                                                                                  _presenter.WorkItem, PublicationScope.Global);
            // Matches the designer default of radioButtonVideo being checked, because no
            // CheckedChanged fires for that initial state.
            _presenter.ShowVideoAttachmentView();
        }


        /// <summary>
        /// Delivered on the UI thread. A true value enables the type selection and false disables
        /// it, whatever the method name says.
        /// </summary>
        [EventSubscription("InvestigationVideoFilesSearched", ThreadOption.UserInterface)]
        public void OnlistViewInvestigationDoubleClicked(object sender, EventArgs<bool> args)
        {
            groupBoxAttachmentType.Enabled = args.Data;
        }

        /// <summary>
        /// F1 help is passed to the presenter and not handled here.
        /// </summary>
        void AddAttachmentView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        /// <summary>
        /// CheckedChanged fires both for the button being unchecked and the one being checked. This
        /// handler and the five below act only on the newly checked one; without that test, the
        /// previous view's Show would also run on every switch.
        /// </summary>
        void radioButtonInvestigation_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonInvestigation.Checked)
            {
                _presenter.ShowInvestigationAttachmentView();
            }
        }

        void radioButtonPlayingItem_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonPlayingItem.Checked)
            {
                _presenter.ShowPlayingItemAttachmentView();
            }
        }

        void radioButtonVideo_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonVideo.Checked)
            {
                _presenter.ShowVideoAttachmentView();
            }
        }

        void radioButtonAlarm_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonAlarm.Checked)
            {
                _presenter.ShowAlarmAttachmentView();
            }
        }

        void radioButtonFile_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonFile.Checked)
            {
                _presenter.ShowFileAttachmentView();
            }
        }

        void radioButtonPicture_CheckedChanged(object sender, System.EventArgs e)
        {
            if (radioButtonPicture.Checked)
            {
                _presenter.ShowImageAttachmentView();
            }
        }

        private void AttachmentDetailsWorkSpace_ControlAdded(object sender, ControlEventArgs e)
        {
           
        }

        private void AttachmentDetailsWorkSpace_SmartPartActivated(object sender, WorkspaceEventArgs e)
        {
        }

        /// <summary>
        /// The deck workspace where the chosen detail view appears. SetSize resizes it through this
        /// property.
        /// </summary>
        public DeckWorkspace DetailsWorskpace
        {
            get { return AttachmentDetailsWorkSpace; }
        }

        /// <summary>
        /// Exposes the type selection group box, the same one sent with the opened topic.
        /// </summary>
        public GroupBox GroupBoxWorkspace
        {
            get { return groupBoxAttachmentType; }
        }

        private void AttachmentDetailsWorkSpace_Click(object sender, System.EventArgs e)
        {

        }

        private void AddAttachmentView_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Also disposes the presenter, which was created for this view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        
        /// <summary>
        /// InitializeComponent never assigns this, so Dispose finds it null and skips it.
        /// </summary>
        private IContainer components;
        private GroupBox groupBoxAttachmentType;
        private DeckWorkspace AttachmentDetailsWorkSpace;
        private RadioButton radioButtonPlayingItem;
        private RadioButton radioButtonPicture;
        private RadioButton radioButtonFile;
        private RadioButton radioButtonAlarm;
        private RadioButton radioButtonVideo;
        private RadioButton radioButtonInvestigation;

        /// <summary>
        /// Places the group box at (16,16) and the workspace at (237,16), both 314 high, with the
        /// buttons stacked about 37 pixels apart; the constructor then replaces the buttons' sizes
        /// and locations.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxAttachmentType = new System.Windows.Forms.GroupBox();
            this.radioButtonInvestigation = new System.Windows.Forms.RadioButton();
            this.radioButtonPlayingItem = new System.Windows.Forms.RadioButton();
            this.radioButtonPicture = new System.Windows.Forms.RadioButton();
            this.radioButtonFile = new System.Windows.Forms.RadioButton();
            this.radioButtonAlarm = new System.Windows.Forms.RadioButton();
            this.radioButtonVideo = new System.Windows.Forms.RadioButton();
            this.AttachmentDetailsWorkSpace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.groupBoxAttachmentType.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAttachmentType
            // 
            this.groupBoxAttachmentType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.groupBoxAttachmentType.Controls.Add(this.radioButtonInvestigation);
            this.groupBoxAttachmentType.Controls.Add(this.radioButtonPlayingItem);
            this.groupBoxAttachmentType.Controls.Add(this.radioButtonPicture);
            this.groupBoxAttachmentType.Controls.Add(this.radioButtonFile);
            this.groupBoxAttachmentType.Controls.Add(this.radioButtonAlarm);
            this.groupBoxAttachmentType.Controls.Add(this.radioButtonVideo);
            this.groupBoxAttachmentType.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxAttachmentType.Location = new System.Drawing.Point(16, 16);
            this.groupBoxAttachmentType.Margin = new System.Windows.Forms.Padding(4);
            this.groupBoxAttachmentType.Name = "groupBoxAttachmentType";
            this.groupBoxAttachmentType.Padding = new System.Windows.Forms.Padding(4);
            this.groupBoxAttachmentType.Size = new System.Drawing.Size(213, 314);
            this.groupBoxAttachmentType.TabIndex = 0;
            this.groupBoxAttachmentType.TabStop = false;
            this.groupBoxAttachmentType.Text = "Attachment Type";
            // 
            // radioButtonInvestigation
            // 
            this.radioButtonInvestigation.AccessibleName = "radioButtonInvestigation";
            this.radioButtonInvestigation.Location = new System.Drawing.Point(12, 225);
            this.radioButtonInvestigation.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonInvestigation.Name = "radioButtonInvestigation";
            this.radioButtonInvestigation.Size = new System.Drawing.Size(173, 30);
            this.radioButtonInvestigation.TabIndex = 11;
            this.radioButtonInvestigation.Text = "Investigation";
            // 
            // radioButtonPlayingItem
            // 
            this.radioButtonPlayingItem.AccessibleName = "radioButtonPlayingItem";
            this.radioButtonPlayingItem.Location = new System.Drawing.Point(12, 188);
            this.radioButtonPlayingItem.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonPlayingItem.Name = "radioButtonPlayingItem";
            this.radioButtonPlayingItem.Size = new System.Drawing.Size(139, 30);
            this.radioButtonPlayingItem.TabIndex = 10;
            this.radioButtonPlayingItem.Text = "Playing item";
            // 
            // radioButtonPicture
            // 
            this.radioButtonPicture.Location = new System.Drawing.Point(12, 151);
            this.radioButtonPicture.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonPicture.Name = "radioButtonPicture";
            this.radioButtonPicture.Size = new System.Drawing.Size(173, 30);
            this.radioButtonPicture.TabIndex = 8;
            this.radioButtonPicture.Text = "Picture or Image";
            // 
            // radioButtonFile
            // 
            this.radioButtonFile.Location = new System.Drawing.Point(12, 114);
            this.radioButtonFile.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonFile.Name = "radioButtonFile";
            this.radioButtonFile.Size = new System.Drawing.Size(139, 30);
            this.radioButtonFile.TabIndex = 7;
            this.radioButtonFile.Text = "File";
            // 
            // radioButtonAlarm
            // 
            this.radioButtonAlarm.Location = new System.Drawing.Point(12, 78);
            this.radioButtonAlarm.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonAlarm.Name = "radioButtonAlarm";
            this.radioButtonAlarm.Size = new System.Drawing.Size(139, 30);
            this.radioButtonAlarm.TabIndex = 6;
            this.radioButtonAlarm.Text = "Alarm";
            // 
            // radioButtonVideo
            // 
            this.radioButtonVideo.AccessibleName = "radioButtonVideo";
            this.radioButtonVideo.Checked = true;
            this.radioButtonVideo.Location = new System.Drawing.Point(12, 41);
            this.radioButtonVideo.Margin = new System.Windows.Forms.Padding(4);
            this.radioButtonVideo.Name = "radioButtonVideo";
            this.radioButtonVideo.Size = new System.Drawing.Size(139, 30);
            this.radioButtonVideo.TabIndex = 5;
            this.radioButtonVideo.TabStop = true;
            this.radioButtonVideo.Text = "Video";
            // 
            // AttachmentDetailsWorkSpace
            // 
            this.AttachmentDetailsWorkSpace.AccessibleName = "AttachmentDetailsWorkSpace";
            this.AttachmentDetailsWorkSpace.Location = new System.Drawing.Point(237, 16);
            this.AttachmentDetailsWorkSpace.Margin = new System.Windows.Forms.Padding(4);
            this.AttachmentDetailsWorkSpace.Name = "AttachmentDetailsWorkSpace";
            this.AttachmentDetailsWorkSpace.Size = new System.Drawing.Size(965, 314);
            this.AttachmentDetailsWorkSpace.TabIndex = 1;
            this.AttachmentDetailsWorkSpace.Text = "deckWorkspace1";
            this.AttachmentDetailsWorkSpace.Click += new System.EventHandler(this.AttachmentDetailsWorkSpace_Click);
            this.AttachmentDetailsWorkSpace.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.AttachmentDetailsWorkSpace_ControlAdded);
            // 
            // AddAttachmentView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(220)))), ((int)(((byte)(220)))), ((int)(((byte)(221)))));
            this.Controls.Add(this.AttachmentDetailsWorkSpace);
            this.Controls.Add(this.groupBoxAttachmentType);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "AddAttachmentView";
            this.Size = new System.Drawing.Size(1227, 347);
            this.Load += new System.EventHandler(this.AddAttachmentView_Load);
            this.groupBoxAttachmentType.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// CreateNew has ObjectBuilder build a new presenter for this view. The setter then points
        /// the presenter's View at this control, so a null value throws there.
        /// </summary>
        [CreateNew]
        public AddAttachmentViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
