/*
 * A placeholder digital PTZ position with a fixed view name; its settable Positions are excluded
 * from XML serialization.
 */
using System.Xml.Serialization;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class NullReviewDigitalPtzPosition : IReviewDigitalPtzPosition
    {
        #region IReviewDigitalPtzPosition Members

        [XmlIgnore]
        public IReviewPtzPosition[] Positions { get; set; }

        public string ViewName
        {
            get { return "Null view"; }
        }

        #endregion
    }
}
