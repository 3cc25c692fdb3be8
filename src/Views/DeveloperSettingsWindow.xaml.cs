/*
 * Code-behind that forwards clicks to a view model it creates and binds as DataContext. Selections
 * in the two list boxes move country items between the available and selected lists. Copy buttons
 * put the selected-country string or the UUID on the clipboard. Registry buttons set or remove the
 * UUID through DeveloperGuidRegistrationService and then refresh the view model's registry status.
 * Success is shown in a brief popup beside the clicked button, and failures appear in message
 * boxes.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Threading.Tasks;
using Google.Play.Games.PcDeveloper.Tool.Services;
using Google.Play.Games.PcDeveloper.Tool.ViewModels;

namespace Google.Play.Games.PcDeveloper.Tool.Views {
    public partial class DeveloperSettingsWindow : Window {
        /// <summary>
        /// One view model lives for the window's lifetime, and every handler reads and writes it.
        /// </summary>
        private readonly DeveloperSettingsViewModel _viewModel;

        public DeveloperSettingsWindow() {
            InitializeComponent();
            _viewModel = new DeveloperSettingsViewModel();
            DataContext = _viewModel;
        }

        private void ClearAvailableSearch_Click(object sender, RoutedEventArgs e) {
            _viewModel.AvailableSearchText = string.Empty;
        }

        private void ClearSelectedSearch_Click(object sender, RoutedEventArgs e) {
            _viewModel.SelectedSearchText = string.Empty;
        }

        private void MoveToSelected_Click(object sender, RoutedEventArgs e) {
            // The selection is copied into a list first, so the view model gets a snapshot rather
            // than the live SelectedItems collection, which can change while items move.
            var toMove = AvailableListBox.SelectedItems.Cast<CountryItem>().ToList();
            _viewModel.MoveToSelected(toMove);
        }

        private void MoveToAvailable_Click(object sender, RoutedEventArgs e) {
            var toMove = SelectedListBox.SelectedItems.Cast<CountryItem>().ToList();
            _viewModel.MoveToAvailable(toMove);
        }

        private void MoveAllToSelected_Click(object sender, RoutedEventArgs e) {
            _viewModel.MoveAllToSelected();
        }

        private void MoveAllToAvailable_Click(object sender, RoutedEventArgs e) {
            _viewModel.MoveAllToAvailable();
        }

        private void CopyCountries_Click(object sender, RoutedEventArgs e) {
            // Whitespace-only text counts as empty, so nothing is copied and no popup appears.
            if (string.IsNullOrWhiteSpace(_viewModel.SelectedCountriesString)) {
                return;
            }

            Clipboard.SetText(_viewModel.SelectedCountriesString);
            ShowNotification("Copied!", sender as Button);
        }

        private void GenerateButton_Click(object sender, RoutedEventArgs e) {
            _viewModel.GenerateNewGuid();
        }

        private void CopyButton_Click(object sender, RoutedEventArgs e) {
            // Unlike the country copy, only null or empty is rejected, so a whitespace UUID is
            // still copied.
            if (!string.IsNullOrEmpty(_viewModel.Uuid)) {
                Clipboard.SetText(_viewModel.Uuid);
                ShowNotification("Copied!", sender as Button);
            }
        }

        private void SetRegistry_Click(object sender, RoutedEventArgs e) {
            var uuid = _viewModel.Uuid;
            // An empty UUID is ignored silently, with no message.
            if (string.IsNullOrEmpty(uuid)) {
                return;
            }

            // The parsed Guid is discarded, and the original text, as typed, is what gets
            // registered.
            if (!Guid.TryParse(uuid, out _)) {
                MessageBox.Show("The provided UUID is not in a valid format. Please generate or enter a valid UUID.",
                                "Invalid UUID",
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning);
                return;
            }

            try {
                // A new service is created per click, and no state is kept between calls.
                var registrationService = new DeveloperGuidRegistrationService();
                if (registrationService.TrySetGuid(uuid)) {
                    // The status is re-read only after success, so the view matches the registry.
                    _viewModel.CheckRegistryStatus();
                    ShowNotification("Registry Set!", sender as Button);
                } else {
                    MessageBox.Show("Registry update failed", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            } catch (System.ComponentModel.Win32Exception) {
                MessageBox.Show("Registry update was cancelled or denied.", "UAC Cancelled", MessageBoxButton.OK, MessageBoxImage.Information);
            } catch (Exception ex) {
                MessageBox.Show($"An error occurred: {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void DeregisterRegistry_Click(object sender, RoutedEventArgs e) {
            try {
                var registrationService = new DeveloperGuidRegistrationService();
                // Same flow as setting, but with no UUID check, since nothing is passed in.
                if (registrationService.TryDeregisterGuid()) {
                    _viewModel.CheckRegistryStatus();
                    ShowNotification("Registry Deregistered!", sender as Button);
                } else {
                    MessageBox.Show("Registry update failed", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            } catch (System.ComponentModel.Win32Exception) {
                MessageBox.Show("Registry update was cancelled or denied.", "UAC Cancelled", MessageBoxButton.OK, MessageBoxImage.Information);
            } catch (Exception ex) {
                MessageBox.Show($"An error occurred: {ex.Message}", "Error", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The caller doesn't wait for this. Because all calls share one popup, a second call 1 s
        /// after the first retargets it, and the first call's timer closes it at 1.5 s.
        /// </summary>
        private async void ShowNotification(string message, Button? target) {
            // The target is null when the sender isn't a Button, and then no popup is shown.
            if (target == null) return;

            NotificationText.Text = message;
            NotificationPopup.PlacementTarget = target;
            NotificationPopup.IsOpen = true;

            // The await resumes on the UI thread, so closing the popup afterwards is allowed.
            await Task.Delay(1500);

            NotificationPopup.IsOpen = false;
        }
    }
}
