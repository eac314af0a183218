using System;

namespace SharedResources
{
    /// <summary>
    /// Position, size and state of a window (the parts of Win32's WINDOWPLACEMENT that are restored),
    /// stored in the application settings between runs.
    /// </summary>
    [Serializable]
    public class WindowPlacementData
    {
        public int ShowCmd { get; set; }

        public int Left { get; set; }

        public int Top { get; set; }

        public int Right { get; set; }

        public int Bottom { get; set; }
    }

    /// <summary>Window placement under the setting name of older launcher versions (MainWindowPlacement).</summary>
    [Serializable]
    public class WindowPlacementRef : WindowPlacementData
    {
    }
}
