// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Collections.Generic;

namespace SteamLayerWrap
{
    /// <summary>The Workshop items of a content list (the user's addons or subscriptions) after it changed.</summary>
    public class ContentListChangedArgs : EventArgs
    {
        public ContentListChangedArgs(List<SteamFileInfoWrap> list)
        {
            List = list;
        }

        public List<SteamFileInfoWrap> List { get; private set; }
    }
}
