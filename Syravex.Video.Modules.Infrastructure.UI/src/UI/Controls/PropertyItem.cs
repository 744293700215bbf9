/*
 * Holds the state of one row in a property list: a key, the allowed values and the selected one, a
 * description, an event name, and flags for header, enabled, selected and collapsed. The
 * constructor ensures Values holds at least the selected value when no list is given. Every
 * property is a plain store with no checks, so SelectedValue need not be one of Values.
 * PlusMinusArea and Collapsed are internal and can only be used within this assembly.
 */
using System.Drawing;
using System.Collections.Generic;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    public class PropertyItem
    {

        private string m_key;
        private List<string> m_Values = new List<string>();
        private bool m_IsHeader;
        private bool m_Collapsed;
        /// <summary>
        /// Stays empty until a rectangle is assigned.
        /// </summary>
        private Rectangle m_PlusMinusArea = Rectangle.Empty;
        /// <summary>
        /// New items start enabled.
        /// </summary>
        private bool m_Enabled = true;
        private string m_SelectedValue;
        private bool m_Selected;
        private string m_Description;
        private string m_EventName;

        public PropertyItem(string key, List<string> values,string selectedValue, bool isHeader,string description,string eventName)
        {
            m_key = key;
            m_SelectedValue = selectedValue;
            m_IsHeader = isHeader;
            m_Description = description;
            m_EventName = eventName;

            // With no list, the item has one value, its selected one: values null and
            // selectedValue "None" give Values = ["None"]. A null selectedValue gives a list
            // holding one null.
            if (values == null)
            {
                m_Values.Add(selectedValue);
            }
            else
            {
                // The caller's list is stored by reference, replacing the empty list made at
                // declaration, so later changes to that list show up in Values.
                m_Values = values;
            }
            
            
        }

        public bool Enabled
        {
            get
            {
                return m_Enabled;
            }
            set
            {
                m_Enabled = value;
            }
        }

        public string EventName
        {
            get
            {
                return m_EventName;
            }
            set
            {
                m_EventName = value;
            }

        }
        
        internal Rectangle PlusMinusArea
        {
            get
            {
                return m_PlusMinusArea;
            }
            set
            {
                m_PlusMinusArea = value;
            }
        }

        public bool Selected
        {
            get
            {
                return m_Selected;
            }
            set 
            {
                m_Selected = value;
            }
        }

        public string SelectedValue
        {
            get
            {
                return m_SelectedValue;
            }
            set
            {
                m_SelectedValue = value;
            }
        }
     
        public string Key
        {
            get
            {
                return m_key;
            }
            set
            {
                m_key = value;
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
            }
        }

        public List<string> Values
        {
            get
            {
                return m_Values;
            }
            set
            {
                m_Values = value;
            }
        }

        public bool IsHeader
        {
            get
            {
                return m_IsHeader;
            }
            set
            {
                m_IsHeader = value;
            }
        }

        internal bool Collapsed
        {
            get
            {
                return m_Collapsed;
            }
            set
            {
                m_Collapsed = value;
            }
        }
    }
}
