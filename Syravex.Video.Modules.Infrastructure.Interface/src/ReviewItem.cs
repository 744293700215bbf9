/*
 * Generic wrapper around one review object. Data reads and replaces the wrapped item, and BaseData
 * returns that same item typed as IReviewObject, so code that doesn't know T can still reach it.
 */
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    public class ReviewItem<T> : IReviewItem<T> where T : IReviewObject
    {
        private T m_Item;

        public ReviewItem(T item)
        {
            m_Item = item;
        }

        #region IReviewItem<T> Members

        public virtual T Data
        {
            get
            {
                return m_Item;
            }
            set
            {
                m_Item = value;
            }
        }

        #endregion

        #region IReviewBaseItem Members

        public IReviewObject BaseData
        {
            get { return m_Item; }
        }


        #endregion
    }
}
