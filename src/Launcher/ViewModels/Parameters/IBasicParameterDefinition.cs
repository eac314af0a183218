/*
 * Declares a bindable launch-parameter definition and a typed value adapter that names the
 * property it wraps.
 */
using System.ComponentModel;

namespace Launcher.ViewModels.Parameters
{
    public interface IBasicParameterDefinition : INotifyPropertyChanged
    {
        string DisplayText { get; }
        string CommandLineParameter { get; }
        ParameterGroup Group { get; }
        bool IsVisible { get; }
        bool IsEditable { get; }
        bool IsEnabled { get; set; }
        bool IsFavorite { get; set; }
        string SurrogateName { get; set; }
        string Id { get; }
        bool Ignore { get; set; }
        bool IsAlwaysPresent { get; set; }
    }

    /// <summary>
    /// PropertyName identifies the wrapped property, and changes to Value can be observed through
    /// PropertyChanged.
    /// </summary>
    public interface IValueAdapter<T> : INotifyPropertyChanged
    {
        string PropertyName { get; }
        T Value { get; set; }
    }
}
