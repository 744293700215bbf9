using System.ComponentModel;

namespace HID_USB_Keyboard
{
    /// <summary>
    /// Just a tool for better binding ordinary .NET values with WPF-classes.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        /// <summary>
        /// PropertyChanged event.
        /// </summary>
        public virtual event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Invoke the eventhandler of parent with event arguments.
        /// </summary>
        /// <param name="e">PropertyChanged Event Argument.</param>
        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null check and the call cannot cause a null call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, e);
        }

        /// <summary>
        /// Raise the PropertyChanged event for given property.
        /// </summary>
        /// <param name="propertyName">Name of the property to raise the event for.</param>
        protected virtual void RaisePropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }
    }
}
