using System;

namespace Launcher.Extensions.ViewModels
{
    /// <summary>Creates <see cref="Lazy{T}"/> values with the type taken from the factory.</summary>
    internal static class Lazy
    {
        public static Lazy<T> Create<T>(Func<T> valueFactory)
        {
            return new Lazy<T>(valueFactory);
        }
    }
}
