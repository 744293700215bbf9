/*
 * Serializable mouse event made of a button, a click count, a float position and an integer Delta.
 */
namespace Syravex.Video.Modules.Services.Interface.Data
{
    using System.Runtime.Serialization;

    [DataContract(Namespace = "http://schemas.syravex.com/ReviewTypes/")]
    public class MouseEventInfo
    {
        /// <summary>
        /// Wraps x and y into a new PointFInfo; clicks 2, x 10.5, y 20 and delta 0 give Clicks 2,
        /// Point (10.5, 20) and Delta 0.
        /// </summary>
        public MouseEventInfo(MouseButtonsInfo button, int clicks, float x, float y, int delta)
        {
            this.Button = button;
            this.Clicks = clicks;
            this.Point = new PointFInfo(x,y);
            this.Delta = delta;
        }

        [DataMember]
        public PointFInfo Point { get; set; }

        [DataMember]
        public int Clicks { get; set; }

        [DataMember]
        public MouseButtonsInfo Button { get; set; }

        [DataMember]
        public int Delta { get; set; }
    }
}
