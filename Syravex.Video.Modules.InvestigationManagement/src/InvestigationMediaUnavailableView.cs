namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

    /// <summary>
    /// Lists the media an investigation refers to that the site no longer has (camera, start,
    /// end).
    /// </summary>
    [SmartPart]
    public class InvestigationMediaUnavailableView : UserControl, IInvestigationMediaUnavailableView
    {
        private readonly ListView m_MissingMediaListView = new ListView();
        private InvestigationMediaUnavailableViewPresenter _presenter;

        public InvestigationMediaUnavailableView()
        {
            Name = "InvestigationMediaUnavailableView";
            m_MissingMediaListView.View = System.Windows.Forms.View.Details;
            m_MissingMediaListView.Dock = DockStyle.Fill;
            m_MissingMediaListView.Columns.Add(ReviewLocalizationManager.Instance.LocalizeString("Camera"), 250);
            m_MissingMediaListView.Columns.Add(ReviewLocalizationManager.Instance.LocalizeString("Start"), 200);
            m_MissingMediaListView.Columns.Add(ReviewLocalizationManager.Instance.LocalizeString("End"), 200);
            Controls.Add(m_MissingMediaListView);
        }

        /// <summary>The list of the missing media.</summary>
        public ListView MissingMediaListView
        {
            get { return m_MissingMediaListView; }
        }

        /// <summary>The presenter that fills the list.</summary>
        [CreateNew]
        public InvestigationMediaUnavailableViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
    }

    /// <summary>Presenter of <see cref="InvestigationMediaUnavailableView"/>.</summary>
    public class InvestigationMediaUnavailableViewPresenter : Presenter<IInvestigationMediaUnavailableView>
    {
        /// <summary>Lists the cameras whose clips were not found, with their local times.</summary>
        public void FillMissingMediaList(List<CameraData> cameras)
        {
            foreach (CameraData data in cameras)
            {
                Add(data.Camera.Name, data.LocalStart, data.LocalEnd);
            }
        }

        /// <summary>Lists the objects (cameras) that have no media between start and end.</summary>
        public void FillMissingMediaList(List<IReviewObject> objects, DateTime start, DateTime end)
        {
            foreach (IReviewObject item in objects)
            {
                Add(item.Name, start, end);
            }
        }

        private void Add(string name, DateTime start, DateTime end)
        {
            View.MissingMediaListView.Items.Add(new ListViewItem(new string[] { name, start.ToString(), end.ToString() }));
        }
    }
}
