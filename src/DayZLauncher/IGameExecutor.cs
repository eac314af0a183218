using System;
using System.Diagnostics;

namespace Launcher
{
    /// <summary>
    /// Starts the game directly or through BattlEye and reports game and BattlEye state through
    /// events.
    /// </summary>
    public interface IGameExecutor
    {
        event EventHandler<GameStateChangedArgs> IsGameRunningChanged;

        event EventHandler<BattlEyeEventArgs> BattlEyeStatusChanged;

        /// <summary>
        /// Carries no data, so handlers read BattlEyeProcess for the new value.
        /// </summary>
        event EventHandler BattlEyeProcessChanged;

        event EventHandler<GameProcessExitEventArgs> GameProcessExited;

        event EventHandler<GameProcessStartedEventArgs> GameProcessStarted;

        bool IsGameRunning { get; }

        Process BattlEyeProcess { get; }

        /// <summary>
        /// Use to check if there is a game running and search for BE process.
        /// It also Restores BattlEye watch if necessary
        /// </summary>
        void Init();

        /// <summary>
        /// Runs the game without using BattlEye.
        /// </summary>
        RunError ReRunGameWithLastParametersWithoutBattlEye();

        /// <summary>
        /// Runs the game with <paramref name="parameters"/>, using BattlEye if <paramref name="useBattlEye"/>
        /// </summary>
        RunError RunGame(string parameters, bool useBattlEye, BattlEyeLogMode battlEyeLogMode);

        bool GetRunningGameInstanciesInCurrentSession();

        bool CloseGameInstancies();
    }
}
