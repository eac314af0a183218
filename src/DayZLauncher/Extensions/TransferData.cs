/*
 * Data-contract record of a transfer: new and last folder paths, last extension id, and an integer
 * stage.
 */
using System.Runtime.Serialization;

namespace Launcher.Extensions
{
	[DataContract]
	internal class TransferData
	{
		[DataMember]
		public string NewFolderPath { get; set; }

		[DataMember]
		public string LastFolder { get; set; }

		[DataMember]
		public ulong LastExtensionId { get; set; }

		[DataMember]
		public int Stage { get; set; }
	}
}
