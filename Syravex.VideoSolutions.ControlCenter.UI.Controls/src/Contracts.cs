using Syravex.VideoSolutions.Collections;

namespace Syravex.VideoSolutions.ControlCenter.UI.Controls
{
    /// <summary>A page of an editor that reads its settings itself (<see cref="Bind"/>) and writes them (<see cref="Save"/>).</summary>
    public interface IEditorPage
    {
        /// <summary>The key of the settings the page shows (pages that read their own give none).</summary>
        string PropertyKey { get; set; }

        /// <summary>The settings the page shows (pages that read their own give none).</summary>
        PropertyBag PropertyBag { get; set; }

        /// <summary>Reads the settings and shows them.</summary>
        void Bind();

        /// <summary>Writes the settings shown; false when they could not be written.</summary>
        bool Save();
    }

    /// <summary>
    /// A view that puts off refreshing while it is hidden and refreshes, when it has to, once it is
    /// shown again.
    /// </summary>
    public interface IDeferRefresh
    {
        /// <summary>Refreshes the view if its data changed while it was hidden.</summary>
        void RefreshIfRequired();
    }
}
