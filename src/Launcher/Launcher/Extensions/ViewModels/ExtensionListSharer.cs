/*
 * Moves lists of mods in and out of the launcher. Imports pull Steam IDs out of text, drop the
 * ones already installed and fetch Steam details for the rest. After the user confirms, they
 * subscribe to the entries tagged as mods. Exports write either a plain-text list or an HTML
 * document built by HtmlModListBuilder. Preset loading reads such an HTML document back into a
 * name and a list of Steam or local mod descriptors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using log4net;
using Launcher.Extensions.Models;
using Launcher.Steam;
using Microsoft.Win32;
using SharedResources;
using Utils;

namespace Launcher.Extensions.ViewModels
{
    internal class ExtensionListSharer
    {
        private static readonly ILog Logger = LoggerUtils.CreateForCurrentClass();
        private readonly IExtensionManager _extensionManager;
        private readonly IHtmlModListBuilder _htmlModListBuilder;
        private readonly ILauncherSteamFacade _launcherSteamFacade;
        private readonly ILoadedExtensionsManager _loadManager;

        public ExtensionListSharer(IExtensionManager extensionManager, ILauncherSteamFacade launcherSteamFacade, ILoadedExtensionsManager loadManager)
        {
            _extensionManager = extensionManager;
            _launcherSteamFacade = launcherSteamFacade;
            _loadManager = loadManager;
            _htmlModListBuilder = new HtmlModListBuilder();
        }

        public static ISet<ulong> ExtractSteamIds(string fileContent)
        {
            // Accepts a steamcommunity filedetails URL with ?id=digits or a steam:digits token.
            // Because the whole alternation is quantified with *, empty matches also succeed at
            // positions with no ID, and the id group check drops them. For example, "steam:123
            // steam:123 steam:45" yields {123, 45}, with duplicates collapsing in the set.
            var matchCollection = Regex.Matches(fileContent, "((http(s)?://steamcommunity.com/sharedfiles/filedetails/\\?id=(?<id>(\\d+)))|(steam:(?<id>(\\d+))))*", RegexOptions.CultureInvariant | RegexOptions.Multiline | RegexOptions.Compiled);
            HashSet<ulong> set = new HashSet<ulong>();
            foreach (var item in matchCollection.OfType<Match>().Where(t => t.Success))
            {
                if (item.Groups["id"].Success)
                {
                    // A digit run too large for ulong makes Parse throw OverflowException, which
                    // reaches the caller.
                    set.Add(ulong.Parse(item.Groups["id"].Value));
                }
            }
            return set;
        }

        public async Task ImportListOfModsFromTextAsync(string input)
        {
            ISet<ulong> set = ExtractSteamIds(input);
            await ImportListOfModsAsync(set);
        }

        public async Task ImportListOfModsAsync(ISet<ulong> ids, bool silent = false)
        {
            // Item1 false means Steam was offline while there were IDs to look up. Item2 holds the
            // new mod entries.
            Tuple<bool, ISet<SteamFileInfo>> tuple = await GetMissingModDetailsAsync(ids);
            if (!tuple.Item1)
            {
                ModernMessageBox.Show(MessageBoxTemplates.PresetImport_SteamOffline);
                return;
            }
            if (!tuple.Item2.Any())
            {
                // Silent only suppresses the nothing-new message; the offline message above is
                // shown regardless.
                if (!silent)
                {
                    ModernMessageBox.Show(MessageBoxTemplates.ModListImport_NothingNewToSubscribe);
                }
                return;
            }
            StringBuilder stringBuilder = new StringBuilder();
            foreach (SteamFileInfo item in tuple.Item2)
            {
                stringBuilder.AppendLine("- " + item.Title);
            }
            // The confirmation box lists the titles one per line with a dash prefix, and only a
            // Yes answer starts the subscriptions.
            if (ModernMessageBox.Show(MessageBoxTemplates.ModListImport_SubscribeMissingMods, stringBuilder.ToString()) != MessageBoxResult.Yes)
            {
                return;
            }
            await SubscribeThemAllAsync(tuple.Item2.Select(t => t.PublishedId).ToHashSet());
        }

        public async Task<Tuple<bool, ISet<SteamFileInfo>>> GetMissingModDetailsAsync(IEnumerable<ulong> ids)
        {
            // Known IDs come from the installed extensions' Steam identifiers. For ids {1, 2, 3}
            // with 2 installed, candidates become [1, 3].
            ISet<ulong> existingIds = _extensionManager.ObservableExtensions.SteamIdentifiers().Select(t => t.PublishId).ToHashSet();
            ulong[] candidates = ids.Except(existingIds).ToArray();
            ISet<SteamFileInfo> skippedMods;
            // With nothing new, the online check and the Steam request are skipped, and the method
            // returns success with an empty set.
            if (candidates.Any())
            {
                if (!_launcherSteamFacade.GetSteamIsOnline())
                {
                    return Tuple.Create(false, (ISet<SteamFileInfo>)null);
                }
                // Only returned items whose Tags include "Mod", compared case-insensitively, are
                // kept.
                skippedMods = (await _launcherSteamFacade.RequestUgcDetailAsync(candidates.ToArray(), UgcDetailRequestFlags.Children)).List.Where(steamFileInfoWrap => steamFileInfoWrap.Tags.Contains("Mod", StringComparer.InvariantCultureIgnoreCase)).ToHashSet();
            }
            else
            {
                skippedMods = new HashSet<SteamFileInfo>();
            }
            return Tuple.Create(true, skippedMods);
        }

        private async Task SubscribeThemAllAsync(IEnumerable<ulong> modsToSubscribe)
        {
            // All subscriptions start concurrently. Waiting stops when they all finish or when 10
            // seconds pass, whichever comes first. Any still running keep going, and their results
            // are discarded.
            Task<bool[]> task = Task.WhenAll(modsToSubscribe.Select(_launcherSteamFacade.SubscribeAsync).ToList());
            Task task2 = Task.Delay(TimeSpan.FromSeconds(10.0));
            await Task.WhenAny(task, task2);
        }

        public void ExportListOfModsToFileExecute()
        {
            bool flag;
            // Yes exports only the extensions currently loaded, No exports all of them, and any
            // other answer cancels.
            switch (ModernMessageBox.Show(MessageBoxTemplates.ModExport_ExportType))
            {
            case MessageBoxResult.Yes:
                flag = true;
                break;
            case MessageBoxResult.No:
                flag = false;
                break;
            default:
                return;
            }
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "HTML file|*.html|Plain text file (*.txt)|*.txt"
            };
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }
            ISet<IAddonIdentifier> loaded = _loadManager.GetLoadedExtensions().ToHashSet();
            IEnumerable<ExtensionInfo> source = !flag ? (IEnumerable<ExtensionInfo>)_extensionManager.ObservableExtensions : _extensionManager.ObservableExtensions.Where(t => loaded.Contains(t.Identifier));
            source = source.OrderBy(t => t.DisplayName).ToList();
            // The chosen file's extension, lower-cased, picks the format. With .html or .htm the
            // output is an HTML document; anything else gives a plain-text list headed Mods, with
            // one "Name, Url" line per mod and the URL omitted when null.
            string text = (Path.GetExtension(saveFileDialog.FileName) ?? "").ToLower();
            if (!(text == ".html") && !(text == ".htm"))
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendLine("Mods");
                stringBuilder.AppendLine("----");
                foreach (ExtensionInfo item in source)
                {
                    stringBuilder.Append(item.DisplayName);
                    if (item.Url != null)
                    {
                        stringBuilder.Append(", ").Append(item.Url);
                    }
                    stringBuilder.AppendLine();
                }
                File.WriteAllText(saveFileDialog.FileName, stringBuilder.ToString());
            }
            else
            {
                HtmlModListBuilder htmlModListBuilder = new HtmlModListBuilder();
                htmlModListBuilder.SetMods(source);
                htmlModListBuilder.BuildDocument().Save(saveFileDialog.FileName);
            }
            if (File.Exists(saveFileDialog.FileName))
            {
                // Opens the written file with its associated program.
                Process.Start(saveFileDialog.FileName);
            }
        }

        public PresetTransferInfo TryLoadPresetFromFile(string text)
        {
            try
            {
                // Any exception while parsing is swallowed and reported as a null result.
                return LoadPresetFromFile(text);
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Takes the document text, not a path. The text must be well-formed XML, because XmlReader
        /// rejects HTML that is not. DTDs are ignored and no resolver is set, so no external
        /// resources are resolved.
        /// </summary>
        public PresetTransferInfo LoadPresetFromFile(string text)
        {
            XDocument doc;
            XmlReaderSettings readerSettings = new XmlReaderSettings
            {
                DtdProcessing = DtdProcessing.Ignore,
                XmlResolver = null,
                IgnoreWhitespace = true
            };
            using (XmlReader reader = XmlReader.Create(new StringReader(text), readerSettings))
            {
                doc = XDocument.Load(reader);
            }
            IEnumerable<XElement> source = doc.XPathSelectElements("/html/head/meta");
            List<XElement> list = doc.XPathSelectElements("/html/body//*[@data-type='ModContainer']").ToList();
            List<IModDescriptor> list2 = new List<IModDescriptor>();
            string result = "";
            // The preset name comes from the content attribute of the meta tag named as the
            // preset-name key, and it stays empty when that tag is absent.
            XElement xelement = source.FirstOrDefault(t => t.HasAttributes && (string)t.Attribute("name") == "dayz:PresetName");
            if (xelement != null)
            {
                result = (string)xelement.Attribute("content");
            }
            foreach (XElement item in list)
            {
                // In each container, only the first element, itself or a descendant, marked
                // data-type="Link" is used.
                XElement xelement2 = item.DescendantsAndSelf().FirstOrDefault(t => (string)t.Attribute("data-type") == "Link");
                if (xelement2 == null || !xelement2.HasAttributes)
                {
                    continue;
                }
                if (xelement2.Name.LocalName == "a")
                {
                    // An anchor's href yields its first Steam ID. FirstOrDefault gives 0 when none
                    // is found, and such containers are skipped.
                    ulong num = ExtractSteamIds((string)xelement2.Attribute("href")).FirstOrDefault();
                    if (num != 0L)
                    {
                        list2.Add(new SteamModDescriptor(num));
                    }
                }
                else if (xelement2.Attribute("data-meta") != null)
                {
                    // Other link elements carry a local-mod description in data-meta. A
                    // description that fails to parse is logged and skipped, so the rest still
                    // load.
                    try
                    {
                        string input = (string)xelement2.Attribute("data-meta");
                        list2.Add(LocalModDescriptor.FromString(input));
                    }
                    catch (Exception exception)
                    {
                        Logger.Error(exception);
                    }
                }
            }
            return new PresetTransferInfo(result, list2);
        }

        public async Task SubscribeAsync(ISet<ulong> ids)
        {
            // The monitor is created before subscribing, so list changes caused by the
            // subscriptions are not missed.
            ExtensionListMonitor extensionListMonitor = new ExtensionListMonitor(ids, _extensionManager);
            Views.SimpleWorkingWindow wnd = new Views.SimpleWorkingWindow(extensionListMonitor.Task.GetAwaiter())
            {
                MainLabel = Strings.Addons_Label_Subscribing
            };
            // Not awaited: the subscriptions run in the background while the modal window, given
            // the monitor's task, blocks here until it closes.
            SubscribeThemAllAsync(ids);
            wnd.ShowDialog();
            await extensionListMonitor.Task;
        }

        public void ExportPreset(string path, string presetName, IEnumerable<ExtensionInfo> modsToExport)
        {
            string text = (Path.GetExtension(path) ?? "").ToLower();
            // Paths without an .html or .htm extension are ignored, with nothing written and
            // nothing reported.
            if (text != ".html" && text != ".htm")
            {
                return;
            }
            HtmlModListBuilder htmlModListBuilder = new HtmlModListBuilder
            {
                PresetName = presetName
            };
            htmlModListBuilder.SetMods(modsToExport);
            htmlModListBuilder.BuildDocument().Save(path);
        }
    }
}
