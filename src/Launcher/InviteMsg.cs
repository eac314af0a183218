/*
 * Serializable invite carrying a connect address and an optional password. The parameterless
 * constructor leaves Code at its default and ConnectAddress null. The other constructor sets Code
 * to MsgCode.Invite and rejects a null address, though the password may be null.
 */
using System;
using Utils;

namespace Launcher
{
    [Serializable]
    public class InviteMsg : Msg
    {
        public InviteMsg()
        {
        }

        public InviteMsg([NotNull] string connectAddress, string password)
        {
            Code = MsgCode.Invite;
            if (connectAddress == null)
                throw new ArgumentNullException("connectAddress");
            ConnectAddress = connectAddress;
            Password = password;
        }

        [UsedImplicitly]
        public string ConnectAddress { get; set; }
        [UsedImplicitly]
        public string Password { get; set; }
    }
}
