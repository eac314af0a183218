using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using Launcher.Extensions.Models;
using SharedResources;

namespace Launcher.Extensions
{
    public static class SerializationHelper
    {
        public static IEnumerable<Type> GetKnownTypes()
        {
            yield return typeof(ObservableObject);
            yield return typeof(ExtensionInfo);
            yield return typeof (AddonInfo);
            yield return typeof (ModInfo);
            yield return typeof (DirectoryInfo);
            yield return typeof (FileInfo);
            yield return typeof (SteamStorageInfo);
            yield return typeof (LocalAddonIdentifier);
            yield return typeof (SteamAddonIdentifier);
            yield return typeof (HashSet<ExtensionInfo>);
            yield return typeof (HashSet<AddonInfo>);
            yield return typeof (HashSet<ModInfo>);
        }

        public static string SerializeToString<T>(T obj)
        {
            using (MemoryStream readStream = new MemoryStream())
            {
                var dsc = new NetDataContractSerializer();
                dsc.WriteObject(readStream, obj);
                readStream.Seek(0, SeekOrigin.Begin);
                using (var streamReader = new StreamReader(readStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        public static T DeserializeFromString<T>(string s)
        {
            var dsc = new NetDataContractSerializer();
            using (MemoryStream readStream = new MemoryStream(Encoding.UTF8.GetBytes(s)))
            {
                return (T)dsc.ReadObject(readStream);
            }
        }
    }

    public class SteamStorageInfo 
    {
        public SteamStorageInfo()
        {
        }

        public string DisplayName { get; set; }
        public ulong PublishedId { get; set; }
        public ulong OwnerUserId { get; set; }
        public ulong FileHandle { get; set; }
        public ulong PreviewImageFileHandle { get; set; }
        public ulong FileSystemSize { get; set; }
        public uint LastUpdate { get; set; }

        public FileInfo CachedPreviewImage { get; set; }

        public bool IsUgcContent { get; set; }
        public string LegacyFileName { get; set; }
        public bool ModCustomizationEnabled { get; set; }
        public ulong PublishTimestamp { get; set; }
        public bool InSitu { get; set; }
    }
}
