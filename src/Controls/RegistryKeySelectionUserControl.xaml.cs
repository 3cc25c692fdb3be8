/*
 * WPF control for entering a registry location: a key, a value name, an optional launcher path and
 * arguments, a UAC checkbox, and error messages. Its string and bool properties read and write the
 * named child controls directly, and the error setters also show or hide their text blocks.
 * ShowAdditionalFields shows or collapses the launcher path and arguments fields through a change
 * callback. The select button opens a RegistryValueSelector dialog and, if the user confirms,
 * copies the chosen key and value name into the text boxes.
 */
using Google.Play.Games.PcDeveloper.Tool.Configs;
using Google.Play.Games.PcDeveloper.Tool.Services;
using Google.Play.Games.PcDeveloper.Tool.ViewModels;
using Google.Play.Games.PcDeveloper.Tool.Views;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace Google.Play.Games.PcDeveloper.Tool.Controls
{
    /// <summary>
    /// Interaction logic for RegistryKeySelectionUserControl.xaml
    /// </summary>
    public partial class RegistryKeySelectionUserControl : UserControl
    {
        /// <summary>
        /// The header defaults to the installation-folder registry details label from resources, so
        /// other uses must set HeaderTitle.
        /// </summary>
        public static readonly DependencyProperty HeaderTitleProperty =
            DependencyProperty.Register("HeaderTitle", typeof(string), typeof(RegistryKeySelectionUserControl),
                new PropertyMetadata(Properties.Resources.LblInstallationFolderRegistryDetails));

        public string HeaderTitle
        {
            get { return (string)GetValue(HeaderTitleProperty); }
            set { SetValue(HeaderTitleProperty, value); }
        }

        /// <summary>
        /// The callback runs only when the value changes, so at the default false the four fields
        /// keep the visibility the XAML gives them until the property is set.
        /// </summary>
        public static readonly DependencyProperty ShowAdditionalFieldsProperty =
            DependencyProperty.Register("ShowAdditionalFields", typeof(bool), typeof(RegistryKeySelectionUserControl),
                new PropertyMetadata(false, OnShowAdditionalFieldsChanged));

        public bool ShowAdditionalFields
        {
            get { return (bool)GetValue(ShowAdditionalFieldsProperty); }
            set { SetValue(ShowAdditionalFieldsProperty, value); }
        }

        private static void OnShowAdditionalFieldsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The pattern check skips any other kind of object passed to the callback.
            if (d is RegistryKeySelectionUserControl control)
            {
                // Collapsed rather than Hidden, so hidden fields take up no layout space.
                var visibility = (bool)e.NewValue ? Visibility.Visible : Visibility.Collapsed;
                control.LauncherPathLabel.Visibility = visibility;
                control.LauncherPathTextBox.Visibility = visibility;
                control.ArgumentsLabel.Visibility = visibility;
                control.ArgumentsTextBox.Visibility = visibility;
            }
        }

        public RegistryKeySelectionUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// These are plain CLR wrappers over the text boxes, not dependency properties, so they
        /// cannot be used as binding targets.
        /// </summary>
        public string RegistryKey
        {
            get { return RegistryKeyTextBox.Text; }
            set { RegistryKeyTextBox.Text = value; }
        }

        public string ValueName
        {
            get { return ValueNameTextBox.Text; }
            set { ValueNameTextBox.Text = value; }
        }

        public string LauncherPath
        {
            get { return LauncherPathTextBox.Text; }
            set { LauncherPathTextBox.Text = value; }
        }

        public string Arguments
        {
            get { return ArgumentsTextBox.Text; }
            set { ArgumentsTextBox.Text = value; }
        }

        public bool PromptsForUac
        {
            // IsChecked is a nullable bool, and an indeterminate (null) state is read as false.
            get { return PromptsForUacCheckBox.IsChecked ?? false; }
            set { PromptsForUacCheckBox.IsChecked = value; }
        }

        public string RegistryKeyError
        {
            get { return RegistryKeyErrorTextBlock.Text; }
            set
            {
                RegistryKeyErrorTextBlock.Text = value;
                // Assigning null or an empty string both clears the message and collapses the
                // block, so either one works to reset an error.
                RegistryKeyErrorTextBlock.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public string LauncherPathError
        {
            get { return LauncherPathErrorTextBlock.Text; }
            set
            {
                LauncherPathErrorTextBlock.Text = value;
                LauncherPathErrorTextBlock.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        public string UacError
        {
            get { return UacErrorTextBlock.Text; }
            set
            {
                UacErrorTextBlock.Text = value;
                UacErrorTextBlock.Visibility = string.IsNullOrEmpty(value) ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private void SelectButton_Click(object sender, RoutedEventArgs e)
        {
            var dialog = new RegistryValueSelector();
            // Setting the owner ties the modal dialog to the window that hosts this control.
            dialog.Owner = Window.GetWindow(this);

            // ShowDialog returns a nullable bool, and only true counts; cancelling or closing
            // leaves both text boxes unchanged.
            if (dialog.ShowDialog() == true)
            {
                // The hive and path are joined with a single backslash, so a hive
                // "HKEY_CURRENT_USER" and path "Software\Game" give
                // "HKEY_CURRENT_USER\Software\Game".
                RegistryKeyTextBox.Text = dialog.SelectedHive + "\\" + dialog.SelectedPath;
                ValueNameTextBox.Text = dialog.SelectedValueName;
            }
        }
    }
}
