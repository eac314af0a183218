/*
 * Contracts for downloading developer news posts, with page and pageSize defaulting to null, and a
 * factory that creates such a client.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Launcher.News
{
    public interface ILauncherNewsClient
    {
        IEnumerable<DeveloperNewsPostDto> DownloadDevelopmentNews(int? page = null, int? pageSize = null);
    }

    public interface ILauncherNewsClientFactory
    {
        ILauncherNewsClient Create();        
    }
}
