/*
 * Trace listener that discards every Write call and triggers a debugger break on every WriteLine.
 */
using System.Diagnostics;

namespace Launcher
{
    public class DebugTraceListener : TraceListener
    {
        public override void Write(string message)
        {
        }

        public override void WriteLine(string message)
        {
            Debugger.Break();
        }
    }

}
