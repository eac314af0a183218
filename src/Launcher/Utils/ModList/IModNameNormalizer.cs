namespace Launcher.ViewModels.Servers
{
    /// <summary>
    /// Maps a raw mod name to a NormalizedModName, so differently written names can be compared.
    /// </summary>
    public interface IModNameNormalizer
    {
        NormalizedModName Normalize(string name);
    }

    public enum ExtensionMatchType
    {
        /// <summary>
        /// There was no attempt to find matches so far.
        /// </summary>
        None,

        /// <summary>
        /// Extension is not found at all.
        /// </summary>
        NotFound,

        /// <summary>
        /// Full (exact filename) match.
        /// </summary>
        Full,

        /// <summary>
        /// Id match.
        /// </summary>
        Id,

        /// <summary>
        /// Hash match.
        /// </summary>
        Hash,

        /// <summary>
        /// Name match.
        /// </summary>
        Name,
        /// <summary>
        /// Placed last; keep the earlier members in place so their implicit numeric values stay
        /// unchanged.
        /// </summary>
        PartialHash,
    }
}
