using System.Windows;
using System.Windows.Controls;
using supervisionUI.Utils;

namespace supervisionUI.UI.Views
{
    public partial class InsufficientBatteryOnWindowsPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsufficientBatteryOnWindowsPage" /> class.
        /// </summary>
        public InsufficientBatteryOnWindowsPage()
        {
            Logger.Log("InsufficientBatteryOnWindowsPage()", LogLevel.INFO, ".ctor");
            InitializeComponent();
        }

        /// <summary>
        /// Gotits the click.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void GotItClick(object sender, RoutedEventArgs e)
        {
            Logger.Log("", LogLevel.INFO, "GotItClick");
            // Power is checked again on every click. The page stays until the computer charges,
            // has no battery, or reaches at least 20%.
            if (WindowsUtils.IsWindowsPowerSufficient())
            {
                NavigationService.Navigate(new SelectDevicePage());
            }
        }
    }
}
