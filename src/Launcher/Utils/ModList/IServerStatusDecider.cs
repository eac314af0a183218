/*
 * Declares a decider from ServerRowViewModel to ServerStatusDecision, plus enums for join-button
 * mode and network server state.
 */
namespace Launcher.ViewModels.Servers
{
    public enum ServerJoinButtonMode
    {
        Join,
        Locked,
        ExpansionTerrainMissing,
    }

    public interface IServerStatusDecider
    {
        ServerStatusDecision GetServerState(ServerRowViewModel server);
    }

    /// <summary>
    /// Members match SessionState in the same order, so a value cast between the two enums keeps
    /// its name.
    /// </summary>
    public enum NetworkServerState
    {
        None,
        SelectingMission,
        EditingMission,
        AssigningRoles,
        SendingMission,
        LoadingGame,
        Briefing,
        Playing,
        Debriefing,
        MissionAborted,
    }
}
