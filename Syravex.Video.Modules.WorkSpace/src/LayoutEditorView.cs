using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.WorkSpace
{
    /// <summary>
    /// The layout management dialog: the saved custom layouts on the left; on the right the
    /// layout's name, its rows and columns and the grid (WorkSpaceLayoutConfigurator) in which
    /// cells are merged. Choosing a layout loads it into the grid, Create builds an empty grid of
    /// the given size, Save and Delete go to the presenter, and closing asks about unsaved changes.
    /// </summary>
    [SmartPart]
    public class LayoutEditorView : UserControl, ILayoutEditorView
    {
        private LayoutEditorViewPresenter _presenter;
        private readonly ListBox m_LayoutsList = new ListBox();
        private readonly TextBox m_NameTextBox = new TextBox();
        private readonly NumericUpDown m_RowsUpDown = new NumericUpDown();
        private readonly NumericUpDown m_ColumnsUpDown = new NumericUpDown();
        private readonly WorkSpaceLayoutConfigurator m_Configurator = new WorkSpaceLayoutConfigurator();
        private readonly XPButton m_CreateButton = new XPButton();
        private readonly XPButton m_SaveButton = new XPButton();
        private readonly XPButton m_DeleteButton = new XPButton();
        private bool m_IsLoaded;
        private bool m_Selecting;

        /// <summary>
        /// Lays out the dialog's controls.
        /// </summary>
        public LayoutEditorView()
        {
            Size = new Size(520, 400);

            m_LayoutsList.SetBounds(8, 8, 160, 384);
            m_LayoutsList.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            m_LayoutsList.Name = "m_LayoutsList";
            m_LayoutsList.SelectedIndexChanged += new EventHandler(OnLayoutSelected);

            Label nameLabel = new Label();
            nameLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Name:");
            nameLabel.SetBounds(180, 11, 60, 20);
            m_NameTextBox.SetBounds(245, 8, 268, 20);
            m_NameTextBox.Name = "m_NameTextBox";

            Label rowsLabel = new Label();
            rowsLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Rows:");
            rowsLabel.SetBounds(180, 39, 60, 20);
            m_RowsUpDown.SetBounds(245, 36, 50, 20);
            m_RowsUpDown.Minimum = 1;
            m_RowsUpDown.Maximum = 12;
            m_RowsUpDown.Name = "m_RowsUpDown";

            Label columnsLabel = new Label();
            columnsLabel.Text = ReviewLocalizationManager.Instance.LocalizeString("Columns:");
            columnsLabel.SetBounds(305, 39, 60, 20);
            m_ColumnsUpDown.SetBounds(370, 36, 50, 20);
            m_ColumnsUpDown.Minimum = 1;
            m_ColumnsUpDown.Maximum = 12;
            m_ColumnsUpDown.Name = "m_ColumnsUpDown";

            m_CreateButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Create");
            m_CreateButton.SetBounds(433, 34, 80, 24);
            m_CreateButton.Name = "m_CreateButton";
            m_CreateButton.Click += new EventHandler(OnCreateClick);

            m_Configurator.SetBounds(180, 66, 313, 290);
            m_Configurator.Name = "m_Configurator";

            m_SaveButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Save");
            m_SaveButton.SetBounds(347, 366, 80, 24);
            m_SaveButton.Name = "m_SaveButton";
            m_SaveButton.Click += new EventHandler(OnSaveClick);

            m_DeleteButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Delete");
            m_DeleteButton.SetBounds(433, 366, 80, 24);
            m_DeleteButton.Name = "m_DeleteButton";
            m_DeleteButton.Click += new EventHandler(OnDeleteClick);

            Controls.AddRange(new Control[] { m_LayoutsList, nameLabel, m_NameTextBox, rowsLabel, m_RowsUpDown,
                columnsLabel, m_ColumnsUpDown, m_CreateButton, m_Configurator, m_SaveButton, m_DeleteButton });

            HelpRequested += delegate { _presenter.HelpRequested(); };
        }

        /// <summary>
        /// The presenter, created by the builder; it is pointed back at this view.
        /// </summary>
        [CreateNew]
        public LayoutEditorViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Fills the layouts list once the view is shown.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            _presenter.OnViewReady();
            base.OnLoad(e);
        }

        /// <summary>
        /// Closing the dialog is cancelled when the user keeps the unsaved changes.
        /// </summary>
        public void SmartPartClosingHandler(object sender, WorkspaceCancelEventArgs e)
        {
            if (e.SmartPart == this && !_presenter.Close())
            {
                e.Cancel = true;
            }
        }

        #region ILayoutEditorView

        /// <summary>True once the grid holds a layout.</summary>
        public bool IsLoaded
        {
            get { return m_IsLoaded; }
        }

        /// <summary>The rows field.</summary>
        public int NumOfRows
        {
            get { return (int)m_RowsUpDown.Value; }
            set { m_RowsUpDown.Value = Math.Max(m_RowsUpDown.Minimum, Math.Min(m_RowsUpDown.Maximum, value)); }
        }

        /// <summary>The columns field.</summary>
        public int NumOfColumns
        {
            get { return (int)m_ColumnsUpDown.Value; }
            set { m_ColumnsUpDown.Value = Math.Max(m_ColumnsUpDown.Minimum, Math.Min(m_ColumnsUpDown.Maximum, value)); }
        }

        /// <summary>The grid's cell count after merges.</summary>
        public int TotalCellCount
        {
            get { return m_Configurator.TotalCellCount; }
        }

        /// <summary>The name field.</summary>
        public string LayoutName
        {
            get { return m_NameTextBox.Text; }
            set { m_NameTextBox.Text = value; }
        }

        /// <summary>The grid's cell ids; merged cells share an id.</summary>
        public int[][] Matrix
        {
            get { return m_Configurator.Matrix; }
        }

        /// <summary>Adds a layout name to the list.</summary>
        public void AddToList(string layoutName)
        {
            m_LayoutsList.Items.Add(layoutName);
        }

        /// <summary>Merges a block of the grid's cells.</summary>
        public void MergeCell(int x, int y, int width, int height)
        {
            m_Configurator.MergeCell(x, y, width, height);
        }

        /// <summary>Builds an unmerged grid of the size.</summary>
        public void Init(int rows, int columns)
        {
            m_Configurator.Init(rows, columns);
            m_IsLoaded = true;
        }

        /// <summary>Selects the layout in the list without loading it again.</summary>
        public void SetSelected(string layoutName)
        {
            m_Selecting = true;
            try
            {
                m_LayoutsList.SelectedItem = layoutName;
            }
            finally
            {
                m_Selecting = false;
            }
        }

        /// <summary>Takes a layout name out of the list.</summary>
        public void RemoveItem(string layoutName)
        {
            m_LayoutsList.Items.Remove(layoutName);
        }

        #endregion

        private void OnLayoutSelected(object sender, EventArgs e)
        {
            string layoutName = m_LayoutsList.SelectedItem as string;
            if (!m_Selecting && layoutName != null)
            {
                _presenter.UpdateSelectedLayoutView(layoutName);
            }
        }

        private void OnCreateClick(object sender, EventArgs e)
        {
            Init(NumOfRows, NumOfColumns);
        }

        private void OnSaveClick(object sender, EventArgs e)
        {
            if (m_IsLoaded)
            {
                _presenter.Save();
            }
        }

        private void OnDeleteClick(object sender, EventArgs e)
        {
            string layoutName = m_LayoutsList.SelectedItem as string;
            if (layoutName != null)
            {
                _presenter.DeleteLayout(layoutName);
            }
        }
    }
}
