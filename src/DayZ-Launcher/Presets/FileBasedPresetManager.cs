/*
 * Stores addon presets as small XML files in one folder: user presets as <name>.preset2, and a
 * single default preset as dayz.defaultpreset2. Saving writes the preset's addon ids together with
 * the current time. Loading reads them back, takes the preset name from the file name, and
 * rebuilds each id through AddonIdentifierFactory. The path helpers create the folder on demand,
 * while listing presets returns nothing when the folder is absent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using log4net;
using Launcher.Extensions.Models;
using Utils;

namespace Launcher.Presets
{
    public class FileBasedPresetManager : IPresetManager
    {
        #region Statics / Constants

        private const string UserPresetExtension = ".preset2";
        private const string DefaultPresetExtension = ".defaultpreset2";
        /// <summary>
        /// This mask does not match the default preset's extension, so the default file is not
        /// listed among user presets.
        /// </summary>
        private const string UserPresetFileMask = "*.preset2";

        #endregion

        #region Properties

        public string PresetFolder { get; set; }

        #endregion

        /// <summary>
        /// Rejects null and blank paths. The folder itself is not created here, only when a preset
        /// path is first requested.
        /// </summary>
        public FileBasedPresetManager(string presetFolder)
        {
            // Validate
            if (presetFolder == null)
                throw new ArgumentNullException("presetFolder");
            if (string.IsNullOrWhiteSpace(presetFolder))
                throw new ArgumentException("Folder name can't be empty or contain only whitespace characters.", "presetFolder");

            PresetFolder = presetFolder;
        }

        /// <summary>
        /// A lazy iterator: nothing is read until the sequence is enumerated, and each enumeration
        /// rescans the folder. A file that fails to load is logged as a warning and skipped, so one
        /// broken preset does not hide the others.
        /// </summary>
        public IEnumerable<PresetInfo> LoadPresets()
        {
            if (Directory.Exists(PresetFolder))
            {
                var files = Directory.EnumerateFiles(PresetFolder, UserPresetFileMask).Select(f => new FileInfo(f));
                foreach (var file in files)
                {
                    PresetInfo result = null;

                    try
                    {
                        // The full path is passed because LoadPreset uses its argument directly as
                        // the file to read.
                        result = LoadPreset(file.FullName);
                    }
                    catch (XmlException ex)
                    {
                        // XmlException carries the position of the parse error, so its line and
                        // column are logged; a file containing a DTD also ends up here.
                        Logger.WarnFormat("Loading preset from file failed: '{0}'.", file);
                        Logger.WarnFormat("File is corrupted: {0}:line {1} col {2}", ex.Message, ex.LineNumber, ex.LinePosition);
                    }
                    catch (Exception ex)
                    {
                        Logger.WarnFormat("Loading preset from file failed: '{0}'.", file);
                        Logger.Warn(ex);
                    }

                    if (result != null) yield return result;
                }
            }
        }

        /// <summary>
        /// Overwrites any existing file with the same preset name. The name goes straight into the
        /// path, so it must be usable as a file name.
        /// </summary>
        public void SavePreset(PresetInfo dto)
        {
            var doc = CreatePresetDocument(dto);

            var fileName = GetPresetFullPath(dto);
            doc.Save(fileName);
        }

        public void SaveDefaultPreset(PresetInfo dto)
        {
            // Create doc
            var doc = CreatePresetDocument(dto);

            var fileName = GetDefaultPresetFile();
            // Always the same single file, so each save replaces the previous default preset.
            doc.Save(fileName);
        }

        private XDocument CreatePresetDocument(PresetInfo dto)
        {
            // last-update holds the local time of the save. XElement writes it as an XML
            // date-time, which the DateTime cast in LoadFromFile reads back. Each addon identifier
            // becomes an <id> element holding its string form, and loading turns that back through
            // AddonIdentifierFactory.Create, so the two must agree.
            return new XDocument(new XElement("addons-presets",
                                              new XElement("last-update", DateTime.Now),
                                              new XElement("published-ids",
                                                           from id in dto.Addons select new XElement("id", id))));
        }

        /// <summary>
        /// The argument is used as the file path to read; a bare preset name is not looked up in
        /// PresetFolder.
        /// </summary>
        public PresetInfo LoadPreset(string presetName)
        {
            return LoadFromFile(new PresetInfo(), presetName);
        }

        /// <summary>
        /// Any failure, including a missing file, returns null instead of throwing. Resolving the
        /// path still creates the preset folder if it doesn't exist.
        /// </summary>
        public PresetInfo LoadDefaultPreset()
        {
            try
            {
                return LoadFromFile(new PresetInfo(), GetDefaultPresetFile());
            }
            catch (Exception)
            {
                return null;
            }
        }

        public void RemovePreset(PresetInfo dto)
        {
            // File.Delete does not throw when the file is missing, so removing a preset that was
            // never saved does nothing.
            File.Delete(GetPresetFullPath(dto));
        }

        private void EnsurePresetFolderExists()
        {
            if (!Directory.Exists(this.PresetFolder))
            {
                Directory.CreateDirectory(this.PresetFolder);
            }
        }

        private string GetPresetFullPath(PresetInfo dto)
        {
            EnsurePresetFolderExists();
            // For example, folder "presets" and name "Vanilla" give presets\Vanilla.preset2.
            return Path.Combine(this.PresetFolder, dto.PresetName + UserPresetExtension);
        }

        private string GetDefaultPresetFile()
        {
            EnsurePresetFolderExists();
            return Path.Combine(this.PresetFolder, "dayz" + DefaultPresetExtension);
        }

        #region Deserialize

        /// <summary>
        /// Fills the given dto and returns it. The preset name is the file name without its
        /// extension, trimmed. A missing published-ids element leaves the addon list empty, and an
        /// id the factory rejects is logged and dropped while the rest still load.
        /// </summary>
        private PresetInfo LoadFromFile(PresetInfo dto, string filename)
        {
            // Validate
            if (filename == null)
                throw new ArgumentNullException("filename");
            if (filename.Trim().Length == 0)
                throw new ArgumentException("Filename can't be empty.", "filename");

            // Load document
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            XDocument doc;
            using (var reader = XmlReader.Create(filename, settings))
                doc = XDocument.Load(reader, LoadOptions.PreserveWhitespace);

            // Validate
            if (doc.Root == null)
                throw new InvalidOperationException("Preset file is not invalid format.");

            // Deserialize
            dto.PresetName = Path.GetFileNameWithoutExtension(filename).Trim();
            // The explicit cast throws if last-update is missing or not a valid date-time, and
            // that fails the whole load.
            dto.LastUpdate = (DateTime) doc.Root.Element("last-update");
            var ids = doc.Root.Element("published-ids");
            if (ids != null)
            {
                foreach (var idElement in ids.Elements("id"))
                {
                    try
                    {
                        // Casting the element to string takes its text content.
                        var addonIdentifier = AddonIdentifierFactory.Create((string) idElement);
                        dto.Addons.Add(addonIdentifier);
                    }
                    catch (Exception ex)
                    {
                        Logger.Error(ex);
                    }
                }
            }

            return dto;
        }

        #endregion

        #region Logger

        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();

        #endregion
    }
}
