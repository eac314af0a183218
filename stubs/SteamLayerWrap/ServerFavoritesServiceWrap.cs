// Part of the stand-in for Bohemia's Steam client wrapper (SteamLayerWrap); see README.md, "Stand-ins".
using System.Collections.Generic;
using System.Linq;
using SteamLayerWrap.DataStructures.Servers;

namespace SteamLayerWrap
{
    /// <summary>
    /// The user's favorite servers (ISteamMatchmaking::AddFavoriteGame, RemoveFavoriteGame, GetFavoriteGame). The
    /// list starts empty and lasts for the session.
    /// </summary>
    public class ServerFavoritesServiceWrap
    {
        private readonly List<FavoriteServerWrap> _favorites = new List<FavoriteServerWrap>();

        public bool IsFavorite(uint ip, ushort queryPort)
        {
            lock (_favorites)
            {
                return _favorites.Any(f => f.IP == ip && f.QueryPort == queryPort);
            }
        }

        public void AddFavorite(uint ip, ushort queryPort)
        {
            lock (_favorites)
            {
                if (!_favorites.Any(f => f.IP == ip && f.QueryPort == queryPort))
                {
                    _favorites.Add(new FavoriteServerWrap { IP = ip, QueryPort = queryPort });
                }
            }
        }

        public bool RemoveFavorite(uint ip, ushort queryPort)
        {
            lock (_favorites)
            {
                return _favorites.RemoveAll(f => f.IP == ip && f.QueryPort == queryPort) > 0;
            }
        }
    }
}
