/*
 * Event data exposing the list of file-info wrappers from a UGC details reply, held by reference.
 */
using System;
using System.Collections.Generic;
using SteamLayerWrap;
using Utils;

namespace Launcher.Steam
{
    public class UgcDetailsEventArgs : EventArgs
    {
        public UgcDetailsEventArgs(UGCDetailsArgs args)
        {
            Details = args.List;
        }

        public List<SteamFileInfoWrap> Details { get; private set; }
    }
}
