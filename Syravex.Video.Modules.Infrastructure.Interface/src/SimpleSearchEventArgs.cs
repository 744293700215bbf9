using System;
using System.Text.RegularExpressions;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// New event for first step of implement property inject simple search
    /// </summary>
    public class SimpleSearchEventArgs : EventArgs
    {
        private string m_Category;
        private Regex m_Expression;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="category">the category to search in</param>
        /// <param name="expression">the expression to search for</param>
        public SimpleSearchEventArgs(string category, Regex expression)
        {
            m_Category = category;
            m_Expression = expression;
        }

        public string Category { get { return m_Category; } }
        public Regex Expression { get { return m_Expression; } }
    }

}
