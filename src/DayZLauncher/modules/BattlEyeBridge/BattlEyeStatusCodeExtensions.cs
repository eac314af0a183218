/*
 * Sorts status codes into error, info and invariant groups held in three static sets, and tells
 * how many messages a code carries. Each Is method is a membership test on its own set. A code
 * found in none of the sets answers false to all three.
 */
using System.Collections.Generic;

namespace Launcher
{
    public static class BattlEyeStatusCodeExtensions
    {
        /// <summary>
        /// The sets are internal static fields and not read-only, so code in the same assembly can
        /// replace or extend them. Doing so changes IsError, IsInfo and IsInvariant for every
        /// caller.
        /// </summary>
        internal static ISet<BattlEyeStatusCode> ErrorStatesCollection = new HashSet<BattlEyeStatusCode>
        {
            BattlEyeStatusCode.InstallFailed,
            BattlEyeStatusCode.InitializationFailed,
            BattlEyeStatusCode.LaunchFailed,
            BattlEyeStatusCode.StartFailed
        };

        internal static ISet<BattlEyeStatusCode> InfoStatesCollection = new HashSet<BattlEyeStatusCode>
        {
            BattlEyeStatusCode.InstallingService,
            BattlEyeStatusCode.Installed,
            BattlEyeStatusCode.Starting,
            BattlEyeStatusCode.Updating,
            BattlEyeStatusCode.LaunchingGame,
        };

        internal static ISet<BattlEyeStatusCode> InvariantStatesCollection = new HashSet<BattlEyeStatusCode>
        {
            BattlEyeStatusCode.FileLoadingBlocked,
            BattlEyeStatusCode.CommunicationFailed,
            BattlEyeStatusCode.UpdateFailed,
            BattlEyeStatusCode.StartFailedWillRetry,
        };

        /// <summary>
        /// Only InitializationFailed and FileLoadingBlocked report one message; every other code
        /// reports none.
        /// </summary>
        public static int NumberOfMessages(this BattlEyeStatusCode code)
        {
            if (code == BattlEyeStatusCode.InitializationFailed || code == BattlEyeStatusCode.FileLoadingBlocked)
                return 1;
            return 0;
        }

        public static bool IsError(this BattlEyeStatusCode code)
        {
            return ErrorStatesCollection.Contains(code);
        }

        public static bool IsInfo(this BattlEyeStatusCode code)
        {
            return InfoStatesCollection.Contains(code);
        }

        public static bool IsInvariant(this BattlEyeStatusCode code)
        {
            return InvariantStatesCollection.Contains(code);
        }
    }
}
