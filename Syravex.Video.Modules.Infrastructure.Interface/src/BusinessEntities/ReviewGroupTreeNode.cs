/*
 * Supplies tree nodes for group entries in a review tree. The non-generic node adds only
 * GroupData, which returns null unless a subclass overrides it. The generic node also carries a
 * typed review object. Constructors given only the object use its UniquID as the key and its Name,
 * localized, as the text. Assigning Data stores the value and then calls OnItemUpdated, and
 * BaseData returns the same object typed as IReviewObject.
 */
using System.Collections.Generic;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;
using Syravex.Video.Modules.Infrastructure.Interface.Helpers;
using Syravex.Video.Modules.Infrastructure.Interface.UIEntities;
using Syravex.VideoSolutions.Business.Common;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    public class ReviewGroupTreeNode : ReviewTreeNode, IReviewBaseGroupItem
    {
        public ReviewGroupTreeNode() : base() { }

        public ReviewGroupTreeNode(string key) : base(key) { }

        public ReviewGroupTreeNode(string key, string text) : base(key, text) { }

        public ReviewGroupTreeNode(string key, string[] subItems) : base(key, subItems) { }

        public ReviewGroupTreeNode(string key, NGTreeNodeSubItem[] items) : base(key, items) { }

        /// <summary>
        /// Implentation for base item
        /// </summary>
        public virtual IEnumerable<object> GroupData
        {
            // Callers must be ready for null here; only a derived node that overrides this
            // property returns real group data.
            get { return null; }
        }
    }

    public class ReviewGroupTreeNode<T> : ReviewGroupTreeNode, IReviewGroupItem<T> where T : IReviewObject
    {
        #region members

        protected T m_Data;

        #endregion members


        #region Constructor

        public ReviewGroupTreeNode() : base() { }

        /// <summary>
        /// data must not be null, since UniquID and Name are read before the base constructor runs;
        /// a UniquID of 42 gives the key "42".
        /// </summary>
        public ReviewGroupTreeNode(T data)
            : this(data.UniquID.ToString(), data, data.Name)
        {
        }

        public ReviewGroupTreeNode(T data, string text)
            : this(data.UniquID.ToString(), data, text)
        {
        }

        /// <summary>
        /// Only this overload localizes the text, and a null text becomes ""; the subItems and
        /// items overloads pass their values on unchanged.
        /// </summary>
        public ReviewGroupTreeNode(string key, T data, string text)
            : base(key, ReviewLocalizationManager.Instance.LocalizeString(text))
        {
            m_Data = data;
        }

        public ReviewGroupTreeNode(string key, T data, string[] subItems)
            : base(key, subItems)
        {
            m_Data = data;
        }

        public ReviewGroupTreeNode(string key, T data, NGTreeNodeSubItem[] items)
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
                // Constructors assign m_Data directly, so the OnItemUpdated hook runs only on
                // later assignments made through this setter.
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


        #region IReviewGroup<T> implentations

        public IReviewObject BaseData
        {
            // Returns null when Data is null; otherwise it is the same object, because T is
            // constrained to IReviewObject.
            get { return this.Data as IReviewObject; }
        }

        #endregion IReviewGroup<T> implentations
    }

}
