/*
 * A WinForms user control that hands its designer-created controls and data sets to
 * ConfigureKeyboardViewPresenter through IConfigureKeyboardView. The presenter arrives through the
 * ObjectBuilder-marked property, which also gives it this view. OnLoad then asks the presenter to
 * populate the controls, and help requests are forwarded to it. Disposing the control disposes the
 * presenter and the designer component container.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using ObjectBuilder = Microsoft.Practices.ObjectBuilder.CreateNewAttribute;

namespace Syravex.Video.Modules.Keyboards
{
    [SmartPart]
    public partial class ConfigureKeyboardView : UserControl, IConfigureKeyboardView
    {
        /// <summary>
        /// Set only by the Presenter property; the constructor leaves it null, so it must be
        /// injected before OnLoad or a help request runs.
        /// </summary>
        ConfigureKeyboardViewPresenter _presenter;
        public ConfigureKeyboardView()
        {
            InitializeComponent();
            // Routes the control's help event, such as the user pressing F1, to the presenter.
            HelpRequested += ConfigureKeyboardView_HelpRequested;
        }

        void ConfigureKeyboardView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            _presenter.HelpRequested();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad so the presenter has filled the ports, picture and grid
            // before any Load event subscribers see the control.
            _presenter.OnViewReady();
            base.OnLoad(e);
        }
        #region IConfigureKeyboardView Members
        /// <summary>
        /// The view properties return the designer fields themselves, so the presenter edits the
        /// live controls. A setter swaps only the field and does not add the new control to
        /// Controls.
        /// </summary>
        public ComboBox ComboPorts
        {
            get { return cmbPort; }
            set { cmbPort = value; }
        }

        public Label LabelActive
        {
            get { return lblActive; }
            set { lblActive = value; }
        }

        public PictureBox PictureKeyboard
        {
            get { return picKeyboard; }
            set { picKeyboard = value; }
        }

        public ImageList ImageList
        {
            get
            {
                return imageList;
            }
            set
            {
                imageList = value;
            }
        }

        /// <summary>
        /// dataSet1 holds Table1, which the basic-settings grid uses as its DataMember, so rows
        /// added here appear in that grid. Setting this property does not rebind the grid.
        /// </summary>
        public System.Data.DataSet DsBasicSettings
        {
            get
            {
                return dataSet1;
            }
            set
            {
                dataSet1 = value;
            }
        }

        /// <summary>
        /// dsAdvancedSettings is created with no tables, and the advanced-settings grid is not
        /// bound to it.
        /// </summary>
        public System.Data.DataSet DsdvancedSettings
        {
            get
            {
                return dsAdvancedSettings;
            }
            set
            {
                dsAdvancedSettings = value;
            }
        }

        public DataGridView DgBasicSettings
        {
            get
            {
                return dataGridBasicSettings;
            }
            set
            {
                dataGridBasicSettings = value;
            }
        }

        public DataGridView DgAdvancedSettings
        {
            get
            {
                return dataGridAdvancedSettings;
            }
            set
            {
                dataGridAdvancedSettings = value;
            }
        }
        #endregion
        /// <summary>
        /// Disposes the presenter before the designer components, then lets the base class dispose
        /// the child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_presenter != null)
                    _presenter.Dispose();
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Write-only injection point marked for ObjectBuilder. It links the presenter back to this
        /// view, which must happen before OnLoad.
        /// </summary>
        [ObjectBuilder]
        public ConfigureKeyboardViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }
}
