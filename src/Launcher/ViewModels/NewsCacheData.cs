using System.Collections.Generic;
using Launcher.News;

namespace Launcher.ViewModels
{
    /// <summary>
    /// The developer news kept between runs: the last downloaded posts and the posts the player has read.
    /// </summary>
    public class NewsCacheData
    {
        public NewsCacheData()
        {
            Posts = new List<DeveloperNewsPostDto>();
            ReadPostIds = new List<int>();
        }

        public List<DeveloperNewsPostDto> Posts { get; set; }

        public List<int> ReadPostIds { get; set; }
    }
}
