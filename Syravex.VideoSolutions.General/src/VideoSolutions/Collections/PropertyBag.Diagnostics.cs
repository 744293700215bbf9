namespace Syravex.VideoSolutions.Collections
{
    /// <summary>
    /// The members of the bag that services fill with their diagnostics.
    /// </summary>
    public partial class PropertyBag
    {
        /// <summary>An empty bag holding the diagnostics or settings of <paramref name="owner"/>.</summary>
        public PropertyBag(object owner)
        {
            Owner = owner;
        }

        /// <summary>The object whose values the bag holds; null when none was given.</summary>
        public object Owner { get; private set; }

        /// <summary>Sets the diagnostic value <paramref name="name"/>, described by its name.</summary>
        public void SetDiagnosticValue(string name, object value)
        {
            SetDiagnosticValue(name, value, name);
        }
    }
}
