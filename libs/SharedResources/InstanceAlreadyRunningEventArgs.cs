using System;

namespace SharedResources
{
    /// <summary>Raised by <see cref="ApplicationBase.EnsureOneInstance"/> in a second instance before it exits.</summary>
    public class InstanceAlreadyRunningEventArgs : EventArgs
    {
    }
}
