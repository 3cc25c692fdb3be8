using System;
using System.Diagnostics;
using Google.Play.Games.PcDeveloper.Tool.Configs;
using Microsoft.Win32;

namespace Google.Play.Games.PcDeveloper.Tool.Services
{
    /// <summary>
    /// Writes and removes the partner GUID under HKEY_LOCAL_MACHINE. Writes need elevation, so they
    /// run reg.exe through a UAC prompt; a cancelled prompt throws Win32Exception.
    /// </summary>
    public class DeveloperGuidRegistrationService
    {
        private const string PartnerGuidKeyName = @"HKEY_LOCAL_MACHINE\" + Constants.PartnerGuidRegistryPath;

        public bool TrySetGuid(string guid)
        {
            return RunElevatedReg(
                $"add \"{PartnerGuidKeyName}\" /v {Constants.EarlyAccessPartnerGuidKey} /t REG_SZ /d \"{guid}\" /f");
        }

        public bool TryDeregisterGuid()
        {
            return RunElevatedReg($"delete \"{PartnerGuidKeyName}\" /v {Constants.EarlyAccessPartnerGuidKey} /f");
        }

        /// <summary>
        /// Returns null when the key or value is missing, and where there is no Windows registry
        /// (see Resources.MsgRegistryWindowsOnly).
        /// </summary>
        public string? GetRegisteredGuid()
        {
            if (!OperatingSystem.IsWindows())
            {
                return null;
            }

            return Registry.GetValue(PartnerGuidKeyName, Constants.EarlyAccessPartnerGuidKey, null) as string;
        }

        private static bool RunElevatedReg(string arguments)
        {
            var startInfo = new ProcessStartInfo("reg.exe", arguments)
            {
                Verb = "runas",
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Hidden
            };

            using var process = Process.Start(startInfo);
            if (process == null)
            {
                return false;
            }

            process.WaitForExit();
            return process.ExitCode == 0;
        }
    }
}
