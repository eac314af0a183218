/*
 * Pairs a display name with a file system path, both kept exactly as given.
 */
namespace Launcher.Extensions.ViewModels
{
    public class LoadedModItem 
    {
        public string DisplayName { get; set; }
        public string Path { get; set; }

        public LoadedModItem(string displayName, string path)
        {
            DisplayName = displayName;
            Path = path;
        }
    }
}
