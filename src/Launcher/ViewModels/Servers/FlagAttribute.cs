using System;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Marks a boolean filter property that the filter text holds as a bare key ("noempty"), without a value.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FlagAttribute : Attribute
    {
    }
}
