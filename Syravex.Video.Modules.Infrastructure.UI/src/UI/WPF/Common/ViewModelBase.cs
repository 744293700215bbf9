using System.ComponentModel;

namespace Infrastructure.UI.WPF.Common
{
    /// <summary>
    /// Base of the WPF view models: tells bound views that a property changed. A plain class, so a
    /// view model loads where WPF does not.
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Raised after a property of the view model changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises <see cref="PropertyChanged"/> for <paramref name="propertyName"/>.
        /// </summary>
        /// <param name="propertyName">the name of the property that changed</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
