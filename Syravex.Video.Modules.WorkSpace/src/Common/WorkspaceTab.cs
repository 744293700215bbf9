/*
 * Pairs a tab name with its title; the constructor sets both, and either can be changed afterward
 * without any checks.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.WorkSpace.Common
{
    class WorkspaceTab
    {
        #region ctor
        public WorkspaceTab(string name, string title)
        {
            Name = name;
            Title = title;
        }

        #endregion

        public string Name
        { get; set; }

        public string Title
        { get; set; }
    }
}
