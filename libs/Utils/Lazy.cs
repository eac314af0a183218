using System;

namespace Utils
{
    /// <summary>Creates <see cref="Lazy{T}"/> values with the type taken from the factory.</summary>
    public static class Lazy
    {
        public static Lazy<T> Create<T>(Func<T> valueFactory)
        {
            return new Lazy<T>(valueFactory);
        }
    }
}
