/*
 * Holds a workspace name and a title as two settable strings; the constructor stores both as
 * given, without checks for null or empty values.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.WorkSpace.BusinessEntities
{
    public class ImageInfo
    {
        public string WorkspaceName
        {
            get;
            set;
        }

        public string Title
        {
            get;
            set;
        }

        public ImageInfo(string workspaceName, string title)
        {
            WorkspaceName = workspaceName;
            Title = title;
        }
    }
}
