/*
 * ProcessParameters joins the provider's command line and the extra parameters, then rewrites the
 * result. The mod parameter is either removed for vanilla starts or merged with the subclass's
 * loaded mods. Connect, port and password are either stripped or replaced with the direct-connect
 * target. Subclasses supply only GetLoadedMods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using log4net;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Turns the player's parameters, the loaded mods and the server to join into the game's command line.
    /// </summary>
    internal abstract class GameParameterProcessorBase : IGameParameterProcessor
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(GameParameterProcessorBase));

        private const string Prefix = "-";
        private const string ModParameter = "mod";
        private const string ModSeparator = ";";

        public bool CanProcessMods { get; set; }

        protected abstract List<string> GetLoadedMods();

        public string ProcessParameters(IGameParameterProcessorContext context, GameLauncherInvocationSource source)
        {
            if (context == null)
                throw new ArgumentNullException("context");

            // A missing provider or a null command line becomes empty; the joining space keeps the
            // extra parameters a separate token.
            string parameters = context.ParameterProvider != null ? context.ParameterProvider.GetCommandLine() : "";
            var commandLine = new CommandLineContainer((parameters ?? "") + " " + (context.ExtraParameters ?? ""));

            if (context.ForceVanilla)
            {
                Remove(commandLine, ModParameter);
            }
            else
            {
                // Mod values are split on ";", trimmed, extended with the loaded mods and
                // deduplicated case-insensitively; for example, @A;@B plus loaded @b and @C yields
                // @A, @B and @C.
                var mods = commandLine.GetValue(ModParameter)
                    .SelectMany(t => t.Split(new[] { ModSeparator }, StringSplitOptions.RemoveEmptyEntries))
                    .Select(t => t.Trim())
                    .Concat(GetLoadedMods())
                    .Where(t => !string.IsNullOrWhiteSpace(t))
                    .Distinct(StringComparer.InvariantCultureIgnoreCase)
                    .ToList();

                // With no mods at all, the command line is left unchanged instead of getting an
                // empty mod parameter.
                if (mods.Any())
                    commandLine.ReduceAndReplace(Prefix, ModParameter, string.Join(ModSeparator, mods));
            }

            // IgnoreConnect overrides any direct-connect values. Port and password are replaced
            // only when given; otherwise any existing ones stay.
            if (context.IgnoreConnect)
            {
                Remove(commandLine, "connect");
                Remove(commandLine, "port");
                Remove(commandLine, "password");
            }
            else if (!string.IsNullOrWhiteSpace(context.DirectConnectIpAddress))
            {
                commandLine.ReduceAndReplace(Prefix, "connect", context.DirectConnectIpAddress);
                if (context.DirectConnectPort.HasValue)
                    commandLine.ReduceAndReplace(Prefix, "port", context.DirectConnectPort.Value.ToString());
                if (!string.IsNullOrEmpty(context.DirectConnectPassword))
                    commandLine.ReduceAndReplace(Prefix, "password", context.DirectConnectPassword);
            }

            Logger.InfoFormat("Game parameters processed for {0}", source);
            return commandLine.ToString();
        }

        /// <summary>
        /// Matches are gathered with ToList first, so Parameters is not modified while the query is
        /// still enumerating it.
        /// </summary>
        private static void Remove(CommandLineContainer commandLine, string parameterName)
        {
            foreach (var parameter in commandLine.Parameters.Where(t => t.MatchName(parameterName)).ToList())
                commandLine.Parameters.Remove(parameter);
        }
    }
}
