using System.Windows.Forms;
using Syravex.Video.Modules.WorkSpace;
namespace Syravex.Video.Modules.Player.Views
{
    /// <summary>
    /// Define WorkspaceControlAcessibleObject to override accessible behavior. 
    /// Syravex.Video.Modules.Player.Views is used instead Syravex.Video.Modules.WorkSpace as workaround for OSA.
    /// </summary>
    public class WorkspaceControlAcessibleObject : Control.ControlAccessibleObject
    {
        #region Variables

        //workspace control
        private WorkSpaceControl m_Control;

        #endregion

        #region Constructor

        public WorkspaceControlAcessibleObject(WorkSpaceControl ctrl)
            : base(ctrl)
        {
            //save workspace control
            m_Control = ctrl;
        }

        #endregion

        #region Override properties

        //override parent property
        public override AccessibleObject Parent
        {
            get
            {
                // Reports the parent control's accessible object so tools see this control inside
                // its real container; throws if the control has no parent yet.
                return m_Control.Parent.AccessibilityObject;
            }
        }

        public override string Name
        {
            get
            {
                // Accessibility tools see the runtime type name, not the control's Name; the
                // setter writes Name, so a set value is not read back.
                return m_Control.GetType().Name;
            }
            set
            {
                m_Control.Name = value;
            }
        }

        #endregion

        #region Override methods

        //override get child
        public override AccessibleObject GetChild(int index)
        {
            // Child order and count follow the Controls collection, so the index must be below
            // GetChildCount.
            return m_Control.Controls[index].AccessibilityObject;
        }

        //override get child count
        public override int GetChildCount()
        {
            return m_Control.Controls.Count;
        }

        #endregion
    }
}
