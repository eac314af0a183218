using Launcher.ViewModels.Parameters;
using System.ComponentModel;

namespace Launcher.ViewModels
{
    /// <summary>
    /// This value adapter uses a constant value which can't be changed.
    /// </summary>
    internal class ConstantValueAdapter<T> : IValueAdapter<T>, INotifyPropertyChanged
    {
        /// <summary>
        /// The value.
        /// </summary>
        private T _value;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstantValueAdapter&lt;T&gt;"/> class.
        /// </summary>
        /// <param name="value">The value.</param>
        public ConstantValueAdapter(T value)
        {
            // The value is fixed here; nothing else in this class assigns _value, so it holds for
            // the adapter's lifetime.
            _value = value;
        }

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets the name of the property.
        /// </summary>
        /// <value>The name of the property.</value>
        public string PropertyName { get; private set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public T Value
        {
            get { return _value; }
            // Writes are discarded, so Value always returns the constructor argument and a binding
            // that pushes edits back has no effect.
            set { }
        }
    }
}
