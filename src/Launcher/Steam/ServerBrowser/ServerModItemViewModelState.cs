/*
 * Lists per-mod states for a server's mod list, with Ok as the zero default.
 */
namespace Launcher.ViewModels.Servers
{
    public enum ServerModItemViewModelState
    {
        Ok, NotLoaded, NotSubscribed, DataMismatch, Corrupted, LocalMod, NoHash,
        SignatureMatch, SignatureMismatch, HashMatch, NotAllowed
    }
}
