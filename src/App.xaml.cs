/*
 * Gates startup on terms-of-use acceptance: a settings store under the user's local app data
 * records acceptance, a decline ends the app, and otherwise the main window opens.
 */
using System;
using System.IO;
using System.Windows;
using Google.Play.Games.PcDeveloper.Tool.Services;
using Google.Play.Games.PcDeveloper.Tool.Views;

namespace Google.Play.Games.PcDeveloper.Tool {
    public partial class App : Application {
        private void Application_Startup(object sender, StartupEventArgs e) {
            // Manage ShutdownMode manually
            this.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            var appDataPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
                "Google",
                "Play PC Developer Tool");
            var settingsManager = new SettingsManager(appDataPath);

            if (!settingsManager.IsTermsOfUseAccepted()) {
                var termsWindow = new TermsOfUseWindow();
                // A null or false dialog result, or closing without accepting, counts as a
                // decline.
                if (termsWindow.ShowDialog() == true && termsWindow.IsAccepted) {
                    settingsManager.AcceptTermsOfUse();
                } else {
                    // User declined, exit the application
                    this.Shutdown();
                    return;
                }
            }

            // Terms accepted or just accepted, proceed to show MainWindow
            var mainWindow = new MainWindow();
            this.MainWindow = mainWindow;
            // Restored only after MainWindow is set, so closing that window now ends the app.
            this.ShutdownMode = ShutdownMode.OnLastWindowClose;
            mainWindow.Show();
        }
    }
}
