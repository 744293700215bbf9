/*
 * Hosts a keyboard picker as a smart part, with a list of supported keyboards, a one-slot active
 * list, arrow buttons that move a name between them, a picture of the chosen keyboard and a Close
 * button. The control holds no logic of its own: each event handler forwards to
 * AddNewKeyboardViewPresenter, which reads and changes the controls through the
 * IAddNewKeyboardView properties below. The presenter must be injected through Presenter before
 * the control loads, because OnLoad and every handler call it without a null check.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;


namespace Syravex.Video.Modules.Keyboards
{
    /// <summary>
    /// this class is the View to a smart part.
    /// it is implementing the IAddNewKeyboardView interface.
    /// </summary>
    [SmartPart()]
    public partial class AddNewKeyboardView : UserControl, IAddNewKeyboardView
    {
        /// <summary>
        /// CreateNew makes the object builder build a fresh presenter for this view and pass it
        /// here. The setter links the presenter back so its View reaches these controls, and a null
        /// value throws on the second line.
        /// </summary>
        [CreateNew()]
        public AddNewKeyboardViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value; 
                _presenter.View = this;
            }
        }

        public AddNewKeyboardView()
        {
            InitializeComponent();
            GlobalizeText();
            this.HelpRequested += new HelpEventHandler(AddNewKeyboardView_HelpRequested);
        }

        void AddNewKeyboardView_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Presenter.HelpRequested();    
        }

        /// <summary>
        /// Replaces the designer's English captions with localized ones, while the arrow buttons
        /// keep their symbols.
        /// </summary>
        private void GlobalizeText()
        {
            btnClose.Text = ReviewLocalizationManager.Instance.LocalizeString("Close");
            lblInstalledKeyboard.Text = ReviewLocalizationManager.Instance.LocalizeString("Active keyboard");
            lblSupportedKeyboards.Text = ReviewLocalizationManager.Instance.LocalizeString("Supported keyboards");
        }

        /// <summary>
        /// The presenter fills the supported list before base.OnLoad raises Load, so Load
        /// subscribers already see the items.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Call peresnter initiation method.
            Presenter.OnViewReady();

            base.OnLoad(e);
        }

        #region Private methods

        private void btnClose_Click(object sender, EventArgs e)
        {
            Presenter.CloseAddNewKeyboardView();
        }

        #endregion

        #region IAddNewKeyboardView Members

        /// <summary>
        /// Each property hands the presenter the control made by InitializeComponent. A setter only
        /// swaps the field that the handlers and presenter read.
        /// </summary>
        public PictureBox PictureKeyboard
        {
            get
            {
                return picKeyboard;
            }
            set
            {
                picKeyboard = value;
            }
        }

        public ListBox ListSupportedKeyboards
        {
            get
            {
                return listSupportedKeyboards;
            }
            set
            {
                listSupportedKeyboards = value;
            }
        }

        public ListBox ListActiveKeyboard
        {
            get
            {
                return listActiveKeyboard;
            }
            set
            {
                listActiveKeyboard = value;
            }
        }

        public Button BtnLeft
        {
            get
            {
                return btnLeft;
            }
            set
            {
                btnLeft = value;
            }
        }

        public Button BtnRight
        {
            get
            {
                return btnRight;
            }
            set
            {
                btnRight = value;
            }
        }

        public Button BtnClose
        {
            get
            {
                return btnClose;
            }
            set
            {
                btnClose = value;
            }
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
        
        #endregion

        /// <summary>
        /// Also fires when listActiveKeyboard_Enter clears the selection, and DisplayKeyboard then
        /// finds nothing selected and leaves the picture as it is.
        /// </summary>
        private void listSupportedKeyboards_SelectedIndexChanged(object sender, EventArgs e)
        {
            Presenter.DisplayKeyboard();
        }

        private void btnRight_Click(object sender, EventArgs e)
        {
            Presenter.AddToActiveList();
        }

        private void btnLeft_Click(object sender, EventArgs e)
        {
            Presenter.AddToSupportedList();
        }

        /// <summary>
        /// The designer attaches this to Enter on both lists, so focusing either one drops any
        /// selection in the supported list.
        /// </summary>
        private void listActiveKeyboard_Enter(object sender, EventArgs e)
        {
            listSupportedKeyboards.SelectedItems.Clear();
        }
    }
}
