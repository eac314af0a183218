/*
 * Serializable snapshot of stored extension DTOs, its creation time and a set of strings under
 * MarkAsLoadedAfterDownload.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Launcher.Extensions.Models
{
	[DataContract(Namespace = "http://dev.launcher.example/scheme/launcher/v1")]
    public class SteamStorageData
	{
		/// <summary>
		///ExtensionInfoDtoList FileEntry
		///</summary>
		[DataMember]
        public List<ExtensionInfoDto> Extensions { get; set; }

		/// <summary>
		///DateCreated FileEntry
		///</summary>
		[DataMember]
        public DateTime DateCreated { get; set; }

        [DataMember]
        public HashSet<string> MarkAsLoadedAfterDownload { get; set; }

        /// <summary>
        /// These defaults apply only to new instances; DataContractSerializer does not run this
        /// constructor when deserializing, so absent members stay null.
        /// </summary>
        public SteamStorageData()
        {
            DateCreated = DateTime.UtcNow;
            Extensions = new List<ExtensionInfoDto>();
            MarkAsLoadedAfterDownload = new HashSet<string>();
        }
    }
}
