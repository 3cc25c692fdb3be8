using System;
using System.IO;
using System.Text.Json;

namespace Google.Play.Games.PcDeveloper.Tool.Services
{
    /// <summary>
    /// Keeps the tool's settings in one small JSON file in the settings folder.
    /// </summary>
    public class SettingsManager
    {
        private const string SettingsFileName = "settings.json";

        private readonly string _settingsFolder;

        public SettingsManager(string settingsFolder)
        {
            _settingsFolder = settingsFolder;
        }

        private string SettingsFilePath => Path.Combine(_settingsFolder, SettingsFileName);

        /// <summary>
        /// A missing or unreadable settings file reads as not accepted.
        /// </summary>
        public bool IsTermsOfUseAccepted()
        {
            try
            {
                var settings = JsonSerializer.Deserialize<Settings>(File.ReadAllText(SettingsFilePath));
                return settings?.TermsOfUseAccepted == true;
            }
            catch (Exception e) when (e is IOException or UnauthorizedAccessException or JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Creates the settings folder when needed.
        /// </summary>
        public void AcceptTermsOfUse()
        {
            Directory.CreateDirectory(_settingsFolder);
            File.WriteAllText(SettingsFilePath, JsonSerializer.Serialize(new Settings { TermsOfUseAccepted = true }));
        }

        private class Settings
        {
            public bool TermsOfUseAccepted { get; set; }
        }
    }
}
