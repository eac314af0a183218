/*
 * Copies the address and password out of an InviteMsg into event data. A null message throws, and
 * later changes to these properties do not touch the message.
 */
using System;
using Utils;

namespace Launcher
{
    internal class InviteEventArgs : EventArgs
    {
        public InviteEventArgs([NotNull] InviteMsg invite)
        {
            if (invite == null) 
                throw new ArgumentNullException("invite");
            ConnectAddress = invite.ConnectAddress;
            Password = invite.Password;
        }

        public string ConnectAddress { get; set; }
        public string Password { get; set; }
    }
}
