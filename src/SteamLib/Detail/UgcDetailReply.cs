/*
 * Holds a set of file infos; the second constructor keeps the caller's set by reference instead of
 * copying it.
 */
using System.Collections.Generic;

namespace Launcher.Steam
{
    public class UgcDetailReply
    {
        public ISet<SteamFileInfo> List { get; private set; }

        public UgcDetailReply()
        {
            List = new HashSet<SteamFileInfo>();
        }

        public UgcDetailReply(ISet<SteamFileInfo> steamItemDetails)
        {
            List = steamItemDetails;
        }
    }
}
