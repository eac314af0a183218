#region

using DayZCommon.Arma_3_Data;
using SharedResources;
using SharedResources.Common;

#endregion

namespace Launcher.ViewModels {
    public class IntroSettings {
        public int LastDisplayedIntro { get; set; }
    }
}
