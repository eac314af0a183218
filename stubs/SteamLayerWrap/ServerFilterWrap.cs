// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System.Collections.Generic;

namespace SteamLayerWrap
{
    /// <summary>Key/value filters of a server list query (MatchMakingKeyValuePair_t), e.g. "gameaddr".</summary>
    public class ServerFilterWrap
    {
        private readonly List<KeyValuePair<string, string>> _filters = new List<KeyValuePair<string, string>>();

        public IReadOnlyList<KeyValuePair<string, string>> Filters
        {
            get { return _filters; }
        }

        public void AddFilter(string key, string value)
        {
            _filters.Add(new KeyValuePair<string, string>(key, value));
        }
    }
}
