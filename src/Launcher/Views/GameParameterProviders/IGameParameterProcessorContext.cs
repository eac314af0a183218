/*
 * Declares the launch context: extra parameters, a legacy command-line provider, vanilla and
 * connect switches, direct-connect details, and a BattlEye requirement.
 */
namespace Launcher.ViewModels
{
    public interface IGameParameterProcessorContext: IFluffParameters
    {
        string ExtraParameters { get; set; }
        ILegacyGameParametersProvider ParameterProvider { get; set; }
        bool ForceVanilla {get;set;}
        bool IgnoreConnect { get; set; }
        string DirectConnectIpAddress { get; set; }
        /// <summary>
        /// A nullable ushort covers every port from 0 to 65535, and null when no port is given.
        /// </summary>
        ushort? DirectConnectPort { get; set; }
        string DirectConnectPassword { get; set; }
        bool BattlEyeRequired { get; set; }
    }

    public interface ILegacyGameParametersProvider
    {
        string GetCommandLine();
    }
}
