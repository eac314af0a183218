/*
 * Data-contract shapes for the developer news feed: a post, the post's author, and a list
 * container that matches a top-level JSON array of posts. Each DataMember Name is the JSON key the
 * serializer matches. Renaming a C# property leaves the wire format as it is, but changing a Name
 * string changes which key is read.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Launcher.News
{
    #region DeveloperNewsContainerDto

    /// <summary>
    /// CollectionDataContract makes the serializer read and write this type as a plain JSON array
    /// of post objects.
    /// </summary>
    [CollectionDataContract]
    internal class DeveloperNewsContainerDto : List<DeveloperNewsPostDto> { }

    #endregion

    #region DeveloperNewsPostAuthorDto

    [DataContract]
    public class DeveloperNewsPostAuthorDto
    {

        #region Properties

        [DataMember(Name = "name")]
        public string Name { get; set; }

        [DataMember(Name = "role")]
        public string Role { get; set; }

        [DataMember(Name = "slug")]
        public string Slug { get; set; }

        [DataMember(Name = "twitter")]
        public string Twitter { get; set; }

        #endregion
    }

    #endregion

    #region DeveloperNewsPostDto

    [DataContract]
    public class DeveloperNewsPostDto
    {
        #region Properties

        /// <summary>
        /// The member is not required, so a post without an id keeps the int default of 0.
        /// </summary>
        [DataMember(Name = "id")]
        public int Id { get; set; }

        [DataMember(Name = "title")]
        public string Title { get; set; }

        /// <summary>
        /// Timestamps stay raw strings, and nothing parses them during deserialization, so any date
        /// handling is left to whoever reads the DTO.
        /// </summary>
        [DataMember(Name = "created_at")]
        public string CreatedAt { get; set; }

        [DataMember(Name = "excerpt")]
        public string Excerpt { get; set; }

        [DataMember(Name = "content")]
        public string Content { get; set; }

        [DataMember(Name = "published")]
        public string Published { get; set; }

        [DataMember(Name = "external_url")]
        public string Url { get; set; }

        /// <summary>
        /// Declared as object, so this contract fixes no particular type for the header image
        /// value.
        /// </summary>
        [DataMember(Name = "post_header_image")]
        public object PostHeaderImage { get; set; }

        /// <summary>
        /// A missing interval leaves 0, the int default.
        /// </summary>
        [DataMember(Name = "animation_interval")]
        public int AnimationInterval { get; set; }

        /// <summary>
        /// Unlike the other keys, this one is capitalised. Member matching is case-sensitive, so
        /// the feed must send exactly "Author" for this to fill.
        /// </summary>
        [DataMember(Name = "Author")]
        public DeveloperNewsPostAuthorDto Author { get; set; }

        [DataMember(Name = "post_thumb")]
        public object PostThumb { get; set; }

        [DataMember(Name = "type")]
        public string Type { get; set; }

        [DataMember(Name = "updated_at")]
        public string UpdatedAt { get; set; }

        [DataMember(Name = "public_date")]
        public string PublicDate { get; set; }

        #endregion
    }

    #endregion
}
