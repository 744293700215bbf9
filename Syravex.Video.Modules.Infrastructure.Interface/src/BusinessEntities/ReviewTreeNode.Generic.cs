/*
 * Supplies tree nodes that carry one typed review object. Constructors given only the object use
 * its UniquID as the key and its Name, localized, as the text. The subItems overload also copies
 * the first sub-item into Text. Assigning Data stores the value and then calls OnItemUpdated, and
 * BaseData exposes the same object as IReviewObject.
 */
using Syravex.VideoSolutions.Business.Client;
using Syravex.VideoSolutions.Business.Common;
using Syravex.Video.Modules.Infrastructure.Interface;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewTreeNode<T> : ReviewTreeNode, IReviewItem<T> where T : IReviewObject
    {
        #region members

        protected T m_Data;

        #endregion members

        #region Constructor

        public ReviewTreeNode() : base() { }

        /// <summary>
        /// data must not be null, because UniquID and Name are read while the constructor chain is
        /// built.
        /// </summary>
        public ReviewTreeNode(T data)
            : this(data.UniquID.ToString(), data, data.Name)
        {
        }

        public ReviewTreeNode(T data, string text)
            : this(data.UniquID.ToString(), data, text)
        {
        }

        /// <summary>
        /// LocalizeString turns a null text into "" and returns the text unchanged when no
        /// translation applies.
        /// </summary>
        public ReviewTreeNode(string key, T data, string text)
            : base(key, ReviewLocalizationManager.Instance.LocalizeString(text))
        {
            m_Data = data; 
        }

        public ReviewTreeNode(string key, T data, string[] subItems)
            : base(key, subItems)
        {
            // With {"Camera 1", "Online"}, Text becomes "Camera 1". A null or empty array leaves
            // whatever text the base constructor set.
            if (subItems != null && subItems.Length > 0)
            {
                this.Text = subItems[0];
            }

            m_Data = data;
        }

        public ReviewTreeNode(string key, T data, NGTreeNodeSubItem[] items)
            : base(key, items)
        {
            m_Data = data;
        }
        
        #endregion Constructor

        #region Public Properties

        public T Data
        {
            get
            {
                return this.m_Data;
            }
            set
            {
                // Constructors bypass this setter, so the OnItemUpdated hook fires only on
                // assignments made after construction.
                this.m_Data = value;
                OnItemUpdated();
            }
        }

        #endregion Public Properties

        #region Protected methods
        /// <summary>
        /// Called after item update
        /// </summary>
        protected virtual void OnItemUpdated()
        { }

        #endregion Protected methods


        #region IReviewItem<T> Members

        public IReviewObject BaseData
        {
            // Returns null when Data is null.
            get { return this.Data as IReviewObject; }
        }

        #endregion
    }

}
