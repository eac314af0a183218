/*
 * Turns launcher objects into NetDataContractSerializer XML strings and back, limiting which CLR
 * types deserialization may create. SerializeToString writes to a memory stream and reads the
 * bytes back as text. DeserializeFromString encodes the text as UTF-8 and reads it through
 * KnownTypesBinder, which resolves each type name from the XML and throws unless IsAllowedType
 * accepts it. GetKnownTypes supplies the explicit allow list. SteamStorageInfo is a plain settable
 * property bag kept alongside.
 */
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
        /// <summary>
        /// Yields a fixed sequence that is built anew on every enumeration; DirectoryInfo and
        /// FileInfo here are the System.IO types.
        /// </summary>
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
                // NetDataContractSerializer writes CLR type and assembly names into the XML, which
                // is why the reading side needs a binder to control what those names resolve to.
                var dsc = new NetDataContractSerializer();
                dsc.WriteObject(readStream, obj);
                // WriteObject leaves the position at the end of the stream; without the rewind
                // ReadToEnd would return an empty string.
                readStream.Seek(0, SeekOrigin.Begin);
                // StreamReader decodes as UTF-8 by default, the same encoding
                // DeserializeFromString uses for the reverse step.
                using (var streamReader = new StreamReader(readStream))
                {
                    return streamReader.ReadToEnd();
                }
            }
        }

        /// <summary>
        /// Filled once at type initialization by enumerating GetKnownTypes.
        /// </summary>
        private static readonly HashSet<Type> KnownTypesSet = new HashSet<Type>(GetKnownTypes());

        private sealed class KnownTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                if (assemblyName == "0") // NetDataContractSerializer writes z:Assembly="0" for mscorlib types
                    assemblyName = typeof(object).Assembly.FullName;
                // With throwOnError false an unresolvable name comes back as null and is rejected
                // with the same SerializationException as a disallowed type.
                var type = Type.GetType(typeName + ", " + assemblyName, false);
                if (type == null || !IsAllowedType(type))
                    throw new SerializationException("Type not allowed: " + typeName);
                return type;
            }
        }

        /// <summary>
        /// Checks recursively: an array by its element type, and a generic type by requiring every
        /// type argument to pass before its open definition is checked. Example:
        /// Dictionary&lt;string, FileInfo&gt; passes because string is listed, FileInfo is in
        /// KnownTypesSet and Dictionary&lt;,&gt; sits in System.Collections.Generic.
        /// Nullable&lt;int&gt; passes through int and the Nullable&lt;&gt; entry.
        /// </summary>
        private static bool IsAllowedType(Type type)
        {
            if (type.IsArray) return IsAllowedType(type.GetElementType());
            if (type.IsGenericType)
            {
                foreach (var arg in type.GetGenericArguments())
                    if (!IsAllowedType(arg)) return false;
                type = type.GetGenericTypeDefinition();
            }
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) ||
                type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || type == typeof(Nullable<>))
                return true;
            if (type.Namespace == "System.Collections.Generic" || type.Namespace == "System.Collections.ObjectModel")
                return true;
            var assembly = type.Assembly;
            // Anything else must be in KnownTypesSet or come from this helper's assembly or from
            // the assemblies that define ExtensionInfo and ObservableObject.
            return KnownTypesSet.Contains(type) || assembly == typeof(SerializationHelper).Assembly ||
                   assembly == typeof(ExtensionInfo).Assembly || assembly == typeof(ObservableObject).Assembly;
        }

        public static T DeserializeFromString<T>(string s)
        {
            var dsc = new NetDataContractSerializer();
            // The binder must be set before ReadObject, because it is consulted for every type
            // name in the stream.
            dsc.Binder = new KnownTypesBinder();
            using (MemoryStream readStream = new MemoryStream(Encoding.UTF8.GetBytes(s)))
            {
                // Throws InvalidCastException if the root object read is not a T.
                return (T)dsc.ReadObject(readStream);
            }
        }
    }

    /// <summary>
    /// Property bag with no data-contract attributes, so its public properties are what the
    /// serializer handles.
    /// </summary>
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
