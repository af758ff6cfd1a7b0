using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for ConfirmSupervisePage.xaml
    /// </summary>
    public partial class ConfirmSupervisePage
    {
        public IMobileDevice.Models.IDevice Device { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ConfirmSupervisePage" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public ConfirmSupervisePage(IMobileDevice.Models.IDevice device)
        {
            Logger.Log("ConfirmSupervisePage()", LogLevel.INFO, ".ctor");
            this.Device = device;
            InitializeComponent();
            // This must run after InitializeComponent, because imageDevice exists only once the
            // XAML is loaded.
            BindImageSource();
        }

        /// <summary>
        /// Continues the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ContinueClicked(object sender, RoutedEventArgs e)
        {
            // The same device object chosen earlier is handed on, without re-reading it.
            NavigationService.Navigate(new SuperviseProgressPage(Device));
        }


        /// <summary>
        /// Backs the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void BackClicked(object sender, RoutedEventArgs e)
        {
            // Back builds a new SelectDevicePage instead of returning through the journal, so the
            // device list is loaded again.
            NavigationService.Navigate(new SelectDevicePage());
        }

        /// <summary>
        /// Binds the image source.
        /// </summary>
        private void BindImageSource()
        {
            // Each device type gets its own image and fixed size in device-independent units. Any
            // other type leaves the image empty and unsized.
            switch (Device.DeviceType)
            {
                case IMobileDevice.Models.IDeviceType.iPhone:
                    imageDevice.Width = 49;
                    imageDevice.Height = 95;
                    imageDevice.Source = new BitmapImage(new Uri("pack://application:,,,/Images/iphone-big.png"));
                    break;
                case IMobileDevice.Models.IDeviceType.iPad:
                    imageDevice.Width = 64;
                    imageDevice.Height = 92;
                    imageDevice.Source = new BitmapImage(new Uri("pack://application:,,,/Images/i-pad-device.png"));
                    break;
                case IMobileDevice.Models.IDeviceType.iPod:
                    imageDevice.Width = 44;
                    imageDevice.Height = 93;
                    imageDevice.Source = new BitmapImage(new Uri("pack://application:,,,/Images/i-pod-big.png"));
                    break;
                default:
                    break;
            }
        }
    }
}
