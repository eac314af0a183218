/*
 * Integer parameter that adds nothing to IntegerValueParameterDefinition; its constructor forwards
 * all three arguments to the base.
 */
namespace Launcher.ViewModels.Parameters
{
    public class ExtraThreadsParameterDefinition : IntegerValueParameterDefinition
    {
        public ExtraThreadsParameterDefinition(ParameterGroup group, IValueAdapter<bool> isEnabledValueAdapter, IValueAdapter<int> valueAdapter)
            : base(group, isEnabledValueAdapter, valueAdapter)
        {
        }
    }
}
