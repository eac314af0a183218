/*
 * Text parameter holding several folders in one string, with FolderListSeparator stored as a plain
 * property without change notification.
 */
namespace Launcher.ViewModels.Parameters
{
    public class FolderListParameterDefinition : TextValueParameterDefinition
    {
        public FolderListParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }

        public string FolderListSeparator { get; set; }
    }
}
