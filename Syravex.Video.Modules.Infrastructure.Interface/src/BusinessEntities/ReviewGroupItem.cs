/*
 * Review item for grouped entries. It stores the wrapped object through ReviewItem and adds the
 * GroupData member that the group-item interface requires.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewGroupItem<T> : ReviewItem<T>, IReviewGroupItem<T> where T : IReviewObject
    {
        #region IReviewGroupItem<T> Members

        public ReviewGroupItem(T item) : base(item)
        {
        }

        public IEnumerable<object> GroupData
        {
            get { return null; }
        }

        #endregion

    }
}
