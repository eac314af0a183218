using System;

namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Names the key under which a filter property is written in the filter text ("map:Chernarus").
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class FilterAttribute : Attribute
    {
        public FilterAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
