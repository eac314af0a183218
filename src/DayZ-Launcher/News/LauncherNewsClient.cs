/*
 * Downloads one page of developer news over HTTP and turns the response into post objects. The URL
 * comes from a configured format string filled with the page number and page size, and the raw
 * response bytes go to the JSON deserializer. Any failure while downloading is logged and returns
 * an empty list. A response that arrives but can't be parsed is logged and raised as
 * UnableParseDeveloperNewsDataException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using Launcher.Configuration;
using log4net;

namespace Launcher.News
{
    internal class LauncherNewsClient : ILauncherNewsClient
    {
        #region Constants

        internal const string LauncherNewsPostUrlKey = "LauncherNewsPostUrl";
        internal const string LauncherUrlConfigKey = "LauncherNewsUrlVariableCount";
        /// <summary>
        /// Sent as the User-Agent header on each download request.
        /// </summary>
        private const string CustomUserAgentString = "DayZLauncher/1.0";

        #endregion

        /// <summary>
        /// Created once per client and reused for every download this client makes.
        /// </summary>
        private readonly IDeveloperNewsDeserializer _deserializer = new DeveloperNewsJsonDeserializer();

        /// <summary>
        /// A null page becomes 1 and a null page size becomes 10, so a call with no arguments asks
        /// for the first ten posts. The configured format string receives page as {0} and page size
        /// as {1}.
        /// </summary>
        public IEnumerable<DeveloperNewsPostDto> DownloadDevelopmentNews(int? page = null, int? pageSize = null)
        {
            // Init client
            var client = new WebClient();
            client.Headers[HttpRequestHeader.UserAgent] = CustomUserAgentString;

            // This is where response data will be stored
            byte[] responseBytes = null;

            // Try download data
            try
            {
                // Launch downloading data
                responseBytes = client.DownloadData(
                    GetUrl(page ?? 1, pageSize ?? 10)
                    );
            }
            catch (WebException ex)
            {
                // Log error
                Logger.Error(ex);
                
                // Return empty list
                return new List<DeveloperNewsPostDto>();
            }
            catch (Exception ex)
            {
                // Log error
                Logger.Error(ex);

                // Return empty list
                return new List<DeveloperNewsPostDto>();
            }

            // Convert bytes to result
            try
            {
                // The result is returned from inside the using block. The parsed container is
                // already a complete list, so disposing the stream afterwards leaves it intact.
                using (var responseStream = new MemoryStream(responseBytes))
                    return _deserializer.Parse(responseStream);
            }
            catch (SerializationException ex)
            {
                // Log error
                Logger.Error(ex);
                // The serializer error is kept as the inner exception, so callers can catch a
                // single launcher-specific type for unreadable feed data.
                throw new UnableParseDeveloperNewsDataException(
                    "Can't deserialize data as expected JSON object. See inner exception for details.", ex);
            }
            catch (Exception ex)
            {
                // Log error
                Logger.Error(ex);
                // Other failures are logged and rethrown unchanged, which keeps the original stack
                // trace.
                throw;
            }
        }

        /// <summary>
        /// Gets end url (with parameters).
        /// </summary>
        /// <returns>url</returns>
        private static String GetUrl(int page, int pageSize) { return string.Format(Config.LauncherNewsUrlVariableCount, page, pageSize); }

        #region Logger

        private static readonly ILog Logger = LogManager.GetLogger(typeof(LauncherNewsClient));

        #endregion
    }
}
