// Stand-in for the iMobileDevice-net package and for the iOS devices it reaches, neither of which
// these machines have. It holds only the members that supervisionUI calls, under the package's
// names, so that src/IMobileDevice compiles unchanged against the real package.
// A device is a file <UDID>.txt in the folder named by the environment variable
// IMOBILEDEVICE_DEVICES, else "devices" beside the program: one key=value line per lockdown value,
// a key outside the global domain written domain/key; true and false are booleans, any other value
// a string. For example:
//   DeviceName=Office iPhone
//   DeviceClass=iPhone
//   com.apple.fmip/IsAssociated=true
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace iMobileDevice
{
    public static class NativeLibraries
    {
        /// <summary>
        /// Nothing native to load here: makes sure the devices folder exists.
        /// </summary>
        public static void Load()
        {
            Directory.CreateDirectory(DeviceFiles.Folder);
        }
    }

    public class LibiMobileDevice
    {
        public static LibiMobileDevice Instance { get; } = new LibiMobileDevice();

        public iDevice.iDeviceApi iDevice { get; } = new iDevice.iDeviceApi();

        public Lockdown.LockdownApi Lockdown { get; } = new Lockdown.LockdownApi();

        public Plist.PlistApi Plist { get; } = new Plist.PlistApi();

        public PropertyListService.PropertyListServiceApi PropertyListService { get; } = new PropertyListService.PropertyListServiceApi();
    }

    /// <summary>
    /// The device files.
    /// </summary>
    internal static class DeviceFiles
    {
        public static string Folder =>
            Environment.GetEnvironmentVariable("IMOBILEDEVICE_DEVICES")
            ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices");

        public static string PathOf(string udid) => Path.Combine(Folder, udid + ".txt");

        /// <summary>
        /// Reads the device's values by key, or null when the device is not attached.
        /// </summary>
        public static Dictionary<string, string> Read(string udid)
        {
            if (!File.Exists(PathOf(udid)))
            {
                return null;
            }
            var values = new Dictionary<string, string>();
            foreach (var line in File.ReadAllLines(PathOf(udid)).Where(line => line.Contains("=")))
            {
                values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            }
            return values;
        }

        /// <summary>
        /// Sets one value in the device's file, replacing an earlier line of that key.
        /// </summary>
        public static void Write(string udid, string key, string value)
        {
            var lines = File.ReadAllLines(PathOf(udid)).Where(line => !line.StartsWith(key + "=")).ToList();
            lines.Add(key + "=" + value);
            File.WriteAllLines(PathOf(udid), lines);
        }
    }
}
