/*
 * Tests the launcher's startup path: splitting command-line parameters into launcher flags and
 * game arguments, reading a Steam invite, keeping settings, and a second instance handing focus
 * and an invite to the running one over a named pipe. A module initializer points XDG_DATA_HOME at
 * a new temporary folder before any test runs, so every test saves settings there.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Launcher.Properties;
using Xunit;

namespace Launcher.Tests
{
    /// <summary>Keeps the settings that the tests save (user.config) in a temporary folder instead of the profile.</summary>
    internal static class TemporaryProfile
    {
        /// <summary>
        /// Runs once when the test assembly loads, before any test, and each run gets a new
        /// uniquely named folder.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Initialize() => Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Directory.CreateTempSubdirectory("profile").FullName);
    }

    public class ShellTests
    {
        [Fact]
        public void LauncherParametersAreTakenAndTheRestIsLeftForTheGame()
        {
            // The launcher flags are taken out; the unrecognised -connect and -port stay, in order
            // and space-joined, as the game's extra arguments.
            var parameters = new LauncherCommandParametersProcessor().Parse(new[] { "-noLauncher", "-useBE", "-connect=192.0.2.1", "-port=2302" });
            var args = InitArgs.FromParameter(parameters);

            Assert.True(parameters.IsPresentNoLauncher);
            Assert.True(args.NoLauncherUseBE);
            Assert.Equal("-connect=192.0.2.1 -port=2302", args.ExtraCommandLineArgs);
        }

        [Fact]
        public void ASteamInviteIsTheConnectAddressOfTheCommandLine()
        {
            string password;
            // The address follows "+connect" and the password follows "+password"; a command line
            // without "+connect" gives null.
            Assert.Equal("192.0.2.1:2302", SteamInviteHandler.FindInvite(new[] { "DayZLauncher.exe", "+connect", "192.0.2.1:2302", "+password", "secret" }, out password));
            Assert.Equal("secret", password);
            Assert.Null(SteamInviteHandler.FindInvite(new[] { "DayZLauncher.exe", "-window" }, out password));
        }

        [Fact]
        public void SettingsHaveDefaultsAndKeepWhatIsSaved()
        {
            var settings = new Settings();
            settings.Reset();
            Assert.True(settings.ShowBeEULA);
            Assert.Equal("English", settings.CurrentLanguage);
            Assert.Equal(2302, settings.PortValue);
            Assert.Equal(LauncherShutdownMode.DoNothing, settings.LauncherShutdownMode);

            settings.NameValue = "Survivor";
            settings.Save();
            Assert.Equal("Survivor", new Settings().NameValue);

            settings.Reset();
            Assert.Equal("", new Settings().NameValue);
        }

        [Fact]
        public void ASecondStartHandsFocusAndInviteToTheRunningInstance()
        {
            // A GUID in the pipe name keeps repeated or parallel runs from reaching another test's
            // server.
            var pipe = "dayz_launcher_test_" + Guid.NewGuid().ToString("N");
            var received = new List<string>();
            // Counts one focus message plus one invite message.
            var done = new CountdownEvent(2);
            using (var server = new LauncherComServer(pipe))
            {
                // Handlers may run on server threads, so the shared list is locked.
                server.FocusMessageReceieved += (s, e) => { lock (received) received.Add("focus"); done.Signal(); };
                server.InviteMessageReceieved += (s, e) => { lock (received) received.Add(e.ConnectAddress + " " + e.Password); done.Signal(); };
                server.Start();

                using (var client = new LauncherComClient(pipe))
                {
                    client.Connect(".");
                    client.SendFocus();
                    client.SendInvite("192.0.2.1:2302", "secret");
                }

                Assert.True(done.Wait(TimeSpan.FromSeconds(10)));
            }
            // Messages must arrive in the order the client sent them.
            Assert.Equal(new[] { "focus", "192.0.2.1:2302 secret" }, received);
        }
    }
}
