/*
 * Drives a BattlEye progress indicator from a game executor's status events. SetExecutor
 * subscribes to BattlEyeStatusChanged and forwards each event through the UI context, where
 * GameExecutorOnBattlEyeStatus records the code and sets IsActive. The codes InstallingService,
 * Installed, Starting and Updating keep the indicator active. LaunchingGame keeps it active and
 * starts a five-second DispatcherTimer whose tick clears it, and any other code clears it at once.
 * Every write to IsActive stops the timer first, so a newer status cancels any pending timeout.
 */
using System;
using System.Windows.Threading;
using log4net;
using SharedResources;
using SharedResources.Mvvm;
using Utils;
using Utils.Threading;

namespace Launcher.ViewModels
{
    class BattlEyeProgressBarViewModel : ViewModel, IBattlEyeProgressBarViewModel
    {
        readonly NotifyingProperty<BattlEyeStatusCode> StatusProperty = N.Create("Status",
                                                                                                BattlEyeStatusCode
                                                                                                    .InstallingService);
        public BattlEyeStatusCode Status
        {
            get { return GetValue(StatusProperty); }
            private set { SetValue(StatusProperty, value); }
        }

        readonly NotifyingProperty<bool> IsActiveProperty = N.Create("IsActive", false);
        public bool IsActive
        {
            get { return GetValue(IsActiveProperty); }
            private set
            {
                // Stopping the timer here means any status that arrives after LaunchingGame
                // cancels the pending timeout. The LaunchingGame branch calls Start only after
                // this setter has run, so its new timer survives.
                _timer.Stop();
                SetValue(IsActiveProperty, value);
            }
        }

        static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        IGameExecutor _gameExecutor;
        readonly DispatcherTimer _timer;
        readonly IContext _uiContext;

        public BattlEyeProgressBarViewModel([NotNull] IContext uiContext)
        {
            if (uiContext == null) throw new ArgumentNullException("uiContext");

            _uiContext = uiContext;

            // The timer ticks once five seconds have passed since Start, at DataBind priority on
            // the dispatcher of the thread that built this object.
            _timer = new DispatcherTimer(DispatcherPriority.DataBind)
            {
                Interval = TimeSpan.FromSeconds(5d)
            };
            _timer.Tick += TimerOnTick;
        }

        void TimerOnTick(object sender, EventArgs eventArgs)
        {
            Logger.DebugFormat("timer tick");

            // Assigning false also stops the timer, so each LaunchingGame status produces at most
            // one tick.
            IsActive = false;
            Logger.DebugFormat("Timer stopped");
        }

        public void SetExecutor(IGameExecutor gameExecutor)
        {
            if (gameExecutor == null) throw new ArgumentNullException("gameExecutor");

            _gameExecutor = gameExecutor;

            // The event can be raised off the UI thread, so the handler passes the work to
            // _uiContext before touching bound properties or the timer.
            _gameExecutor.BattlEyeStatusChanged += (sender, args) =>
            {
                _uiContext.Invoke(() => GameExecutorOnBattlEyeStatus(sender, args));
            };
        }

        void GameExecutorOnBattlEyeStatus(object sender, BattlEyeEventArgs e)
        {
            Status = e.Code;

            switch (e.Code)
            {
                case BattlEyeStatusCode.InstallingService:
                case BattlEyeStatusCode.Installed:
                case BattlEyeStatusCode.Starting:
                case BattlEyeStatusCode.Updating:
                    IsActive = true;
                    break;
                // IsActive = true first stops any running timer, and the timer is then restarted.
                // Repeated LaunchingGame events therefore restart the five-second window each
                // time.
                case BattlEyeStatusCode.LaunchingGame:
                    IsActive = true;
                    _timer.Start();
                    Logger.DebugFormat("Timer started");
                    break;
                default:
                    IsActive = false;
                    Logger.DebugFormat("Timer stopped");
                    break;
            }
        }
    }
}
