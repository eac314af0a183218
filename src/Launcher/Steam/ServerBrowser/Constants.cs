/*
 * Collects the server browser's shared enums and two small contracts: a rules cache keyed by
 * ServerKey, and a read-only view of a task's status and fault.
 */
using System;
namespace Launcher.Steam.Servers
{
    /// <summary>
    /// Flags enum, so values combine bitwise: None is 0 and Livonia is 1. Any added member needs
    /// its own power of two, or HasFlag checks will overlap.
    /// </summary>
    [Flags]
    public enum Dlcs
    {
        None = 0,
        Livonia = (1 << 0),
    }

    public enum GameTime
    {
        Day,
        Night
    }

    public interface IRulesCache
    {
        void Set(ServerKey key, SteamLayerWrap.ServerDataWrap data);
        bool Contains(ServerKey key);
        SteamLayerWrap.ServerDataWrap Get(ServerKey key);
    }

    public interface ITask
    {
        object AsyncState { get; }
        bool IsCanceled { get; }
        bool IsCompleted { get; }
        bool IsFaulted { get; }
        System.Threading.Tasks.TaskStatus TaskStatus { get; }
        Exception Exception { get; }
    }

    public enum ListType
    {
        Internet, Official, Community, Recent, Favorite, Friends, Lan,
    }

    public enum ModFilter
    {
        Uses, DoNotUses, UsesOnly,
    }

    public enum ModUsage
    {
        NoMods,
        OnlySubscribedMods,
        OnlyLoaded,
        OnlyFavorite,
    }

    /// <summary>
    /// Members run from 0 (Empty) to 4 (Full), so numeric comparisons follow fullness order.
    /// </summary>
    public enum PlayerDensity
    {
        Empty, Low, Medium, High, Full
    }

    public enum SessionState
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
