/*
 * Action that loads a given extension. It rejects a null extension at construction, and its
 * equality falls back to ServerModAction's ServerModInfo comparison.
 */
using System;
using Launcher.Extensions.Models;
using Utils;

namespace Launcher.ViewModels.Servers.Actions
{
    public class LoadModAction : ServerModAction, ILoadModAction
    {
        public ExtensionInfo Extension { get; private set; }
        
        public LoadModAction([NotNull] ExtensionInfo extension)
        {
            if (extension == null)
            {
                throw new ArgumentNullException("extension");
            }
            this.Extension = extension;
        }
    }
}
