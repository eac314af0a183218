/*
 * Declares the states a server row can be in. The types carry no data except UnknownServerState,
 * which keeps the exception passed to it. ExeMismatchState is the only type here that also
 * implements IUnableToConnectState.
 */
using log4net;
using System;
using System.Collections.Concurrent;
using Launcher.Configuration;
using Launcher.Steam.Servers;
using System.Runtime.Caching;
using Launcher.ViewModels.Settings;
using Utils;
using Utils.Collections.Concurrent;

namespace Launcher.ViewModels.Servers {
    public class ExeMismatchState : IServerState, IUnableToConnectState {

    }

    public class FilePatchingMismatchState : IServerState {
        public FilePatchingMismatchState() {
        }
    }


    public class SameDataState : IServerState {
    }

    public class SameDataMismatchState : IServerState {
        
    }

    public class PartialDataAdditionalDataState : IServerState {
       
    }

    public class PartialDataMismatchState : IServerState {
        
    }

    public class PartialDataMatchState : IServerState {
    }

    public class MissingHashState : IServerState {
    }

    /// <summary>
    /// Stores whatever exception is passed in, including null, without checking it.
    /// </summary>
    public class UnknownServerState : IServerState {
        public Exception Exception { get; private set; }

        public UnknownServerState(Exception exception) {
            this.Exception = exception;
        }
    }
    

    public class NoModsState : IServerState {
    }
}
