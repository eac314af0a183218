/*
 * Splits the launcher's command line into launcher switches and game arguments. Each argument has
 * surrounding double quotes trimmed and is compared case-insensitively against the known switches.
 * A match sets a flag on the result, and restart commands are dropped. Anything else is passed
 * through unchanged, quotes included, into a space-joined string for the game.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Launcher
{
    /// <summary>
    /// Reads the launcher's own parameters from its command line; every other argument is kept for the game.
    /// </summary>
    internal class LauncherCommandParametersProcessor : ICommandParametersParser
    {
        private const string NoLauncher = "-noLauncher";
        private const string UseBattlEye = "-useBE";
        private const string SafeMode = "-safeMode";
        private const string DisableHwAcceleration = "-disableHwAcceleration";
        private const string DevMode = "-dev";
        private const string Win32 = "-win32";
        private const string Win64 = "-win64";
        private static readonly string[] RestartCommands = { "restart", "restartAsPriviledged" };

        public ICommandParameters Parse([NotNull] IList<string> parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            var result = new CommandParameters { HasNoParameter = parameters.Count == 0 };
            var gameParameters = new List<string>();
            // Starts true only when there are arguments, so an empty command line never counts as
            // restart-only.
            bool onlyRestart = parameters.Count > 0;

            foreach (string parameter in parameters)
            {
                string name = parameter.Trim('"');
                if (Is(name, NoLauncher))
                    result.IsPresentNoLauncher = true;
                else if (Is(name, UseBattlEye))
                    result.IsUseBattleEyeParameterPresent = true;
                else if (Is(name, SafeMode))
                    result.IsPresentLaunchWithSafeMode = true;
                else if (Is(name, DisableHwAcceleration))
                    result.IsPresentDisableHwAcceleration = true;
                else if (Is(name, DevMode))
                    result.IsPresentDevMode = true;
                else if (Is(name, Win32))
                    result.IsPresentWin32 = true;
                else if (Is(name, Win64))
                    result.IsPresentWin64 = true;
                else if (!RestartCommands.Any(t => Is(name, t)))
                    gameParameters.Add(parameter);

                // Stays true only if every argument is a restart command; for example, "restart
                // -dev" gives false and "restart" alone gives true.
                onlyRestart = onlyRestart && RestartCommands.Any(t => Is(name, t));
            }

            result.HasOnlyRestartCommand = onlyRestart;
            // Elements are joined with single spaces as given; for [-dev, -connect=x, -port=2302]
            // the result is "-connect=x -port=2302".
            result.NonLauncherParameters = string.Join(" ", gameParameters);
            return result;
        }

        private static bool Is(string parameter, string name)
        {
            return string.Equals(parameter, name, StringComparison.InvariantCultureIgnoreCase);
        }
    }
}
