/*
 * The accessibility object for camera tree nodes. Description merges the base description with a
 * JSON fragment that gives whether the camera is PTZ and can report its position, and what that
 * position is. The PTZ service comes from the root work item, and any error turns the values into
 * "False".
 */
using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using Syravex.Video.Modules.Cameras.Entities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Ptz;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.Services;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;

namespace Syravex.Video.Modules.Cameras.UIEntities
{
    public class CameraNodeAccessibileObject : NGTreeNodeAdvAccessibleObject
    {
        CameraTreeNode m_node;

        public CameraNodeAccessibileObject(CameraTreeNode node) : base(node)
        {
            m_node = node;
        }

        /// <summary>
        /// The base description and the PTZ fragment are combined through ReviewHelper's JSON
        /// concatenation.
        /// </summary>
        public override string Description
        {
            get
            {
                return ReviewHelper.Instance.ConcatinateJSON(base.Description, BuildDescription());
            }
        }

        /// <summary>
        /// With no node, both values stay false. With a PTZ camera that supports GetCurrent and
        /// reports position p, the result is {"IsPTZ" : "True", "PTZPosition" : "p"}. The position
        /// is requested even for non-PTZ cameras, and GetPTZPosition checks support on its own.
        /// </summary>
        private string BuildDescription()
        {
            bool ptzIsSupported = false;
            string ptzPosition = bool.FalseString;

            ReviewTreeNode<IReviewCamera> node = m_node;
            if (node != null)
            {
                IReviewCamera data = node.Data;
                ptzIsSupported = data.IsPTZ && IsSupportingGetPosition(data);
                ptzPosition = GetPTZPosition(data);
            }

            // Doubled braces produce literal braces in the format string. A bool formats as "True"
            // or "False".
            string retVal = string.Format("{{\"IsPTZ\" : \"{0}\", \"PTZPosition\" : \"{1}\"}}", ptzIsSupported, ptzPosition);

            return retVal;
        }

        /// <summary>
        /// This is true only when the GetCurrent flag is set in the capabilities. A missing service
        /// or any other exception gives false.
        /// </summary>
        private bool IsSupportingGetPosition(IReviewCamera camera)
        {
            try
            {
                IPtzCommandsService service = ReviewHelper.Instance.WorkItem.RootWorkItem.Services.Get<IPtzCommandsService>();
                ReviewPtzExtendedCommandsCapabilities extendedCapabilities = service.GetExtendedSupportedCapabilities(camera);
                return ((extendedCapabilities & ReviewPtzExtendedCommandsCapabilities.GetCurrent) == ReviewPtzExtendedCommandsCapabilities.GetCurrent);
            }
            catch (System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// This checks support a second time, so one description queries the capabilities twice.
        /// "False" is returned both when the position is unsupported and when an error occurs, so
        /// callers cannot tell those cases apart.
        /// </summary>
        private string GetPTZPosition(IReviewCamera camera)
        {
            try
            {
                IPtzCommandsService service = ReviewHelper.Instance.WorkItem.RootWorkItem.Services.Get<IPtzCommandsService>();
                if (IsSupportingGetPosition(camera))
                {
                    return service.GetPosition(camera);
                }
            }
            catch (System.Exception)
            {
                return bool.FalseString;
            }
            return bool.FalseString;
        }
    }
}
