using System.Diagnostics;
using System.Runtime.CompilerServices;
using log4net;

namespace Utils
{
    public static class LoggerUtils
    {
        /// <summary>Creates a logger named after the class that calls this method.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ILog CreateForCurrentClass()
        {
            var method = new StackFrame(1, false).GetMethod();
            var type = method != null ? method.DeclaringType : null;
            return type != null ? LogManager.GetLogger(type) : LogManager.GetLogger("Utils");
        }
    }
}
