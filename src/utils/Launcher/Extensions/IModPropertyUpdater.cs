/*
 * Updates the properties of a given extension, which must not be null.
 */
using log4net;
using Launcher.Extensions.Models;
using System.Xml.Serialization;
using Launcher.Steam;
using Utils;

namespace Launcher.Extensions
{
    public interface IModPropertyUpdater
    {
        void UpdateProperties([NotNull] ExtensionInfo extensionInfo);
    }


}
