using System.Windows.Input;

namespace SharedResources
{
    /// <summary>A command whose CanExecute state can be re-queried on demand.</summary>
    public interface IUpdateableCommand : ICommand
    {
        void Update();
    }
}
