/*
 * Checks that accepting the terms is remembered in the settings file of a given folder, and that a
 * malformed file counts as not accepted.
 */
using System.IO;
using Google.Play.Games.PcDeveloper.Tool.Services;
using Xunit;

namespace Google.Play.Games.PcDeveloper.Tool.Tests
{
    public class SettingsManagerTests
    {
        [Fact]
        public void AcceptanceIsRememberedInTheFolder()
        {
            // A fresh empty folder for each test, deleted with its contents in finally.
            var folder = Directory.CreateTempSubdirectory();
            try
            {
                Assert.False(new SettingsManager(folder.FullName).IsTermsOfUseAccepted());

                // Separate instances show the answer comes from the file, not from memory.
                new SettingsManager(folder.FullName).AcceptTermsOfUse();

                Assert.True(new SettingsManager(folder.FullName).IsTermsOfUseAccepted());
            }
            finally
            {
                folder.Delete(true);
            }
        }

        [Fact]
        public void UnreadableSettingsFileIsNotAccepted()
        {
            var folder = Directory.CreateTempSubdirectory();
            try
            {
                // The name must match the file SettingsManager reads, or the test would pass only
                // because no file is found.
                File.WriteAllText(Path.Combine(folder.FullName, "settings.json"), "{ not json");

                Assert.False(new SettingsManager(folder.FullName).IsTermsOfUseAccepted());
            }
            finally
            {
                folder.Delete(true);
            }
        }
    }
}
