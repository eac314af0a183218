/*
 * Empty event data: the event firing is itself the signal that a focus message arrived.
 */
using System;

namespace Launcher
{
    internal class FocusMessageReceievedEventArgs : EventArgs
    {
    }
}
