// Stand-in for iMobileDevice-net's iDevice API (see LibiMobileDevice.cs): the attached devices are
// the files in the devices folder, and a file created or deleted there is a device event.
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace iMobileDevice.iDevice
{
    /// <summary>
    /// An empty body here, whereas the real handle frees its native device when disposed.
    /// </summary>
    public enum iDeviceError
    {
        Success = 0,
        NoDevice = -3
    }

    public static class iDeviceErrorExtensions
    {
        public static void ThrowOnError(this iDeviceError value)
        {
            if (value != iDeviceError.Success)
            {
                throw new InvalidOperationException("iDevice error: " + value);
            }
        }
    }

    public class iDeviceHandle : IDisposable
    {
        internal iDeviceHandle(string udid)
        {
            Udid = udid;
        }

        internal string Udid { get; }

        public void Dispose()
        {
        }
    }

    public struct iDeviceEvent
    {
        internal iDeviceEvent(string udid)
        {
            udidString = udid;
        }

        public string udidString { get; }
    }

    public delegate void iDeviceEventCallBack(ref iDeviceEvent e, IntPtr userData);

    public class iDeviceApi
    {
        private FileSystemWatcher watcher;

        public iDeviceError idevice_get_device_list(out ReadOnlyCollection<string> devices, ref int count)
        {
            devices = Directory.GetFiles(DeviceFiles.Folder, "*.txt").Select(Path.GetFileNameWithoutExtension).ToList().AsReadOnly();
            count = devices.Count;
            // Zero device files give NoDevice here, whereas libimobiledevice reports success with
            // a zero count when usbmuxd answers but nothing is attached.
            return count == 0 ? iDeviceError.NoDevice : iDeviceError.Success;
        }

        public iDeviceError idevice_new(out iDeviceHandle device, string udid)
        {
            device = File.Exists(DeviceFiles.PathOf(udid)) ? new iDeviceHandle(udid) : null;
            return device == null ? iDeviceError.NoDevice : iDeviceError.Success;
        }

        public iDeviceError idevice_event_subscribe(iDeviceEventCallBack callback, IntPtr userData)
        {
            FileSystemEventHandler raise = (sender, e) =>
            {
                var deviceEvent = new iDeviceEvent(Path.GetFileNameWithoutExtension(e.Name));
                callback(ref deviceEvent, userData);
            };
            watcher = new FileSystemWatcher(DeviceFiles.Folder, "*.txt");
            watcher.Created += raise;
            watcher.Deleted += raise;
            watcher.EnableRaisingEvents = true;
            return iDeviceError.Success;
        }
    }
}
