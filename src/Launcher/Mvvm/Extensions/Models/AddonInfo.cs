/*
 * Addon entry that keeps a local copy and derives its local name from the folder layout.
 */
using System.IO;
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models
{
    [DataContract]
    public class AddonInfo : ExtensionInfo
    {
        [DataMember]
        public FileSystemInfo LocalCopy { get; set; }

        public override string LocalName
        {
            get
            {
                FileInfo info = FileSystemObject as FileInfo;
                if(info != null && info.Directory != null && string.Equals(info.Directory.Name, "Addons", System.StringComparison.InvariantCultureIgnoreCase) && info.Directory.Parent != null)
                {
                    return info.Directory.Parent.FullName;
                }

                return null;
            }
        }

        public override bool IsReady { get { return LocalCopy != null && LocalCopy.Exists; } }
    }
}
