/*
 * Lets the user check cameras in a lazily loaded drop-down tree and choose a start and stop time,
 * then passes that window to the presenter to add video attachments to the current investigation.
 * The presenter is injected through the Presenter setter, which also links it back to this view.
 * OnLoad calls the presenter's OnViewReady and wires the tree's check and expand events. Opening
 * the drop-down starts GetAllCameraGroups on a thread-pool thread, and FillVideosTree moves itself
 * onto the UI thread when called from another thread. The shared stopTime field holds the end of
 * the window: start plus a duration in duration mode, or whatever the end pickers hold in manual
 * mode.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.UI.Controls;
using Syravex.VideoSolutions.Business.Client;

namespace Syravex.Video.Modules.InvestigationManagement
{
    /// <summary>
    /// Summary description for VideoAttachmentView.
    /// </summary>
    [SmartPart]  
    public class VideoAttachmentView : System.Windows.Forms.UserControl, IVideoAttachmentView
    {
        private bool GUIUpdated;      
        /// <summary>
        /// End of the requested window. In duration mode it is tpStartTime plus numericUpDown
        /// minutes or hours; in manual mode the end pickers write it. AddVideoAttachments reads it
        /// only when the manual check box is clear.
        /// </summary>
        private DateTime stopTime;

        #region Windows Controls
        private Infrastructure.UI.Controls.NGDropDownTree.NGDropDownTree m_CamerasTreeDropDown;
        /// <summary>
        /// Set through the Presenter property. Most handlers dereference it without a null check,
        /// so it must be injected before the view loads or takes input.
        /// </summary>
        private VideoAttachmentViewPresenter _presenter;
        private System.ComponentModel.IContainer components;
        private GroupBox groupBoxVideoAttachment;
        private Label lblStop;
        private Label lblStart;
        private Label lblVideo;
        private DateTimePicker tpStartDate;
        private TextBox txtEndTime;
        private System.Windows.Forms.Label durationLabel;
        private System.Windows.Forms.CheckBox chkBoxStopTime;
        private System.Windows.Forms.NumericUpDown numericUpDown;
        private System.Windows.Forms.ComboBox durationBaseComboBox;
        private Infrastructure.UI.Controls.XPButton btnVideoFinish;
        private System.Windows.Forms.DateTimePicker tpEndDate;
        private System.Windows.Forms.ImageList m_TreeImages;
        private XPButton btnVideoCancel;
        private Label lblLoading;
        private TextBox txtEndDate;
        private CustomDateTimePicker tpStartTime;
        private CustomDateTimePicker tpEndTime;
        private XPButton btnVideoAdd;
        #endregion

        public VideoAttachmentView()
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            btnVideoFinish.AccessibleName = "btnVideoFinish";
            #region Custom Controls

            // The camera tree is built here rather than in InitializeComponent and added straight
            // into the group box. BeginInit and EndInit bracket its property setup.
            m_CamerasTreeDropDown = new Syravex.Video.Modules.Infrastructure.UI.Controls.NGDropDownTree.NGDropDownTree();
            m_CamerasTreeDropDown.BeginInit();
            m_CamerasTreeDropDown.DropDownStyle = ComboBoxStyle.DropDownList;
            m_CamerasTreeDropDown.FlatStyle = Syncfusion.Windows.Forms.Tools.ComboFlatStyle.Standard;
            m_CamerasTreeDropDown.Location = new System.Drawing.Point(90, 32);
            m_CamerasTreeDropDown.Name = "m_CamerasTreeDropDown";
            m_CamerasTreeDropDown.AccessibleName = "CamerasTreeDropDownAccessibleName";
            m_CamerasTreeDropDown.Size = new System.Drawing.Size(360, 23);
            m_CamerasTreeDropDown.DropDownHeight = 200;
            m_CamerasTreeDropDown.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            groupBoxVideoAttachment.Controls.Add(m_CamerasTreeDropDown);
            m_CamerasTreeDropDown.EndInit();

            this.m_CamerasTreeDropDown.DropDown += new System.EventHandler(m_CamerasTreeDropDown_DropDown);
            this.Resize += new System.EventHandler(VideoAttachmentView_Resize);
            this.Load += new System.EventHandler(VideoAttachmentView_Load);
            // Scales the control by Dpix on both axes, then freezes the scaled size as the minimum
            // so the layout cannot shrink below it.
            this.ScaleControl(new System.Drawing.SizeF(ReviewHelper.Instance.Dpix, ReviewHelper.Instance.Dpix), System.Windows.Forms.BoundsSpecified.All);
            this.MinimumSize = this.Size;

            // Item order carries meaning: index 0 is read as minutes and index 1 as hours by
            // adjustTimes and the start and stop handlers. Inserting an item ahead of these would
            // change the unit.
            durationBaseComboBox.Items.AddRange(new object[] {
                ReviewLocalizationManager.Instance.LocalizeString("Minutes"),
                ReviewLocalizationManager.Instance.LocalizeString("Hours")});

            // localize the controls

            btnVideoAdd.Text = ReviewLocalizationManager.Instance.LocalizeString(btnVideoAdd.Text);
            groupBoxVideoAttachment.Text = ReviewLocalizationManager.Instance.LocalizeString(groupBoxVideoAttachment.Text);
            lblLoading.Text = ReviewLocalizationManager.Instance.LocalizeString(lblLoading.Text);
            btnVideoCancel.Text = ReviewLocalizationManager.Instance.LocalizeString(btnVideoCancel.Text);
            durationLabel.Text = ReviewLocalizationManager.Instance.LocalizeString(durationLabel.Text);
            lblStop.Text = ReviewLocalizationManager.Instance.LocalizeString(lblStop.Text);
            lblStart.Text = ReviewLocalizationManager.Instance.LocalizeString(lblStart.Text);
            lblVideo.Text = ReviewLocalizationManager.Instance.LocalizeString(lblVideo.Text);
            chkBoxStopTime.Text = ReviewLocalizationManager.Instance.LocalizeString(chkBoxStopTime.Text);
            btnVideoFinish.Text = ReviewLocalizationManager.Instance.LocalizeString(btnVideoFinish.Text);

            // Cancel and Finish take their locations from the localization manager, keyed by this
            // module's name, in place of the designer positions.
            btnVideoCancel.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(btnVideoCancel, "Syravex.Video.Modules.InvestigationManagement");
            btnVideoFinish.Location = ReviewLocalizationManager.Instance.GetDynamicLocation(btnVideoFinish, "Syravex.Video.Modules.InvestigationManagement");

            #endregion
        }

        private void VideoAttachmentView_Load(object sender, EventArgs e)
        {
        }

        private void VideoAttachmentView_Resize(object sender, EventArgs e)
        {           
        }

        private void m_CamerasTreeDropDown_DropDown(object sender, EventArgs e)
        {
            // BeginInvoke runs the fetch on a thread-pool thread with no callback or state, so the
            // handler returns at once. Each opening of the drop-down starts another fetch.
            GenericEventHandler asyncDelegate = new GenericEventHandler(this._presenter.GetAllCameraGroups);
            asyncDelegate.BeginInvoke(null, null);
        }


        protected override void OnLoad(EventArgs e)
        {
            // OnViewReady runs before base.OnLoad, so the presenter is prepared before Load
            // subscribers run. The tree handlers are attached afterwards, so check changes made
            // during OnViewReady do not reach Tree_CheckedChanged.
            this._presenter.OnViewReady();
            base.OnLoad(e);
            m_CamerasTreeDropDown.Text = ReviewLocalizationManager.Instance.LocalizeString("No Cameras Selected");
            // Add starts disabled. Tree_CheckedChanged turns it on once the tree reports any
            // checked node.
            this.btnVideoAdd.Enabled = false;

            this.m_CamerasTreeDropDown.Tree.CheckedChanged += new EventHandler<Infrastructure.Interface.EventArgs<NGTreeNode>>(this.Tree_CheckedChanged);

            this.m_CamerasTreeDropDown.Tree.BeforeExpand += new Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeViewAdvCancelableNodeEventHandler(this.Tree_BeforeExpand);
        }

        private void Tree_BeforeExpand(object sender, Syncfusion.Windows.Forms.Tools.MultiColumnTreeView.TreeViewAdvCancelableNodeEventArgs e)
        {
            ReviewGroupTreeNode<IReviewCameraGroup> node = e.Node as ReviewGroupTreeNode<IReviewCameraGroup>;
            // A group node with no children has nothing to load, so only a node whose first
            // child is the placeholder is filled here.
            if (node != null && node.Nodes.Count > 0 && node.Nodes[0] is NGLoadingTreeNode)
            {
                // LoadCamerasOnDemand and LoadSubGroupsOnDemand are called before
                // GenerateCameraGroupsNodes reads group.CameraGroups, so the generated nodes
                // reflect what those loads bring in.
                IReviewCameraGroup group = node.Data;
                if (group != null)
                {
                    group.LoadCamerasOnDemand();
                    group.LoadSubGroupsOnDemand();

                    NGTreeNode[] childNodes = this._presenter.GenerateCameraGroupsNodes(group.CameraGroups);
                    // The placeholder is removed only after child generation returns. If
                    // generation throws, the placeholder stays and the next expand tries again.
                    e.Node.Nodes.RemoveAt(0);

                    // The counter starts at 1 and rises after each successful add. DoEvents
                    // therefore runs after the 9th, 19th, 29th and later children, which keeps the
                    // UI painting during large inserts.
                    int progressCount = 1;
                    foreach (NGTreeNode childNode in childNodes)
                    {
                        // A child whose add throws is skipped and the loop moves on; that child
                        // also does not advance the counter.
                        try
                        {
                            e.Node.Nodes.Add(childNode);

                            // Only group children copy the parent's check state. A group checked
                            // while still unloaded is expanded by Tree_CheckedChanged, and this is
                            // where its new subgroups take that check.
                            if (childNode is ReviewGroupTreeNode<IReviewCameraGroup>)
                            {
                                childNode.Checked = node.Checked;
                            }

                            progressCount++;
                            if (progressCount % 10 == 0)
                                Application.DoEvents();
                        }
                        catch (Exception)
                        {
                        }

                    }                   
                }
            }
        }
    

        private void Tree_CheckedChanged(object sender, Infrastructure.Interface.EventArgs<NGTreeNode> e)
        {
            NGTreeNode node = e.Data;

            #region _Check And Update Updates Children And Parent

            // A partly checked (indeterminate) group is not pushed to its children; only a full
            // check or uncheck cascades downward.
            if ((node.CheckState != CheckState.Indeterminate))
            {
                if (node is ReviewGroupTreeNode<IReviewCameraGroup>)
                {
                    if (node.CheckState == CheckState.Checked)
                    {
                        // If the checked group is collapsed and holds only the placeholder, the
                        // code expands it instead of walking its children. Expanding is what gets
                        // the real children loaded and checked in Tree_BeforeExpand.
                        if (!node.Expanded && node.Nodes.Count > 0 && node.Nodes[0] is NGLoadingTreeNode)
                        {
                            this.btnVideoAdd.Enabled = false;
                            node.Expanded = true;
                        }
                        else
                        {
                            // A group that is already loaded or expanded copies its new state to
                            // each direct child.
                            foreach (NGTreeNode childNode in node.Nodes)
                            {
                                childNode.Checked = node.Checked;
                            }
                        }
                    }
                    else
                        foreach (NGTreeNode childNode in node.Nodes)
                        {
                            childNode.Checked = node.Checked;
                        }
                } 
            }

            #endregion

            #region _Controll Selection Button

            // This runs after either branch, so Add ends up enabled exactly when the tree reports
            // at least one checked node.
            this.btnVideoAdd.Enabled = (m_CamerasTreeDropDown.Tree.CheckedNodes.Count > 0);
            #endregion

        }

        /// <summary>
        /// Adds a top-level node. With addLoadingNode set, the node gets an animated placeholder
        /// child, which Tree_BeforeExpand and Tree_CheckedChanged treat as the sign that a group
        /// has not been loaded yet.
        /// </summary>
        public void AddVideoNode(NGTreeNode node, bool addLoadingNode)
        {
            if (addLoadingNode)
            {
                NGLoadingTreeNode node1 = new NGLoadingTreeNode();
                node1.ActiveLoadingAnimation = true;
                node.Nodes.Add(node1);
            }

            m_CamerasTreeDropDown.Tree.Nodes.Add(node);            
        }

        /// <summary>
        /// The first real child clears the placeholder. Later calls find a real first child and
        /// simply append.
        /// </summary>
        public void AddVideoNode(NGTreeNode parentNode, NGTreeNode node)
        {
            if (parentNode.Nodes.Count > 0 && parentNode.Nodes[0] is NGLoadingTreeNode)
            {
                parentNode.Nodes.Clear();
            }
            parentNode.Nodes.Add(node);
        }

        public void ReplaceVideoTreeNode(Infrastructure.Interface.UIEntities.NGTreeNode node,
            Infrastructure.Interface.UIEntities.NGTreeNode replaceNode)
        {
            // The index is read before removal so the replacement lands in the same position. The
            // index is applied to the tree's root collection, so the node must be a root node.
            int nodeIndex = node.Index;
            m_CamerasTreeDropDown.Tree.Nodes.RemoveAt(nodeIndex);
            m_CamerasTreeDropDown.Tree.Nodes.Insert(nodeIndex, replaceNode);
        }

        public void FillVideosTree(NGTreeNode parentNode,
            NGTreeNode[] nodes)
        {
            // From a non-UI thread, the method posts itself to the UI thread with the same
            // arguments and returns without waiting for the fill.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new GenericEventHandler<NGTreeNode, NGTreeNode[]>(this.FillVideosTree), new object[] { parentNode, nodes });
                return;
            }
   
            // Check boxes are switched on each time nodes are filled in, so selection works on
            // every loaded level.
            this.m_CamerasTreeDropDown.Tree.ShowCheckBoxes = true;
                 
            // Uses the same DoEvents cadence as Tree_BeforeExpand, and a node whose add throws is
            // skipped in the same way.
            int progressCount = 1;
            foreach (NGTreeNode node in nodes)
            {
                try
                {
                    this.AddVideoNode(parentNode, node);

                    progressCount++;
                    if (progressCount % 10 == 0)
                        Application.DoEvents();
                }
                catch (Exception)
                {
                }
            }               
        }
        
        /// <summary>
        /// Seeds the window to end at the given server time. With the default spin value of 5 and
        /// minutes selected, a server time of 10:00:00 gives a start of 09:55:00 and a stop of
        /// 10:00:00.
        /// </summary>
        public void initControlTimes(DateTime localServerTime)
        {
            this.tpStartTime.Format = this.tpEndTime.Format = DateTimePickerFormat.Custom;
            // The time pickers use the culture's long time pattern, so they display seconds in the
            // same format ToLongTimeString writes to the read-only boxes.
            this.tpStartTime.CustomFormat = this.tpEndTime.CustomFormat = System.Threading.Thread.CurrentThread.CurrentCulture.DateTimeFormat.LongTimePattern;
            // Selecting minutes can raise SelectedIndexChanged and run adjustTimes with the
            // designer start time. The next line overwrites whatever that computes.
            this.durationBaseComboBox.SelectedIndex = 0;
            this.stopTime = localServerTime;
            // Setting the start date fires tpStartDate_ValueChange. That copies the value to
            // tpStartTime and, in duration mode, recomputes stopTime as start plus 5 minutes,
            // which is the server time again.
            this.tpStartDate.Value = localServerTime.AddMinutes(-Convert.ToDouble(numericUpDown.Value));
            this.txtEndDate.Text = stopTime.ToLongDateString();
            this.txtEndTime.Text = stopTime.ToLongTimeString();
        }

        private void chkBoxStopTime_CheckedChanged(object sender, System.EventArgs e)
        {
            // Checking the box enters manual mode: the duration inputs are disabled and the
            // read-only end boxes are swapped for editable end pickers.
            if (this.chkBoxStopTime.Checked)
            {
                this.numericUpDown.Enabled = false;
                this.durationLabel.Enabled = false;
                this.durationBaseComboBox.Enabled = false;
                this.txtEndDate.Visible = false;
                this.txtEndTime.Visible = false;
                this.tpEndDate.Visible = true;
                this.tpEndTime.Visible = true;
                // The end pickers are seeded from the current stopTime. Setting tpEndDate fires
                // its handler, which copies the value to tpEndTime and stopTime.
                this.tpEndDate.Value = this.stopTime;
                this.tpEndTime.Value = this.stopTime;

            }
            else
            {
                this.numericUpDown.Enabled = true;
                this.durationLabel.Enabled = true;
                this.durationBaseComboBox.Enabled = true;
                this.tpEndDate.Visible = false;
                this.tpEndTime.Visible = false;
                this.txtEndDate.Visible = true;
                this.txtEndTime.Visible = true;

                // Leaving manual mode discards the manual end and recomputes it from start plus
                // duration. For example, a start of 09:55 with 5 hours gives 14:55.
                if (durationBaseComboBox.SelectedIndex == 0)
                {
                    stopTime = this.tpStartTime.Value.AddMinutes(Convert.ToDouble(this.numericUpDown.Value));
                }
                else
                {
                    stopTime = this.tpStartTime.Value.AddHours(Convert.ToDouble(this.numericUpDown.Value));
                }

                this.txtEndDate.Text = stopTime.ToLongDateString();
                this.txtEndTime.Text = stopTime.ToLongTimeString();
            }


        }


        private void UnregisterEvents()
        {
            // Detaches the value-changed handlers before the date pickers are disposed. Removal
            // matches on target and method, so a new delegate instance removes the subscribed one.
            this.tpEndDate.ValueChanged -= new EventHandler(this.tpEndDate_ValueChange);
            this.tpEndTime.ValueChanged -= new EventHandler(this.tpEndTime_ValueChanged);
            this.tpStartDate.ValueChanged -= new EventHandler(this.tpStartDate_ValueChange);
            this.tpStartTime.ValueChanged -= new EventHandler(this.tpStartTime_ValueChanged);

            this.tpEndDate.Dispose();
            this.tpStartDate.Dispose();
        }

        private void tpStartDate_ValueChange(object sender, System.EventArgs e)
        {
           
            // The start date and start time pickers copy each value into each other. The copy back
            // assigns an equal value to the standard tpStartDate, which raises no ValueChanged and
            // ends the round trip.
            this.tpStartTime.Value = this.tpStartDate.Value;
            if (this.chkBoxStopTime.Checked)
            {
                // In manual mode the end is kept after the start. A start of 10:00 with an end of
                // 09:58 moves the end to 10:01.
                if (this.tpStartTime.Value >= this.tpEndTime.Value)
                {
                    this.tpEndTime.Value = this.tpStartTime.Value.AddMinutes(1);
                }
            }
            else
            {
                // In duration mode a new start shifts the end by the same amount, keeping the
                // duration fixed.
                if (durationBaseComboBox.SelectedIndex == 0)
                {
                    stopTime = this.tpStartTime.Value.AddMinutes(Convert.ToDouble(this.numericUpDown.Value));
                }
                else
                {
                    stopTime = this.tpStartTime.Value.AddHours(Convert.ToDouble(this.numericUpDown.Value));
                }

                this.txtEndDate.Text = stopTime.ToLongDateString();
                this.txtEndTime.Text = stopTime.ToLongTimeString();
            }
        }

        private void tpStartTime_ValueChanged(object sender, System.EventArgs e)
        {
            this.tpStartDate.Value = this.tpStartTime.Value;

            if (this.chkBoxStopTime.Checked)
            {
                // This compares against stopTime rather than tpEndTime. In manual mode both hold
                // the same value, because the end handlers write stopTime.
                if (this.tpStartTime.Value >= this.stopTime)
                {
                    this.tpEndTime.Value = this.tpStartTime.Value.AddMinutes(1);
                }
            }
            else
            {
                if (durationBaseComboBox.SelectedIndex == 0)
                {
                    stopTime = this.tpStartTime.Value.AddMinutes(Convert.ToDouble(this.numericUpDown.Value));
                }
                else
                {
                    stopTime = this.tpStartTime.Value.AddHours(Convert.ToDouble(this.numericUpDown.Value));
                }

                this.txtEndDate.Text = stopTime.ToLongDateString();
                this.txtEndTime.Text = stopTime.ToLongTimeString();
            }
        }

        private void numericUpDown_ValueChanged(object sender, System.EventArgs e)
        {
          // The designer limits the spin value to 1 through 59, so a duration ranges from 1 minute
          // to 59 hours.
          adjustTimes();
        }

        private void numericUpDown_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            this.numericUpDown.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);

        }

        private void durationBaseComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            adjustTimes();
        }

        /// <summary>
        /// Recomputes stopTime from the start and the duration. For a start of 09:55:00 and a value
        /// of 5, index 0 gives 10:00:00 and index 1 gives 14:55:00. With no selection (-1),
        /// stopTime is left as it is but the boxes are still refreshed.
        /// </summary>
        private void adjustTimes()
        {
            try
            {
                switch (this.durationBaseComboBox.SelectedIndex)
                {
                    case 0:
                        this.stopTime = this.tpStartTime.Value.AddMinutes(Convert.ToDouble(this.numericUpDown.Value));
                        break;
                    case 1:
                        this.stopTime = this.tpStartTime.Value.AddHours(Convert.ToDouble(this.numericUpDown.Value));
                        break;
                }
                this.txtEndDate.Text = stopTime.ToLongDateString();
                this.txtEndTime.Text = stopTime.ToLongTimeString();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }
        }

        private void tpEndDate_ValueChange(object sender, System.EventArgs e)
        {
            // The end pickers copy into each other and set stopTime directly. If the end is not
            // after the start, the start moves one minute earlier than the end: an end of 10:00
            // with a start of 10:05 gives a start of 09:59. The start handlers then see 09:59 <
            // 10:00 and stop there.
            this.tpEndTime.Value = this.tpEndDate.Value;
            this.stopTime = this.tpEndDate.Value;
            if (stopTime <= this.tpStartTime.Value)
            {
                this.tpStartTime.Value = this.tpEndTime.Value.AddMinutes(-1);
            }
        }

        private void tpEndTime_ValueChanged(object sender, System.EventArgs e)
        {
            this.tpEndDate.Value = this.tpEndTime.Value;
            this.stopTime = this.tpEndTime.Value;
            if (stopTime <= this.tpStartTime.Value)
            {
                this.tpStartTime.Value = this.tpEndTime.Value.AddMinutes(-1);
            }
        }

        private void btnVideoFinish_Click(object sender, System.EventArgs e)
        {
            try
            {
                InvestigationModuleController controller = (this._presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;
                // The privilege is checked against the current investigation's site. A denial
                // returns with no message, and a null investigation ends in the catch like any
                // other failure.
                if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID, null))
                {
                    return;
                }
                // The flag is set before the add and put back to false in the catch if the add
                // fails.
                this._presenter.CloseOnComplete = true;
                this.AddVideoAttachments();
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Could not finish video addition to investigation due to this error: " + ex.Message);
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("failed to add attachment. please try again."), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                if (_presenter != null)
                    _presenter.CloseOnComplete = false;
            }
        }

        private void btnVideoAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                InvestigationModuleController controller = (this._presenter.WorkItem as ControlledWorkItem<InvestigationModuleController>).Controller;

                if (controller.CurrentInvestigation != null)
                {
                    // The same privilege check as Finish, but reached only after a null check on
                    // the current investigation.
                    if (!controller.ActionCatalog.CanExecute("PriviligeInvestigationManagement", _presenter.WorkItem, controller.CurrentInvestigation.SiteID, null))
                    {
                        return;
                    }
                    this._presenter.CloseOnComplete = false;
                    // Both Add and Finish are disabled before the request is sent. This handler
                    // does not enable them again on its own.
                    this.btnVideoAdd.Enabled = btnVideoFinish.Enabled = false;
                    this.AddVideoAttachments();

                }
                else
                {
                    // A missing investigation is turned into an exception so it gets the same
                    // message box and log entry as other failures.
                    throw (new Exception("controller.CurrentInvestigation is null"));
                }
            }
            catch (Exception ex)
            {
                ExtendedMessageBox.ShowMessage(ReviewLocalizationManager.Instance.LocalizeString("error occurred while loading video attachment"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                ReviewHelper.Instance.WriteToClientLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
            }            
        }

        private void btnVideoCancel_Click(object sender, System.EventArgs e)
        {
            this._presenter.OnAddVideoCancel();
        }

        public void ShowLoadingLabel(bool show)
        {
            lblLoading.Visible = show;
        }

        private bool CheckForCheckedNodes(TreeNodeCollection treeNodeCollection)
        {
            foreach (TreeNode treeNode in treeNodeCollection)
            {
                if (treeNode.Checked) return true;
                if (treeNode.Nodes.Count > 0 && CheckForCheckedNodes(treeNode.Nodes)) return true;
            }
            return false;
        }

        public Infrastructure.UI.Controls.NGDropDownTree.NGDropDownTree ResourceTree
        {
            get { return m_CamerasTreeDropDown; }        
        }

        public XPButton CancelButton
        {
            get {return btnVideoCancel;}
        }

        public XPButton FinishButton
        {
            get {return btnVideoFinish;}
        }
        
        public XPButton AddButton
        {
            get { return btnVideoAdd; }
        }

        /// <summary>
        /// ObjectBuilder creates a new presenter for each view and hands it to this setter, which
        /// gives the presenter its back reference. OnLoad and every handler depend on this having
        /// happened first.
        /// </summary>
        [CreateNew]
        public VideoAttachmentViewPresenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
            get
            {
                return this._presenter;
            }

        }

        /// <summary>
        /// Duration mode uses the computed stopTime, and manual mode uses the end time picker.
        /// Exceptions from the presenter are logged and then passed on to the caller.
        /// </summary>
        private void AddVideoAttachments()
        {
            try
            {
                DateTime startTime = tpStartTime.Value;
                // The manual end picker holds a full date and time, because tpEndDate and
                // tpEndTime copy whole values into each other.
                DateTime endTime = chkBoxStopTime.Checked ? tpEndTime.Value : stopTime;

                _presenter.AddVideosToInvestigation(startTime, endTime);
            }
            catch (Exception ex)
            {
                ReviewHelper.Instance.WriteToClientLog(System.Diagnostics.TraceLevel.Error, ex.ToString());
                throw;
            }
        }
        public void ClearSelectedCameras()
        {
            // Clears all checks and leaves blank text, where OnLoad showed a localized
            // placeholder. Add stays disabled until the next check.
            m_CamerasTreeDropDown.Tree.ClearCheckedNodes();
            m_CamerasTreeDropDown.Text = "";
            btnVideoAdd.Enabled = false;
        }

        #region Windows Form Designer generated code


        private void VideoAttachmentView_VisibleChanged(object sender, EventArgs e)
        {

        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The presenter is disposed first. Then the picker handlers are detached and the
                // pickers disposed, and only after that the designer components.
                if (this._presenter != null)
                {
                    this._presenter.Dispose();
                }
                this.UnregisterEvents();
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {            
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoAttachmentView));
            this.groupBoxVideoAttachment = new System.Windows.Forms.GroupBox();
            this.btnVideoAdd = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.txtEndDate = new System.Windows.Forms.TextBox();
            this.lblLoading = new System.Windows.Forms.Label();
            this.btnVideoCancel = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.tpEndDate = new System.Windows.Forms.DateTimePicker();
            this.durationLabel = new System.Windows.Forms.Label();
            this.lblStop = new System.Windows.Forms.Label();
            this.lblStart = new System.Windows.Forms.Label();
            this.lblVideo = new System.Windows.Forms.Label();
            this.tpStartDate = new System.Windows.Forms.DateTimePicker();
            this.txtEndTime = new System.Windows.Forms.TextBox();
            this.chkBoxStopTime = new System.Windows.Forms.CheckBox();
            this.numericUpDown = new System.Windows.Forms.NumericUpDown();
            this.durationBaseComboBox = new System.Windows.Forms.ComboBox();
            this.btnVideoFinish = new Syravex.Video.Modules.Infrastructure.UI.Controls.XPButton();
            this.tpEndTime = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            this.tpStartTime = new Syravex.Video.Modules.Infrastructure.UI.Controls.CustomDateTimePicker();
            this.m_TreeImages = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxVideoAttachment.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBoxVideoAttachment
            // 
            this.groupBoxVideoAttachment.BackColor = System.Drawing.Color.Transparent;
            this.groupBoxVideoAttachment.Controls.Add(this.btnVideoAdd);
            this.groupBoxVideoAttachment.Controls.Add(this.txtEndDate);
            this.groupBoxVideoAttachment.Controls.Add(this.lblLoading);
            this.groupBoxVideoAttachment.Controls.Add(this.btnVideoCancel);
            this.groupBoxVideoAttachment.Controls.Add(this.tpEndDate);
            this.groupBoxVideoAttachment.Controls.Add(this.durationLabel);
            this.groupBoxVideoAttachment.Controls.Add(this.lblStop);
            this.groupBoxVideoAttachment.Controls.Add(this.lblStart);
            this.groupBoxVideoAttachment.Controls.Add(this.lblVideo);
            this.groupBoxVideoAttachment.Controls.Add(this.tpStartDate);
            this.groupBoxVideoAttachment.Controls.Add(this.txtEndTime);
            this.groupBoxVideoAttachment.Controls.Add(this.chkBoxStopTime);
            this.groupBoxVideoAttachment.Controls.Add(this.numericUpDown);
            this.groupBoxVideoAttachment.Controls.Add(this.durationBaseComboBox);
            this.groupBoxVideoAttachment.Controls.Add(this.btnVideoFinish);
            this.groupBoxVideoAttachment.Controls.Add(this.tpEndTime);
            this.groupBoxVideoAttachment.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxVideoAttachment.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBoxVideoAttachment.Location = new System.Drawing.Point(0, 0);
            this.groupBoxVideoAttachment.Name = "groupBoxVideoAttachment";
            this.groupBoxVideoAttachment.Size = new System.Drawing.Size(704, 233);
            this.groupBoxVideoAttachment.TabIndex = 1;
            this.groupBoxVideoAttachment.TabStop = false;
            this.groupBoxVideoAttachment.Text = "Video Attachments";
            // 
            // btnVideoAdd
            // 
            this.btnVideoAdd.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnVideoAdd.AutoFitText = false;
            this.btnVideoAdd.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnVideoAdd.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnVideoAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnVideoAdd.Location = new System.Drawing.Point(467, 188);
            this.btnVideoAdd.Name = "btnVideoAdd";
            this.btnVideoAdd.AccessibleName = "btnVideoAdd";
            this.btnVideoAdd.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnVideoAdd.Size = new System.Drawing.Size(83, 23);
            this.btnVideoAdd.TabIndex = 104;
            this.btnVideoAdd.Text = "Add";
            this.btnVideoAdd.ToolTip = "";
            this.btnVideoAdd.Click += new System.EventHandler(this.btnVideoAdd_Click);
            // 
            // txtEndDate
            // 
            this.txtEndDate.BackColor = System.Drawing.Color.White;
            this.txtEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEndDate.Location = new System.Drawing.Point(90, 107);
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.ReadOnly = true;
            this.txtEndDate.Size = new System.Drawing.Size(224, 24);
            this.txtEndDate.TabIndex = 82;
            this.txtEndDate.TabStop = false;
            // 
            // lblLoading
            // 
            this.lblLoading.AutoSize = true;
            this.lblLoading.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLoading.Location = new System.Drawing.Point(86, 188);
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Size = new System.Drawing.Size(376, 25);
            this.lblLoading.TabIndex = 81;
            this.lblLoading.Text = "Adding Video attachments . Please Wait...";
            this.lblLoading.Visible = false;
            // 
            // btnVideoCancel
            // 
            this.btnVideoCancel.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnVideoCancel.AutoFitText = false;
            this.btnVideoCancel.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnVideoCancel.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnVideoCancel.Enabled = false;
            this.btnVideoCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnVideoCancel.Location = new System.Drawing.Point(584, 153);
            this.btnVideoCancel.Name = "btnVideoCancel";
            this.btnVideoCancel.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnVideoCancel.Size = new System.Drawing.Size(86, 23);
            this.btnVideoCancel.TabIndex = 77;
            this.btnVideoCancel.Text = "Cancel";
            this.btnVideoCancel.ToolTip = "";
            this.btnVideoCancel.Visible = false;
            this.btnVideoCancel.Click += new System.EventHandler(this.btnVideoCancel_Click);
            // 
            // tpEndDate
            // 
            this.tpEndDate.BackColor = System.Drawing.SystemColors.Window;
            this.tpEndDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tpEndDate.Location = new System.Drawing.Point(90, 106);
            this.tpEndDate.Name = "tpEndDate";
            this.tpEndDate.Size = new System.Drawing.Size(224, 24);
            this.tpEndDate.TabIndex = 76;
            this.tpEndDate.Value = new System.DateTime(2008, 7, 8, 14, 56, 51, 92);
            this.tpEndDate.Visible = false;
            this.tpEndDate.ValueChanged += new System.EventHandler(this.tpEndDate_ValueChange);
            // 
            // durationLabel
            // 
            this.durationLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.durationLabel.Location = new System.Drawing.Point(465, 68);
            this.durationLabel.Name = "durationLabel";
            this.durationLabel.Size = new System.Drawing.Size(75, 23);
            this.durationLabel.TabIndex = 45;
            this.durationLabel.Text = "Duration: ";
            // 
            // lblStop
            // 
            this.lblStop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStop.Location = new System.Drawing.Point(18, 106);
            this.lblStop.Name = "lblStop";
            this.lblStop.Size = new System.Drawing.Size(59, 23);
            this.lblStop.TabIndex = 2;
            this.lblStop.Text = "Stop:";
            // 
            // lblStart
            // 
            this.lblStart.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStart.Location = new System.Drawing.Point(18, 70);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(59, 23);
            this.lblStart.TabIndex = 1;
            this.lblStart.Text = "Start:";
            // 
            // lblVideo
            // 
            this.lblVideo.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblVideo.Location = new System.Drawing.Point(18, 33);
            this.lblVideo.Name = "lblVideo";
            this.lblVideo.Size = new System.Drawing.Size(48, 23);
            this.lblVideo.TabIndex = 0;
            this.lblVideo.Text = "Video";
            // 
            // tpStartDate
            // 
            this.tpStartDate.BackColor = System.Drawing.SystemColors.Window;
            this.tpStartDate.CalendarFont = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tpStartDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tpStartDate.Location = new System.Drawing.Point(90, 67);
            this.tpStartDate.Name = "tpStartDate";
            this.tpStartDate.Size = new System.Drawing.Size(224, 24);
            this.tpStartDate.TabIndex = 39;
            this.tpStartDate.Value = new System.DateTime(2008, 7, 21, 10, 28, 25, 859);
            this.tpStartDate.ValueChanged += new System.EventHandler(this.tpStartDate_ValueChange);
            // 
            // txtEndTime
            // 
            this.txtEndTime.BackColor = System.Drawing.Color.White;
            this.txtEndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtEndTime.Location = new System.Drawing.Point(334, 106);
            this.txtEndTime.Name = "txtEndTime";
            this.txtEndTime.ReadOnly = true;
            this.txtEndTime.Size = new System.Drawing.Size(116, 24);
            this.txtEndTime.TabIndex = 44;
            this.txtEndTime.TabStop = false;
            // 
            // chkBoxStopTime
            // 
            this.chkBoxStopTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkBoxStopTime.Location = new System.Drawing.Point(468, 96);
            this.chkBoxStopTime.Name = "chkBoxStopTime";
            this.chkBoxStopTime.Size = new System.Drawing.Size(216, 48);
            this.chkBoxStopTime.TabIndex = 74;
            this.chkBoxStopTime.Text = "Set Stop Time Manually";
            this.chkBoxStopTime.CheckedChanged += new System.EventHandler(this.chkBoxStopTime_CheckedChanged);
            // 
            // numericUpDown
            // 
            this.numericUpDown.BackColor = System.Drawing.Color.White;
            this.numericUpDown.Location = new System.Drawing.Point(540, 67);
            this.numericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.numericUpDown.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDown.Name = "numericUpDown";
            this.numericUpDown.Size = new System.Drawing.Size(41, 26);
            this.numericUpDown.TabIndex = 45;
            this.numericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.numericUpDown.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDown.ValueChanged += new System.EventHandler(this.numericUpDown_ValueChanged);
            this.numericUpDown.KeyUp += new System.Windows.Forms.KeyEventHandler(this.numericUpDown_KeyUp);
            // 
            // durationBaseComboBox
            // 
            this.durationBaseComboBox.BackColor = System.Drawing.SystemColors.Window;
            this.durationBaseComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.durationBaseComboBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.World);
            this.durationBaseComboBox.Location = new System.Drawing.Point(587, 68);
            this.durationBaseComboBox.Name = "durationBaseComboBox";
            this.durationBaseComboBox.Size = new System.Drawing.Size(83, 21);
            this.durationBaseComboBox.TabIndex = 46;
            this.durationBaseComboBox.SelectedIndexChanged += new System.EventHandler(this.durationBaseComboBox_SelectedIndexChanged);
            // 
            // btnVideoFinish
            // 
            this.btnVideoFinish.AdjustImageLocation = new System.Drawing.Point(0, 0);
            this.btnVideoFinish.AutoFitText = false;
            this.btnVideoFinish.BtnShape = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.BtnShape.Rectangle;
            this.btnVideoFinish.BtnStyle = Syravex.Video.Modules.Infrastructure.UI.Controls.emunType.XPStyle.Default;
            this.btnVideoFinish.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.btnVideoFinish.Location = new System.Drawing.Point(587, 188);
            this.btnVideoFinish.Name = "btnVideoFinish";
            this.btnVideoFinish.Shortcut = System.Windows.Forms.Shortcut.None;
            this.btnVideoFinish.Size = new System.Drawing.Size(83, 23);
            this.btnVideoFinish.TabIndex = 3;
            this.btnVideoFinish.Text = "Finish";
            this.btnVideoFinish.ToolTip = "";
            this.btnVideoFinish.Click += new System.EventHandler(this.btnVideoFinish_Click);
            // 
            // tpEndTime
            // 
            this.tpEndTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.tpEndTime.Location = new System.Drawing.Point(334, 106);
            this.tpEndTime.Name = "tpEndTime";
            this.tpEndTime.ShowUpDown = true;
            this.tpEndTime.Size = new System.Drawing.Size(116, 24);
            this.tpEndTime.TabIndex = 103;
            this.tpEndTime.ValueChanged += new System.EventHandler(this.tpEndTime_ValueChanged);
            // 
            // tpStartTime
            // 
            this.tpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Time;
            this.tpStartTime.Location = new System.Drawing.Point(334, 68);
            this.tpStartTime.Name = "tpStartTime";
            this.tpStartTime.ShowUpDown = true;
            this.tpStartTime.Size = new System.Drawing.Size(116, 22);
            this.tpStartTime.TabIndex = 104;
            this.tpStartTime.ValueChanged += new System.EventHandler(this.tpStartTime_ValueChanged);
            // 
            // m_TreeImages
            // 
            this.m_TreeImages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_TreeImages.ImageStream")));
            this.m_TreeImages.TransparentColor = System.Drawing.Color.Transparent;
            this.m_TreeImages.Images.SetKeyName(0, "Camera.png");
            this.m_TreeImages.Images.SetKeyName(1, "Camera_WithAudio.png");
            this.m_TreeImages.Images.SetKeyName(2, "PTZCamera.png");
            this.m_TreeImages.Images.SetKeyName(3, "PTZCamera_WithAudio.png");
            // 
            // VideoAttachmentView
            // 
            this.Controls.Add(this.tpStartTime);
            this.Controls.Add(this.groupBoxVideoAttachment);
            this.Name = "VideoAttachmentView";
            this.Size = new System.Drawing.Size(704, 233);
            this.VisibleChanged += new System.EventHandler(this.VideoAttachmentView_VisibleChanged);
            this.groupBoxVideoAttachment.ResumeLayout(false);
            this.groupBoxVideoAttachment.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
