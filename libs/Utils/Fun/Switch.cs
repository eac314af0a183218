using System;

namespace Utils.Fun
{
    /// <summary>
    /// A switch on the run-time type of a value:
    /// <c>Switch.Create(x).Case&lt;A&gt;(a => ...).Case&lt;B&gt;(b => ...)</c>. The first matching case runs; with
    /// fallThrough the following cases are tried as well.
    /// </summary>
    public class Switch
    {
        private bool _done;

        private Switch(object value)
        {
            Object = value;
        }

        public object Object { get; private set; }

        public static Switch Create(object value)
        {
            return new Switch(value);
        }

        public Switch Case<T>(Action<T> action)
        {
            return Case(action, false);
        }

        public Switch Case<T>(Action<T> action, bool fallThrough)
        {
            if (_done || !(Object is T)) return this;
            action((T)Object);
            if (!fallThrough) _done = true;
            return this;
        }
    }
}
