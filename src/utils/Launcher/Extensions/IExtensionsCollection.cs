/*
 * Enumerable collection of extensions that can also return its contents as an array.
 */
using System.Collections.Generic;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public interface IExtensionsCollection : IEnumerable<ExtensionInfo>
    {
        ExtensionInfo[] ToSyncArray();
    }
}
