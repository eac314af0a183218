/*
 * Tests the news feature: JSON parsing of posts, download through the configured news address, the
 * on-disk cache, the HTML excerpt stripper and the HTML-to-XAML converter. Network tests run
 * against NewsServer, a local HttpListener on a port that is picked once per process and written
 * into the configuration before Config first reads it. Each server holds a static lock from
 * construction to Dispose, so only one test serves that port at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Launcher.Configuration;
using Launcher.News;
using Launcher.ViewModels;
using Xunit;

namespace Launcher.Tests
{
    public class DeveloperNewsTests
    {
        [Fact]
        public void ParsesPostsWithTitlesAndAuthors()
        {
            const string json = @"[
              {""id"": 1, ""title"": ""Update 1.25"", ""content"": ""<p>Patch notes</p>"", ""Author"": {""name"": ""Eugen"", ""role"": ""Producer""}},
              {""id"": 2, ""title"": ""Status Report"", ""content"": ""<p>Hello</p>"", ""Author"": {""name"": ""Adam""}}
            ]";

            // ToList forces the whole sequence to be parsed inside the test.
            var posts = new DeveloperNewsJsonDeserializer().Parse(json).ToList();

            Assert.Equal(new[] { "Update 1.25", "Status Report" }, posts.Select(p => p.Title));
            Assert.Equal(new[] { "Eugen", "Adam" }, posts.Select(p => p.Author.Name));
            Assert.Equal(2, posts[1].Id);
        }

        [Fact]
        public void MalformedTextFails()
        {
            // The JSON is cut off mid-object; ToList enumerates inside the lambda, so an error
            // raised during enumeration is caught as well.
            Assert.ThrowsAny<Exception>(() => new DeveloperNewsJsonDeserializer().Parse("[{\"id\": 1, \"title\": ").ToList());
        }

        [Fact]
        public void NewsAreDownloadedCachedAndShownFromTheCacheWhenTheServerIsGone()
        {
            // A fresh temporary folder, so the cache starts empty and no other test shares it.
            var appData = Directory.CreateTempSubdirectory("news-cache").FullName;
            var cache = new NewsCacheRepository(new Paths(appData));
            using (var server = new NewsServer(@"[{""id"": 7, ""title"": ""Status Report"", ""public_date"": ""2026-01-02T10:00:00.000Z""},
                                                  {""id"": 8, ""title"": ""Update 1.29"", ""public_date"": ""2026-01-09T10:00:00.000Z""}]"))
            {
                var posts = new LauncherNewsClient().DownloadDevelopmentNews(2, 10).ToList();
                // Shows the page and row counts filled into the configured address format.
                Assert.Equal("/news?page=2&rows=10", server.LastRequest);
                cache.Persist(new NewsCacheData { Posts = posts, ReadPostIds = new List<int> { 7 } });
            }

            // Runs after the server is disposed, so nothing answers: the download gives no posts
            // without throwing, while the cache still returns what was persisted, read ids
            // included.
            Assert.Empty(new LauncherNewsClient().DownloadDevelopmentNews());
            var cached = cache.Load();
            Assert.Equal(new[] { "Status Report", "Update 1.29" }, cached.Posts.Select(p => p.Title));
            Assert.Equal(new[] { 7 }, cached.ReadPostIds);
        }

        [Fact]
        public void ANewsPageThatIsNotJsonIsAParseError()
        {
            using (new NewsServer("<html>maintenance</html>"))
                Assert.Throws<UnableParseDeveloperNewsDataException>(() => new LauncherNewsClient().DownloadDevelopmentNews().ToList());
        }

        [Fact]
        public void TheExcerptKeepsTheTextBetweenTwoScripts()
        {
            // Both script blocks and their code are removed, and only the text between them is
            // kept.
            Assert.Equal("Server restarts at noon", Launcher.Components.HtmlStripper.StripHtml("<script>a()</script>Server restarts at noon<script>b()</script>"));
        }

        [Fact]
        public void PostHtmlBecomesFlowDocumentXaml()
        {
            // The second <p> closes the first, the script is dropped, and the img, being a
            // top-level block, becomes a BlockUIContainer; this gives the five blocks asserted
            // below.
            var xaml = HTMLConverter.HtmlToXamlConverter.ConvertHtmlToXaml(
                "<h2>Status Report</h2><p>Hello <b>survivors</b>,<br/>read <a href='https://news.example/post/7'>more</a> &amp; more<p>Next</p>" +
                "<ul><li>Fixes</li><li>Crashes</li></ul><script>track()</script><img src=\"https://news.example/a.png\" width=\"640\">", true);

            var ns = (System.Xml.Linq.XNamespace)"http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            var document = System.Xml.Linq.XElement.Parse(xaml);
            Assert.Equal(ns + "FlowDocument", document.Name);
            Assert.Equal(new[] { "Paragraph", "Paragraph", "Paragraph", "List", "BlockUIContainer" }, document.Elements().Select(e => e.Name.LocalName));
            // The second block is the first <p>; Replace folds any double space where two runs
            // meet.
            Assert.Equal("Hello survivors,read more & more", string.Concat(document.Elements().ElementAt(1).Descendants(ns + "Run").Select(r => r.Value)).Replace("  ", " "));
            Assert.Equal("https://news.example/post/7", (string)document.Descendants(ns + "Hyperlink").Single().Attribute("NavigateUri"));
            Assert.Equal(2, document.Descendants(ns + "ListItem").Count());
            Assert.DoesNotContain("track", xaml);
        }

        [Fact]
        public void AListInsideAListItemStaysNestedInIt()
        {
            var xaml = HTMLConverter.HtmlToXamlConverter.ConvertHtmlToXaml("<ul><li>Fixes<ul><li>Crash</li><li>Freeze</li></ul></li><li>Features</li></ul>", true);

            var ns = (System.Xml.Linq.XNamespace)"http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            var outer = System.Xml.Linq.XElement.Parse(xaml).Element(ns + "List");
            Assert.Equal(2, outer.Elements(ns + "ListItem").Count());
            // The inner li elements must not close the outer one, so the first outer item holds
            // both inner items.
            Assert.Equal(2, outer.Elements(ns + "ListItem").First().Descendants(ns + "ListItem").Count());
        }

        [Fact]
        public void AnImageInsideALinkKeepsTheLink()
        {
            var xaml = HTMLConverter.HtmlToXamlConverter.ConvertHtmlToXaml("<a href='https://news.example/post/8'><img src='https://news.example/b.png'></a>", true);

            var ns = (System.Xml.Linq.XNamespace)"http://schemas.microsoft.com/winfx/2006/xaml/presentation";
            // The img alone inside the link keeps the a element inline, so the Hyperlink wraps the
            // Image.
            var link = System.Xml.Linq.XElement.Parse(xaml).Descendants(ns + "Hyperlink").Single();
            Assert.Equal("https://news.example/post/8", (string)link.Attribute("NavigateUri"));
            Assert.Single(link.Descendants(ns + "Image"));
        }

        /// <summary>
        /// Known-paths stub that points every folder at the test's temporary directory.
        /// </summary>
        private class Paths : IKnownPathsService
        {
            public Paths(string appData) { AppDataFolderPath = appData; }
            public string AppDataFolderPath { get; }
            public string AppDirectory => AppDataFolderPath;
            public string ProgramDataDirectory => AppDataFolderPath;
        }

        /// <summary>A news server on 127.0.0.1, at the news address of the Launcher\Config.json written for these tests.</summary>
        internal sealed class NewsServer : IDisposable
        {
            /// <summary>
            /// Held from a server's construction until its Dispose; every server binds the same
            /// port, so a second test waits here instead of failing to bind.
            /// </summary>
            private static readonly object Lock = new object();
            /// <summary>
            /// Free loopback port chosen at module load and written into the configuration file.
            /// </summary>
            private static int _port;
            private readonly HttpListener _listener = new HttpListener();
            private readonly Task _serving;

            /// <summary>Writes Launcher\Config.json in a game folder and has Config read it there, once per process as the program does.</summary>
            [System.Runtime.CompilerServices.ModuleInitializer]
            internal static void WriteConfig()
            {
                // Binding to port 0 lets the OS pick a free port; the port is read and the probe
                // stopped so that the listener can take it later.
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                _port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();

                // Config reads a relative Launcher\Config.json, so the current folder is switched
                // to a temporary game folder just for that first read and then restored.
                var previousFolder = Directory.GetCurrentDirectory();
                Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory("dayz-config").FullName);
                var path = Path.GetFullPath(@".\Launcher\Config.json");
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // The news address holds {0} and {1}, which are later filled with page and rows.
                File.WriteAllText(path, "{\"appSettings\": {\"LauncherNewsUrlVariableCount\": \"http://127.0.0.1:" + _port + "/news?page={0}&rows={1}\"}}");
                _ = Config.LauncherNewsUrlVariableCount; // Config reads the file now, while this is the current folder
                Directory.SetCurrentDirectory(previousFolder);
            }

            public NewsServer(string body)
            {
                System.Threading.Monitor.Enter(Lock);
                int port = _port;

                _listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                _listener.Start();
                _serving = Task.Run(async () =>
                {
                    // Answers every request with the same body as JSON and records its raw path
                    // and query; the loop ends when Dispose stops the listener.
                    while (_listener.IsListening)
                    {
                        var context = await _listener.GetContextAsync();
                        LastRequest = context.Request.RawUrl;
                        var bytes = Encoding.UTF8.GetBytes(body);
                        context.Response.ContentType = "application/json";
                        await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                        context.Response.Close();
                    }
                });
            }

            public string LastRequest { get; private set; }

            public void Dispose()
            {
                // Stopping the listener ends the serve loop; the lock is released last so that the
                // next server can bind the port.
                _listener.Stop();
                _listener.Close();
                System.Threading.Monitor.Exit(Lock);
            }
        }
    }
}
