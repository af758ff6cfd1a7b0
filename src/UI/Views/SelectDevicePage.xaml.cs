using System;
using System.Windows;
using System.Windows.Controls;
using supervisionUI.Extensions;
using supervisionUI.IMobileDevice.Models;
using supervisionUI.Utils;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for SelectDevicePage.xaml
    /// </summary>
    public partial class SelectDevicePage
    {
        private readonly IMobileDevice.IMobileDevice _IMobileDevice = supervisionUI.IMobileDevice.IMobileDevice.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectDevicePage" /> class.
        /// </summary>
        public SelectDevicePage()
        {
            Logger.Log("SelectDevicePage()", LogLevel.INFO, ".ctor");
            InitializeComponent();
            // As on NoDevicesFoundPage, the shared singleton's event is held only while the page
            // is in the frame.
            this.Loaded += SelectDevicePageLoaded;
            this.Unloaded += SelectDevicePageUnloaded;
        }

        private void SelectDevicePageUnloaded(object sender, RoutedEventArgs e)
        {
            _IMobileDevice.DeviceEvent -= IMobileDeviceEvent;
        }

        private void SelectDevicePageLoaded(object sender, RoutedEventArgs e)
        {
            _IMobileDevice.DeviceEvent += IMobileDeviceEvent;
            LoadDevices();
        }

        private void IMobileDeviceEvent(object sender, IDeviceEvent e)
        {
            this.Dispatcher.Invoke(new Action(LoadDevices));
        }

        /// <summary>
        /// Shows the connected devices, or NoDevicesFoundPage when there are none.
        /// </summary>
        private void LoadDevices()
        {
            var devices = _IMobileDevice.GetDeviceList();
            if (devices.IsEmpty())
            {
                NavigationService.Navigate(new NoDevicesFoundPage());
                return;
            }
            listDevices.ItemsSource = devices;
        }

        /// <summary>
        /// Continues with the chosen device, once the computer's battery suffices.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ContinueClicked(object sender, RoutedEventArgs e)
        {
            var device = listDevices.SelectedItem as IDevice;
            if (device == null)
            {
                return;
            }
            if (!WindowsUtils.IsWindowsPowerSufficient())
            {
                NavigationService.Navigate(new InsufficientBatteryOnWindowsPage());
            }
            else
            {
                NavigationService.Navigate(new EnableBackupEncryptionPage(device));
            }
        }
    }
}
