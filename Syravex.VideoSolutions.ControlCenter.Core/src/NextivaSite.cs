/*
 * Holds a site's Guid and name; Clone builds a new site from both values and is virtual so derived
 * types can copy more, and ToString returns the name, possibly null.
 */
using System;

namespace Syravex.VideoSolutions.ControlCenter.Core
{
    public class NextivaSite : ICloneable
    {
        public Guid Guid { get; internal set; }
        public string Name { get; set; }

        public NextivaSite(Guid guid, string name)
        {
            Guid = guid;
            Name = name;
        }
        
        #region ICloneable Members
        
        public virtual object Clone()
        {
            return new NextivaSite(Guid, Name);
        }
        #endregion

        public override string ToString()
        {
            return Name;
        }
    }
}
