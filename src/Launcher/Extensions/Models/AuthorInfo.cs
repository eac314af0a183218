/*
 * Observable model holding an author's name as a serialized data member.
 */
using System.Runtime.Serialization;
using SharedResources;
using SharedResources.Mvvm;

namespace Launcher.Extensions.Models
{
    public class AuthorInfo : ObservableObject
    {
        [DataMember]
        public string Name { get; set; }
    }
}
