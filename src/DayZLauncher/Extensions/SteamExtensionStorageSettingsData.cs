/*
 * Serializable form of the Steam storage settings, holding only the mod folder path.
 */
using System;
using System.Runtime.Serialization;

namespace Launcher.Extensions
{
	[DataContract]
	public class SteamExtensionStorageSettingsData
	{
		[DataMember]
		public String ModFolder { get; set; }
	}
}
