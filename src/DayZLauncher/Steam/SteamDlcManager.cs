/*
 * Tracks the Steam DLCs the user is subscribed to and whether each is installed, using the Steam
 * facade. Init must run before any query: it copies every subscribed DLC into a dictionary keyed
 * by app id, marked READY if installed and AVAILABLE otherwise. InstallDlc moves an AVAILABLE
 * entry to DOWNLOADING and asks the facade to install it. The facade's download event is posted to
 * the UI context, where the entry becomes READY and DlcDownloaded is raised.
 */
using System;
using System.Collections.Generic;
using Utils.Threading;

namespace Launcher.Steam
{
    /// <summary>
    /// Mutable per-DLC record. InstallDlc and OnDlcDownloaded change its state in place, so
    /// dictionary entries are never replaced.
    /// </summary>
    class DownloadableContent
    {
        public DlcState state;
        public string name;
        public uint appId;
    }


    public class SteamDlcManager
    {
        public const uint SG_APP_ID = 830660;

        ILauncherSteamFacade _steamFacade;
        /// <summary>
        /// Holds only subscribed DLCs. Any app id missing from it is reported as UNAVAILABLE and
        /// cannot be installed.
        /// </summary>
        Dictionary<uint, DownloadableContent> _dlcs;
        public event System.EventHandler<uint> DlcDownloaded;
        private IContext _uiContext;

        public SteamDlcManager(ILauncherSteamFacade steamFacade, IContext uiContext)
        {
            _steamFacade = steamFacade;
            _dlcs = new Dictionary<uint, DownloadableContent>();
            _uiContext = uiContext;

            // Handling is posted to the UI context, so the state change and DlcDownloaded
            // subscribers run there and not on the thread that raised the facade event.
            _steamFacade.DlcDownloaded += (object sender, uint appId) =>
            {
                _uiContext.InvokeAsync(()=>
                {
                    OnDlcDownloaded(appId);
                });
                
            };
        }

        public void Init()
        {
            int count = 0;
            count = _steamFacade.GetDlcCount();
            // One DlcInfo is reused for every index, and its fields are copied into a new record
            // on each pass.
            DlcInfo info = new DlcInfo();
            for (int i = 0; i < count; ++i)
            {
                if (_steamFacade.GetDlcDataByIndex(i, info))
                {
                    DownloadableContent dlc = new DownloadableContent();
                    dlc.appId = info.dlcId;
                    dlc.name = info.name;
                    if (_steamFacade.IsAppSubscribed(info.dlcId))
                    {
                        dlc.state = _steamFacade.IsDlcInstalled(dlc.appId) ? DlcState.READY : DlcState.AVAILABLE;
                        // Dictionary.Add throws if the same app id is reported twice, or if Init
                        // runs again on an already filled dictionary.
                        _dlcs.Add(dlc.appId, dlc);
                    }
                  
                }
            }
        }

        private void OnDlcDownloaded(uint appId)
        {
            DownloadableContent dlc;
            if(!_dlcs.TryGetValue(appId, out dlc))
            {
                return;
            }
            dlc.state = DlcState.READY;
            
            DlcDownloaded?.Invoke(this, appId);
        }

        public bool DlcExists(uint appId)
        {
            DownloadableContent dlc;
            return _dlcs.TryGetValue(appId, out dlc);
        }
        public DlcState GetDlcState(uint appId)
        {
            DownloadableContent dlc;
            if(!_dlcs.TryGetValue(appId, out dlc))
            {
                return DlcState.UNAVAILABLE;
            }
            return dlc.state;
        }
        public bool InstallDlc(uint appId)
        {
            DownloadableContent dlc;
            if(!_dlcs.TryGetValue(appId, out dlc))
            {
                return false;
            }
            // Only AVAILABLE entries start an install. READY or DOWNLOADING entries return false,
            // so repeated calls do not send the request again.
            if(dlc.state == DlcState.AVAILABLE)
            {
                dlc.state = DlcState.DOWNLOADING;
                _steamFacade.InstallDlc(dlc.appId);
                return true;
            }
            return false;
        }

    }
}
