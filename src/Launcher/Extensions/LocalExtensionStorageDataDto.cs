/*
 * Data contract with three string lists, which the constructor makes empty. DataContractSerializer
 * skips constructors, so a list missing from stored data deserializes as null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Launcher.Extensions
{
	[DataContract]
	public class LocalExtensionStorageDataDto
	{
		[DataMember]
		public List<string> Directories { get; set; }

		[DataMember]
		public List<string> Autodetection { get; set; }

		[DataMember]
		public List<string> DiscoveredMods { get; set; }

		public LocalExtensionStorageDataDto()
		{
			Directories = new List<string>();
			Autodetection = new List<string>();
			DiscoveredMods = new List<string>();
		}
	}
}
