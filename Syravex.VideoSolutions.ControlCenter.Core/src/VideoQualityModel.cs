/*
 * Binds one video setting and its device range to a UI slider and reports changes.
 * ObservableObject raises PropertyChanged. RangeTypeExtender uses its setting type to choose which
 * field of the input or stream configuration it reads and writes. It exposes the allowed range,
 * which optional limiters can narrow and which may run in reverse, and it converts between setting
 * values and slider positions. Writes go through Value, which updates the configuration, raises
 * PropertyChanged for the properties that depend on it, and then raises ValueModifiedEvent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using Syravex.Video.Data.DataAccessInterfaces;
using Syravex.VideoSolutions.Diagnostics.Logging;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    #region Extended object to encapsulate Type and Value

    [Serializable]
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Members

        /// <summary>
        /// NonSerialized on the backing field keeps subscribers out of the serialized form of this
        /// Serializable type.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, e);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// When the new value equals the old one under the type's default equality comparer, this
        /// returns false and raises nothing. Otherwise it stores the value, raises PropertyChanged
        /// with the given name and returns true.
        /// </summary>
        protected bool SetProperty<T>(ref T field, T value, string propertyName)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            RaisePropertyChanged(propertyName);
            return true;
        }
        /// <summary>
        /// Conditional("DEBUG") makes the compiler drop calls to this method in builds without
        /// DEBUG. Null or whitespace names pass unchecked.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (string.IsNullOrWhiteSpace(propertyName))
                return;

            var myObjectDescriptor = TypeDescriptor.GetProperties(this);
            if (myObjectDescriptor != null)
            {
                if (myObjectDescriptor[propertyName] == null)
                {
                    Debug.Fail("Invalid property name: " + propertyName);
                }
            }
            else
            {
                Debug.Fail("Count't find  property descriptor for type : " + this.GetType());
            }
        }
        #endregion
    }

    /// <summary>
    /// An Extender for the comlexRange type, allows it to be monitored for changes by the UI framework.
    /// </summary>

    public class RangeTypeExtender : ObservableObject
    {
        private static readonly IExtendedLog m_logger = GlobalLogManager.GetLogger("Syravex.VideoSolutions.ControlCenter.Workspaces.SystemComponents.VideoQuality");
        private RangeType m_data;
        private InputConfiguration m_inputData;
        private StreamConfiguration m_streamData;
        /// <summary>
        /// Selects which field of m_inputData or m_streamData ValueInternal reads and writes.
        /// </summary>
        private VideoSettingTypes m_valueType;

        public delegate void ValueModifiedHandler(VideoSettingTypes changedVideoSetting, bool isLive);
        public event ValueModifiedHandler ValueModifiedEvent;
        private bool m_invertTrackBar = false;
        /// <summary>
        /// When set, these replace the device's bounds in Min and Max. Null means no override.
        /// </summary>
        private int? m_minLimiter = null;
        private int? m_maxLimiter = null;
        private bool m_isVisible = true;
        #region Public methods

        /// <summary>
        /// A null range becomes an all-zero range and hides the control. The slider is marked
        /// inverted when the device reports Max below Min, and this is decided only once, here.
        /// </summary>
        public RangeTypeExtender(RangeType data, InputConfiguration inputData, StreamConfiguration streamData, VideoSettingTypes valueType)
        {
            m_data = data;

            if (m_data == null)
            {
                m_data = new RangeType();
                m_data.Default = 0;
                m_data.Min = 0;
                m_data.Max = 0;
                m_data.Ticks = 0;
                m_isVisible = false;
            }

            m_invertTrackBar = m_data.Max < m_data.Min;
            m_inputData = inputData;
            m_streamData = streamData;
            m_valueType = valueType;
        }
        #endregion Public methods


        public double Min
        {
            get
            {
                return MinLimiter == null ? m_data.Min : (int)MinLimiter;
            }
        }
        public double Max
        {
            get
            {
                return MaxLimiter == null ? m_data.Max : (int)MaxLimiter;
            }
        }
        /// <summary>
        /// When the range is inverted the two ends swap, so the slider always starts at the smaller
        /// number. For example, device Min 51 and Max 0 give TrackBarMin 0 and TrackBarMax 51.
        /// </summary>
        public double TrackBarMin
        {
            get
            {
                return m_invertTrackBar ? Max : Min;
            }
        }

        public double TrackBarMax
        {
            get
            {
                return m_invertTrackBar ? Min : Max;
            }
        }

        public bool IsInverted
        {
            get
            {
                return m_invertTrackBar;
            }
        }

        public int? MinLimiter
        {
            // Raises notifications for every property derived from the lower bound, even when the
            // value is unchanged.
            set
            {
                m_minLimiter = value;
                RaisePropertyChanged("Min");
                RaisePropertyChanged("Ticks");
                RaisePropertyChanged("Steps");
                RaisePropertyChanged("MinLabel");
                RaisePropertyChanged("HasMinLimiter");
            }
            get { return m_minLimiter; }
        }
        public int? MaxLimiter
        {
            set
            {
                m_maxLimiter = value;
                RaisePropertyChanged("Max");
                RaisePropertyChanged("Ticks");
                RaisePropertyChanged("Steps");
                RaisePropertyChanged("MaxLabel");
                RaisePropertyChanged("HasMaxLimiter");
            }
            get { return m_maxLimiter; }
        }

        public bool HasMinLimiter
        {
            get { return m_minLimiter != null; }
        }
        public bool HasMaxLimiter
        {
            get { return m_maxLimiter != null; }
        }

        public double Default
        {
            get { return m_data.Default; }
        }

        /// <summary>
        /// calculate the number of ticks we can have between the min and max.
        /// This cannot be tied to data because this number should be fixed for VNC.
        /// </summary>
        public int Ticks
        {
            get
            {
                // Finds the smallest divisor that cuts the range into pieces of at most 32, using
                // integer division. For a range of 100: 100/1=100, 100/2=50, 100/3=33, 100/4=25,
                // so the result is 4. A range of zero or below returns 1. The range is taken after
                // the limiters are applied.
                int range = (int)(System.Convert.ToDouble(Max) - System.Convert.ToDouble(Min));
                int i = 0;
                int value = 0;
                do
                {
                    i++;
                    value = range / i;
                }
                while (value > 32);
                return i;
            }
        }

        public int Steps
        {
            get
            {
                // Uses the device's own Min, Max and Ticks and ignores the limiters. Zero ticks
                // returns 1 instead of dividing by zero.
                if (m_data.Ticks == 0)
                    return 1;
                // The int cast applies to the difference before the division. Min 0, Max 100 and
                // Ticks 30 give 3, with the remainder dropped.
                return (int)System.Convert.ToDouble(m_data.Max - m_data.Min) / m_data.Ticks;
            }
        }

        public double ValueInternal
        {
            get
            {
                // Unset compression values read as -1 and unset picture values read as 0.
                // KeyFrameInterval has no null check. Any setting type not listed reads as -1.
                switch (m_valueType)
                {
                    case VideoSettingTypes.CompressionQuantizerMin: return (m_streamData.CompressionQuantizerMin != null) ? (double)m_streamData.CompressionQuantizerMin : -1;
                    case VideoSettingTypes.CompressionQuantizerMax: return (m_streamData.CompressionQuantizerMax != null) ? (double)m_streamData.CompressionQuantizerMax : -1;
                    case VideoSettingTypes.CompressionQuality: return (m_streamData.CompressionQuality != null) ? (double)m_streamData.CompressionQuality : -1;
                    case VideoSettingTypes.KeyFrameInterval: return (double)m_streamData.KeyFrameInterval;
                    case VideoSettingTypes.Brightness: return (m_inputData.Brightness == null) ? (double)0 : (double)m_inputData.Brightness;
                    case VideoSettingTypes.Contrast: return (m_inputData.Contrast == null) ? (double)0 : (double)m_inputData.Contrast;
                    case VideoSettingTypes.Hue: return (m_inputData.Hue == null) ? (double)0 : (double)m_inputData.Hue;
                    case VideoSettingTypes.Saturation: return (m_inputData.Saturation == null) ? (double)0 : (double)m_inputData.Saturation;
                }
                return -1;
            }
            set
            {
                switch (m_valueType)
                {
                    // A comparison with a null nullable is false, so a new quantizer minimum is
                    // stored only when a maximum is set, the value does not exceed that maximum,
                    // and the range has ticks. Otherwise the write is dropped. The maximum case
                    // below mirrors this.
                    case VideoSettingTypes.CompressionQuantizerMin:
                        if (value <= m_streamData.CompressionQuantizerMax &&
                            m_data.Ticks > 0)
                            m_streamData.CompressionQuantizerMin = value;
                        break;
                    case VideoSettingTypes.CompressionQuantizerMax:
                        if (value >= m_streamData.CompressionQuantizerMin &&
                            m_data.Ticks > 0)
                            m_streamData.CompressionQuantizerMax = value;
                        break;
                    // The remaining settings are truncated to int, so 12.9 is stored as 12. Any
                    // setting type not listed writes nothing.
                    case VideoSettingTypes.CompressionQuality: m_streamData.CompressionQuality = (int)value; break;
                    case VideoSettingTypes.KeyFrameInterval: m_streamData.KeyFrameInterval = (int)value; break;
                    case VideoSettingTypes.Brightness: m_inputData.Brightness = (int)value; break;
                    case VideoSettingTypes.Contrast: m_inputData.Contrast = (int)value; break;
                    case VideoSettingTypes.Hue: m_inputData.Hue = (int)value; break;
                    case VideoSettingTypes.Saturation: m_inputData.Saturation = (int)value; break;
                }
            }
        }

        public double Value
        {
            get
            {
                return ValueInternal;
            }
            set
            {
                ValueInternal = value;
                if (m_logger.IsInfoEnabled)
                    m_logger.Info("++ UI Interaction : Changed " + m_valueType.ToString() + " to " + value);
                // These notifications go out even when ValueInternal dropped the write.
                RaisePropertyChanged("Value");
                RaisePropertyChanged("IsDefault");
                RaisePropertyChanged("TrackBarValue");

                if (m_data != null)
                {
                    // ValueModifiedEvent, always with isLive true, is skipped only when Min and
                    // Max are both 0, as in the placeholder range built for a null descriptor.
                    if (m_data.Min != m_data.Max || m_data.Max != 0)
                    {
                        RaiseValueChanged(m_valueType, true);
                    }
                }
            }
        }

        public double TrackBarValue
        {
            get
            {
                // Mirrors the value inside the range. With Min 51 and Max 0, a value of 40 sits at
                // position 51 - 40 + 0 = 11, and setting position 11 stores 40.
                if (m_invertTrackBar)
                    return Min - Value + Max;
                else
                    return Value;
            }
            set
            {
                if (m_invertTrackBar)
                    Value = Min - value + Max;
                else
                    Value = value;
            }

        }

        private void RaiseValueChanged(VideoSettingTypes changedVideoSetting,bool isLive)
        {
            if (ValueModifiedEvent != null)
                ValueModifiedEvent(changedVideoSetting, isLive);
        }

        /// <summary>
        /// A quantizer maximum takes the current minimum as its lower limit, and a quantizer
        /// minimum takes the current maximum as its upper limit.
        /// </summary>
        public bool HasLowLimit
        {
            get { return (m_valueType == VideoSettingTypes.CompressionQuantizerMax); }
        }
        public bool HasHighLimit
        {
            get { return (m_valueType == VideoSettingTypes.CompressionQuantizerMin); }
        }

        public double LowLimit
        {
            get { return (m_streamData.CompressionQuantizerMin != null) ? (double)m_streamData.CompressionQuantizerMin : -1; }
        }
        /// <summary>
        /// When no maximum is set, double.MaxValue makes the upper limit reject nothing.
        /// </summary>
        public double HighLimit
        {
            get { return (m_streamData.CompressionQuantizerMax != null) ? (double)m_streamData.CompressionQuantizerMax : double.MaxValue; }

        }
        public bool IsDefault
        {
            get { return System.Convert.ToDouble(Value) == System.Convert.ToDouble(Default); }
        }
        public bool IsVisible
        {
            get
            {
                return m_isVisible;
            }
        }
        /// <summary>
        /// For an inverted range the allowed span runs from Max up to Min, so Max 0 and Min 51
        /// accept 0 through 51. In both branches the quantizer partner limit also applies: with a
        /// minimum of 20 set, a maximum of 15 is refused.
        /// </summary>
        public bool IsValueAllowed(double value)
        {
            bool result = true;
            if (m_invertTrackBar)
            {
                if (value < Max)
                    result = false;
                if (value > Min)
                    result = false;
                if (this.HasLowLimit && value < this.LowLimit)
                    result = false;
                if (this.HasHighLimit && value > this.HighLimit)
                    result = false;
            }
            else
            {
                if (value < Min)
                    result = false;
                if (value > Max)
                    result = false;
                if (this.HasLowLimit && value < this.LowLimit)
                    result = false;
                if (this.HasHighLimit && value > this.HighLimit)
                    result = false;

            }
            return result;
        }
    }
    #endregion Extended object to encapsulate Type and Value
}
