/*
 * Contract for a view showing a tree of sites that can be filled, extended, pruned by a string
 * value, and have site selection turned on or off.
 */
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface;
using System;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Live
{
	public interface ILiveSearchView
	{
		void FillSitesTree(NGTreeNode[] value);
		NGTree Tree { get; }
		void AllowSiteSelection(bool allow);
		void RemoveSiteFromTree(String value);
		void AddSitesToTree(NGTreeNode[] value);
	}
}
