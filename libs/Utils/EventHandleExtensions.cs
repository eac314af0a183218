/*
 * Raises events only when they have handlers.
 */
using System;

namespace Utils
{
    public static class EventHandleExtensions
    {
        public static void Raise(this EventHandler handler, object sender, EventArgs e = null)
        {
            var h = handler;
            if (h != null)
            {
                // Null arguments become EventArgs.Empty, so handlers never get null.
                h(sender, e ?? EventArgs.Empty);
            }
        }

        public static void Raise<T>(this EventHandler<T> handler, object sender, T e)
        {
            var h = handler;
            if (h != null)
            {
                // The arguments are passed as given, even when they are null.
                h(sender, e);
            }
        }
    }
}
