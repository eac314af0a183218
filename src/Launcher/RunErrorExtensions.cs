namespace Launcher
{
    public static class RunErrorExtensions
    {
        /// <summary>
        /// Whether the game process was started.
        /// </summary>
        public static bool IsSuccess(this RunError runError)
        {
            return runError == RunError.Ok || runError == RunError.OkElevated;
        }
    }
}
