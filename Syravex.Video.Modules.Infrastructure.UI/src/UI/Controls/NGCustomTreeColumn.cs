using Syncfusion.Windows.Forms.Tools.MultiColumnTreeView;
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls 
{
    public class NGCustomTreeColumn:TreeColumnAdv
    {
      /// <summary>
      /// Only a flag. Whatever keeps a fixed column in place must read IsFixed.
      /// </summary>
      private bool m_IsFixed = false;
      /// <summary>
      /// Contstuct the custom Tree view column
      /// </summary>
        public NGCustomTreeColumn (){}
        public NGCustomTreeColumn(string text):base(text){}

        /// <summary>
        /// Indicates whether column suppose to be fixed
        /// </summary>
        public bool IsFixed
        {
            get { return m_IsFixed; }
            set { m_IsFixed = value; }
        }
    }
}
