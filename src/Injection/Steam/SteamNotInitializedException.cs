/*
 * Exception raised when an operation needs Steam before it has been initialized; both public
 * constructors supply the same fixed message text.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Steam {
    public class SteamNotInitializedException : InvalidOperationException {
        public SteamNotInitializedException() : base("Steam is not initialized") {
        }

        public SteamNotInitializedException(Exception inner) : base("Steam is not initialized", inner) {
        }

        protected SteamNotInitializedException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
