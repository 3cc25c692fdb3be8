/*
 * Runs the start window, whose buttons close it or open the bundle generator or the developer
 * settings window as modal dialogs it owns.
 */
using System.Windows;
using Google.Play.Games.PcDeveloper.Tool.Properties;

namespace Google.Play.Games.PcDeveloper.Tool.Views
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
        }

        private void BtnClose_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnGenerateInstallerBundle_OnClick(object sender, RoutedEventArgs e)
        {
            // The recommendation is shown before the generator opens, and ShowDialog blocks until
            // the generator closes.
            MessageBox.Show(Properties.Resources.MBInstallRecommendationText,
                Properties.Resources.ProductName, MessageBoxButton.OK,
                MessageBoxImage.Information);
            var dmiWindow = new DmiBundleGeneratorWindow();
            dmiWindow.Owner = this;
            dmiWindow.ShowDialog();
        }

        private void BtnPcOnboarding_OnClick(object sender, RoutedEventArgs e)
        {
            var developerSettingsWindow = new DeveloperSettingsWindow();
            developerSettingsWindow.Owner = this;
            developerSettingsWindow.ShowDialog();
        }
    }
}
