namespace Utils.GameData
{
    /// <summary>A public key (.bikey) by its name and CryptoAPI public key blob.</summary>
    public class BiKey
    {
        public BiKey(string keyName, byte[] publicKey)
        {
            KeyName = keyName;
            PublicKey = publicKey;
        }

        public string KeyName { get; private set; }

        public byte[] PublicKey { get; private set; }
    }
}
