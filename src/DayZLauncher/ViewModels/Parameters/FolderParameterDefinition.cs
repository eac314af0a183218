/*
 * Text parameter for a folder path; it adds no members and forwards its constructor arguments to
 * the base.
 */
namespace Launcher.ViewModels.Parameters
{
    public class FolderParameterDefinition : TextValueParameterDefinition
    {
        public FolderParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<string> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }
    }
}
