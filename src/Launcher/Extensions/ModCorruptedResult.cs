/*
 * Result of a failed mod check. It always carries a ModCorruptionReason and, depending on the
 * constructor used, the offending path or the exception; the fields that are not set stay null.
 */
using System;

namespace Launcher.Extensions
{
    internal class ModCorruptedResult : IModIntegrityCheckerResult
    {
        public ModCorruptionReason Reason { get; private set; }

        public string Path { get; private set; }

        public Exception Exception { get; private set; }

        public ModCorruptedResult(ModCorruptionReason reason)
        {
            Reason = reason;
        }

        public ModCorruptedResult(ModCorruptionReason reason, string path) : this(reason)
        {
            Path = path;
        }

        public ModCorruptedResult(ModCorruptionReason reason, Exception exception) : this(reason)
        {
            Exception = exception;
        }
    }
}
