using System;
using System.Collections.Generic;

namespace Utils.GameData
{
    /// <summary>What is known of one PBO file: its hash (as stored at its end), its signatures and the keys that verified them.</summary>
    public class PboMetaData
    {
        public PboMetaData(string fileName, byte[] hash, DateTime lastWriteTimeUtc, long length)
        {
            FileName = fileName;
            Hash = hash;
            LastWriteTimeUtc = lastWriteTimeUtc;
            Length = length;
            Signatures = new List<BiSignature>();
            MatchingKeys = new List<BiKey>();
        }

        public string FileName { get; private set; }

        public byte[] Hash { get; private set; }

        public DateTime LastWriteTimeUtc { get; private set; }

        public long Length { get; private set; }

        public ICollection<BiSignature> Signatures { get; private set; }

        public ICollection<BiKey> MatchingKeys { get; private set; }
    }
}
