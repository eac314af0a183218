/*
 * Holds one parsed .bisign file along with the write time and length the file had when it was
 * read. BisignRegistry compares those two values with the file on disk and returns the entry only
 * while both still match, so the key name, key bytes and signature bytes are dropped once the file
 * changes.
 */
using System;

namespace Utils.GameData
{
    /// <summary>A cached, parsed .bisign file, valid while the file keeps its write time and length.</summary>
    public class BisignMetadata
    {
        public BisignMetadata(string fileName, DateTime lastWriteTimeUtc, long length, string keyName, byte[] keyData,
            byte[] signatureData)
        {
            FileName = fileName;
            LastWriteTimeUtc = lastWriteTimeUtc;
            Length = length;
            KeyName = keyName;
            KeyData = keyData;
            SignatureData = signatureData;
        }

        public string FileName { get; private set; }

        public DateTime LastWriteTimeUtc { get; private set; }

        public long Length { get; private set; }

        public string KeyName { get; private set; }

        public byte[] KeyData { get; private set; }

        public byte[] SignatureData { get; private set; }
    }
}
