using System.Windows;
using System.Windows.Controls;
using supervisionUI.iTunes;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for ITunesNotRunningPage.xaml
    /// </summary>
    public partial class ITunesNotRunningPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ITunesNotRunningPage" /> class.
        /// </summary>
        public ITunesNotRunningPage()
        {
            Logger.Log("ITunesNotRunningPage()", LogLevel.INFO, ".ctor");
            InitializeComponent();
        }

        /// <summary>
        /// Continue_s the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            // Continue does nothing until the media app is running. The user stays here and can
            // retry as often as needed.
            if (ITunesManager.IsITunesAppRunning())
            {
                NavigationService.Navigate(new SelectDevicePage());
            }
        }
    }
}
