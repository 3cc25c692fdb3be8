/*
 * Shows the terms of use as a modal dialog: Accept sets IsAccepted and a true dialog result, Close
 * gives false, and links open outside the window.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace Google.Play.Games.PcDeveloper.Tool.Views;

public partial class TermsOfUseWindow : Window
{
	public bool IsAccepted { get; private set; } = false;

	public TermsOfUseWindow()
	{
		InitializeComponent();
	}

	private void Hyperlink_RequestNavigate(object? sender, RequestNavigateEventArgs e)
	{
		// UseShellExecute makes the system open the link's address in its default handler.
		Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
		e.Handled = true;
	}

	private void AcceptButton_Click(object sender, RoutedEventArgs e)
	{
		IsAccepted = true;
		DialogResult = true;
		Close();
	}

	private void CloseButton_Click(object sender, RoutedEventArgs e)
	{
		DialogResult = false;
		Close();
	}
}
