// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System;
using System.Collections.Concurrent;

namespace SteamLayerWrap
{
    /// <summary>
    /// Persona names of Steam users (ISteamFriends::RequestUserInformation / GetFriendPersonaName). No other user is
    /// in reach, so every request completes with an empty name.
    /// </summary>
    public class AuthorNameServiceWrap
    {
        private readonly ConcurrentDictionary<ulong, string> _names = new ConcurrentDictionary<ulong, string>();

        public event EventHandler<AuthorNameServiceEventArgs> AuthorNameRetrieved;

        public bool IsInitialized { get { return true; } }

        /// <summary>Returns the name when it is known; otherwise requests it and returns null.</summary>
        public string GetAuthorName(ulong userId)
        {
            string name;
            if (_names.TryGetValue(userId, out name))
            {
                return name;
            }

            RequestAuthorName(userId);
            return null;
        }

        public void RequestAuthorName(ulong userId)
        {
            SteamCallbacks.Post(() =>
            {
                // Any user gets an empty name, cached for later calls; Steam would give the
                // persona name.
                var name = _names.GetOrAdd(userId, string.Empty);
                AuthorNameRetrieved?.Invoke(this, new AuthorNameServiceEventArgs(userId, name));
            });
        }
    }

    public class AuthorNameServiceEventArgs : EventArgs
    {
        public AuthorNameServiceEventArgs(ulong userId, string authorName)
        {
            UserId = userId;
            AuthorName = authorName;
        }

        public ulong UserId { get; private set; }
        public string AuthorName { get; private set; }
    }
}
