/*
 * Shows the settings of the adaptor selected in the manager's browser tree in a property grid and
 * lets the user edit, validate, save or cancel them. Setting Subject stores the manager and
 * subscribes to its tree selection event, whose handler passes the tree name to the base
 * UpdateData. TreeSelectionChangedEvent fetches the node's property bag, clones it and binds the
 * clone to the grid. SaveData hands the edited bag back with SetPropertyBag, and CancelData
 * reloads the bag from the manager. Subject must be set before loading, saving or cancelling,
 * since those paths dereference m_adaptorManager.
 */
namespace Syravex.VideoSolutions.ControlCenter.UI.Workspaces.GlobalSettings
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using Syncfusion.Windows.Forms.Tools;
    using Syravex.VideoSolutions.Collections;
    using Syravex.VideoSolutions.ControlCenter.Core;
    using Syravex.VideoSolutions.ControlCenter.Shared;
    using Syravex.VideoSolutions.ControlCenter.UI.Controls;
    using Syravex.VideoSolutions.ControlCenter.UI.Framework.Common;
    using Syravex.VideoSolutions.ControlCenter.Workspaces;
    using Syravex.VideoSolutions.Property;

    /// <summary>
    /// Summary description for AdaptorEditorPanel.
    /// </summary>
    public class AdaptorEditorPanel : ControlCenterEditor
    {
        private const string DiscoveryPort = "DiscoveryPort";
        /// <summary>
        /// Property key that ValidateData looks up in the bag shown in the grid.
        /// </summary>
        private const string AutoDiscoveryFrequencyInSec = "AutoDiscoveryFrequencyInSec";
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv m_editorTabControl;
        private TabPageAdv tabPageAdv1;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorPage m_propertyBagPage;
        private Syravex.VideoSolutions.ControlCenter.UI.Controls.AdaptorPropertyGrid m_propertyBagEditor;
        private Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager m_adaptorManager;
        /// <summary>
        /// Clone currently bound to the grid, also published through the static
        /// PropertyBag.EditorBag.
        /// </summary>
        private Syravex.VideoSolutions.Collections.PropertyBag m_editorBag = null;
        /// <summary>
        /// First node selected in the browser tree, or null; while null, ValidateData and SaveData
        /// return without doing anything.
        /// </summary>
        private DataNode m_selectedNode = null;
        public AdaptorEditorPanel()
        {
            // This call is required by the Windows.Forms Designer.
            this.InitializeComponent();
            this.tabPageAdv1.Text = AssemblyStrings.UserInterface.Advanced;
            // Each time the grid selection moves, SelectedGridItemChanged collapses the expandable
            // items under it.
            this.m_propertyBagEditor.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(SelectedGridItemChanged);

            // Hooks the grid's PropertyValueChanged to EditorChanged, so each edited value is
            // reported to the base editor.
            this.RegisterToChangedEvents();
            this.CmdCancelVisible = true;
            // Must be called after agregating cs files
            this.FinalizeInitialization(false);
        }


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdaptorEditorPanel));
            this.m_editorTabControl = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorTabControlAdv();
            this.tabPageAdv1 = new Syncfusion.Windows.Forms.Tools.TabPageAdv();
            this.m_propertyBagPage = new Syravex.VideoSolutions.ControlCenter.UI.Controls.ControlCenterEditorPage();
            this.m_propertyBagEditor = new Syravex.VideoSolutions.ControlCenter.UI.Controls.AdaptorPropertyGrid();
            ((System.ComponentModel.ISupportInitialize)(this.m_editorTabControl)).BeginInit();
            this.m_editorTabControl.SuspendLayout();
            this.tabPageAdv1.SuspendLayout();
            this.m_propertyBagPage.SuspendLayout();
            this.SuspendLayout();
            // 
            // gradientLabel1
            // 
            resources.ApplyResources(this.gradientLabel1, "gradientLabel1");
            // 
            // panelTop
            // 
            resources.ApplyResources(this.panelTop, "panelTop");
            // 
            // m_editorTabControl
            // 
            this.m_editorTabControl.ActiveTabColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(183)))), ((int)(((byte)(50)))));
            resources.ApplyResources(this.m_editorTabControl, "m_editorTabControl");
            this.m_editorTabControl.Controls.Add(this.tabPageAdv1);
            this.m_editorTabControl.FocusOnTabClick = false;
            this.m_editorTabControl.InactiveTabColor = System.Drawing.SystemColors.InactiveCaptionText;
            this.m_editorTabControl.Name = "m_editorTabControl";
            this.m_editorTabControl.TabPanelBackColor = System.Drawing.Color.Transparent;
            this.m_editorTabControl.TabStyle = typeof(Syncfusion.Windows.Forms.Tools.OneNoteStyleRenderer);
            this.m_editorTabControl.ThemesEnabled = true;
            // 
            // tabPageAdv1
            // 
            this.tabPageAdv1.Controls.Add(this.m_propertyBagPage);
            resources.ApplyResources(this.tabPageAdv1, "tabPageAdv1");
            this.tabPageAdv1.Name = "tabPageAdv1";
            this.tabPageAdv1.ThemesEnabled = true;
            // 
            // m_propertyBagPage
            // 
            this.m_propertyBagPage.Controls.Add(this.m_propertyBagEditor);
            resources.ApplyResources(this.m_propertyBagPage, "m_propertyBagPage");
            this.m_propertyBagPage.HelpID = null;
            this.m_propertyBagPage.Name = "m_propertyBagPage";
            // 
            // m_propertyBagEditor
            // 
            resources.ApplyResources(this.m_propertyBagEditor, "m_propertyBagEditor");
            this.m_propertyBagEditor.Name = "m_propertyBagEditor";
            // 
            // AdaptorEditorPanel
            // 
            this.Controls.Add(this.m_editorTabControl);
            this.Name = "AdaptorEditorPanel";
            resources.ApplyResources(this, "$this");
            this.Controls.SetChildIndex(this.panelTop, 0);
            this.Controls.SetChildIndex(this.gradientLabel1, 0);
            this.Controls.SetChildIndex(this.m_editorTabControl, 0);
            ((System.ComponentModel.ISupportInitialize)(this.m_editorTabControl)).EndInit();
            this.m_editorTabControl.ResumeLayout(false);
            this.tabPageAdv1.ResumeLayout(false);
            this.m_propertyBagPage.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region ISubject Members

        public override ISubject Subject
        {
            set
            {
                // The cast throws InvalidCastException if the subject is not an AdaptorManager.
                this.m_adaptorManager = (Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager)value;
                this.m_adaptorManager.TreeSelectionChangedEvent += new Syravex.VideoSolutions.ControlCenter.Core.Subject.TreeSelectionChangedEventHandler(m_adaptorManager_TreeSelectionChangedEvent);
            }
        }
        /// <summary>
        /// Only the BROWSER tree is handled. Title, grid and m_selectedNode are cleared first, so
        /// an empty selection or a missing bag leaves a blank panel. With two nodes selected, only
        /// nodes[0] is loaded.
        /// </summary>
        private void TreeSelectionChangedEvent(string treeName)
        {
            if (treeName == Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager.BROWSER)
            {
                DataNode[] nodes = this.m_adaptorManager.SelectedNodes(treeName);
                this.SetPanelTitle(string.Empty);
                this.m_propertyBagEditor.SelectedObjects = new object[0];
                this.m_selectedNode = null;
                
                if (nodes != null && nodes.Length > 0)
                {
                    // Processes pending window messages, so the cleared title and grid can repaint
                    // before the bag is fetched.
                    Application.DoEvents();

                    if (nodes.Length > 0)
                    {
                        this.m_selectedNode = nodes[0];
                        this.SetPanelTitle(this.m_selectedNode.NodeName);

                        PropertyBag tmpBag = m_adaptorManager.GetPropertyBag(m_selectedNode.NodeGUID);
                        if(tmpBag != null)
                        {
                            // The grid is bound to this clone rather than to the bag returned by
                            // GetPropertyBag.
                            this.m_editorBag = (PropertyBag)tmpBag.Clone();
                            PropertyBag.EditorBag = this.m_editorBag;
                            // A bag with no keys hides the grid instead of showing an empty one.
                            if (this.m_editorBag.Keys.Count > 0)
                            {
                                this.m_propertyBagEditor.SelectedObjects = new object[] { this.m_editorBag };
                                this.m_propertyBagEditor.Visible = true;
                            }
                            else
                            {
                                this.m_propertyBagEditor.Visible = false;
                            }
                        }
                    }
                }
                else
                {
                    // EditorBag is reset to null only when nothing is selected.
                    PropertyBag.EditorBag = null;
                }
            }
        }

        /// <summary>
        /// Fails by throwing ArgumentException rather than by setting e.Cancel. If MinValue is
        /// "10", a value of 5 throws and 10 passes. A MinValue or value that does not parse as an
        /// int skips the check.
        /// </summary>
        public override void ValidateData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (this.m_selectedNode == null)
            {
                return;
            }

            // Validate settings only if adaptor has the AutoDiscoveryFrequencyInSec setting.
            PropertyBag propertyBag = (PropertyBag)this.m_propertyBagEditor.SelectedObject;

            if (propertyBag != null && propertyBag.ContainsKey(AutoDiscoveryFrequencyInSec))
            {
                PropertyDef autodPropertyDef = propertyBag.GetPropertyDef(AutoDiscoveryFrequencyInSec);
                if (autodPropertyDef != null)
                {
                    if (!string.IsNullOrEmpty(autodPropertyDef.MinValue))
                    {
                        int minAuto = 0;
                        if (int.TryParse(autodPropertyDef.MinValue, out minAuto))
                        {
                            int discPort;
                            if (int.TryParse(propertyBag[AutoDiscoveryFrequencyInSec].ToString(), out discPort))
                            {
                                if (discPort < minAuto)
                                {
                                    throw new ArgumentException(AssemblyStrings.Warning.AutoDiscoveryFrequencyInSecTooLow);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After SetPropertyBag, the bag is read back from the manager and rebound, so the grid
        /// shows what the manager stored, not the edited object.
        /// </summary>
        public override void SaveData(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (this.m_selectedNode != null && this.m_propertyBagEditor.SelectedObject != null)
                {
                    PropertyBag pb = (PropertyBag)this.m_propertyBagEditor.SelectedObject;

                    this.m_adaptorManager.SetPropertyBag(this.m_selectedNode.NodeGUID, pb);
                    pb = this.m_adaptorManager.GetPropertyBag(this.m_selectedNode.NodeGUID);
                    this.m_propertyBagEditor.SelectedObject = pb;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        protected override void BindHelpID()
        {
        }

        protected override void InitializeLabels()
        {
        }

        /// <summary>
        /// Passes the tree name to the base UpdateData instead of loading the node directly.
        /// </summary>
        private void m_adaptorManager_TreeSelectionChangedEvent(string treeName)
        {
            base.UpdateData(treeName);
        }

        /// <summary>
        /// Data that is not a string is passed on as a null tree name.
        /// </summary>
        public override void UpdateData(object data)
        {
            string treeName = data as string;
            TreeSelectionChangedEvent(treeName);
        }

        /// <summary>
        /// Reloads the current browser selection from the manager, which replaces the edited clone
        /// and drops unsaved changes.
        /// </summary>
        public override void CancelData(object sender, EventArgs e)
        {
            TreeSelectionChangedEvent(Syravex.VideoSolutions.ControlCenter.Core.AdaptorManager.BROWSER);
        }
        #endregion

        #region IMementoManager Members

        public override void RegisterToChangedEvents()
        {
            this.m_propertyBagEditor.PropertyValueChanged += new PropertyValueChangedEventHandler(this.EditorChanged);
        }

        #endregion

        /// <summary>
        /// Only direct child items of the newly selected item are collapsed; deeper levels keep
        /// their state.
        /// </summary>
        private void SelectedGridItemChanged(object sender, SelectedGridItemChangedEventArgs e)
        {
            if (e.NewSelection.GridItems.Count > 0)
            {
                foreach (GridItem gridItem in e.NewSelection.GridItems)
                {
                    if (gridItem.Expandable)
                    {
                        gridItem.Expanded = false;
                    }
                }
            }
        }
    }
}
