using System.Collections.Generic;

namespace Launcher.ViewModels.Parameters
{
    /// <summary>
    /// File dialog filters in order: a description and its patterns (e.g. "*.par; *.txt").
    /// </summary>
    public class FileDialogFilterItems : List<KeyValuePair<string, string>>
    {
        public void Add(string description, string patterns)
        {
            Add(new KeyValuePair<string, string>(description, patterns));
        }
    }
}
