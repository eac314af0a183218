/*
 * Marker for addon identifiers, comparable through IEquatable<IAddonIdentifier>.
 */
using System;

namespace Launcher.Extensions.Models
{
    public interface IAddonIdentifier : IEquatable<IAddonIdentifier>
    {
    }
}
