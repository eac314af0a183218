/*
 * Text parameter for a file path, adding Filter and BasePath as plain auto-properties that raise
 * no change notification.
 */
namespace Launcher.ViewModels.Parameters
{
    public class FileParameterDefinition : TextValueParameterDefinition
    {
        public FileParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }

        public string Filter { get; set; }

        public string BasePath { get; set; }
    }
}
