/*
 * A tree node that holds a site group. Each constructor hands its item, text and key to
 * ReviewGroupTreeNode unchanged and adds nothing of its own.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
	public class SiteGroupTreeNode : ReviewGroupTreeNode<IReviewSiteGroup>
	{
		public SiteGroupTreeNode() : base()
		{}

		public SiteGroupTreeNode(IReviewSiteGroup item) : base(item)
		{
		}

		public SiteGroupTreeNode(IReviewSiteGroup item, string text ) : base(item, text)
		{
		}

		public SiteGroupTreeNode(string key, IReviewSiteGroup item, string text) : base(key, item, text)
		{
		}
    }
}
