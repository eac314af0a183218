/*
 * Classifies a server by counting how each of its mods matched the local mods, then choosing a
 * single state from the game version check and those counts. Any exception while counting or
 * choosing is caught and returned as an UnknownServerState that carries it, so callers get a
 * decision in every case.
 */
using System;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Decides a server's state from the game version and from how the server's mods matched the local ones
    /// (ModViewModel.MatchType, set by ModMatchHelper): found with the same data, found with other data, missing, not known.
    /// </summary>
    public class DefaultServerStatusDecider2 : IServerStatusDecider
    {
        private readonly Version _gameVersion;

        public DefaultServerStatusDecider2(Version gameVersion)
        {
            _gameVersion = gameVersion;
        }

        public ServerStatusDecision GetServerState(ServerRowViewModel server)
        {
            var decision = new ServerStatusDecision();
            try
            {
                foreach (var mod in server.ModList)
                {
                    switch (mod.MatchType)
                    {
                        // NotFound counts as an error, PartialHash as a warning and None as
                        // unknown.
                        case ExtensionMatchType.NotFound:
                            decision.ErrorCount++;
                            break;
                        case ExtensionMatchType.PartialHash:
                            decision.WarningCount++;
                            break;
                        case ExtensionMatchType.None:
                            decision.UnknownCount++;
                            break;
                        default:
                            // A fully matched mod still counts as a warning when the server
                            // requires signature checks, lists at least one signature, and the mod
                            // didn't pass.
                            if (server.SignatureCheckRequired && server.Signatures.Count > 0 && !mod.PassedSignatureCheck)
                                decision.WarningCount++;
                            else
                                decision.OkCount++;
                            break;
                    }
                }

                // A null version or 0.0 counts as unknown, and then the server's version mismatch
                // flag is ignored.
                var isGameVersionKnown = _gameVersion != null && (_gameVersion.Major > 0 || _gameVersion.Minor > 0);
                // The first branch that holds wins: a version mismatch outranks every mod result,
                // and a server without mods gets NoModsState whatever the counts. When same mods
                // are required a warning weighs like an error, so 5 ok and 1 warning give
                // SameDataMismatchState, but without that requirement they give
                // PartialDataAdditionalDataState. Unknown matches decide only when there are no
                // errors and no warnings.
                if (isGameVersionKnown && server.IsGameVersionMismatch)
                    decision.ServerState = new ExeMismatchState();
                else if (server.ModList.Count == 0)
                    decision.ServerState = new NoModsState();
                else if (decision.ErrorCount > 0 || (server.SameModsRequired && decision.WarningCount > 0))
                    decision.ServerState = server.SameModsRequired ? (IServerState)new SameDataMismatchState() : new PartialDataMismatchState();
                else if (decision.WarningCount > 0)
                    decision.ServerState = new PartialDataAdditionalDataState();
                else if (decision.UnknownCount > 0)
                    decision.ServerState = new MissingHashState();
                else
                    decision.ServerState = server.SameModsRequired ? (IServerState)new SameDataState() : new PartialDataMatchState();
            }
            catch (Exception ex)
            {
                decision.ServerState = new UnknownServerState(ex);
            }
            return decision;
        }
    }
}
