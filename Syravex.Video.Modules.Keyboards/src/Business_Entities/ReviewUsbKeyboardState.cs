#region System using section

using System.Collections.Generic;

#endregion

#region Syravex using section

using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities;
using Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities.Interfaces;

#endregion

namespace Syravex.Video.Modules.Keyboards.Business_Entities
{
    /// <summary>
    /// Represent a state of Usb keyboard (x,y,z and zero or more buttons pressed)
    /// </summary>
    public class ReviewUsbKeyboardState: IReviewUsbKeyboardState
    {
        #region Members

        /// <summary>
        /// The percent values and the absolute values are stored separately, and no setter keeps
        /// one pair in step with the other.
        /// </summary>
        private double m_XPercent;
        private double m_YPercent;
        private double m_ZPercent;
        private int m_XAbsolute;
        private int m_YAbsolute;
        private int m_ZAbsolute;
        /// <summary>
        /// This list is created once in the constructor and never replaced, so PressedKeys is never
        /// null.
        /// </summary>
        private IList<ReviewUsbKey> m_PressedKeys;

        #endregion Members

        #region C'tor

        /// <summary>
        /// C'tor
        /// </summary>
        public ReviewUsbKeyboardState()
        {
            m_PressedKeys = new List<ReviewUsbKey>();
        }

        #endregion C'tor

        #region Properties
        /// <summary>
        /// Get or Set the x axis value in percents
        /// </summary>
        public double XPercent
        {
            get
            {
                return m_XPercent;
            }
            set
            {
                m_XPercent = value;
            }
        }

        /// <summary>
        /// Get or Set the y axis value in percents
        /// </summary>
        public double YPercent
        {
            get
            {
                return m_YPercent;
            }
            set
            {
                m_YPercent = value;
            }
        }

        /// <summary>
        /// Get of Set the z axis value in percents
        /// </summary>
        public double ZPercent
        {
            get
            {
                return m_ZPercent;
            }
            set
            {
                m_ZPercent = value;
            }
        }
     
        /// <summary>
        /// Get of Set the buttons list each gettings a list of Usb Codes
        /// </summary>
        public IList<ReviewUsbKey> PressedKeys
        {
            // The live list is returned, so callers that add or remove through it change this
            // state directly.
            get
            {
                return m_PressedKeys;
            }

            // The setter appends to the existing list and does not replace it, so assigning twice
            // accumulates keys and duplicates are kept. Passing null throws when the foreach runs,
            // and assigning the property's own list to it throws because that list is modified
            // while it is being enumerated.
            set
            {
                foreach (ReviewUsbKey _UsbKey in value)
                {
                    m_PressedKeys.Add(_UsbKey);
                }
            }
        }

        /// <summary>
        /// Get or Set the x axis absolute value
        /// </summary>
        public int XAbsolute
        {
            get
            {
                return m_XAbsolute;
            }
            set
            {
                m_XAbsolute = value;
            }
        }

        /// <summary>
        /// Get or Set the y axis absolute value
        /// </summary>
        public int YAbsolute
        {
            get
            {
                return m_YAbsolute;
            }
            set
            {
                m_YAbsolute = value;
            }
        }

        /// <summary>
        /// Get or Set the z axis vabsolute alue
        /// </summary>
        public int ZAbsolute
        {
            get
            {
                return m_ZAbsolute;
            }
            set
            {
                m_ZAbsolute = value;
            }
        }
        #endregion Properties   
    }
}
