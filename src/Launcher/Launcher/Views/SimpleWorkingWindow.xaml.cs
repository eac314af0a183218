/*
 * A busy window that shows MainLabel, "Working..." by default, and closes itself when a piece of
 * work ends. Each constructor takes the work in a different form: an Action run on the thread pool
 * once the window loads, a Task waited on a pool thread once it loads, or a TaskAwaiter whose
 * completion callback is registered at once. In every case Close runs on the UI thread, and any
 * exception the work throws is ignored.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Launcher.Views
{
    /// <summary>
    /// Поведение логики для SimpleWorkingWindow.xaml
    /// </summary>
    public partial class SimpleWorkingWindow : Window
    {
        public static readonly DependencyProperty MainLabelProperty = DependencyProperty.Register("MainLabel", typeof(string), typeof(SimpleWorkingWindow), new PropertyMetadata("Working..."));

        private readonly Task _t;

        private readonly Action _action;

        private System.Runtime.CompilerServices.TaskAwaiter _taskAwaiter;

        public string MainLabel
        {
            get { return (string)GetValue(MainLabelProperty); }
            set { SetValue(MainLabelProperty, value); }
        }

        public SimpleWorkingWindow(Action action)
        {
            _action = action;

            InitializeComponent();

            Loaded += OnLoaded;
        }

        public SimpleWorkingWindow(Task t)
        {
            _t = t;

            InitializeComponent();

            this.Loaded += OnLoaded2;
        }

        public SimpleWorkingWindow(System.Runtime.CompilerServices.TaskAwaiter t)
        {
            _taskAwaiter = t;

            InitializeComponent();

            _taskAwaiter.OnCompleted(()=>
            {
                Dispatcher.Invoke((Action)this.Close);
            });
        }

        private void OnLoaded2(object sender, RoutedEventArgs e)
        {
            try
            {
                var dispatcher = Dispatcher;
                // Wait blocks a pool thread rather than the UI thread; the captured dispatcher
                // then runs Close on the UI thread whether the task succeeded or threw.
                Task.Run(() =>
                {
                    try
                    {
                        _t.Wait();
                    }
                    catch (Exception)
                    {
                    }
                    dispatcher.Invoke((Action)this.Close);
                });
            }
            catch (Exception)
            {
                this.Close();
            }
        }

        private async void OnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            try
            {
                // The code after the await resumes on the UI thread, so Close can be called
                // directly here.
                await Task.Run(_action);

                this.Close();
            }
            catch (Exception)
            {
                this.Close();
            }
        }

    }
}
