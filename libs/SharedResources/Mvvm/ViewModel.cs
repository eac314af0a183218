namespace SharedResources.Mvvm
{
    /// <summary>Base class of the launcher's view models.</summary>
    public abstract class ViewModel : ObservableObject
    {
    }
}
