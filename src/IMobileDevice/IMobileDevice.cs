/*
 * Wraps the native device library as one shared instance that re-raises device attach and detach
 * callbacks as DeviceEvent, lists attached devices with their name, class and Find My state, and
 * supervises a device. Both listing and supervising go through Connect, which opens the device,
 * performs the lockdown handshake, runs the given work and then disposes both handles. Native
 * errors become exceptions through ThrowOnError; the one exception is that having no devices gives
 * an empty list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using iMobileDevice;
using iMobileDevice.iDevice;
using iMobileDevice.Lockdown;
using iMobileDevice.Plist;
using iMobileDevice.PropertyListService;
using supervisionUI.IMobileDevice.Models;

namespace supervisionUI.IMobileDevice
{
    /// <summary>
    /// Lists the connected devices, tells when they come and go, and supervises them.
    /// </summary>
    public class IMobileDevice
    {
        /// <summary>
        /// Sent as the client label in every lockdown handshake that Connect makes.
        /// </summary>
        private const string Label = "supervisionUI";
        private const string MCInstallService = "com.apple.mobile.MCInstall";

        /// <summary>
        /// Creating the instance subscribes to device events, so every user shares one
        /// subscription.
        /// </summary>
        public static IMobileDevice Instance { get; } = new IMobileDevice();

        public event EventHandler<IDeviceEvent> DeviceEvent;

        private readonly iDeviceApi idevice = LibiMobileDevice.Instance.iDevice;
        private readonly LockdownApi lockdown = LibiMobileDevice.Instance.Lockdown;
        private readonly PlistApi plist = LibiMobileDevice.Instance.Plist;
        private readonly PropertyListServiceApi propertyListService = LibiMobileDevice.Instance.PropertyListService;

        // The native library holds only a pointer to the callback, so the delegate is kept here.
        private readonly iDeviceEventCallBack eventCallBack;

        private IMobileDevice()
        {
            eventCallBack = OnDeviceEvent;
            // This runs in a static initializer, so a failure surfaces as a
            // TypeInitializationException on first use of Instance.
            idevice.idevice_event_subscribe(eventCallBack, IntPtr.Zero).ThrowOnError();
        }

        private void OnDeviceEvent(ref iDeviceEvent e, IntPtr userData)
        {
            // Only the UDID is passed on, and the event does not say whether the device came or
            // went, so a subscriber has to re-read the device list.
            DeviceEvent?.Invoke(this, new IDeviceEvent(e.udidString));
        }

        /// <summary>
        /// Gets the connected devices.
        /// </summary>
        public List<IDevice> GetDeviceList()
        {
            var devices = new List<IDevice>();
            ReadOnlyCollection<string> udids;
            var count = 0;
            var error = idevice.idevice_get_device_list(out udids, ref count);
            // NoDevice is not a failure here; any other error throws.
            if (error == iDeviceError.NoDevice)
            {
                return devices;
            }
            error.ThrowOnError();

            foreach (var udid in udids)
            {
                // Each device gets its own connection. If reading any one device throws, the whole
                // listing is abandoned.
                Connect(udid, (device, client) => devices.Add(ReadDevice(udid, client)));
            }
            return devices;
        }

        /// <summary>
        /// Makes the device supervised through its MCInstall service.
        /// </summary>
        /// <param name="device">The device.</param>
        public void Supervise(IDevice device)
        {
            Connect(device.UniqueDeviceID, (handle, client) =>
            {
                LockdownServiceDescriptorHandle service;
                PropertyListServiceClientHandle mcInstall;
                PlistHandle reply;
                string status;
                lockdown.lockdownd_start_service(client, MCInstallService, out service).ThrowOnError();
                using (service)
                {
                    propertyListService.property_list_service_client_new(handle, service, out mcInstall).ThrowOnError();
                    using (mcInstall)
                    using (var request = plist.plist_new_dict())
                    {
                        // This dictionary is not disposed on its own. Once it is set into request,
                        // libplist frees it along with request.
                        var cloudConfiguration = plist.plist_new_dict();
                        // The library's boolean takes a char, where 1 means true.
                        plist.plist_dict_set_item(cloudConfiguration, "IsSupervised", plist.plist_new_bool((char)1));
                        plist.plist_dict_set_item(request, "RequestType", plist.plist_new_string("SetCloudConfiguration"));
                        plist.plist_dict_set_item(request, "CloudConfiguration", cloudConfiguration);
                        propertyListService.property_list_service_send_xml_plist(mcInstall, request).ThrowOnError();
                        // reply is declared outside the using blocks so that it can be read after
                        // the service connection is closed.
                        propertyListService.property_list_service_receive_plist(mcInstall, out reply).ThrowOnError();
                    }
                }
                using (reply)
                {
                    plist.plist_get_string_val(plist.plist_dict_get_item(reply, "Status"), out status);
                }
                // Any other status, such as "Error", fails supervision, and the status is carried
                // in the exception message.
                if (status != "Acknowledged")
                {
                    throw new InvalidOperationException("The device did not accept supervision: " + status);
                }
            });
        }

        /// <summary>
        /// Opens the device and a lockdown session on it for the work, then closes both.
        /// </summary>
        private void Connect(string udid, Action<iDeviceHandle, LockdownClientHandle> work)
        {
            iDeviceHandle device;
            LockdownClientHandle client;
            // A device unplugged since it was listed fails here and throws.
            idevice.idevice_new(out device, udid).ThrowOnError();
            using (device)
            {
                lockdown.lockdownd_client_new_with_handshake(device, out client, Label).ThrowOnError();
                // The nesting disposes the lockdown client before the device handle it was opened
                // on.
                using (client)
                {
                    work(device, client);
                }
            }
        }

        private IDevice ReadDevice(string udid, LockdownClientHandle client)
        {
            string name;
            string deviceClass;
            // A char, because the library's bool getter writes 0 or 1 into it by reference.
            var findMyIPhone = (char)0;
            lockdown.lockdownd_get_device_name(client, out name).ThrowOnError();
            // A null domain reads the global domain.
            using (var value = GetValue(client, null, "DeviceClass"))
            {
                plist.plist_get_string_val(value, out deviceClass);
            }
            using (var value = GetValue(client, "com.apple.fmip", "IsAssociated"))
            {
                plist.plist_get_bool_val(value, ref findMyIPhone);
            }

            // For example, DeviceClass "iPad" with IsAssociated true gives DeviceType iPad and
            // FindMyIPhoneEnabled true.
            return new IDevice
            {
                UniqueDeviceID = udid,
                DeviceName = name,
                DeviceType = ToDeviceType(deviceClass),
                FindMyIPhoneEnabled = findMyIPhone != 0
            };
        }

        /// <summary>
        /// A key the device lacks throws here. The caller owns the returned handle and disposes it.
        /// </summary>
        private PlistHandle GetValue(LockdownClientHandle client, string domain, string key)
        {
            PlistHandle value;
            lockdown.lockdownd_get_value(client, domain, key, out value).ThrowOnError();
            return value;
        }

        private static IDeviceType ToDeviceType(string deviceClass)
        {
            // Matching is exact, so "iphone" or any other class gives Unknown.
            switch (deviceClass)
            {
                case "iPhone":
                    return IDeviceType.iPhone;
                case "iPad":
                    return IDeviceType.iPad;
                case "iPod":
                    return IDeviceType.iPod;
                default:
                    return IDeviceType.Unknown;
            }
        }
    }
}
