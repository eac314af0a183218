namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// The texts shown for a game parameter.
    /// </summary>
    public class ParameterDisplayData
    {
        public string DisplayText { get; set; }
        public string Description { get; set; }
        public string Note { get; set; }
        public string Example { get; set; }
    }
}
