namespace Launcher
{
    /// <summary>
    /// Represents the different ways in which the game can be started
    /// </summary>
    public enum GameStart
    {
        /// <summary>
        /// Launch the game executable directly
        /// </summary>
        RunGameDirectly,

        /// <summary>
        /// Launch the game through battleye_launcher executable
        /// </summary>
        UseBattlEye,
    }
}
