/*
 * Drives a WPF dialog that collects package, installer, launcher and uninstaller details, checks
 * them, and either writes them out as a PlayPublishingConfig XML file or passes them to an
 * external tool that builds a .wab bundle. Both generate buttons run ValidateConfiguration first,
 * then build the config from the current controls with CreateConfig. LoadConfigButton_Click goes
 * the other way and fills the controls from a saved XML file. The bundle path writes the XML next
 * to the chosen output, runs play_publishing_tool.exe on it, and reports the tool's exit code and
 * captured output. Validation reads the install and uninstall locations from the registry and
 * scans executables for manifest level markers to warn about UAC mismatches.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Google.Play.Games.PcDeveloper.Tool.Configs;
using Google.Play.Games.PcDeveloper.Tool.Properties;
using Microsoft.Win32;

namespace Google.Play.Games.PcDeveloper.Tool.Views
{
    /// <summary>
    /// Interaction logic for DmiBundleGeneratorWindow.xaml
    /// </summary>
    public partial class DmiBundleGeneratorWindow : Window
    {
        /// <summary>
        /// The tool is started by bare file name, so the OS process search locates it rather than a
        /// fixed path. When it cannot be found, Process.Start throws and GenerateWabButton_Click
        /// reports the error.
        /// </summary>
        private const string PlayPublishingToolFileName = "play_publishing_tool.exe";

        public DmiBundleGeneratorWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// This only fills the text box; ValidateConfiguration checks the chosen file later.
        /// Cancelling leaves the previous text in place.
        /// </summary>
        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = Constants.FilterExecutableFiles,
                Title = Properties.Resources.TitleSelectInstallerFile
            };
            if (openFileDialog.ShowDialog() == true)
            {
                InstallerFileTextBox.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Builds the config straight from the current control values without checking them, so
        /// callers run ValidateConfiguration first. Flags are stored as lowercase strings: a
        /// checked box gives "true", and an unchecked or null IsChecked gives "false". That is the
        /// form LoadConfigButton_Click compares against when it reads a file back.
        /// </summary>
        private PlayPublishingConfig CreateConfig()
        {
            return new PlayPublishingConfig
            {
                Application =
                    new ApplicationConfig
                    {
                        PackageName = PackageNameTextBox.Text,
                        VersionName = PackageVersionTextBox.Text,
                    },
                Installer = new InstallerConfig
                {
                    RequiresElevation = PromptsForUacCheckBox.IsChecked.GetValueOrDefault().ToString().ToLower(),
                    Path = InstallerFileTextBox.Text,
                    InstallationPathRegistryLocation = new RegistryLocation
                    {
                        // Note: This is slightly off. The installer path location
                        // should have a different registry key than the launch path.
                        KeyName = LauncherRegistryDetails.RegistryKey,
                        ValueName = LauncherRegistryDetails.ValueName,
                    },
                },
                Launcher = new LauncherConfig
                {
                    RequiresElevation = LauncherRegistryDetails.PromptsForUac.ToString().ToLower(),
                    LaunchPathRegistryLocation = new RegistryLocation
                    {
                        KeyName = LauncherRegistryDetails.RegistryKey,
                        ValueName = LauncherRegistryDetails.ValueName,
                    },
                    ExecutableInvocation = new ExecutableInvocation
                    {
                        Filename = LauncherRegistryDetails.LauncherPath,
                        Arguments = LauncherRegistryDetails.Arguments
                    }
                },
                Uninstaller = new UninstallerConfig
                {
                    RequiresElevation = UninstallerRegistryDetails.PromptsForUac.ToString().ToLower(),
                    UninstallPathRegistryLocation = new RegistryLocation
                    {
                        KeyName = UninstallerRegistryDetails.RegistryKey,
                        ValueName = UninstallerRegistryDetails.ValueName,
                    },
                },
            };
        }

        /// <summary>
        /// Fills the controls from a saved config, the inverse of CreateConfig. Controls are
        /// assigned in order, so if a NullReferenceException is raised partway, the fields set
        /// before it keep their new values and the rest keep their old ones. The catch then shows
        /// the error.
        /// </summary>
        private void LoadConfigButton_Click(object sender, RoutedEventArgs e)
        {
            var openFileDialog = new OpenFileDialog
            {
                Filter = Properties.Resources.FilterXmlFiles,
                Title = Properties.Resources.TitleLoadConfig
            };

            if (openFileDialog.ShowDialog() != true)
            {
                return;
            }

            try
            {
                var serializer = new System.Xml.Serialization.XmlSerializer(typeof(PlayPublishingConfig));
                using var reader = new StreamReader(openFileDialog.FileName);
                // A null result returns quietly without touching the controls. Unreadable or
                // mismatched XML throws instead and reaches the catch.
                if (serializer.Deserialize(reader) is not PlayPublishingConfig config)
                {
                    return;
                }

                PackageNameTextBox.Text = config.Application.PackageName;
                PackageVersionTextBox.Text = config.Application.VersionName;
                InstallerFileTextBox.Text = config.Installer.Path;
                // Any value other than "true" in any casing, such as "yes" or "1", leaves the box
                // unchecked.
                PromptsForUacCheckBox.IsChecked = config.Installer.RequiresElevation.ToLower() == "true";

                LauncherRegistryDetails.PromptsForUac = config.Launcher.RequiresElevation.ToLower() == "true";
                LauncherRegistryDetails.LauncherPath = config.Launcher.ExecutableInvocation?.Filename ?? "";
                LauncherRegistryDetails.Arguments = config.Launcher.ExecutableInvocation?.Arguments  ?? "";

                // A file without a launcher registry location falls back to the installer's one,
                // which CreateConfig writes with the same key and value. If both are absent, the
                // next line throws and the catch reports it.
                RegistryLocation registryLocation =
                    config.Launcher.LaunchPathRegistryLocation ??
                    config.Installer.InstallationPathRegistryLocation;

                LauncherRegistryDetails.RegistryKey = registryLocation.KeyName;
                LauncherRegistryDetails.ValueName = registryLocation.ValueName;

                UninstallerRegistryDetails.PromptsForUac = config.Uninstaller.RequiresElevation.ToLower() == "true";
                UninstallerRegistryDetails.RegistryKey = config.Uninstaller.UninstallPathRegistryLocation.KeyName;
                UninstallerRegistryDetails.ValueName = config.Uninstaller.UninstallPathRegistryLocation.ValueName;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    string.Format(Properties.Resources.MsgErrorLoadingConfig, ex.Message),
                    Properties.Resources.TitleError, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// A validation failure stops before any dialog opens. A failed write, such as to a locked
        /// or read-only target, shows a generic message and skips the success message.
        /// </summary>
        private void GenerateXmlButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateConfiguration())
            {
                MessageBox.Show(Properties.Resources.MsgValidationError,
                    Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var config = CreateConfig();
            var saveFileDialog = new SaveFileDialog
            {
                Filter = Constants.FilterXmlFiles,
                Title = Properties.Resources.TitleSaveConfig,
                FileName = Properties.Resources.DefaultConfigFileName,
            };
            if (saveFileDialog.ShowDialog() == true)
            {
                try
                {
                    // Overwrites any existing file at the chosen path.
                    File.WriteAllText(saveFileDialog.FileName, config.ToXmlString());
                }
                catch (Exception)
                {
                    MessageBox.Show(Properties.Resources.MsgCannotGenerateXml,
                        Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                MessageBox.Show(
                    string.Format(Properties.Resources.MsgXmlGeneratedSuccess, saveFileDialog.FileName),
                    Properties.Resources.ProductName, MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// This is async void because it is a WPF event handler. After the awaits, execution
        /// resumes on the UI thread, so the message boxes below run there. Exceptions from writing
        /// the XML or from starting and waiting on the tool are caught inside this method.
        /// </summary>
        private async void GenerateWabButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ValidateConfiguration())
            {
                MessageBox.Show(Properties.Resources.MsgValidationError,
                    Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            var saveFileDialog = new SaveFileDialog
            {
                Filter = Constants.FilterWabFiles,
                Title = Properties.Resources.TitleSaveWab
            };
            if (saveFileDialog.ShowDialog() != true)
            {
                return;
            }

            var wabPath = saveFileDialog.FileName;
            // The intermediate XML sits beside the bundle with the same base name; for example,
            // C:\out\game.wab gives C:\out\game.xml. It overwrites any file already there and is
            // left in place after the tool runs.
            var xmlPath = Path.ChangeExtension(wabPath, ".xml");

            var config = CreateConfig();
            try
            {
                File.WriteAllText(xmlPath, config.ToXmlString());
            }
            catch (Exception)
            {
                MessageBox.Show(Properties.Resources.MsgCannotGenerateXml,
                    Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            try
            {
                var startInfo = new ProcessStartInfo
                {
                    FileName = PlayPublishingToolFileName,
                    ArgumentList =
                    {
                        "build-installer-bundle",
                        $"--input={xmlPath}",
                        $"--output={wabPath}",
                        "--force"
                    },
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                };

                using (var process = Process.Start(startInfo))
                {
                    // A null process returns without showing any message.
                    if (process == null)
                    {
                        return;
                    }

                    // Both pipes are drained concurrently while waiting for exit. Reading them one
                    // after another could stall if the tool filled the other pipe's buffer and
                    // blocked on it.
                    var outputTask = process.StandardOutput.ReadToEndAsync();
                    var errorTask = process.StandardError.ReadToEndAsync();
                    await Task.WhenAll(outputTask, errorTask, process.WaitForExitAsync());

                    var output = await outputTask;
                    var error = await errorTask;

                    // Success needs both a zero exit code and the output file on disk; either
                    // condition alone counts as failure.
                    if (process.ExitCode == 0 && File.Exists(wabPath))
                    {
                        MessageBox.Show(
                            string.Format(Properties.Resources.MsgWabGeneratedSuccess, Path.GetDirectoryName(wabPath)),
                            Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        // Stderr is shown first, followed by stdout, and a blank stderr leaves
                        // only stdout. For example, error "bad input" and output "done" give "bad
                        // input\ndone".
                        string errorOutput = string.IsNullOrWhiteSpace(error) ? output : error + "\n" + output;
                        MessageBox.Show(string.Format(Properties.Resources.MsgWabGenerationFailed, process.ExitCode, errorOutput.Trim(), ""),
                            Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(Properties.Resources.MsgErrorLaunchingTool, ex.Message),
                    Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Reports success only. On failure, the inline error texts set by ValidateConfiguration
        /// are the only feedback.
        /// </summary>
        private void ValidateConfigButton_Click(object sender, RoutedEventArgs e)
        {
            if (ValidateConfiguration())
            {
                MessageBox.Show(Properties.Resources.MsgConfigValid, Properties.Resources.ProductName, MessageBoxButton.OK,
                    MessageBoxImage.Information);
            }
        }

        /// <summary>
        /// Resets the inline errors, then checks every section and accumulates the result, so all
        /// problems show at once rather than stopping at the first. UAC mismatches are written as
        /// warnings but never make the result false.
        /// </summary>
        private bool ValidateConfiguration()
        {
            bool isValid = true;

            // Clearing first stops messages from an earlier run lingering after the user fixes the
            // field.
            PackageNameErrorTextBlock.Visibility = Visibility.Collapsed;
            PackageVersionErrorTextBlock.Visibility = Visibility.Collapsed;
            InstallerFileErrorTextBlock.Visibility = Visibility.Collapsed;
            InstallerUacErrorTextBlock.Visibility = Visibility.Collapsed;
            LauncherRegistryDetails.UacError = "";
            UninstallerRegistryDetails.UacError = "";

            LauncherRegistryDetails.RegistryKeyError = "";
            LauncherRegistryDetails.LauncherPathError = "";
            UninstallerRegistryDetails.RegistryKeyError = "";
            UninstallerRegistryDetails.LauncherPathError = "";

            // Set when the name is blank, so the format check below does not replace the
            // "required" message with the "invalid" one.
            bool shouldSkipPackageValidation = false;

            if (string.IsNullOrWhiteSpace(PackageNameTextBox.Text))
            {
                PackageNameErrorTextBlock.Text = Properties.Resources.MsgErrorPackageNameRequired;
                PackageNameErrorTextBlock.Visibility = Visibility.Visible;
                isValid = false;
                shouldSkipPackageValidation = true;
            }

            if (!shouldSkipPackageValidation && !IsPackageNameValid(PackageNameTextBox.Text))
            {
                PackageNameErrorTextBlock.Text = Properties.Resources.MsgErrorPackageNameInvalid;
                PackageNameErrorTextBlock.Visibility = Visibility.Visible;
                isValid = false;
            }

            if (string.IsNullOrWhiteSpace(PackageVersionTextBox.Text))
            {
                PackageVersionErrorTextBlock.Text = Properties.Resources.MsgErrorVersionNameRequired;
                PackageVersionErrorTextBlock.Visibility = Visibility.Visible;
                isValid = false;
            }

            if (string.IsNullOrWhiteSpace(InstallerFileTextBox.Text))
            {
                InstallerFileErrorTextBlock.Text = Properties.Resources.MsgErrorInstallerFileRequired;
                InstallerFileErrorTextBlock.Visibility = Visibility.Visible;
                isValid = false;
            }
            else if (!File.Exists(InstallerFileTextBox.Text))
            {
                InstallerFileErrorTextBlock.Text = Properties.Resources.MsgErrorInstallerFileNotFound;
                InstallerFileErrorTextBlock.Visibility = Visibility.Visible;
                isValid = false;
            }

            // This existence check is separate, so the UAC comparison runs only for an existing
            // file. A mismatch only shows a warning and leaves isValid unchanged.
            if (File.Exists(InstallerFileTextBox.Text))
            {
                var result = DoesExeRequireUAC(InstallerFileTextBox.Text);
                if (result.HasValue)
                {
                    if (result.Value != PromptsForUacCheckBox.IsChecked.GetValueOrDefault())
                    {
                        InstallerUacErrorTextBlock.Text = "⚠️ " + string.Format(Properties.Resources.MsgErrorUacMismatch, "Installer", result.Value,
                            PromptsForUacCheckBox.IsChecked.GetValueOrDefault());
                        InstallerUacErrorTextBlock.Visibility = Visibility.Visible;
                    }
                }
            }

            // Set when the registry location or launcher path is missing. The combined-path check
            // is then skipped, and only the "required" messages appear.
            bool skipLauncherValidation = false;
            if (string.IsNullOrWhiteSpace(LauncherRegistryDetails.RegistryKey) ||
                string.IsNullOrWhiteSpace(LauncherRegistryDetails.ValueName))
            {
                LauncherRegistryDetails.RegistryKeyError = Properties.Resources.MsgErrorRegistryKeyRequired;
                isValid = false;
                skipLauncherValidation = true;
            }

            if (string.IsNullOrWhiteSpace(LauncherRegistryDetails.LauncherPath))
            {
                LauncherRegistryDetails.LauncherPathError = Properties.Resources.MsgErrorLauncherPathRequired;
                isValid = false;
                skipLauncherValidation = true;
            }

            if (!skipLauncherValidation)
            {
                // The registry value serves as the install directory and the launcher path is
                // joined to it; for example, "C:\Games\X" and "bin\run.exe" give
                // "C:\Games\X\bin\run.exe". An unreadable value comes back empty, so the launcher
                // path is used alone. Per Path.Combine, a rooted launcher path replaces the
                // registry part entirely.
                var path = Path.Combine(ReadValueFromRegistry(LauncherRegistryDetails.RegistryKey,
                    LauncherRegistryDetails.ValueName), LauncherRegistryDetails.LauncherPath);

                var isExe = IsFileAnExe(path);
                if (isExe == null)
                {
                    LauncherRegistryDetails.LauncherPathError = string.Format(
                        Properties.Resources.MsgErrorLauncherExeDoesNotExist, path);
                    isValid = false;
                }
                else if (!isExe.Value)
                {
                    LauncherRegistryDetails.LauncherPathError = string.Format(
                        Properties.Resources.MsgErrorLauncherNotExe, path);
                    isValid = false;
                }
            }

            // Runs only when the launcher path as entered names an existing file. A mismatch sets
            // UacError as a warning and leaves isValid unchanged.
            if (!string.IsNullOrWhiteSpace(LauncherRegistryDetails.LauncherPath) &&
                File.Exists(LauncherRegistryDetails.LauncherPath))
            {
                var result = DoesExeRequireUAC(LauncherRegistryDetails.LauncherPath);
                if (result.HasValue)
                {
                    if (result.Value != LauncherRegistryDetails.PromptsForUac)
                    {
                        LauncherRegistryDetails.UacError = "⚠️ " + string.Format(Properties.Resources.MsgErrorUacMismatch,
                            "Launcher",
                            result.Value, LauncherRegistryDetails.PromptsForUac);
                    }
                }
            }

            // The uninstaller has no separate path field: the registry value itself is the
            // uninstaller command. Its existence and extension errors are therefore shown on
            // RegistryKeyError.
            bool skipUninstallValidation = false;
            if (string.IsNullOrWhiteSpace(UninstallerRegistryDetails.RegistryKey) ||
                string.IsNullOrWhiteSpace(UninstallerRegistryDetails.ValueName))
            {
                UninstallerRegistryDetails.RegistryKeyError = Properties.Resources.MsgErrorRegistryKeyRequired;
                isValid = false;
                skipUninstallValidation = true;
            }

            if (!skipUninstallValidation)
            {
                var pathToCheck = ReadValueFromRegistry(UninstallerRegistryDetails.RegistryKey,
                    UninstallerRegistryDetails.ValueName);

                // Unsafe attempted support for InnoSetup. Path is generally quoted
                if (pathToCheck.Contains('"'))
                {
                    var parts = pathToCheck.Split('"');
                    if (parts.Length == 3)
                    {
                        pathToCheck = parts[1];
                    }
                }

                var isUninstallerExe = IsFileAnExe(pathToCheck);
                if (isUninstallerExe == null)
                {
                    UninstallerRegistryDetails.RegistryKeyError = string.Format(
                        Properties.Resources.MsgErrorUninstallerExeDoesNotExist, pathToCheck);
                    isValid = false;
                }
                else if (!isUninstallerExe.Value)
                {
                    UninstallerRegistryDetails.RegistryKeyError = string.Format(
                        Properties.Resources.MsgErrorUninstallerNotExe, pathToCheck);
                    isValid = false;
                }
            }

            // Compares against UninstallerRegistryDetails.LauncherPath and runs only when that
            // text names an existing file. A mismatch is a warning only.
            if (!string.IsNullOrWhiteSpace(UninstallerRegistryDetails.LauncherPath) &&
                File.Exists(UninstallerRegistryDetails.LauncherPath))
            {
                var result = DoesExeRequireUAC(UninstallerRegistryDetails.LauncherPath);
                if (result.HasValue)
                {
                    if (result.Value != UninstallerRegistryDetails.PromptsForUac)
                    {
                        UninstallerRegistryDetails.UacError = "⚠️ " + string.Format(Properties.Resources.MsgErrorUacMismatch,
                            "Uninstaller",
                            result.Value, UninstallerRegistryDetails.PromptsForUac);
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Requires at least two dot-separated parts, each starting with a letter; the remaining
        /// characters are not checked. For example, "com.example.game" passes. "game" fails with
        /// one part, "com..game" fails with an empty part, and "com.1game" fails because a part
        /// starts with a digit.
        /// </summary>
        private bool IsPackageNameValid(string packageName)
        {
            if (string.IsNullOrEmpty(packageName))
            {
                return false;
            }

            var parts = packageName.Split('.');
            if (parts.Length < 2)
            {
                return false;
            }

            foreach (var part in parts)
            {
                if (part.Length == 0 || !char.IsLetter(part[0]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The key name must begin with a full root hive name, for example HKEY_LOCAL_MACHINE\....
        /// A key without one, a missing key or value, or a non-string value, yields an empty string.
        /// </summary>
        private string ReadValueFromRegistry(string keyName, string valueName)
        {
            if (string.IsNullOrEmpty(keyName) || string.IsNullOrEmpty(valueName))
            {
                return string.Empty;
            }

            try
            {
                var value = Registry.GetValue(keyName, valueName, null);
                return value as string ?? string.Empty;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns null when the file does not exist, true when its extension is .exe in any
        /// casing, and false otherwise. The file's contents are not inspected.
        /// </summary>
        private bool? IsFileAnExe(string filePath)
        {
            if (!File.Exists(filePath))
                return null;

            return Path.GetExtension(filePath).Equals(".exe", StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Scans the file's raw bytes for a manifest level marker rather than parsing its
        /// resources. Returns true for an elevating level and false for asInvoker. Returns null
        /// when the file is missing or empty, when no marker is found, or when any exception occurs
        /// while reading.
        /// </summary>
        private bool? DoesExeRequireUAC(string? filePath)
        {
            if (string.IsNullOrWhiteSpace(filePath) || !File.Exists(filePath))
                return null;

            try
            {
                using var stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

                // Read up to the configured limit (10MB) to capture manifest payload safely.
                int readLimit = 10485760;
                // Files larger than the limit are read only in part, so a marker past the first
                // 10485760 bytes is not seen.
                long length = Math.Min(stream.Length, readLimit);
                if (length <= 0) return null;

                byte[] buffer = new byte[length];
                int totalBytesRead = 0;
                // Stream.Read may return fewer bytes than asked, so this loops until the buffer is
                // full or the stream ends.
                while (totalBytesRead < length)
                {
                    int bytesRead = stream.Read(buffer, totalBytesRead, (int)length - totalBytesRead);
                    if (bytesRead == 0) break;
                    totalBytesRead += bytesRead;
                }

                // The bytes are decoded twice so that marker text stored as single-byte or as
                // UTF-16LE is found. ASCII maps non-ASCII bytes to '?', which leaves the
                // ASCII-only markers intact.
                string textAnsi = Encoding.ASCII.GetString(buffer, 0, totalBytesRead);
                string textUnicode = Encoding.Unicode.GetString(buffer, 0, totalBytesRead);

                // Elevation is checked first, so a file containing both an elevating and an
                // asInvoker marker yields true.
                if (ManifestRequestsElevation(textAnsi) || ManifestRequestsElevation(textUnicode))
                    return true;

                if (ManifestRequestsAsInvoker(textAnsi) || ManifestRequestsAsInvoker(textUnicode))
                    return false;
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Matches only the exact forms level="value" and level='value', with no spaces around the
        /// equals sign, in any casing. Both requireAdministrator and highestAvailable count as
        /// elevation.
        /// </summary>
        internal static bool ManifestRequestsElevation(string s) =>
            s.Contains("level=\"requireAdministrator\"", StringComparison.OrdinalIgnoreCase) ||
            s.Contains("level='requireAdministrator'", StringComparison.OrdinalIgnoreCase) ||
            s.Contains("level=\"highestAvailable\"", StringComparison.OrdinalIgnoreCase) ||
            s.Contains("level='highestAvailable'", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Uses the same exact-form matching as ManifestRequestsElevation, for the asInvoker level.
        /// </summary>
        internal static bool ManifestRequestsAsInvoker(string s) =>
            s.Contains("level=\"asInvoker\"", StringComparison.OrdinalIgnoreCase) ||
            s.Contains("level='asInvoker'", StringComparison.OrdinalIgnoreCase);

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
