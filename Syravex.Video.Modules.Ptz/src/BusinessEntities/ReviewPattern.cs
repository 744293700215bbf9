/*
 * Review pattern entity that adds a camera and a number to the base object and shows itself as
 * "Name (Number)", with Name coming from the base class.
 */
using System.Collections.Generic;

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;

namespace Syravex.Video.Modules.Ptz.BusinessEntities
{
    public class ReviewPattern:ReviewObject, IReviewPattern
    {
        #region Private Variables

        private int m_Number;
        private IReviewCamera m_Camera;

        #endregion Private Variables

        #region Constructors

        public ReviewPattern()
            : base()
        {
            // Starts each pattern with an empty extension dictionary in the inherited field.
            m_ExtensionData = new Dictionary<string, object>();
        }

        #endregion Constructors

        #region IReviewPattern Members

        public IReviewCamera Camera
        {
            get { return m_Camera; }
            set { m_Camera = value; }
        }

        public int Number
        {
            get { return m_Number; }
            set { m_Number = value; }
        }
 
        #endregion

        #region Overrides

        public override string ToString()
        {
            // A pattern named Tour with number 2 displays as "Tour (2)".
            return string.Format("{0} ({1})", Name, Number);
        }

        #endregion Overrides
    }
}
