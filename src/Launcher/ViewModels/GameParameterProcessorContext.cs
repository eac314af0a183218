namespace Launcher.ViewModels
{
    /// <summary>
    /// What a game start asks for: the parameters, extra arguments, whether to play without mods and which server to join.
    /// </summary>
    public class GameParameterProcessorContext : IGameParameterProcessorContext
    {
        public string MissionName { get; set; }
        public string ExtraParameters { get; set; }
        public ILegacyGameParametersProvider ParameterProvider { get; set; }
        public bool ForceVanilla { get; set; }
        public bool IgnoreConnect { get; set; }
        public string DirectConnectIpAddress { get; set; }
        public ushort? DirectConnectPort { get; set; }
        public string DirectConnectPassword { get; set; }
        public bool BattlEyeRequired { get; set; }
    }
}
