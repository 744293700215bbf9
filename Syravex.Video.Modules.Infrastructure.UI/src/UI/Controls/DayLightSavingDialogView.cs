using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// The "Ambiguous Time Specified" dialog: a time in the hour that repeats when daylight saving
    /// time ends is either daylight saving time or standard time; the user says which. OK closes
    /// with the choice in the presenter, Cancel closes without one.
    /// </summary>
    [SmartPart]
    public class DayLightSavingDialogView : UserControl
    {
        private DayLightSavingDialogViewPresenter m_Presenter;
        private Label m_Question;
        private RadioButton m_DayLightButton;
        private RadioButton m_StandardButton;
        private Button m_OkButton;
        private Button m_CancelButton;

        /// <summary>
        /// Creates the dialog's controls, daylight saving time chosen.
        /// </summary>
        public DayLightSavingDialogView()
        {
            m_Question = new Label();
            m_Question.Name = "m_Question";
            m_Question.SetBounds(12, 12, 440, 60);
            m_DayLightButton = new RadioButton();
            m_DayLightButton.Name = "m_DayLightButton";
            m_DayLightButton.SetBounds(24, 80, 420, 24);
            m_DayLightButton.Checked = true;
            m_StandardButton = new RadioButton();
            m_StandardButton.Name = "m_StandardButton";
            m_StandardButton.SetBounds(24, 110, 420, 24);
            m_OkButton = new Button();
            m_OkButton.Name = "m_OkButton";
            m_OkButton.Text = ReviewLocalizationManager.Instance.LocalizeString("OK");
            m_OkButton.SetBounds(290, 160, 75, 23);
            m_OkButton.Click += new EventHandler(m_OkButton_Click);
            m_CancelButton = new Button();
            m_CancelButton.Name = "m_CancelButton";
            m_CancelButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Cancel");
            m_CancelButton.SetBounds(372, 160, 75, 23);
            m_CancelButton.Click += new EventHandler(m_CancelButton_Click);
            Controls.AddRange(new Control[] { m_Question, m_DayLightButton, m_StandardButton, m_OkButton, m_CancelButton });
            Size = new System.Drawing.Size(460, 200);
        }

        /// <summary>
        /// The presenter, which holds the time zone and the answer.
        /// </summary>
        [CreateNew]
        public DayLightSavingDialogViewPresenter Presenter
        {
            get { return m_Presenter; }
            set
            {
                m_Presenter = value;
                m_Presenter.View = this;
            }
        }

        /// <summary>
        /// Shows the question with the zone's daylight and standard names.
        /// </summary>
        public void ShowTimeZone(IReviewTimeZoneInformation timeZone)
        {
            m_Question.Text = ReviewLocalizationManager.Instance.LocalizeString("The time specified occurs twice in this time zone. Which one is meant?");
            m_DayLightButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Daylight saving time") + (timeZone != null ? " (" + timeZone.DaylightName + ")" : string.Empty);
            m_StandardButton.Text = ReviewLocalizationManager.Instance.LocalizeString("Standard time") + (timeZone != null ? " (" + timeZone.StandardName + ")" : string.Empty);
        }

        private void m_OkButton_Click(object sender, EventArgs e)
        {
            m_Presenter.IsDayLightSavingTime = m_DayLightButton.Checked;
            ParentForm.DialogResult = DialogResult.OK;
        }

        private void m_CancelButton_Click(object sender, EventArgs e)
        {
            ParentForm.DialogResult = DialogResult.Cancel;
        }
    }

    /// <summary>
    /// Presenter of <see cref="DayLightSavingDialogView"/>: the time zone asked about and the
    /// user's answer (true: daylight saving time, the default).
    /// </summary>
    public class DayLightSavingDialogViewPresenter : Presenter<DayLightSavingDialogView>
    {
        private IReviewTimeZoneInformation m_TimeZone;
        private bool m_IsDayLightSavingTime = true;

        /// <summary>
        /// The time zone whose repeated hour is asked about; setting it shows its names.
        /// </summary>
        public IReviewTimeZoneInformation TimeZone
        {
            get { return m_TimeZone; }
            set
            {
                m_TimeZone = value;
                if (View != null)
                    View.ShowTimeZone(value);
            }
        }

        /// <summary>
        /// True when the user chose daylight saving time.
        /// </summary>
        public bool IsDayLightSavingTime
        {
            get { return m_IsDayLightSavingTime; }
            set { m_IsDayLightSavingTime = value; }
        }
    }
}
