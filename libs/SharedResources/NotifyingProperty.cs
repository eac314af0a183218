using System;

namespace SharedResources
{
    /// <summary>Holds the value of one property of an <see cref="ObservableObject"/> together with its name.</summary>
    public class NotifyingProperty<T>
    {
        public NotifyingProperty(string name, T defaultValue)
        {
            Name = name;
            Value = defaultValue;
        }

        public string Name { get; }

        public T Value { get; set; }
    }

    /// <summary>Untyped variant of <see cref="NotifyingProperty{T}"/>.</summary>
    public class NotifyingProperty
    {
        public NotifyingProperty(string name, Type type, object defaultValue)
        {
            Name = name;
            Type = type;
            Value = defaultValue;
        }

        public string Name { get; }

        public Type Type { get; }

        public object Value { get; set; }
    }

    /// <summary>Short factory of <see cref="NotifyingProperty{T}"/>.</summary>
    public static class N
    {
        public static NotifyingProperty<T> Create<T>(string name, T defaultValue)
        {
            return new NotifyingProperty<T>(name, defaultValue);
        }
    }
}
