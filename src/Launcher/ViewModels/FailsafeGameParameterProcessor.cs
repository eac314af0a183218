using System.Collections.Generic;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Processes the parameters without any loaded mod; used when the regular processor is missing.
    /// </summary>
    internal class FailsafeGameParameterProcessor : GameParameterProcessorBase
    {
        protected override List<string> GetLoadedMods()
        {
            return new List<string>();
        }
    }
}
