/*
 * Bundles the control shown over a tree column cell while editing with the callbacks run when it
 * is shown and when its changes are cancelled, plus a per-column lost-focus flag.
 */
using System.Windows.Forms;

namespace Syravex.Video.Modules.Infrastructure.UI.Controls
{
    /// <summary>
    /// Encapsulates all the data of a specific editable control
    /// </summary>
    public struct EditableColumnData
    {
        /// <summary>
        /// Null control, null callbacks and a false flag; the tree compares against it to tell
        /// whether an edit is active.
        /// </summary>
        public static readonly EditableColumnData Empty = new EditableColumnData();

        public OnEditableControlShowDelegate OnEditableControlShow { get; set; }
        public OnCancelChangesDelegate OnCancelChanges { get; set; }
        public Control EditableControl { get; set; }
        public bool CancelChangesOnLostFocus { get; set; }

        public EditableColumnData(Control editableControl,
            OnEditableControlShowDelegate onEditableControlShow,
            OnCancelChangesDelegate onCancelChanges,
            bool cancelChangesOnLostFocus)
            : this()
        {
            OnEditableControlShow = onEditableControlShow;
            OnCancelChanges = onCancelChanges;
            EditableControl = editableControl;
            CancelChangesOnLostFocus = cancelChangesOnLostFocus;
        }

        /// <summary>
        /// Equality looks only at the control reference, so two values with different callbacks but
        /// the same control are equal.
        /// </summary>
        public static bool operator == (EditableColumnData a, EditableColumnData b)
        {
            return a.EditableControl == b.EditableControl;
        }

        public static bool operator !=(EditableColumnData a, EditableColumnData b)
        {
            return a.EditableControl != b.EditableControl;
        }
    }

}
