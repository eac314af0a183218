using SharedResources.Mvvm;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// A group of game parameters (basic, advanced, client, author) with the count of its enabled parameters.
    /// </summary>
    public class ParameterGroup : ViewModel
    {
        private int _enabledParametersCount;

        public ParameterGroup(string displayText, string id)
        {
            DisplayText = displayText;
            Id = id;
        }

        public string DisplayText { get; private set; }

        public string Id { get; private set; }

        public int EnabledParametersCount
        {
            get { return _enabledParametersCount; }
            set { SetValue(ref _enabledParametersCount, value, "EnabledParametersCount"); }
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
