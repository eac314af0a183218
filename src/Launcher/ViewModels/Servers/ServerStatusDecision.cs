/*
 * Carries a server state together with the counts of ok, warning, error and unknown results.
 */
namespace Launcher.ViewModels.Servers
{
    public class ServerStatusDecision
    {
        public IServerState ServerState { get; set; }

        public int OkCount { get; set; }

        public int WarningCount { get; set; }

        public int ErrorCount { get; set; }

        public int UnknownCount { get; set; }
    }
}
