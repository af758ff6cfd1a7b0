using System.Windows;
using System.Windows.Controls;
using supervisionUI.IMobileDevice.Models;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for EnableBackupEncryption.xaml
    /// </summary>
    public partial class EnableBackupEncryptionPage
    {
        private IDevice Device;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnableBackupEncryptionPage" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public EnableBackupEncryptionPage(IDevice device)
        {
            Logger.Log("EnableBackupEncryptionPage()", LogLevel.INFO, ".ctor");
            this.Device = device;
            InitializeComponent();
        }


        /// <summary>
        /// Continues the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ContinueClicked(object sender, RoutedEventArgs e)
        {
            // Without a device the flow cannot continue, so selection starts over.
            if (Device == null)
            {
                this.NavigationService.Navigate(new SelectDevicePage());
            }
            else
            {
                // Routing uses the FindMyIPhoneEnabled value held in the stored device object,
                // without querying the device again.
                if (Device.FindMyIPhoneEnabled)
                {
                    this.NavigationService.Navigate(new DisableFindMyIPhonePage(Device));
                }
                else
                {
                    this.NavigationService.Navigate(new ConfirmSupervisePage(Device));
                }
            }
        }
    }
}
