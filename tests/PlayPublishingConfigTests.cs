/*
 * Checks that a publishing config written by ToXmlString loads back through XmlSerializer, and
 * what the written XML holds: values in CDATA, elevation flags as attributes and registry keys
 * without their hive. A second test reads hand-written XML to show how an empty element loads.
 */
using System.IO;
using System.Xml.Serialization;
using Google.Play.Games.PcDeveloper.Tool.Configs;
using Xunit;

namespace Google.Play.Games.PcDeveloper.Tool.Tests
{
    public class PlayPublishingConfigTests
    {
        /// <summary>
        /// Deserializes with a plain XmlSerializer for the config type, so the written XML must
        /// match that type's own mapping.
        /// </summary>
        private static PlayPublishingConfig Load(string xml)
        {
            var serializer = new XmlSerializer(typeof(PlayPublishingConfig));
            using var reader = new StringReader(xml);
            return (PlayPublishingConfig)serializer.Deserialize(reader)!;
        }

        [Fact]
        public void ConfigWritesXmlThatLoadsBack()
        {
            // One location, in the 32-bit view of the local machine hive, is shared by the
            // installer and the launcher.
            var gameKey = new RegistryLocation
            {
                KeyName = @"HKEY_LOCAL_MACHINE\SOFTWARE\WOW6432Node\Game",
                ValueName = "InstallPath",
            };
            var config = new PlayPublishingConfig
            {
                Application = new ApplicationConfig { PackageName = "com.example.game", VersionName = "1.2.3" },
                Installer = new InstallerConfig
                {
                    RequiresElevation = "true",
                    Path = @"C:\Setup\installer.exe",
                    InstallationPathRegistryLocation = gameKey,
                },
                Launcher = new LauncherConfig
                {
                    RequiresElevation = "false",
                    LaunchPathRegistryLocation = gameKey,
                    ExecutableInvocation = new ExecutableInvocation { Filename = @"bin\game.exe", Arguments = "--windowed" },
                },
                Uninstaller = new UninstallerConfig
                {
                    RequiresElevation = "true",
                    UninstallPathRegistryLocation = new RegistryLocation
                    {
                        KeyName = @"HKEY_CURRENT_USER\Software\Game",
                        ValueName = "UninstallString",
                    },
                },
            };

            var xml = config.ToXmlString();

            Assert.StartsWith("<?xml version=\"1.0\" encoding=\"utf-8\"?>", xml);
            Assert.Contains("<package-name><![CDATA[com.example.game]]></package-name>", xml);
            // The written key loses both the hive and the WOW6432Node segment, leaving
            // SOFTWARE\Game.
            Assert.Contains(@"<key-name><![CDATA[SOFTWARE\Game]]></key-name>", xml);
            // The current-user key loses only its hive, and its own casing stays.
            Assert.Contains(@"<key-name><![CDATA[Software\Game]]></key-name>", xml);
            Assert.DoesNotContain("WOW6432Node", xml);
            Assert.DoesNotContain("HKEY_", xml);
            Assert.Contains("<installer requiresElevation=\"true\">", xml);
            Assert.Contains("<launcher requiresElevation=\"false\">", xml);
            Assert.Contains("<uninstaller requiresElevation=\"true\">", xml);

            var loaded = Load(xml);

            Assert.Equal("com.example.game", loaded.Application.PackageName);
            Assert.Equal("1.2.3", loaded.Application.VersionName);
            Assert.Equal(@"C:\Setup\installer.exe", loaded.Installer.Path);
            Assert.Equal(@"bin\game.exe", loaded.Launcher.ExecutableInvocation.Filename);
            Assert.Equal("--windowed", loaded.Launcher.ExecutableInvocation.Arguments);
            // The loaded key is the shortened form, not the name first given.
            Assert.Equal(@"SOFTWARE\Game", loaded.Launcher.LaunchPathRegistryLocation.KeyName);
            Assert.Equal("InstallPath", loaded.Launcher.LaunchPathRegistryLocation.ValueName);
            Assert.Equal("true", loaded.Installer.RequiresElevation);
            Assert.Equal("false", loaded.Launcher.RequiresElevation);
            Assert.Equal("true", loaded.Uninstaller.RequiresElevation);
        }

        [Fact]
        public void EmptyElementLoadsAsEmptyStringAndKeepsTheNextElement()
        {
            // A self-closing package-name followed by a version in CDATA.
            var loaded = Load(
                "<play-publishing-config><application><package-name />" +
                "<version-name><![CDATA[2.0]]></version-name></application></play-publishing-config>");

            // The empty element reads as an empty string, not null, and reading it does not
            // swallow the version after it.
            Assert.Equal(string.Empty, loaded.Application.PackageName);
            Assert.Equal("2.0", loaded.Application.VersionName);
        }
    }
}
