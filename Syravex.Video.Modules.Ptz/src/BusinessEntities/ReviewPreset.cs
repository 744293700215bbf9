/*
 * Review preset entity that keeps a camera, a number, a resource ID, a name, a unique ID and an
 * extension dictionary in its own fields, and shows itself as "Name (Number)". Every property
 * except ExtensionData can be set. The dictionary is created once in the constructor and exposed
 * read-only by reference, so callers add entries to it rather than replace it.
 */
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class ReviewPreset:ReviewObject, IReviewPreset

    {
        #region Private Variables
        private IReviewCamera m_Camera;
        private int m_Number;
        private string m_ResourceID;
        private string m_Name;
        private int m_UniquID;
        private IDictionary<string, object> m_ExtensionData;

        #endregion Private Variables

        #region Constructors

        public ReviewPreset()
            : base()
        {
            // Creating this class's own dictionary here keeps ExtensionData non-null for every
            // preset built with this constructor.
            m_ExtensionData = new Dictionary<string, object>();
        }

        #endregion Constructors

        #region Overrides

        public override string ToString()
        {
            // A preset named Door with number 5 displays as "Door (5)"; a null name gives " (5)".
            return string.Format("{0} ({1})", Name, Number);
        }

        #endregion Overrides

        #region IReviewPreset Members

        public int Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }

         public string ResourceID
        {
            get { return m_ResourceID; }
            set { m_ResourceID = value; }
        }

         public string Name
         {
             get { return m_Name; }
             set { m_Name = value; }
         }

        public int UniquID
        {
            get { return m_UniquID; }
            set { m_UniquID = value; }
        }

        public IReviewCamera Camera
        {
            get
            {
                return m_Camera;
            }
            set
            {
                m_Camera = value;
            }
        }

        #endregion

        #region IExtensibleObject Members

        public IDictionary<string, object> ExtensionData 
        {
            get { return m_ExtensionData; } 
        }

        #endregion
    }
}
