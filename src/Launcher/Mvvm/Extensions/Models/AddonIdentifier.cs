/*
 * Data-contract base for addon identifiers; each subclass defines its own equality.
 */
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public abstract class AddonIdentifier : IAddonIdentifier
    {
        public abstract bool Equals(IAddonIdentifier other);
    }
}
