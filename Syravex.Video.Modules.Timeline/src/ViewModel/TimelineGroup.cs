/*
 * Holds one camera's timeline rows as a bindable view-model. Rows is observable, so a bound view
 * follows AddRow and RemoveRow. Camera raises a change notification only when the value actually
 * changes. The data provider is set only through the internal AddToTimeline. Close and
 * UpdateRowsVisibleRange pass each call on to every row in order.
 */
namespace Syravex.Video.Modules.Timeline.ViewModel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Windows.Threading;
    using global::Infrastructure.UI.WPF.Common;
    using global::Infrastructure.UI.WPF.Controls;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.Providers;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

    public class TimelineGroup : ViewModelBase
    {
        public ITimeLineDataProvider Timeline { get; private set; }
        public ObservableCollection<TimelineRow> Rows { get; private set; }

        private IReviewCamera m_camera;
        
        public TimelineGroup()
        {
            Rows = new ObservableCollection<TimelineRow>();
        }

        public IReviewCamera Camera
        {
            get
            {
                return m_camera;
            }
            set
            {
                if (m_camera != value)
                {
                    m_camera = value;
                    NotifyPropertyChanged("Camera");
                }
            }
        }

        internal void AddToTimeline(ITimeLineDataProvider timeline)
        {
            this.Timeline = timeline;
        }

        #region Public methods
        public void AddRow(TimelineRow timelineRow)
        {
            // Calling GetType on a null row throws NullReferenceException, so a null row never
            // reaches Rows.
            timelineRow.GetType();

            Rows.Add(timelineRow);
        }

        public void RemoveRow(TimelineRow timelineRow)
        {
            // A row that is not in Rows is ignored.
            if (Rows.Contains(timelineRow))
            {
                Rows.Remove(timelineRow);
            }
        }

        public void Close()
        {
            foreach (TimelineRow timelineRow in Rows)
            {
                timelineRow.Close();
            }
        }

        public void UpdateRowsVisibleRange()
        {
            foreach(TimelineRow timelineRow in Rows)
            {
                // Each row is wrapped on its own, so one failing row is logged and the remaining
                // rows are still updated.
                try
                {
                    timelineRow.UpdateVisibleRange();
                }
                catch (Exception exc)
                {
                    ReviewHelper.Instance.WriteToLog(System.Diagnostics.TraceLevel.Error, "Error while updating rows visible range. " + exc.ToString());
                }
            }
        }
        #endregion
    }

}
