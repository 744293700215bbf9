/*
 * A serializable value type that marks a grid position by X and Y plus a workspace name. Equality
 * covers all three fields, so == and != compare contents rather than identity.
 */
using System;
using System.Xml.Serialization;

namespace Syravex.Video.Modules.Infrastructure.Interface.BusinessEntities
{
    [Serializable]
    [XmlSerializerAssembly(CodeBase = "Infrastructure.Interface.XmlSerializers.dll")]
    public struct Cell
    {
        private int m_Y;
        private int m_X;
        private string m_Name;

        public Cell(int X, int Y, string name)
        {
            m_X = X;
            m_Y = Y;
            m_Name = name;
        }

        public int X
        {
            get { return m_X; }
            set { m_X = value; }
        }

        public int Y
        {
            get { return m_Y; }
            set { m_Y = value; }
        }

        public string WorkSpaceName
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        /// <summary>
        /// Shared marker with both coordinates at -5 and no workspace name. Because == compares
        /// fields, any Cell built with the same values also counts as equal to it.
        /// </summary>
        public static Cell Empty = new Cell(-5, -5, null);

        public override bool Equals(object obj)
        {
            Cell _Cell = (Cell)obj;
            // The name comparison uses string ==, which is ordinal and case-sensitive, and two
            // null names count as equal.
            return X == _Cell.X && Y == _Cell.Y && m_Name == _Cell.m_Name;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(Cell a, Cell b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Cell a, Cell b)
        {
            return !(a == b);
        }
    }  
}
