/*
 * Data contracts for oEmbed responses. Base carries the fields common to all response types, and
 * Rich adds the html, width and height of a rich embed. The DataMember names map the snake_case
 * JSON keys to the properties, and every field, sizes and cache age included, is held as a string.
 */
using System.Runtime.Serialization;

namespace HTMLConverter.OEmbed
{
    [DataContract]
    public class Base
    {
        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "version")]
        public string Version { get; set; }

        [DataMember(Name = "title")]
        public string Title { get; set; }

        [DataMember(Name = "author_name")]
        public string AuthorName { get; set; }

        [DataMember(Name = "author_url")]
        public string AuthorUrl { get; set; }

        [DataMember(Name = "provider_name")]
        public string ProviderName { get; set; }

        [DataMember(Name = "provider_url")]
        public string ProviderUrl { get; set; }

        [DataMember(Name = "cache_age")]
        public string CacheAge { get; set; }

        [DataMember(Name = "thumbnail_url")]
        public string ThumbnailUrl { get; set; }

        [DataMember(Name = "thumbnail_width")]
        public string ThumbnailWidth { get; set; }

        [DataMember(Name = "thumbnail_height")]
        public string ThumbnailHeight { get; set; }
    }

    [DataContract]
    public class Rich : Base
    {
        /// <summary>
        /// The embed markup is kept exactly as received, as a string.
        /// </summary>
        [DataMember(Name = "html")]
        public string Html { get; set; }

        [DataMember(Name = "width")]
        public string Width { get; set; }

        [DataMember(Name = "height")]
        public string Height { get; set; }
    }

}
