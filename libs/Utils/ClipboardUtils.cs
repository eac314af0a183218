/*
 * Puts text on the Windows clipboard for callers that must not fail: errors become log entries and
 * a false return.
 */
using System;
using System.Threading;
using System.Windows;
using log4net;

namespace Utils
{
    public static class ClipboardUtils
    {
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ClipboardUtils));

        /// <summary>Puts the text on the clipboard, retrying while another program holds it; false if it failed.</summary>
        public static bool SetTextToClipboardSafe(string text)
        {
            // Up to 10 tries with a 50 ms pause after each failure, so a caller waits about half a
            // second before getting false.
            for (var attempt = 0; attempt < 10; attempt++)
            {
                try
                {
                    // Null is stored as empty text; passing true asks the clipboard to keep the
                    // data after this process exits.
                    Clipboard.SetDataObject(text ?? string.Empty, true);
                    return true;
                }
                catch (Exception ex)
                {
                    Logger.Debug(ex);
                    Thread.Sleep(50);
                }
            }
            Logger.Warn("Unable to set text to clipboard.");
            return false;
        }
    }
}
