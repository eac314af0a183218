/*
 * Loads and saves the news cache as one JSON file in the folder the known-paths service reports.
 * Load falls back to an empty cache when the file is missing, unreadable or deserialises to null.
 * Persist creates the folder first. Both methods log exceptions as warnings instead of throwing,
 * so a broken cache does not stop the caller.
 */
using System;
using System.IO;
using log4net;
using Newtonsoft.Json;

namespace Launcher.ViewModels
{
    /// <summary>
    /// Keeps the news cache as JSON in the launcher's application data folder.
    /// </summary>
    internal class NewsCacheRepository : INewsCacheRepository
    {
        private const string CacheFileName = "NewsCache.json";

        private static readonly ILog Logger = LogManager.GetLogger(typeof(NewsCacheRepository));

        private readonly IKnownPathsService _knownPathsService;

        public NewsCacheRepository(IKnownPathsService knownPathsService)
        {
            if (knownPathsService == null)
                throw new ArgumentNullException("knownPathsService");
            _knownPathsService = knownPathsService;
        }

        /// <summary>
        /// The path is recomputed on each use, so it follows the folder the service currently
        /// reports.
        /// </summary>
        private string CacheFilePath
        {
            get { return Path.Combine(_knownPathsService.AppDataFolderPath, CacheFileName); }
        }

        public NewsCacheData Load()
        {
            try
            {
                if (File.Exists(CacheFilePath))
                    return JsonConvert.DeserializeObject<NewsCacheData>(File.ReadAllText(CacheFilePath)) ?? new NewsCacheData();
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
            return new NewsCacheData();
        }

        public void Persist(NewsCacheData cache)
        {
            try
            {
                // CreateDirectory does nothing when the folder already exists, so calling it
                // before every save is harmless.
                Directory.CreateDirectory(_knownPathsService.AppDataFolderPath);
                File.WriteAllText(CacheFilePath, JsonConvert.SerializeObject(cache));
            }
            catch (Exception ex)
            {
                Logger.Warn(ex);
            }
        }
    }
}
