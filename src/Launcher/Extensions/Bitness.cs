namespace Launcher.Extensions
{
    /// <summary>
    /// Platform of a native library (extension) shipped with a mod.
    /// </summary>
    public enum Bitness
    {
        Bitness32,
        Bitness64,
        X64 = Bitness64
    }
}
