using System;
using System.Collections.Generic;

namespace Launcher
{
    /// <summary>
    /// Evaluation with a fallback value.
    /// </summary>
    internal static class Mon
    {
        /// <summary>Returns the value of <paramref name="func"/>, or <paramref name="fallback"/> when it throws or yields the default value.</summary>
        public static T EvaluateIgnoreDefault<T>(Func<T> func, T fallback)
        {
            try
            {
                var value = func();
                return EqualityComparer<T>.Default.Equals(value, default(T)) ? fallback : value;
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}
