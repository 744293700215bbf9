using Microsoft.Practices.CompositeUI.UIElements;
using SharpLibrary.WinControls;

namespace Syravex.Video.Modules.Infrastructure.UI.UIExtensions
{
    /// <summary>
    /// Factory that maps TextComboBox sites to ExtendedComboBoxCollection adapters.
    /// </summary>
    public class ExtendedComboBoxUIAdapterFactory : IUIElementAdapterFactory
    {
        #region IUIElementAdapterFactory Members

        /// <summary>Returns a new <see cref="T:IUIElementAdapter" /> for the given uiElement.</summary>
        /// <param name="uiElement">UI element.</param>
        /// <returns>An adapter for the uiElement.</returns>
        public IUIElementAdapter GetAdapter(object uiElement)
        {
            // Any non-TextComboBox gets null, so the caller should check Supports first.
            if (uiElement is TextComboBox)
            {
                return new ExtendedComboBoxCollection((TextComboBox)uiElement);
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
            // Must accept exactly the types GetAdapter handles.
            return uiElement is TextComboBox;            
        }
        #endregion
    }
}
