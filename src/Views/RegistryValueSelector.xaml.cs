/*
 * Lets the user browse one registry key and pick a value from it. A search turns the typed path,
 * which may carry a hive prefix in short or long form, into a hive and subkey path. It then reads
 * the key's subkeys and values on a worker thread and lists them in the grid. Choosing a value row
 * copies the searched hive, path and value name into the public properties and closes the dialog
 * with a true result.
 */
using System.Collections.Generic;
using System.Windows;
using Google.Play.Games.PcDeveloper.Tool.Properties;
using Microsoft.Win32;

namespace Google.Play.Games.PcDeveloper.Tool.Views;

public partial class RegistryValueSelector : Window
{
    /// <summary>
    /// The Registry Hive selected by the user.
    /// </summary>
    public string SelectedHive { get; private set; } = string.Empty;

    /// <summary>
    /// The Registry Path selected by the user.
    /// </summary>
    public string SelectedPath { get; private set; } = string.Empty;

    /// <summary>
    /// The Value Name selected by the user. Empty string if no ValueName / default value is selected.
    /// </summary>
    public string SelectedValueName { get; private set; } = string.Empty;

    // The hive and path of the search that listed the rows, so a row is returned with the key it
    // came from even if the hive or path is edited afterwards.
    private string searchedHive = string.Empty;
    private string searchedPath = string.Empty;

    public RegistryValueSelector()
    {
        InitializeComponent();
    }

    private async void SearchButton_Click(object sender, RoutedEventArgs e)
    {
        string hiveName = (HiveComboBox.SelectedItem as System.Windows.Controls.ComboBoxItem)?.Content?.ToString() ?? "";
        string path = PathTextBox.Text?.Trim() ?? "";

        // Strips a leading "Computer\", as in a path copied from a registry editor's address bar,
        // so the hive prefix comes first.
        if (path.StartsWith("Computer\\", System.StringComparison.OrdinalIgnoreCase))
        {
            path = path.Substring("Computer\\".Length);
        }

        int firstSlash = path.IndexOf('\\');
        // The first segment is upper-cased so prefixes match in any case; with no backslash the
        // whole path is that segment.
        string firstPart = (firstSlash < 0 ? path : path.Substring(0, firstSlash)).ToUpperInvariant();

        // Example: "Computer\hklm\SOFTWARE\Foo\" loses "Computer\", yields segment "HKLM", takes
        // the local machine hive name and leaves "SOFTWARE\Foo\", which the trim below makes
        // "SOFTWARE\Foo". A segment naming no hive leaves the path whole and keeps the combo box
        // hive, while a bare "HKCU" leaves an empty path.
        switch (firstPart)
        {
            case "HKCR":
            case "HKEY_CLASSES_ROOT":
                hiveName = Properties.Resources.RegistryHiveClassesRoot;
                path = firstSlash < 0 ? "" : path.Substring(firstSlash + 1);
                break;
            case "HKCU":
            case "HKEY_CURRENT_USER":
                hiveName = Properties.Resources.RegistryHiveCurrentUser;
                path = firstSlash < 0 ? "" : path.Substring(firstSlash + 1);
                break;
            case "HKLM":
            case "HKEY_LOCAL_MACHINE":
                hiveName = Properties.Resources.RegistryHiveLocalMachine;
                path = firstSlash < 0 ? "" : path.Substring(firstSlash + 1);
                break;
            case "HKU":
            case "HKEY_USERS":
                hiveName = Properties.Resources.RegistryHiveUsers;
                path = firstSlash < 0 ? "" : path.Substring(firstSlash + 1);
                break;
            case "HKCC":
            case "HKEY_CURRENT_CONFIG":
                hiveName = Properties.Resources.RegistryHiveCurrentConfig;
                path = firstSlash < 0 ? "" : path.Substring(firstSlash + 1);
                break;
        }

        path = path.TrimEnd('\\');

        // The combo box is synced to the parsed hive, so it shows the hive the search used.
        foreach (System.Windows.Controls.ComboBoxItem item in HiveComboBox.Items)
        {
            if (item.Content.ToString() == hiveName)
            {
                HiveComboBox.SelectedItem = item;
                break;
            }
        }

        PathTextBox.Text = path;

        RegistryHive hive;
        // The hive name text is mapped to the enum; a name matching none of these throws before
        // any registry access.
        switch (hiveName)
        {
            case "HKEY_CLASSES_ROOT":
                hive = RegistryHive.ClassesRoot;
                break;
            case "HKEY_CURRENT_USER":
                hive = RegistryHive.CurrentUser;
                break;
            case "HKEY_LOCAL_MACHINE":
                hive = RegistryHive.LocalMachine;
                break;
            case "HKEY_USERS":
                hive = RegistryHive.Users;
                break;
            case "HKEY_CURRENT_CONFIG":
                hive = RegistryHive.CurrentConfig;
                break;
            default:
                throw new System.InvalidOperationException("Invalid Registry Hive selected.");
        }

        try
        {
            // Clearing the grid first means a not-found or failed search shows no rows from an
            // earlier key, while the searched hive and path keep their earlier values until a
            // search succeeds.
            RegistryDataGrid.ItemsSource = null;

            // The registry is read on a thread-pool thread so the window stays responsive; the
            // grid and message boxes are touched only after the await, back on the calling thread.
            var items = await System.Threading.Tasks.Task.Run(() =>
            {
                // The 64-bit view is tried first and the 32-bit view only if the key is missing
                // there; null from both means the path was not found.
                using var baseKey = RegistryKey.OpenBaseKey(hive, RegistryView.Registry64);
                var key = baseKey.OpenSubKey(path);

                if (key == null)
                {
                    using var baseKey32 = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32);
                    key = baseKey32.OpenSubKey(path);
                }

                if (key == null)
                    return null;

                using (key)
                {
                    var list = new List<RegistryItem>();

                    foreach (var subKey in key.GetSubKeyNames())
                    {
                        // Subkeys come first, shown in brackets with the folder label as data;
                        // SelectButton_Click checks both marks to refuse these rows.
                        list.Add(new RegistryItem { Name = $"[{subKey}]", Data = Properties.Resources.LblFolder });
                    }

                    var valueNames = key.GetValueNames();
                    bool hasDefault = false;
                    foreach (var valueName in valueNames)
                    {
                        // An empty value name is the key's default value; it is listed under the
                        // default label, and the flag stops a second default row being added.
                        if (string.IsNullOrEmpty(valueName))
                        {
                            hasDefault = true;
                        }

                        object rawValue = key.GetValue(valueName);
                        string value = rawValue?.ToString() ?? "";
                        string displayName = string.IsNullOrEmpty(valueName) ? Properties.Resources.LblDefault : valueName;

                        list.Add(new RegistryItem { Name = displayName, Data = value });
                    }

                    // When the key lists no default value, a default row is still put at the top,
                    // showing the not-set label if GetValue gives null.
                    if (!hasDefault)
                    {
                        object defaultVal = key.GetValue("");
                        string displayDefaultVal = defaultVal?.ToString() ?? Properties.Resources.LblValueNotSet;
                        list.Insert(0, new RegistryItem { Name = Properties.Resources.LblDefault, Data = displayDefaultVal });
                    }

                    return list;
                }
            });

            if (items == null)
            {
                MessageBox.Show(Properties.Resources.MsgRegistryPathNotFound, Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            RegistryDataGrid.ItemsSource = items;
            searchedHive = hiveName;
            searchedPath = path;
        }
        catch (System.Exception ex)
        {
            MessageBox.Show(string.Format(Properties.Resources.MsgErrorReadingRegistry, ex.Message), Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }

    private void SelectButton_Click(object sender, RoutedEventArgs e)
    {
        // With no row selected the click does nothing.
        if (RegistryDataGrid.SelectedItem is RegistryItem item)
        {
            // A subkey row names no value, so the dialog stays open.
            if (item.Data == Properties.Resources.LblFolder && item.Name.StartsWith('['))
            {
                MessageBox.Show(Properties.Resources.MsgPleaseSelectRegistryValue, Properties.Resources.ProductName, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            SelectedHive = searchedHive;
            SelectedPath = searchedPath;
            // The default row maps back to an empty value name; setting DialogResult closes a
            // window shown with ShowDialog.
            SelectedValueName = item.Name == Properties.Resources.LblDefault ? "" : item.Name;
            DialogResult = true;
        }
    }

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        DialogResult = false;
    }
}
