/*
 * Describes a local mod by display name, folder name and URL, and turns it into a single text of
 * the form local:name|folder|url and back. ToString builds that text and FromString parses it,
 * returning null for blank input or input without the local: prefix.
 */
using System;

namespace Launcher.Extensions.ViewModels
{
    internal class LocalModDescriptor : IModDescriptor
    {
        public string DisplayName { get; set; }

        public string ModFolderName { get; set; }

        public string Url { get; set; }

        public LocalModDescriptor()
        {
            
        }

        public LocalModDescriptor(string displayName, string modFolderName, string url)
        {
            DisplayName = displayName;
            ModFolderName = modFolderName;
            Url = url;
        }

        public override string ToString()
        {
            // No escaping is applied to the parts, and FromString splits on every '|' it finds.
            return string.Format("local:{0}|{1}|{2}", DisplayName, ModFolderName, Url);
        }

        public static LocalModDescriptor FromString(string input)
        {
            // The prefix check ignores case, so "LOCAL:" is accepted too.
            if (string.IsNullOrWhiteSpace(input) || !input.StartsWith("local:", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            // Skips the six-character prefix; missing trailing parts become empty strings, e.g.
            // "local:Foo" gives DisplayName Foo with empty folder name and URL.
            string[] contents = input.Substring(6).Split('|');

            return new LocalModDescriptor
                   {
                       DisplayName = contents[0],
                       ModFolderName = contents.Length > 1 ? contents[1] : "",
                       Url = contents.Length > 2 ? contents[2] : "",
                   };
        }
    }
}
