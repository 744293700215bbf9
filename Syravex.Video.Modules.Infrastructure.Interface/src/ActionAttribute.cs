using System;

namespace Syravex.Video.Modules.Infrastructure.Interface
{
    /// <summary>
    /// Marks a method (object caller, object target) as the implementation of a named action of
    /// the IActionCatalogService.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class ActionAttribute : Attribute
    {
        private string m_ActionName;

        public ActionAttribute(string actionName)
        {
            m_ActionName = actionName;
        }

        public string ActionName
        {
            get { return m_ActionName; }
        }
    }
}
