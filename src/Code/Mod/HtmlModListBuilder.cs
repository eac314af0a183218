/*
 * Builds an HTML page, as an XDocument, that lists mods with their source and link. Callers set
 * PresetName and call SetMods before BuildDocument; a non-blank preset name switches the meta tags
 * and heading to preset mode. Each mod becomes a table row holding its name, a Steam or Local
 * label and a link. Local mods also carry a serialized LocalModDescriptor in a data-meta
 * attribute, and their link comes from the mod's URL or, failing that, the action entry in the
 * folder's mod.cpp.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Launcher.Extensions.Models;

namespace Launcher.Extensions.ViewModels
{
    internal class HtmlModListBuilder : IHtmlModListBuilder
    {
        public string PresetName { get; set; }

        public IList<ExtensionInfo> Mods { get; private set; }

        public bool IsPreset
        {
            get
            {
                return !string.IsNullOrWhiteSpace(this.PresetName);
            }
        }

        public void SetMods(IEnumerable<ExtensionInfo> value)
        {
            // Copies the sequence into a new list, so later changes to the source do not alter the
            // export; BuildDocument needs this called first, since BuildModList enumerates Mods.
            this.Mods = new List<ExtensionInfo>(value);
        }

        public XDocument BuildDocument()
        {
            return new XDocument(
                new XElement(
                    "html",
                    new XComment("Created by DayZ Launcher: https://launcher.example"),
                    new XElement(
                        "head",
                        BuildMetas(),
                        new XElement("title", "DayZ Mods"),
                        new XElement(
                            "link",
                            new XAttribute("href", "https://fonts.googleapis.com/css?family=Roboto"),
                            new XAttribute("rel", "stylesheet"),
                            new XAttribute("type", "text/css")),
                        new XElement(
                            "style",
                            new XText(GetHtmlStyle()))),
                    new XElement(
                        "body", 
                        BuildHeader(), 
                        BuildInfo(),
                        BuildModList(this.Mods), 
                        BuildFooter())));
        }

        /// <summary>
        /// Emits meta tags stating whether the page is a preset or a plain list, plus the preset
        /// name when there is one; the generator tag is emitted in both cases.
        /// </summary>
        private IEnumerable<XElement> BuildMetas()
        {
            if (this.IsPreset)
            {
                yield return Meta("dayz:Type", "preset");
                yield return Meta("dayz:PresetName", this.PresetName);
            }
            else
            {
                yield return Meta("dayz:Type", "list");
            }
            
            yield return Meta("generator", "DayZ Launcher - https://launcher.example");
        }

        private static XElement BuildInfo()
        {
            return new XElement(
                "p",
                new XAttribute("class", "before-list"),
                new XElement(
                    "em",
                    "Drag this file or link to it to DayZ Launcher or open it Mods / Preset / Import."));
        }

        /// <summary>
        /// Preset pages show the preset name in bold after the title text.
        /// </summary>
        private XElement BuildHeader()
        {
            if (this.IsPreset)
            {
                return new XElement("h1", new XText("DayZ Mods - Preset "), new XElement("strong", this.PresetName));
            }

            return new XElement("h1", new XText("DayZ Mods"));
        }

        /// <summary>
        /// One tr per mod in input order; the row and the name cell carry data-type attributes, and
        /// the label and link fill the next two cells.
        /// </summary>
        private static XElement BuildModList(IEnumerable<ExtensionInfo> modsToExport)
        {
            return 
                new XElement(
                    "div", 
                    new XAttribute("class", "mod-list"),
                    Table(
                        modsToExport.Select(
                            extension => 
                                TableRow(
                                    new XAttribute("data-type", "ModContainer"),
                                    Td(new XAttribute("data-type", "DisplayName"), extension.DisplayName),
                                    Td(Type(extension)),
                                    Td(Link(extension))))));
        }

        /// <summary>
        /// Labels the source by the identifier's runtime type; any other identifier gets an empty
        /// span.
        /// </summary>
        private static XElement Type(ExtensionInfo extension)
        {
            if (extension.Identifier is SteamAddonIdentifier)
            {
                return new XElement("span", new XAttribute("class", "from-steam"), "Steam");
            }

            if (extension.Identifier is LocalAddonIdentifier)
            {
                return new XElement("span", new XAttribute("class", "from-local"), "Local");
            }

            return new XElement("span", "");
        }

        private static XElement Link(ExtensionInfo extension)
        {
            if (extension.Identifier is SteamAddonIdentifier)
            {
                return new XElement("a", new XAttribute("href", extension.Url), new XAttribute("data-type", "Link"), new XText(extension.Url));
            }

            // Local mods take the link from extension.Url first and otherwise from the action
            // value in the folder's mod.cpp.
            if (extension.Identifier is LocalAddonIdentifier)
            {
                string actionUrl = null;
                // Any exception while locating or reading mod.cpp is swallowed, leaving actionUrl
                // null and the export going on.
                try
                {
                    if (extension.FileSystemObject != null)
                    {
                        var modCppPath = Path.Combine(extension.FileSystemObject.FullName, "mod.cpp");
                        if (File.Exists(modCppPath))
                        {
                            var action = new Utils.GameData.CppReader().Load(modCppPath).FirstOrDefault(t => t.Key == "action");
                            if (!string.IsNullOrWhiteSpace(action.Value))
                            {
                                // Strips surrounding whitespace and then double quotes, so a
                                // quoted value yields just its inner text.
                                actionUrl = action.Value.Trim().Trim('"');
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }

                // Falls back to DisplayName when there is no metadata name, to an empty folder
                // name when the folder is unknown, and to the mod.cpp action when there is no URL.
                var desc = new LocalModDescriptor(extension.ModMetadataName ?? extension.DisplayName,
                    extension.FileSystemObject != null ? extension.FileSystemObject.Name : "",
                    extension.Url ?? actionUrl);

                // The descriptor is written through its ToString, the local:name|folder|url form;
                // when A returns null for a blank URL, XElement ignores it and the span has no
                // anchor.
                return new XElement("span", new XAttribute("class", "whups"),
                    new XAttribute("data-type", "Link"),
                    new XAttribute("data-meta", desc),
                    A(extension.Url ?? actionUrl));
            }

            // Mods with neither identifier type show a gray question mark instead of a link.
            return new XElement("span", new XAttribute("class", "whups"), new XText("?"));
        }

        private static XElement A(string href, string text = null)
        {
            // Returns null for a blank href so that callers add no anchor; the anchor text
            // defaults to the href itself.
            if (string.IsNullOrWhiteSpace(href))
            {
                return null;
            }

            return new XElement("a",
                new XAttribute("href", href ?? "#"),
                new XText(text ?? href ?? "#"));
        }

        private static XElement BuildFooter()
        {
            return new XElement("div", new XAttribute("class", "footer"),
                new XElement("span", "Created by DayZ Launcher by Selrovel Interactive."));
        }

        private static string GetHtmlStyle()
        {
            // Dark-theme stylesheet placed in the head's style element; the classes it styles are
            // the ones the builders above set.
            return
@"
body {
	margin: 0;
	padding: 0;
	color: #fff;
	background: #000;	
}

body, th, td {
	font: 95%/1.3 Roboto, Segoe UI, Tahoma, Arial, Helvetica, sans-serif;
}

td {
    padding: 3px 30px 3px 0;
}

h1 {
    padding: 20px 20px 0 20px;
    color: white;
    font-weight: 200;
    font-family: segoe ui;
    font-size: 3em;
    margin: 0;
}

em {
    font-variant: italic;
    color:silver;
}

.before-list {
    padding: 5px 20px 10px 20px;
}

.mod-list {
    background: #222222;
    padding: 20px;
}

.footer {
    padding: 20px;
    color:gray;
}

.whups {
    color:gray;
}

a {
    color: #C80004;
    text-decoration: underline;
}

a:hover {
    color:#F1AF41;
    text-decoration: none;
}

.from-steam {
    color: #449EBD;
}
.from-local {
    color: gray;
}

";
        }

        private XElement Meta(string name, string value)
        {
            return new XElement("meta", new XAttribute("name", name), new XAttribute("content", value));
        }

        /// <summary>
        /// Table, Td and TableRow overloads wrap any content, including sequences of elements or
        /// attributes, in the named element.
        /// </summary>
        private static XElement Table(object content)
        {
            return new XElement("table", content);
        }

        private static XElement Table(params object[] content)
        {
            return new XElement("table", content);
        }

        private static XElement Td(object content)
        {
            return new XElement("td", content);
        }

        private static XElement Td(params object[] content)
        {
            return new XElement("td", content);
        }

        private static XElement TableRow(object content)
        {
            return new XElement("tr", content);
        }

        private static XElement TableRow(params object[] content)
        {
            return new XElement("tr", content);
        }
    }
}
