/*
 * Gates the flow on Apple's mobile device support: on Continue it asks which form of the Apple
 * mobile device component was found and picks the next page. A running service leads to device
 * selection, and so does a running process with iTunes open. The process without iTunes leads to a
 * page asking for iTunes. When nothing is found, the service is started if it is installed;
 * otherwise the user goes to the iTunes install page.
 */
using System.Windows;
using System.Windows.Controls;
using supervisionUI.iTunes;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for Requirements.xaml
    /// </summary>
    public partial class RequirementsPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RequirementsPage" /> class.
        /// </summary>
        public RequirementsPage()
        {
            Logger.Log("RequirementsPage()", LogLevel.INFO, ".ctor");
            InitializeComponent();
        }

        /// <summary>
        /// Continue_s the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            CheckITunesAndProceed();
        }

        /// <summary>
        /// Checks the i tunes and proceed.
        /// </summary>
        private void CheckITunesAndProceed()
        {
            var state = AppleMobileDeviceServiceCheck.AppleMobiledeviceServiceCheck();

            // The state is logged before branching so the chosen path can be traced from the log.
            Logger.Log(
                $"RequirementsPage::CheckITunesAndProceed() AppleMobileDeviceService check:{state}",
                LogLevel.INFO, "CheckITunesAndProceed");

            Page page = null;
            switch (state)
            {
                case AppleServiceInfo.PROCESS:
                    Logger.Log("RequirementsPage::CheckITunesAndProceed() AppleMobileDeviceProcess is running.. checking whether iTunes is running in background", LogLevel.INFO, "CheckITunesAndProceed");
                    var isITunesAppRunning = ITunesManager.IsITunesAppRunning();
                    Logger.Log("iTunes Running:" + isITunesAppRunning, LogLevel.INFO, "CheckITunesAndProceed");
                    // With only the process found, iTunes must also be running; otherwise the user
                    // goes to ITunesNotRunningPage, whose Continue rechecks it.
                    page = !isITunesAppRunning ? (Page)new ITunesNotRunningPage() : new SelectDevicePage();
                    break;
                case AppleServiceInfo.SERVICE:
                    Logger.Log("RequirementsPage::CheckITunesAndProceed() AppleMobileDeviceService is running.", LogLevel.INFO, "CheckITunesAndProceed");

                    page = new SelectDevicePage();
                    break;
                case AppleServiceInfo.NOT_FOUND:
                    // The service is installed but not running: a successful start goes to device
                    // selection, and a failed start falls back to the install page, just like a
                    // missing service.
                    if (ITunesManager.IsAppleMobileDeviceServiceExists())
                    {
                        if (ITunesManager.StartMobileDeviceService())
                        {
                            page = new SelectDevicePage();
                        }
                        else
                        {
                            Logger.Log("RequirementsPage::CheckITunesAndProceed() Unable to start AppleMobileDeviceService", LogLevel.INFO, "CheckITunesAndProceed");

                            page = new itunes_install();
                        }
                    }
                    else
                    {
                        page = new itunes_install();
                    }

                    break;
            }
            // page stays null for any state other than the three handled, and then the user
            // remains on this page.
            if (page != null)
            {
                NavigationService.Navigate(page);
            }
        }
    }
}
