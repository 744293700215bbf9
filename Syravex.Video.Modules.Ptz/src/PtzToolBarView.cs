/*
 * Builds a PTZ toolbar in code and passes each button action to a presenter. The constructor runs
 * in a fixed order: the designer code creates toolStrip1, then the lock, menu, focus, iris,
 * preset, pattern and auxiliary controls are hosted on it, and then the custom renderer is
 * attached. The presenter is injected through the Presenter property, which also sets the
 * presenter's View. InitializeBar later gives the presenter its camera and initializes it, and
 * OnLoad reports that the view is ready. Event-broker handlers swap the pattern button's images
 * while a pattern records, and ShowMessage moves error display onto the UI thread.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Ptz.Constants;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using System.Diagnostics;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UI;
using Syravex.Video.Modules.Infrastructure.UI;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Ptz
{
    /// <summary>
    /// Toolbar view for PTZ. Buttons are created in code and hosted on toolStrip1, and every action
    /// is forwarded to the injected presenter.
    /// </summary>
    [SmartPart]
    public class PtzToolBarView : UserControl, IPtzToolBarView
    {
        /// <summary>
        /// Set only outside design mode by InitializeControls, so it stays null when the control is
        /// opened in the designer.
        /// </summary>
        private Views.PtzToolBarView.PtzToolStripRenderer m_PtzToolStripRenderer;
        private NGImageButton m_MenuBtn;
        private NGImageButton m_PtzLockBtn;
        private NGImageButton m_AuxiliaryBtn;
        private NGDropDownImageButton m_PresetBtn;
        private NGDropDownImageButton m_PatternBtn;
        /// <summary>
        /// Filled by the Presenter property setter. The click and mouse handlers and InitializeBar
        /// use it without a null check, so they depend on that setter having run first.
        /// </summary>
        private PtzToolBarViewPresenter _presenter;
        /// <summary>
        /// InitializeComponent must run first, because InitToolStripItems adds items to toolStrip1,
        /// which it creates.
        /// </summary>
        public PtzToolBarView()
        {
            InitializeComponent();

            //convert controls to Toolstrip items
            InitToolStripItems();
                        
            //initialize the controls
            InitializeControls();
        }

        /// <summary>
        /// Adds seven controls and four separators, giving the groups lock | menu | focus and iris
        /// | preset and pattern | auxiliary from left to right.
        /// </summary>
        private void InitToolStripItems()
        {
            //ptz lock
            m_PtzLockBtn = new NGImageButton("PTZLock.png",
                                                          "PTZLock_Hover.png",
                                                          "PTZLock_Disabled.png");

            // Lock, menu and auxiliary are toggle buttons that respond to Click. Focus and iris
            // instead respond to press and release.
            m_PtzLockBtn.ToggleButton = true;
            // Text is set before the host is built because the ToolStripControlHost constructor
            // takes it as the item's Name.
            m_PtzLockBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("PTZ Lock");
            m_PtzLockBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Lock");
            m_PtzLockBtn.Click += m_PtzLockBtn_Click;
            // DoubleClick is wired to the same handler as Click, so a quick second press is
            // treated as another toggle and not swallowed.
            m_PtzLockBtn.DoubleClick += m_PtzLockBtn_Click;


            // Wrapping in ToolStripControlHost with AutoSize off lets the custom button keep its
            // own size inside the strip. The order of Items.Add sets the order left to right.
            ToolStripControlHost host = new ToolStripControlHost(m_PtzLockBtn, m_PtzLockBtn.Text);
            host.AutoSize = false;

            // Padding takes left, top, right and bottom in that order, so this is 5 pixels on the
            // left and 5 at the bottom.
            host.Margin = new System.Windows.Forms.Padding(5, 0, 0, 5);
            toolStrip1.Items.Add(host);
            // This separator closes the lock group, so the menu button starts a new group.
            toolStrip1.Items.Add(new ToolStripSeparator());


            //menu
            m_MenuBtn = new NGImageButton("PTZMenu.png",
                                                          "PTZMenu_Hover.png",
                                                          "PTZMenu_Disabled.png");
            // Wired the same way as the lock button, with Click and DoubleClick both going to one
            // handler.
            m_MenuBtn.ToggleButton = true;
            m_MenuBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("Camera Menu");
            m_MenuBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Camera Menu");
            m_MenuBtn.Click += m_MenuBtn_Click;
            m_MenuBtn.DoubleClick += m_MenuBtn_Click;

            ToolStripControlHost menuHost = new ToolStripControlHost(m_MenuBtn, m_MenuBtn.Text);
            menuHost.AutoSize = false;

            menuHost.Margin = new System.Windows.Forms.Padding(5, 0, 0, 5);
            toolStrip1.Items.Add(menuHost);
            toolStrip1.Items.Add(new ToolStripSeparator());


            // NGPlusMinusButton carries its own PlusButton and MinusButton. Each has a tooltip and
            // mouse handlers, and the outer control has a tooltip of its own.
            m_FocusButton = new NGPlusMinusButton("PTZFocus.png", "PTZFocus_Hover.png", "PTZFocus_Disabled.png");
            m_FocusButton.Text = ReviewLocalizationManager.Instance.LocalizeString("PTZ Focus");
            m_FocusButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Focus");
            m_FocusButton.PlusButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Focus Near");
            m_FocusButton.MinusButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Focus Far");
            // Focus and iris are press-and-hold actions. MouseDown starts the movement and MouseUp
            // stops it, so both events must stay wired in pairs.
            m_FocusButton.PlusButton.MouseDown += FocusPlusButton_MouseDown;
            m_FocusButton.PlusButton.MouseUp += FocusPlusButton_MouseUp;
            m_FocusButton.MinusButton.MouseDown += FocusMinusButton_MouseDown;
            m_FocusButton.MinusButton.MouseUp += FocusMinusButton_MouseUp;
            // A plain click on the focus control, apart from its plus and minus buttons, requests
            // autofocus.
            m_FocusButton.Click += m_FocusButton_Click;

            // Unlike the other hosts, the focus and iris hosts are created without a name
            // argument.
            ToolStripControlHost focusButtonHost = new ToolStripControlHost(m_FocusButton);
            focusButtonHost.AutoSize = false;
            // Focus and iris get 8-pixel left and bottom margins, where most other buttons use 5.
            focusButtonHost.Margin = new System.Windows.Forms.Padding(8, 0, 0, 8);
            toolStrip1.Items.Add(focusButtonHost);

            // The iris control gets no Click handler, so it offers only the press-and-hold open
            // and close actions and has no automatic mode like focus.
            m_IrisButton = new NGPlusMinusButton("PTZIris.png", "PTZIris_Hover.png", "PTZIris_Disabled.png");
            m_IrisButton.Text = ReviewLocalizationManager.Instance.LocalizeString("PTZ Iris");
            m_IrisButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Iris");
            m_IrisButton.PlusButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Iris Open");
            m_IrisButton.MinusButton.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Iris Close");
            // As with focus, each MouseDown has a matching MouseUp that stops the movement.
            m_IrisButton.PlusButton.MouseDown += IrisPlusButton_MouseDown;
            m_IrisButton.PlusButton.MouseUp += IrisPlusButton_MouseUp;
            m_IrisButton.MinusButton.MouseDown += IrisMinusButton_MouseDown;
            m_IrisButton.MinusButton.MouseUp += IrisMinusButton_MouseUp;

            ToolStripControlHost irisButtonHost = new ToolStripControlHost(m_IrisButton);
            irisButtonHost.AutoSize = false;
            irisButtonHost.Margin = new System.Windows.Forms.Padding(8, 0, 0, 8);
            toolStrip1.Items.Add(irisButtonHost);

            // This separator ends the focus and iris group.
            toolStrip1.Items.Add(new ToolStripSeparator());

            // No event handlers are attached to the preset and pattern buttons here. They are
            // reached through the CmbPresets, PatternBtn and CmbPatterns properties.
            m_PresetBtn = new NGDropDownImageButton("PTZPreset.png", "PTZPreset_Hover.png", "PTZPreset_Disabled.png");
            m_PresetBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("PTZ Presets");
            m_PresetBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Presets");

            // The preset host follows the lock host's layout, with AutoSize off and 5-pixel left
            // and bottom margins.
            ToolStripControlHost presetHost = new ToolStripControlHost(m_PresetBtn, m_PresetBtn.Text);
            presetHost.AutoSize = false;
            presetHost.Margin = new System.Windows.Forms.Padding(5, 0, 0, 5);
            toolStrip1.Items.Add(presetHost);

            m_PatternBtn = new NGDropDownImageButton("PTZPattern.png", "PTZPattern_Hover.png", "PTZPattern_Disabled.png");
            m_PatternBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("PTZ Patterns");
            m_PatternBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("PTZ Patterns");


            ToolStripControlHost patternHost = new ToolStripControlHost(m_PatternBtn, m_PatternBtn.Text);
            patternHost.AutoSize = false;
            // The pattern button gets a 10-pixel left margin, which separates it from the preset
            // button next to it in the same group.
            patternHost.Margin = new System.Windows.Forms.Padding(10, 0, 0, 5);

            toolStrip1.Items.Add(patternHost);
            // This last separator keeps the auxiliary button apart from the preset and pattern
            // group.
            toolStrip1.Items.Add(new ToolStripSeparator());

            // The auxiliary toggle is added last, so it sits at the right end of the strip.
            m_AuxiliaryBtn = new NGImageButton("Auxiliary.png", "Auxiliary_Hover.png","Auxiliary_Disabled.png");
            m_AuxiliaryBtn.ToggleButton = true;
            m_AuxiliaryBtn.Text = ReviewLocalizationManager.Instance.LocalizeString("Auxiliary");
            m_AuxiliaryBtn.ToolTip = ReviewLocalizationManager.Instance.LocalizeString("Auxiliary");
            m_AuxiliaryBtn.Click += m_AuxiliaryBtn_Click;
            m_AuxiliaryBtn.DoubleClick += m_AuxiliaryBtn_Click;


            ToolStripControlHost ptzAuxHost = new ToolStripControlHost(m_AuxiliaryBtn, m_AuxiliaryBtn.Text);
            ptzAuxHost.AutoSize = false;
            ptzAuxHost.Margin = new System.Windows.Forms.Padding(5, 0, 0, 5);
            toolStrip1.Items.Add(ptzAuxHost);
 

        }

        private void InitializeControls()
        {
            // The renderer is skipped in the designer so the form can open without creating the
            // runtime renderer.
            if (!DesignMode)
            {
                // Replaces the Professional render mode set in the designer code, because
                // assigning Renderer overrides RenderMode.
                m_PtzToolStripRenderer = new Views.PtzToolBarView.PtzToolStripRenderer();
                this.toolStrip1.Renderer = m_PtzToolStripRenderer;
            }
        }

        /// <summary>
        /// Initializes bar with privileges, ptz functionality, presets and pattern lists on a camera.
        /// </summary>
        /// <param name="camera"></param>
        public void InitializeBar(IReviewCamera camera)
        {
            // Written at verbose level, so it appears only when verbose tracing is enabled.
            ReviewHelper.Instance.WriteToLog(TraceLevel.Verbose, "PTZ - InitializeBar");
            // Camera must be assigned before Initialize, because the presenter works on that
            // camera.
            _presenter.Camera = camera;
            // Runs each time the bar is initialized for a camera, so the presenter is set up again
            // for every new camera passed in.
            _presenter.Initialize();
        }

        /// <summary>
        /// Runs once when the control first loads, which is after the constructor and after the
        /// presenter has been injected.
        /// </summary>
        protected override void OnLoad(System.EventArgs e)
        {
            // The presenter is injected only at runtime, so it is not touched in design mode.
            if (!DesignMode)
            {
                // View is loaded
                _presenter.OnViewReady();
            }
            // base.OnLoad raises the Load event, so Load subscribers run only after the presenter
            // has been told the view is ready.
            base.OnLoad(e);
        }

        void FocusMinusButton_MouseDown(object sender, MouseEventArgs e)
        {
            // The minus button, shown as "Focus Far", maps to the presenter's right-button action,
            // and the plus button maps to the left-button action. The same pairing is used for
            // iris below.
            _presenter.FocusRightButtonPressed();
        }

        /// <summary>
        /// Raised by a click on the focus control itself. The plus and minus parts use their own
        /// mouse handlers.
        /// </summary>
        void m_FocusButton_Click(object sender, System.EventArgs e)
        {
            _presenter.AutoFocusButtonPressed();
        }

        /// <summary>
        /// Both focus buttons stop through the same StopFocus call, so releasing either one ends
        /// any focus movement.
        /// </summary>
        void FocusMinusButton_MouseUp(object sender, MouseEventArgs e)
        {
            _presenter.StopFocus();
        }

        void FocusPlusButton_MouseDown(object sender, MouseEventArgs e)
        {
            _presenter.FocusLeftButtonPressed();
        }

        void FocusPlusButton_MouseUp(object sender, MouseEventArgs e)
        {
            _presenter.StopFocus();
        }

        /// <summary>
        /// The minus button maps to the right-button action here too, which matches the focus
        /// pairing.
        /// </summary>
        void IrisMinusButton_MouseDown(object sender, MouseEventArgs e)
        {
            _presenter.IrisRightButtonPressed();
        }

        /// <summary>
        /// Both iris buttons share StopIris, just as focus shares StopFocus.
        /// </summary>
        void IrisMinusButton_MouseUp(object sender, MouseEventArgs e)
        {
            _presenter.StopIris();
        }

        void IrisPlusButton_MouseDown(object sender, MouseEventArgs e)
        {
            _presenter.IrisLeftButtonPressed();
        }

        void IrisPlusButton_MouseUp(object sender, MouseEventArgs e)
        {
            _presenter.StopIris();
        }
        /// <summary>
        /// Goes through the Presenter property, which returns the same object as _presenter.
        /// </summary>
        void m_PtzLockBtn_Click(object sender, System.EventArgs e)
        {
            this.Presenter.PtzLockPressed();
        }

        /// <summary>
        /// The menu toggle only notifies the presenter. Any menu display is left to the presenter.
        /// </summary>
        void m_MenuBtn_Click(object sender, System.EventArgs e)
        {
            this.Presenter.MenuPressed();
        }
        /// <summary>
        /// Like the other toggles, a double-click also reaches this handler.
        /// </summary>
        void m_AuxiliaryBtn_Click(object sender, System.EventArgs e)
        {
            this.Presenter.AuxBtnPressed();
        }

        #region Implementation of IPtzView

        /// <summary>
        /// Its signature matches ShowMessage, so ShowMessage itself can be handed to BeginInvoke.
        /// </summary>
        private delegate void ShowMessageDelegate (string errMsg);

        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-posts itself with BeginInvoke and
        /// returns without waiting. The message is localized before display.
        /// </summary>
        public void ShowMessage(string message)
        {
            // InvokeRequired is true when the caller is on a thread other than the one that
            // created this control.
            if (InvokeRequired)
            {
                ShowMessageDelegate dlgt = ShowMessage;
                // BeginInvoke queues the call and returns at once, so the caller never waits for
                // the message box to close.
                BeginInvoke(dlgt, message);
                return;
            }
            // The incoming text is treated as a localization key. The box always shows an OK
            // button and the error icon.
            ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString(message), MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
        }


        /// <summary>
        /// Exposes the strip that holds all the hosted buttons.
        /// </summary>
        public ToolStrip PtzToolStrip
        {
            get { return toolStrip1; }
            // Assigning only replaces the field. The strip added to Controls in
            // InitializeComponent stays in place.
            set { toolStrip1 = value; }
        }

        /// <summary>
        /// Shows or hides the toolbar.
        /// </summary>
        /// <param name="enable"></param>
        public void SetVisibility(bool enable)
        {
            // Visibility here is also what the overlay presenter checks before showing UnLocked.
            Visible = enable;
        }

        /// <summary>
        /// The lock image list is loaded from the control's resources by the designer code, with
        /// two named images.
        /// </summary>
        public ImageList PtzLockImages
        {
            get { return m_PtzLockImages; }
            set { m_PtzLockImages = value; }
        }

        /// <summary>
        /// Setting this replaces the field only. The button already hosted on the strip and its
        /// handlers stay as they are.
        /// </summary>
        public NGImageButton MenuBtn
        {
            get { return m_MenuBtn; }
            set { m_MenuBtn = value; }
        }

        public NGImageButton AuxiliaryBtn
        {
            get { return m_AuxiliaryBtn; }
            set {m_AuxiliaryBtn = value; }
        }

        public NGDropDownImageButton PatternBtn
        {
            get { return m_PatternBtn; }
            set { m_PatternBtn = value; }
        }

        public NGImageButton PtzLockBtn
        {
            get { return m_PtzLockBtn; }
            set { m_PtzLockBtn = value; }
        }

        /// <summary>
        /// The focus and iris buttons are created in InitToolStripItems, even though their fields
        /// are declared in the designer region.
        /// </summary>
        public NGPlusMinusButton FocusButton
        {
            get { return m_FocusButton; }
            set {m_FocusButton = value; }
        }

        public NGPlusMinusButton IrisButton
        {
            get { return m_IrisButton; }
            set {m_IrisButton = value; }
        }

        /// <summary>
        /// Returns the preset button. The Cmb prefix is used for it even though it is a drop-down
        /// image button.
        /// </summary>
        public NGDropDownImageButton CmbPresets
        {
            get { return m_PresetBtn; }
            set { m_PresetBtn = value; }
        }

        /// <summary>
        /// Returns the same button as PatternBtn, so both properties refer to one control.
        /// </summary>
        public NGDropDownImageButton CmbPatterns
        {
            get { return m_PatternBtn; }
            set {m_PatternBtn = value; }
        }

        /// <summary>
        /// Swaps the pattern button's image set while a pattern is recording. The matching stop
        /// handler restores the defaults, so the names in the two handlers must stay in step.
        /// </summary>
        [EventSubscription(EventTopicNames.PatternStartedRecording , ThreadOption.UserInterface)]
        public void OnPatternStartRecording(object sender, EventArgs<IReviewPattern> eArgs)
        {
            // Only the image names change. The button itself and its place on the strip stay the
            // same.
            m_PatternBtn.DefaultImageName = "PTZPatternRecording.png";
            m_PatternBtn.HoverImageName = "PTZPatternRecording_Hover.png";
            m_PatternBtn.DisabledImageName = "PTZPatternRecording_Disabled.png";
        }

        [EventSubscription(EventTopicNames.PatternStoppedRecording, ThreadOption.UserInterface)]
        public void OnPatternStopRecording(object sender, EventArgs<IReviewPattern> eArgs)
        {
            // Restores the same three names the button was constructed with in InitToolStripItems.
            m_PatternBtn.DefaultImageName = "PTZPattern.png";
            m_PatternBtn.HoverImageName = "PTZPattern_Hover.png";
            m_PatternBtn.DisabledImageName = "PTZPattern_Disabled.png";
        }

        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false the call comes from the finalizer path, so only base.Dispose
            // runs and managed objects are left alone.
            if (disposing)
            {
                // The presenter is disposed before the designer components. It may be null if
                // injection never happened.
                if (_presenter != null)
                {
                    _presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }

               
            }
            // Runs on both paths and releases the control's own window resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PtzToolBarView));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.m_MenuImagesPressed = new System.Windows.Forms.ImageList();
            this.m_MenuImagesUnPressed = new System.Windows.Forms.ImageList();
            this.imageListPatternStop = new System.Windows.Forms.ImageList();
            this.imageListPatternRecord = new System.Windows.Forms.ImageList();
            this.m_PtzLockPressed = new System.Windows.Forms.ImageList();
            this.m_PtzLockImages = new System.Windows.Forms.ImageList(this.components);
            this.m_PtzLockUnPressed = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.Transparent;
            this.toolStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(525, 34);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // m_MenuImagesPressed
            // 
            this.m_MenuImagesPressed.Images.AddRange(new System.Drawing.Image[] {
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesPressed.Images"))),
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesPressed.Images1"))),
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesPressed.Images2"))),
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesPressed.Images3")))});
            this.m_MenuImagesPressed.ImageSize = new System.Drawing.Size(29, 27);
            // 
            // m_MenuImagesUnPressed
            // 
            this.m_MenuImagesUnPressed.Images.AddRange(new System.Drawing.Image[] {
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesUnPressed.Images"))),
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesUnPressed.Images1"))),
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesUnPressed.Images2"))),
            ((System.Drawing.Image)(resources.GetObject("m_MenuImagesUnPressed.Images3")))});
            this.m_MenuImagesUnPressed.ImageSize = new System.Drawing.Size(29, 27);

            this.imageListPatternStop.Images.AddRange(new System.Drawing.Image[] {
            ((System.Drawing.Image)(resources.GetObject("imageListPatternStop.Images"))),
            ((System.Drawing.Image)(resources.GetObject("imageListPatternStop.Images1"))),
            ((System.Drawing.Image)(resources.GetObject("imageListPatternStop.Images2"))),
            ((System.Drawing.Image)(resources.GetObject("imageListPatternStop.Images3")))});

            this.imageListPatternStop.ImageSize = new System.Drawing.Size(27, 27);

            this.imageListPatternRecord.Images.AddRange(new System.Drawing.Image[] {
            ((System.Drawing.Image)(resources.GetObject("imageListPatternRecord.Images"))),
            ((System.Drawing.Image)(resources.GetObject("imageListPatternRecord.Images1"))),
            ((System.Drawing.Image)(resources.GetObject("imageListPatternRecord.Images2"))),
            ((System.Drawing.Image)(resources.GetObject("imageListPatternRecord.Images3")))});

            this.imageListPatternRecord.ImageSize = new System.Drawing.Size(27, 27);

            this.m_PtzLockPressed.Images.AddRange(new System.Drawing.Image[] {
            ((System.Drawing.Image)(resources.GetObject("m_PtzLockPressed.Images"))),
            ((System.Drawing.Image)(resources.GetObject("m_PtzLockPressed.Images1"))),
            ((System.Drawing.Image)(resources.GetObject("m_PtzLockPressed.Images2")))});
            this.m_PtzLockPressed.ImageSize = new System.Drawing.Size(25, 27);

            this.m_PtzLockImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_PtzLockImages.ImageStream")));
            this.m_PtzLockImages.TransparentColor = System.Drawing.Color.Transparent;
            this.m_PtzLockImages.Images.SetKeyName(0, "1_norm.png");
            this.m_PtzLockImages.Images.SetKeyName(1, "1_over.png");
            // 
            // m_PtzLockUnPressed
            // 
            this.m_PtzLockUnPressed.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_PtzLockUnPressed.ImageStream")));
            this.m_PtzLockUnPressed.TransparentColor = System.Drawing.Color.Transparent;
            this.m_PtzLockUnPressed.Images.SetKeyName(0, "1_norm.png");
            this.m_PtzLockUnPressed.Images.SetKeyName(1, "1_over.png");

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.toolStrip1);
            this.Name = "PtzToolBarView";
            this.Size = new System.Drawing.Size(525, 32);

            this.ResumeLayout(false);

        }

        // ReSharper disable UnusedMember.Local
        private ToolStrip toolStrip1;
        private ImageList m_MenuImagesPressed;
        private ImageList m_MenuImagesUnPressed;
        private ImageList m_PtzLockImages;
        private ImageList imageListPatternStop;
        private ImageList imageListPatternRecord;
        /// <summary>
        /// The focus and iris fields are assigned in code and not in InitializeComponent.
        /// </summary>
        private NGPlusMinusButton m_FocusButton;
        private NGPlusMinusButton m_IrisButton;
        private ImageList m_PtzLockPressed;
        private IContainer components;
        private ImageList m_PtzLockUnPressed;
        // ReSharper restore UnusedMember.Local
        #endregion

        [CreateNew]
        public PtzToolBarViewPresenter Presenter
        {
            // Returns null until the container has injected a presenter.
            get { return _presenter; }
            // Setting the presenter also links it back to this view, which gives the presenter its
            // View before OnLoad calls OnViewReady.
            set
            {
                // The [CreateNew] attribute makes the container build a fresh presenter for this
                // view and pass it in here.
                _presenter = value;
                _presenter.View = this;
            }
        }
   }
}
