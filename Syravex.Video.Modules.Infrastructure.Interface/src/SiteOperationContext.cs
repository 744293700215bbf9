/*
 * Immutable pairing of an operation value with a site ID. A default-constructed instance has the
 * operation's default value and a null SiteID.
 */
namespace Syravex.Video.Modules.Infrastructure.Interface
{
    // Helper class to pass operation to all sites
    public struct SiteOperationContext<T>
    {
        T m_Opeartion;
        string m_SiteID;

        public SiteOperationContext(T operation, string siteID)
        {
            m_Opeartion = operation;
            m_SiteID = siteID;
        }

        public T Operation { get { return m_Opeartion; } }

        public string SiteID { get { return m_SiteID; } }
    }
}
