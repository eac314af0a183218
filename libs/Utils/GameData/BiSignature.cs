using System;
using System.IO;
using System.Text;

namespace Utils.GameData
{
    /// <summary>
    /// The signature of a PBO (.bisign file): the key name, the signer's public key as a CryptoAPI PUBLICKEYBLOB and the
    /// signature of the PBO's hash.
    /// </summary>
    public class BiSignature
    {
        public BiSignature(string keyName, byte[] publicKey, byte[] signature2)
        {
            KeyName = keyName;
            PublicKey = publicKey;
            Signature2 = signature2;
        }

        public string KeyName { get; private set; }

        public byte[] PublicKey { get; private set; }

        public byte[] Signature2 { get; private set; }

        /// <summary>
        /// Reads a .bisign file: zero-terminated key name, length-prefixed public key blob, length-prefixed first
        /// signature, version, length-prefixed second and third signatures.
        /// </summary>
        public static BiSignature FromFile(string path)
        {
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new BinaryReader(stream))
            {
                var keyName = ReadZeroTerminatedString(reader);
                var publicKey = ReadBlock(reader);
                ReadBlock(reader); // signature of the first hash
                reader.ReadUInt32(); // version
                var signature2 = ReadBlock(reader);
                return new BiSignature(keyName, publicKey, signature2);
            }
        }

        private static byte[] ReadBlock(BinaryReader reader)
        {
            var length = reader.ReadUInt32();
            if (length > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new InvalidDataException("Corrupted signature file.");
            }
            return reader.ReadBytes((int)length);
        }

        private static string ReadZeroTerminatedString(BinaryReader reader)
        {
            var sb = new StringBuilder();
            while (true)
            {
                var b = reader.ReadByte();
                if (b == 0) break;
                sb.Append((char)b);
                if (sb.Length > 1024) throw new InvalidDataException("Corrupted signature file.");
            }
            return sb.ToString();
        }
    }
}
