// Stand-in for iMobileDevice-net's Lockdown API (see LibiMobileDevice.cs): values come from the
// device's file, and the only service a device offers is MCInstall.
using System;
using iMobileDevice.iDevice;
using iMobileDevice.Plist;

namespace iMobileDevice.Lockdown
{
    public enum LockdownError
    {
        Success = 0,
        UnknownError = -256
    }

    public static class LockdownErrorExtensions
    {
        public static void ThrowOnError(this LockdownError value)
        {
            if (value != LockdownError.Success)
            {
                throw new InvalidOperationException("Lockdown error: " + value);
            }
        }
    }

    public class LockdownClientHandle : IDisposable
    {
        internal LockdownClientHandle(string udid)
        {
            Udid = udid;
        }

        internal string Udid { get; }

        public void Dispose()
        {
        }
    }

    public class LockdownServiceDescriptorHandle : IDisposable
    {
        public void Dispose()
        {
        }
    }

    public class LockdownApi
    {
        /// <summary>
        /// This stub never fails and does no pairing. The real handshake validates pairing with the
        /// device and can fail.
        /// </summary>
        public LockdownError lockdownd_client_new_with_handshake(iDeviceHandle device, out LockdownClientHandle client, string label)
        {
            client = new LockdownClientHandle(device.Udid);
            return LockdownError.Success;
        }

        public LockdownError lockdownd_get_device_name(LockdownClientHandle client, out string deviceName)
        {
            PlistHandle value;
            var error = lockdownd_get_value(client, null, "DeviceName", out value);
            deviceName = value?.Value as string;
            return error;
        }

        public LockdownError lockdownd_get_value(LockdownClientHandle client, string domain, string key, out PlistHandle value)
        {
            var values = DeviceFiles.Read(client.Udid);
            string text = null;
            if (values == null || !values.TryGetValue(domain == null ? key : domain + "/" + key, out text))
            {
                value = null;
                return LockdownError.UnknownError;
            }
            value = new PlistHandle(text == "true" || text == "false" ? (object)(text == "true") : text);
            return LockdownError.Success;
        }

        /// <summary>
        /// Only MCInstall starts in this stub. The real call asks the device's lockdownd for any
        /// named service.
        /// </summary>
        public LockdownError lockdownd_start_service(LockdownClientHandle client, string identifier, out LockdownServiceDescriptorHandle service)
        {
            service = identifier == "com.apple.mobile.MCInstall" ? new LockdownServiceDescriptorHandle() : null;
            return service == null ? LockdownError.UnknownError : LockdownError.Success;
        }
    }
}
