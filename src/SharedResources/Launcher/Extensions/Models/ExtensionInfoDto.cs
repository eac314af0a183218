namespace Launcher.Extensions.Models {
	using System;
    using System.Runtime.Serialization;
	
	
	/// <summary>
	///Třída reprezentující DTO vrstvu pro FileEntryInfo
	///</summary>
	[DataContract(Namespace = "http://dev.launcher.example/scheme/launcher/v1")]
    public sealed class ExtensionInfoDto
	{
		/// <summary>
		///Id FileEntryInfo
		///</summary>
		[DataMember(Order = 1)]
		public string Id { get; set; }
		/// <summary>
		///DisplayName FileEntryInfo
		///</summary>
		[DataMember(Order = 2)]
		public string DisplayName { get; set; }
		/// <summary>
		///ExtensionPath FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public string ExtensionPath { get; set; }
        /// <summary>
		///ExtensionType FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public int ExtensionType { get; set; }
        /// <summary>
		///IsUpdateAvailable FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public bool IsUpdateAvailable { get; set; }
        /// <summary>
		///FileSystemSpaceRequired FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public ulong FileSystemSpaceRequired { get; set; }
        /// <summary>
		///IsFileSystemObjectRequired FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public bool IsFileSystemObjectRequired { get; set; }
        /// <summary>
		///IsExpanded FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public bool IsExpanded { get; set; }
        /// <summary>
		///Author FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public string Author { get; set; }
        /// <summary>
		///LastUpdateDate FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public DateTime? LastUpdateDate { get; set; }
        /// <summary>
		///CanBeAutoupdated FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public bool CanBeAutoupdated { get; set; }
        /// <summary>
		///CanBeRemoved FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public bool CanBeRemoved { get; set; }
        /// <summary>
		///CanBeRepaired FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public bool CanBeRepaired { get; set; }
        /// <summary>
		///Url FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public string Url { get; set; }
        /// <summary>
		///IsAutomaticUpdateEnabled FileEntryInfo
		///</summary>
		[DataMember(Order = 3)]
        public bool IsAutomaticUpdateEnabled { get; set; }
        /// <summary>
		///StorageInfo FileEntryInfo
		///</summary>
		[DataMember(Order = 8)]
		public SteamStorageInfo StorageInfo { get; set; }
		/// <summary>
		/// DataContractSerializer writes members by Order, then alphabetically within the same
		/// Order. The result is Id, DisplayName, the Order 3 members from Author to Url,
		/// ModMetadataName, StorageInfo, IsInstalled, SteamDependencies. Changing an Order, a
		/// member name or the contract namespace stops existing data from being read back into
		/// these members. Members absent from the data keep their defaults, such as false or null.
		/// </summary>
		[DataMember(Order = 9)]
        public bool IsInstalled { get; set; }
        /// <summary>
		///SteamDependencies ModExtensionInfo
		///</summary>
		[DataMember(Order = 10)]
        public ulong[] SteamDependencies { get; set; }
        /// <summary>
        ///ModMetadataName
        ///</summary>
        [DataMember(Order = 4)]
        public string ModMetadataName { get; set; }

    }
}
