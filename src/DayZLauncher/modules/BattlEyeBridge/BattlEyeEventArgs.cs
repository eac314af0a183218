/*
 * Carries a BattlEye status code and its messages to event handlers. The one-argument constructor
 * supplies an empty sequence, and the other rejects null, so Messages is never null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utils;

namespace Launcher
{
    public class BattlEyeEventArgs : EventArgs
    {
        public BattlEyeStatusCode Code { get; private set; }
        public IEnumerable<string> Messages { get; private set; }

        public BattlEyeEventArgs(BattlEyeStatusCode code) : this(code, Enumerable.Empty<string>())
        {
        }

        public BattlEyeEventArgs(BattlEyeStatusCode code, [NotNull] IEnumerable<string> messages)
        {
            if (messages == null) 
                throw new ArgumentNullException("messages");

            Code = code;
            Messages = messages;
        }
    }
}
