/*
 * Strategy that finds mods and returns them as CustomModDescriptor items.
 */
using System.Collections.Generic;

namespace Launcher.Extensions
{
    public interface IModDiscoveryStrategy
    {
        IEnumerable<CustomModDescriptor> FindMods();
    }
}
