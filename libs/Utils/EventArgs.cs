/*
 * Event arguments that carry a single value of any type.
 */
using System;

namespace Utils
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Parameter = value;
        }

        public T Parameter { get; private set; }
    }
}
