/*
 * Fetches details and rules for one game server at a fixed endpoint through Steam. The constructor
 * creates a listing service filtered by the server's game address and a rules service, and wires
 * their callbacks to two task completion sources. GetInfoAsync fires both requests, waits for both
 * sources, and merges the listing result and the rules into one ServerInfo. The sources complete
 * only once, so a later call sees the first outcome. Dispose cancels and releases both services.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SteamLayerWrap;
using Launcher.Steam.Servers;
using System.Net;

namespace Launcher.Steam
{
    public class MatchmakingService : IDisposable
    {
        private readonly ILauncherSteamFacade _steamFacade;

        private SteamLayerWrap.MatchmakingServiceWrap _mms;
        private readonly TaskCompletionSource<GameServerItemWrap> _mmsTcs = new TaskCompletionSource<GameServerItemWrap>();
        private TaskCompletionSource<ServerDataWrap> _srsTcs = new TaskCompletionSource<ServerDataWrap>();
        private SteamLayerWrap.ServerRulesServiceWrap _srs;
        private int rulesRetryCounter;
        private int gameDataRetryCounter;
        private const int RulesRetryLimit = 3;
        private const int GameDataRetryLimit = 3;
        private readonly IPEndPoint _endPoint;
        SteamLayerWrap.ServerFilterWrap _filter;
        private int _endPointNumAddress;
        #region Ctor

        public MatchmakingService(ILauncherSteamFacade steamFacade, IPEndPoint endPoint)
        {
            _steamFacade = steamFacade;
            _endPoint = endPoint;
            _endPointNumAddress = BitConverter.ToInt32(_endPoint.Address.GetAddressBytes().Reverse().ToArray(), 0);
            _filter = new SteamLayerWrap.ServerFilterWrap();
            _filter.AddFilter("gameaddr", $"{_endPoint.Address}:{_endPoint.Port}");
            _mms = steamFacade.CreateMatchmakingServiceWrap();
            _mms.ServerResponded += MmsOnServerResponded;
            _mms.ServerFailedToRespond += MmsOnServerFailedToRespond;
            _mms.RefreshComplete += MmsOnRefreshComplete;
            _srs = steamFacade.CreateRulesManagerWrap();
            _srs.RefreshComplete += SrsOnRefreshComplete;
            _srs.ServerRulesFailedToRespond += SrsOnServerRulesFailedToRespond;
        }

        /// <summary>
        /// Retries the rules query at most RulesRetryLimit (3) times, recomputing the same integer
        /// address; after the fourth failure the rules task faults with InvalidOperationException.
        /// </summary>
        private void SrsOnServerRulesFailedToRespond(object sender, ServerRulesFailedToRespondEventArgs e)
        {
            if (rulesRetryCounter < RulesRetryLimit)
            {
                rulesRetryCounter++;
                int endPointNumAddress = BitConverter.ToInt32(_endPoint.Address.GetAddressBytes().Reverse().ToArray(), 0);
                _srs.RequestServerRules(endPointNumAddress, _endPoint.Port + 1);
            }
            else
            {
                _srsTcs.TrySetException(new InvalidOperationException());
            }
        }

        private void SrsOnRefreshComplete(object sender, ServerRulesRefreshCompletedEventArgs e)
        {
            _srsTcs.TrySetResult(e.ServerData);
        }

        private void MmsOnRefreshComplete(object sender, RefreshCompletedEventArgs e)
        {
        } 

        private void MmsOnServerFailedToRespond(object sender, ServerFailedToRespondEventArgs e)
        {
            _mmsTcs.TrySetException(new InvalidOperationException());
        }

        /// <summary>
        /// Up to three responses each trigger another filtered listing request; the first response
        /// already completes the task, and TrySetResult ignores any later one.
        /// </summary>
        private void MmsOnServerResponded(object sender, ServerRespondedEventArgs e)
        {
            if (gameDataRetryCounter < GameDataRetryLimit)
            {
                gameDataRetryCounter++;
                this._mms.RequestInternetServerListWithDetails(_filter);
            }
            _mmsTcs.TrySetResult(e.ServerInfo);
        }
        #endregion

        public async Task<ServerInfo> GetInfoAsync()
        {
            lock (_steamFacade.SyncRoot)
            {
                _mms.RequestInternetServerListWithDetails(_filter);
                // Rules are queried on the port one above the game port, for example 2302 becomes
                // 2303.
                _srs.RequestServerRules(_endPointNumAddress, _endPoint.Port + 1);
            }
            var timeOut = Task.Delay(MillisecondsDelay);
            var t = Task.WhenAll(_mmsTcs.Task, _srsTcs.Task);
            // Waits for the pair or 5000 ms, whichever comes first; WhenAll finishes only after
            // both sources complete, faulted or not.
            await Task.WhenAny(t, timeOut);
            if (t.Status == TaskStatus.RanToCompletion)
            {
                // The listing result is converted with index 0, and the rules are then written
                // into that same object.
                var serverInfo = ServerInfo.FromWrap(0, _mmsTcs.Task.Result);
                ServerBrowserService.ApplyServerDataToServerInfo(_srsTcs.Task.Result, serverInfo);
                return serverInfo;
            }
            // TimeoutException is thrown only if the pair did not succeed and the delay has
            // elapsed; if both finished before the delay but one faulted, null is returned
            // instead.
            if (timeOut.IsCompleted) throw new TimeoutException();
            return null;
        }

        private const int MillisecondsDelay = 5000;
        
        public void Dispose()
        {
            // Requests are cancelled before disposal, and the fields are nulled so a second
            // Dispose skips both services.
            if (_mms != null)
            {
                _mms.CancelRequest();
                _mms.Dispose();
            }

            _mms = null;

            if (_srs != null)
            {
                _srs.CancelRequest();
                _srs.Dispose();
            }

            _srs = null;
        }
    }
}
