using System.Runtime.Serialization;

namespace SharedResources.Mvvm
{
    /// <summary>Base class of the launcher's view models.</summary>
    [DataContract]
    public abstract class ViewModel : ObservableObject
    {
    }
}
