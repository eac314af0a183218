/*
 * Gives argument checks one shared entry point, Guard.Argument, that throws on a failed check.
 */
using System;

namespace Utils
{
    /// <summary>Argument checks: <c>Guard.Argument.StringIsNotNullOrWhitespace(value, "name")</c>.</summary>
    public static class Guard
    {
        /// <summary>
        /// One instance serves every caller; the internal constructor stops other assemblies from
        /// making more.
        /// </summary>
        private static readonly ArgumentGuard ArgumentInstance = new ArgumentGuard();

        public static ArgumentGuard Argument
        {
            get { return ArgumentInstance; }
        }

        public sealed class ArgumentGuard
        {
            internal ArgumentGuard()
            {
            }

            public void StringIsNotNullOrWhitespace(string value, string parameterName)
            {
                // Null gets ArgumentNullException, while empty or whitespace gets
                // ArgumentException, so callers can tell the two apart.
                if (value == null) throw new ArgumentNullException(parameterName);
                if (string.IsNullOrWhiteSpace(value)) throw new ArgumentException("Value cannot be empty or whitespace.", parameterName);
            }
        }
    }
}
