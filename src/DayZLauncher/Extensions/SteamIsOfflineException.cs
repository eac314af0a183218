/*
 * Exception for operations that need Steam while it is offline. Both public constructors fix the
 * message, and the protected one restores instances during binary deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Extensions
{
    [Serializable]
    public class SteamIsOfflineException : InvalidOperationException
    {
        public SteamIsOfflineException() : base("Steam is offline") {}
        public SteamIsOfflineException(Exception inner) : base("Steam is offline", inner){}
        protected SteamIsOfflineException(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
