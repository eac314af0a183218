/*
 * Declares a server action that exposes the ExtensionInfo it targets.
 */
using Launcher.Extensions.Models;

namespace Launcher.ViewModels.Servers.Actions
{
    public interface ILoadModAction
    {
        ExtensionInfo Extension { get; }
    }
}
