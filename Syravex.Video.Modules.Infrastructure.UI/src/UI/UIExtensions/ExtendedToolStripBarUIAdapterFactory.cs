using Microsoft.Practices.CompositeUI.UIElements;
using Syravex.Video.Modules.Infrastructure.UI.Controls;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    public class ExtendedToolStripBarUIAdapterFactory : IUIElementAdapterFactory
    {
        #region IUIElementAdapterFactory Members

        /// <summary>Returns a new <see cref="T:IUIElementAdapter" /> for the given uiElement.</summary>
        /// <param name="uiElement">UI element.</param>
        /// <returns>An adapter for the uiElement.</returns>
        public IUIElementAdapter GetAdapter(object uiElement)
        {
            // Only ExtendedToolBarStrip gets an adapter; any other element yields null, matching
            // Supports.
            if (uiElement is ExtendedToolBarStrip)
            {
                return new ExtendedToolStripBarItemCollection((ExtendedToolBarStrip) uiElement);
            }
            return null;
        }

        /// <summary>
        /// Indicates whether the specified ui element is supported by this factory.
        /// </summary>
        /// <param name="uiElement">The ui element.</param>
        /// <returns>
        /// <see langword="true"/> if the specified ui element is supported; otherwise, <see langword="false"/>.
        /// </returns>
        public bool Supports(object uiElement)
        {
            // Must stay in step with GetAdapter so a supported element never gets a null adapter.
            return uiElement is ExtendedToolBarStrip;
        }
        #endregion
    }
}
