/*
 * Runs an action on the UI thread, preferring the startup IContext and otherwise the current
 * application's dispatcher.
 */
using System;
using System.Windows;
using Utils.Threading;

namespace Utils.Presentation
{
    /// <summary>Runs code on the UI thread through the context set at startup.</summary>
    public static class Execute
    {
        public static IContext Context { get; set; }

        public static void OnUIThread(Action action)
        {
            var context = Context;
            if (context != null)
            {
                context.Invoke(action);
                return;
            }

            var application = Application.Current;
            // With no application, or when already on its thread, the action runs synchronously
            // right here.
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                application.Dispatcher.Invoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
