/*
 * Action that opens a stored URL through Process.Start, with DisplayName kept alongside for
 * display.
 */
using System.Diagnostics;

namespace Launcher.ViewModels.Servers.Actions
{
    public class ManualDownloadFromWebAction : ServerModAction, IExecutable
    {
        public string DisplayName { get; set; }

        public string Url { get; set; }

        public ManualDownloadFromWebAction(string displayName, string url)
        {
            this.DisplayName = displayName;
            this.Url = url;
        }

        public void Execute()
        {
            // There is no exception handling here, so a failed start reaches the caller of
            // Execute.
            Process.Start(Url);
        }
    }
}
