namespace Syravex.Video.Modules.InvestigationManagement
{
    using System;
    using System.Windows.Forms;

    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.ObjectBuilder;

    using Syravex.Video.Modules.Infrastructure.Interface;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
    using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
    using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

    /// <summary>
    /// Asks, for a time that falls twice in the zone's daylight saving change, whether it is the
    /// daylight saving or the standard time; OK keeps the answer in the presenter.
    /// </summary>
    [SmartPart]
    public class DayLightSavingDialogView : UserControl
    {
        private readonly RadioButton m_DaylightRadioButton = new RadioButton();
        private readonly RadioButton m_StandardRadioButton = new RadioButton();
        private DayLightSavingDialogViewPresenter _presenter;

        public DayLightSavingDialogView()
        {
            Name = "DayLightSavingDialogView";
            Label question = new Label { Dock = DockStyle.Top, Height = 40, Text = ReviewLocalizationManager.Instance.LocalizeString("The time given falls in the daylight saving change. Which time is meant?") };
            m_DaylightRadioButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Daylight saving time");
            m_DaylightRadioButton.Dock = DockStyle.Top;
            m_DaylightRadioButton.Checked = true;
            m_StandardRadioButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Standard time");
            m_StandardRadioButton.Dock = DockStyle.Top;
            Button ok = new Button { Text = ReviewLocalizationManager.Instance.LocalizeString("OK") };
            Button cancel = new Button { Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel") };
            ok.Click += delegate { Answer(DialogResult.OK); };
            cancel.Click += delegate { Answer(DialogResult.Cancel); };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 32 };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            Controls.Add(buttons);
            Controls.Add(m_StandardRadioButton);
            Controls.Add(m_DaylightRadioButton);
            Controls.Add(question);
        }

        /// <summary>The presenter, which holds the zone and the answer.</summary>
        [CreateNew]
        public DayLightSavingDialogViewPresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        private void Answer(DialogResult result)
        {
            _presenter.IsDayLightSavingTime = m_DaylightRadioButton.Checked;
            Form form = FindForm();
            if (form != null)
            {
                form.DialogResult = result;
                form.Close();
            }
        }
    }

    /// <summary>Presenter of <see cref="DayLightSavingDialogView"/>.</summary>
    public class DayLightSavingDialogViewPresenter : Presenter<DayLightSavingDialogView>
    {
        /// <summary>The zone the ambiguous time is in.</summary>
        public IReviewTimeZoneInformation TimeZone { get; set; }

        /// <summary>True when the user meant the daylight saving time.</summary>
        public bool IsDayLightSavingTime { get; set; }
    }
}
