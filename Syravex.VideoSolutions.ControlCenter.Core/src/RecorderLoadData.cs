/*
 * Estimates the bandwidth load of one recorder over a week at one-minute resolution. Fill keeps
 * the rows of a raw list whose first element matches the recorder id. Calc turns each row into a
 * bitrate, adds it to every minute and weekday the row covers, and builds a step chart of load
 * against time in BandwidthPoints. It also tracks the peak load and the peak camera count. Loads
 * are fractions of the static MaximumBandwidthPerRecorder, and the static percentages apply to
 * every instance. The constructor runs Fill but not Calc.
 */
using System;
using System.Collections;
using Syravex.VideoSolutions;
using Syravex.VideoSolutions.Diagnostics.Logging;
using Syravex.Logging;


namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class RecorderLoadData
    {
        #region Static Members
        private static IExtendedLog m_logger = GlobalLogManager.GetClassLogger();
        /// <summary>
        /// Static, so a change made through MaximumBandwidthPerRecorder affects the next Calc of
        /// every instance.
        /// </summary>
        private static double m_maxBandwidthPerRecorder = 159744;
        private static int m_bandwidthUsedByESM = 40;// Default 40%
        private static int m_bandwidthOverhead = 20;// Default 20% per channel
        /// <summary>
        /// Divisor that turns PercentEventRecording into a fraction; also that field's default.
        /// </summary>
        private const double MAX = 100.0;
        #endregion

        #region Member Variable
        private int m_recorderId;
        private double m_maximumLoad;
        private int m_maximumCameras;
        /// <summary>
        /// Rows kept by Fill. Each row is an ArrayList holding [0] recorder id, [1] camera id, [2]
        /// recording flag, [3] and [4] two bitrates, [5] start and [6] end time, [7]-[13] one flag
        /// per weekday, and [14] motion and [15] event recording flags.
        /// </summary>
        private ArrayList m_loadData = new ArrayList();
        /// <summary>
        /// Chart points as double[2] {x, load}, with x running from 0 to 100 across the week; each
        /// Calc rebuilds the list.
        /// </summary>
        private ArrayList bwPoints = new ArrayList();
        private ArrayList cameraPoints = new ArrayList();
        /// <summary>
        /// Percent of the gap between the two bitrates that is added to the smaller one; at 100 the
        /// larger bitrate is used.
        /// </summary>
        public double PercentEventRecording = MAX;
        public bool IsBWLimiting;
        #endregion

        public RecorderLoadData(ArrayList rawList, int recorderId)
        {
            Fill(rawList, recorderId);
        }

        #region Properties

        public ArrayList BandwidthPoints
        {
            get { return bwPoints; }
        }
        /// <summary>
        /// Peak load from the last Calc, zero before the first; MaximumNumberOfCamerasUsed behaves
        /// the same way.
        /// </summary>
        public double MaximumValue
        {
            get { return m_maximumLoad; }
        }

        public int RecorderID
        {
            get { return m_recorderId; }
        }

        public int MaximumNumberOfCamerasUsed
        {
            get { return m_maximumCameras; }
        }

        public static double MaximumBandwidthPerRecorder// In KBIT
        {
            get { return m_maxBandwidthPerRecorder; }
            set {m_maxBandwidthPerRecorder = value;}
        }

        public static int BandwidthUsedByESM//In %
        {
            get { return m_bandwidthUsedByESM ; }
            set { m_bandwidthUsedByESM = value; }
        }

        public static int BandwidthOverhead//In %
        {
            get { return m_bandwidthOverhead; }
            set { m_bandwidthOverhead = value; }
        }
        #endregion

        #region  Public Methods
        /// <summary>
        /// Replaces the stored rows, and a null list leaves none. Each item must be an ArrayList
        /// with an int in slot 0, or the cast throws.
        /// </summary>
        public void Fill(ArrayList rawList, int recorderId)
        {
            m_loadData.Clear();
            m_recorderId = recorderId;

            if (rawList != null)
            {
                ArrayList a;
                foreach (object o in rawList)
                {
                    a = (ArrayList)o;
                    if ((int)a[0] == m_recorderId)
                    {
                        m_loadData.Add(a);
                    }
                }
            }
        }
        /// <summary>
        /// Computes the weekly load and returns the peak. Minute slots are indexed minute-of-day +
        /// (weekday column - 7) * 1440, so column 7 fills slots 0-1439 and column 13 fills slots
        /// 8640-10079.
        /// </summary>
        public double Calc()
        {
            bwPoints.Clear();
            int[] vals = new int[7 * 1440]; //Store all the points
            int[] valsCameras = new int[7 * 1440]; //Store all the points
            int totalBW = 0;
            int totalCameras = 0;
            int bitrate;
            int bitrate1;
            bool isRecording;
            bool isMotionRecording;
            bool isEventRecording;
            DateTime sTime;
            DateTime eTime;
            int iSTime;
            int iETime;
            double nRecAlarm;
            ArrayList containerEntry;
            DateTime nsTime;
            DateTime neTime;
            int niSTime;
            int niETime;
            int i;
            int day;
            foreach (ArrayList entry in m_loadData)
            {
                try
                {
                    bitrate = Convert.ToInt32(entry[3]);
                    bitrate1 = Convert.ToInt32(entry[4]);
                    isRecording = (bool)entry[2];
                    isMotionRecording = (bool)entry[14];
                    isEventRecording = (bool)entry[15];
                    sTime = (DateTime)entry[5];
                    eTime = (DateTime)entry[6];
                    // Makes the end exclusive: 08:00-09:00 covers minutes 480 to 539, and an end
                    // of 00:00 becomes 23:59, the rest of the day.
                    eTime = eTime.AddMinutes(-1);
                    iSTime = sTime.Hour * 60 + sTime.Minute;
                    iETime = eTime.Hour * 60 + eTime.Minute;

                    if (bitrate1 > bitrate)
                    {
                        nRecAlarm = PercentEventRecording;
                    }
                    else
                    {
                        nRecAlarm = PercentEventRecording;
                    }
                    // Example: bitrates 2000 and 4000 with PercentEventRecording 50 give
                    // 2000*50/100 + 2000 = 3000. The 20% overhead adds 600 for 3600, recording
                    // adds 128 for 3728, and event recording at 40% adds 1491 (integer division)
                    // for 5219.
                    bitrate = (int)(Math.Abs(bitrate - bitrate1) * nRecAlarm / MAX) + Math.Min(bitrate, bitrate1);
                    bitrate += (bitrate * m_bandwidthOverhead / 100);
                    if (isRecording)
                    {
                        bitrate += 128;//Always add 128 kbps for AV TS input
                    }
                    if (isEventRecording)
                    {
                        bitrate += ((bitrate * m_bandwidthUsedByESM )/ 100);//ESM Load
                    }
                    // When a longer row of the same camera encloses this one, some minutes are
                    // treated differently. Those inside the container's window, on days both rows
                    // share, get this row's bitrate minus the container's column-3 value and are
                    // not counted as an extra camera. All other minutes count normally.
                    if (this.IsContainedBy(entry, out containerEntry))//Check if current recording is subset of an all day recording. If so use the appropriate value of event recording.
                    {
                        nsTime = (DateTime)containerEntry[5];
                        neTime = (DateTime)containerEntry[6];
                        neTime = neTime.AddMinutes(-1);
                        niSTime = nsTime.Hour * 60 + nsTime.Minute;
                        niETime = neTime.Hour * 60 + neTime.Minute;

                        for (i = iSTime; i <= iETime; i++)
                        {
                            for (day = 7; day <= 13; day++)
                            {
                                if ((bool)entry[day])
                                {
                                    vals[i + (day - 7) * 1440] += bitrate;
                                    if ((bool)containerEntry[day] &&
                                        i >= niSTime && i <= niETime)
                                    {
                                        vals[i + (day - 7) * 1440] -= Convert.ToInt32(containerEntry[3]);
                                    }
                                    else
                                    {
                                        valsCameras[i + (day - 7) * 1440]++;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        for (i = iSTime; i <= iETime; i++)
                        {
                            for (day = 7; day <= 13; day++)
                            {
                                if ((bool)entry[day])
                                {
                                    vals[i + (day - 7) * 1440] += bitrate;
                                    valsCameras[i + (day - 7) * 1440]++;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A bad cast or conversion skips the rest of this row; the other rows are
                    // still processed.
                    m_logger.Error("Could not calculate load for a recorder. Skipped calculation (invalid result may be displayed).", ex);
                }
            }

            m_maximumLoad = 0;
            totalBW = vals[0];
            totalCameras = valsCameras[0];
            // Slot 0 seeds both the running value and the peaks; e.g. 79872 in slot 0 gives load
            // 0.5 with the default maximum.
            m_maximumLoad = totalBW / m_maxBandwidthPerRecorder;
            m_maximumCameras = totalCameras;

            bwPoints.Add(new double[] {0, m_maximumLoad });
            // With no rows the chart holds only the points at x 0 and 100, both zero.
            if (m_loadData.Count != 0)
            {
                // Only changes add points. Each change adds the old value just left of i/100.8 and
                // the new value at it, drawing a vertical step; since 10080/100.8 = 100, x spans
                // 0-100.
                for (i = 1; i < 10080; i++)
                {
                    if (vals[i] != totalBW)
                    {
                        bwPoints.Add(new double[] { i / 100.8 - 0.0001, totalBW / m_maxBandwidthPerRecorder });
                        totalBW = vals[i];
                        double value = totalBW/m_maxBandwidthPerRecorder;
                        bwPoints.Add(new double[] { i / 100.8, value });
                        if (value > m_maximumLoad)
                        {
                            m_maximumLoad = value;
                        }
                    }
                    // The camera peak is the largest number of rows active in any single minute.
                    if (valsCameras[i] != totalCameras)
                    {
                        totalCameras = valsCameras[i];
                        if (totalCameras > m_maximumCameras)
                        {
                            m_maximumCameras = totalCameras;
                        }
                    }
                }
            }
            // Closes the chart at x 100 with the last slot's value.
            bwPoints.Add(new double[] {100, vals[10079] / m_maxBandwidthPerRecorder });
            return m_maximumLoad;
        }


        /// <summary>
        /// Looks for another row of the same camera, active on a shared weekday, whose window
        /// encloses this row's window without being identical. Windows are compared by time of day
        /// with exclusive ends. Identical windows are rejected, so a row never matches itself. If
        /// several rows match, the last one in m_loadData wins.
        /// </summary>
        private bool IsContainedBy(ArrayList entry, out ArrayList containerEntry)
        {
            bool bRetVal = false;
            containerEntry = null;
            ArrayList aEntry;
            DateTime sTime, eTime;
            DateTime nsTime, neTime;
            int i;
            foreach (object obj in m_loadData)
            {
                aEntry = (ArrayList)obj;
                // Same Camera
                if ((int)entry[1] == (int)aEntry[1])
                {
                    sTime = (DateTime)entry[5];
                    eTime = (DateTime)entry[6];
                    eTime = eTime.AddMinutes(-1);
                    nsTime = (DateTime)aEntry[5];
                    neTime = (DateTime)aEntry[6];
                    neTime = neTime.AddMinutes(-1);
                    for (i = 7; i <= 13; i++)
                    {
                        if ((bool)entry[i] && (bool)aEntry[i] && sTime.TimeOfDay >= nsTime.TimeOfDay && eTime.TimeOfDay <= neTime.TimeOfDay)
                        {
                            if (sTime.TimeOfDay != nsTime.TimeOfDay || eTime.TimeOfDay != neTime.TimeOfDay)
                            {

                                containerEntry = aEntry;
                                bRetVal = true;
                            }
                        }
                    }
                }
            }
            return bRetVal;
        }
        #endregion
    }
}
