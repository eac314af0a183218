/*
 * Parses developer news posts from a string, with encoding defaulting to null, or from a stream.
 */
using System.Collections.Generic;
using System.IO;

namespace Launcher.News
{
    internal interface IDeveloperNewsDeserializer
    {
        IEnumerable<DeveloperNewsPostDto> Parse(string data, System.Text.Encoding encoding = null);
        IEnumerable<DeveloperNewsPostDto> Parse(Stream data);
    }
}
