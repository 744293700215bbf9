/*
 * Hosts a list filter control and forwards each change of its filter text to a presenter, which
 * passes it on to the live list. The presenter is injected through the Presenter property, whose
 * setter also links the presenter back to this view. Both the text-change handler and OnLoad call
 * the presenter, so it must be set before the control loads or the user types. Disposing the view
 * with disposing true also disposes the presenter.
 */
using System;
using Microsoft.Practices.CompositeUI.SmartParts;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Library;
using System.Windows.Forms;
using Syravex.Video.Modules.Infrastructure.UI.Controls.ListFilterControl;
using Microsoft.Practices.ObjectBuilder;

namespace Syravex.Video.Modules.Live
{
    [SmartPart]
    public partial class LiveFilterView : UserControl, ILiveFilterView
    {
        #region Fields
            private LiveFilterViewPresenter _presenter;
        #endregion

        #region Constructors
            public LiveFilterView()
            {
                InitializeComponent();

                // Subscribed once, in the constructor; each text change reaches the presenter
                // directly through m_Filter_FilterTextChanged.
                m_Filter.FilterTextChanged += new GenericEventHandler<string>(m_Filter_FilterTextChanged);
            }

            void m_Filter_FilterTextChanged(string query)
            {
                _presenter.UpdateFilter(query);
            }
        #endregion

        #region Methods
            #region Events
                protected override void OnLoad(EventArgs e)
                {
                    // The presenter runs its ready step before base.OnLoad raises the Load event,
                    // so Load subscribers see a presenter that is already set up.
                    _presenter.OnViewReady();
                    base.OnLoad(e);
                }
            #endregion

            #region Public Methods
                protected override void Dispose(bool disposing)
                {
                    if (disposing)
                    {
                        if (_presenter != null) _presenter.Dispose();
                        if (components != null) components.Dispose();
                    }
                    base.Dispose(disposing);
                }
            #endregion
        #endregion

        #region Properties
            /// <summary>
            /// The object builder creates a new presenter when it builds this part. The setter
            /// assigns View on the value it is given, so it needs a non-null presenter.
            /// </summary>
            [CreateNew]
            public LiveFilterViewPresenter Presenter
            {
                get { return _presenter; }
                set
                {
                    _presenter = value;
                    _presenter.View = this;
                }
            }
        #endregion
    }
}
