/*
 * Signature coverage of an extension: none, partial or full. None is first, so it is the default
 * value.
 */
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using Launcher.Extensions.ViewModels;
using log4net;
using Utils;
using Launcher.Steam;

using Model = Launcher.Extensions.Models;

namespace Launcher.Extensions.Models
{
    public enum ExtensionSignatureStatus
    {
        None,
        Partial,
        Full,
    }
}
