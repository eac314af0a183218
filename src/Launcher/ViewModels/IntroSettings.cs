/*
 * Settings holder with a single int, LastDisplayedIntro, which starts at 0.
 */
#region

using SharedResources;

#endregion

namespace Launcher.ViewModels {
    public class IntroSettings {
        public int LastDisplayedIntro { get; set; }
    }
}
