using System.Collections.Generic;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// What Parameters.json keeps of the parameters page: the ids of the favorite parameters.
    /// </summary>
    public class ParameterSettingsData
    {
        public ParameterSettingsData()
        {
            FavoriteParameters = new List<string>();
        }

        public List<string> FavoriteParameters { get; set; }
    }
}
