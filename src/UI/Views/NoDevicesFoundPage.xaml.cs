using System;
using System.Windows;
using System.Windows.Controls;
using supervisionUI.Extensions;
using supervisionUI.IMobileDevice.Models;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for NoDevicesFound.xaml
    /// </summary>
    public partial class NoDevicesFoundPage
    {
        private readonly IMobileDevice.IMobileDevice _IMobileDevice = supervisionUI.IMobileDevice.IMobileDevice.Instance;

        /// <summary>
        /// Initializes a new instance of the <see cref="NoDevicesFoundPage" /> class.
        /// </summary>
        public NoDevicesFoundPage()
        {
            Logger.Log("NoDevicesFoundPage()", LogLevel.INFO, ".ctor");
            InitializeComponent();
            // Subscribing in Loaded and unsubscribing in Unloaded keeps the shared singleton's
            // event from holding this page. It also stops the page from navigating after it has
            // left the frame. A page shown again from the journal subscribes again.
            this.Loaded += NoDevicesFoundPageLoaded;
            this.Unloaded += NoDevicesFoundPageUnloaded;
        }

        /// <summary>
        /// Handles the Unloaded event of the NoDevicesFoundPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void NoDevicesFoundPageUnloaded(object sender, RoutedEventArgs e)
        {
            _IMobileDevice.DeviceEvent -= IMobileDeviceEvent;
        }


        /// <summary>
        /// Handles the Loaded event of the NoDevicesFoundPage control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void NoDevicesFoundPageLoaded(object sender, RoutedEventArgs e)
        {
            _IMobileDevice.DeviceEvent += IMobileDeviceEvent;
        }

        /// <summary>
        /// IMobiles the device event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="IDeviceEvent"/> instance containing the event data.</param>
        private void IMobileDeviceEvent(object sender, IDeviceEvent e)
        {
            // Device events may be raised off the UI thread. Invoke marshals LoadDevices onto the
            // dispatcher and blocks the raising thread until it finishes.
            this.Dispatcher.Invoke(new Action(LoadDevices));
        }

        /// <summary>
        /// Continues the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void ContinueClicked(object sender, RoutedEventArgs e)
        {
            // This does the same check as LoadDevices, for when the user presses Continue before
            // any event fires.
            if (!_IMobileDevice.GetDeviceList().IsEmpty())
            {
                NavigationService.Navigate(new SelectDevicePage());
            }
        }

        /// <summary>
        /// Loads the devices.
        /// </summary>
        private void LoadDevices()
        {
            //// Judge device list empty

            if (!_IMobileDevice.GetDeviceList().IsEmpty())
            {
                // Any device event leads to a check, and the page moves on as soon as the list
                // holds at least one device.
                NavigationService.Navigate(new SelectDevicePage());
            }
        }
    }
}
