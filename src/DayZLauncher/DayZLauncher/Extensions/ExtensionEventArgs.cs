/*
 * Event arguments that carry one extension, so that handlers know which extension the event
 * concerns.
 */
using System;
using Launcher.Extensions.Models;

namespace Launcher.Extensions
{
    public class ExtensionEventArgs : EventArgs
    {
        public ExtensionInfo Extension { get; private set; }

        public ExtensionEventArgs(ExtensionInfo extension)
        {
            Extension = extension;
        }
    }
}
