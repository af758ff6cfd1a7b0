/*
 * Shown while a device still has Find My iPhone on. Clicking Got it looks the device up again by
 * unique ID in the current device list. A device that has vanished sends the user back to device
 * selection. One that now reports the feature off goes on to the supervise confirmation page.
 * Otherwise the page stays.
 */
using System.Windows;
using System.Windows.Controls;
using supervisionUI.IMobileDevice.Models;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for DisableFindMyIPhone.xaml
    /// </summary>
    public partial class DisableFindMyIPhonePage
    {
        private readonly IMobileDevice.IMobileDevice _IMobileDevice = supervisionUI.IMobileDevice.IMobileDevice.Instance;
        private IDevice Device;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisableFindMyIPhonePage" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public DisableFindMyIPhonePage(IDevice device)
        {
            Logger.Log("DisableFindMyIPhonePage()", LogLevel.INFO, ".ctor");
            this.Device = device;
            InitializeComponent();
        }


        private void GotitClicked(object sender, RoutedEventArgs e)
        {
            // A fresh list is read so the flag reflects the device now, not the copy passed to the
            // constructor.
            var _device = _IMobileDevice.GetDeviceList().Find(device => device.UniqueDeviceID == Device.UniqueDeviceID);
            if (_device == null)
            {
                this.NavigationService.Navigate(new SelectDevicePage());
                return;
            }
            else
            {
                if (!_device.FindMyIPhoneEnabled)
                {
                    this.NavigationService.Navigate(new ConfirmSupervisePage(_device));
                }
                else
                {
                    return;
                }
            }
        }
    }
}
