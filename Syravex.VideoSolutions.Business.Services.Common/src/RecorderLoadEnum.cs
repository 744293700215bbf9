/*
 * Names sixteen consecutive values, 0 through 15, for recorder load fields.
 */
namespace Syravex.VideoSolutions.Business.Services.Common
{
    public enum RecorderLoadEnum
    {
        RecorderID = 0,
        CameraID = 1,
        AudioFlag = 2,
        BitRate = 3,
        EventBitRate = 4,
        BeginTime = 5,
        EndTime = 6,
        /// <summary>
        /// The weekday flags run Sunday first and take values 7 to 13.
        /// </summary>
        SundayFlag = 7,
        MondayFlag = 8,
        TuesdayFlag = 9,
        WednesdayFlag = 10,
        ThursdayFlag = 11,
        FridayFlag = 12,
        SaturdayFlag = 13,
        EventRecording = 14,
        HasESM = 15,
    }
}
