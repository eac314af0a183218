// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Collections.Generic;
using SteamLayerWrap.DataStructures;

namespace SteamLayerWrap
{
    /// <summary>Queries details of Workshop items (ISteamUGC::CreateQueryUGCDetailsRequest).</summary>
    public class UGCDetailClientWrap
    {
        public event EventHandler<UGCDetailsArgs> DetailsReceived;
        public event EventHandler<UGCDetailsFailedArgs> DetailsFailed;

        /// <summary>
        /// Starts a query and returns its identity; <see cref="DetailsReceived"/> answers it. No Workshop item is in
        /// reach, so the answer holds no details.
        /// </summary>
        public RequestIdentityWrap RequestUGCDetails(List<ulong> publishedIds, bool withDescription, bool withMetadata,
                                                     bool withKeyValueTags, bool withChildren)
        {
            var requestId = RequestIdentityWrap.Next();
            SteamCallbacks.Post(() => DetailsReceived?.Invoke(this, new UGCDetailsArgs(requestId, new List<SteamFileInfoWrap>())));
            return requestId;
        }
    }

    public class UGCDetailsArgs : EventArgs
    {
        public UGCDetailsArgs(RequestIdentityWrap requestId, List<SteamFileInfoWrap> list)
        {
            RequestId = requestId;
            List = list;
        }

        public RequestIdentityWrap RequestId { get; private set; }
        public List<SteamFileInfoWrap> List { get; private set; }
    }

    public class UGCDetailsFailedArgs : EventArgs
    {
        public UGCDetailsFailedArgs(RequestIdentityWrap requestId)
        {
            RequestId = requestId;
        }

        public RequestIdentityWrap RequestId { get; private set; }
    }
}
