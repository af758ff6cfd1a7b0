/*
 * Drives IMobileDevice.Instance against device files: each test writes a file named by its UDID,
 * with one key=value line per property, into a temp folder named by IMOBILEDEVICE_DEVICES. The
 * tests then check the device list, arrival events and supervision. Every test that adds a file
 * deletes it in finally, because the list test with no devices expects the folder to hold none.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using iMobileDevice;
using supervisionUI.IMobileDevice.Models;
using Xunit;

namespace supervisionUI.Tests
{
    // One class, so that no two tests share the devices folder at once.
    public class DeviceTests
    {
        /// <summary>
        /// The Guid gives each run its own folder, and being static it is shared by every test in
        /// the class.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "supervisionUI-devices-" + Guid.NewGuid());

        /// <summary>
        /// All tests use the same singleton, so an event handler added in a test has to be removed
        /// again.
        /// </summary>
        private static IMobileDevice.IMobileDevice Devices => IMobileDevice.IMobileDevice.Instance;

        /// <summary>
        /// xUnit builds a new instance for each test, so this sets the variable and loads the
        /// libraries before every test.
        /// </summary>
        public DeviceTests()
        {
            Environment.SetEnvironmentVariable("IMOBILEDEVICE_DEVICES", Folder);
            NativeLibraries.Load();
        }

        /// <summary>
        /// The file name without .txt becomes the UDID, and each line is one property the device
        /// reports.
        /// </summary>
        private static string Attach(string udid, params string[] lines)
        {
            var path = Path.Combine(Folder, udid + ".txt");
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void GetDeviceListReadsEachDevice()
        {
            var files = new[]
            {
                Attach("phone", "DeviceName=Office iPhone", "DeviceClass=iPhone", "com.apple.fmip/IsAssociated=true"),
                Attach("tablet", "DeviceName=Lab iPad", "DeviceClass=iPad", "com.apple.fmip/IsAssociated=false"),
                Attach("watch", "DeviceName=Watch", "DeviceClass=Watch", "com.apple.fmip/IsAssociated=false"),
            };
            try
            {
                // Sorting by UDID makes the order fixed, since the file listing has no guaranteed
                // order.
                var devices = Devices.GetDeviceList().OrderBy(device => device.UniqueDeviceID).ToList();

                Assert.Equal(new[] { "phone", "tablet", "watch" }, devices.Select(device => device.UniqueDeviceID));
                Assert.Equal(new[] { "Office iPhone", "Lab iPad", "Watch" }, devices.Select(device => device.DeviceName));
                // A DeviceClass of Watch is neither iPhone nor iPad, so it is expected to map to
                // Unknown.
                Assert.Equal(new[] { IDeviceType.iPhone, IDeviceType.iPad, IDeviceType.Unknown }, devices.Select(device => device.DeviceType));
                // Only the phone has com.apple.fmip/IsAssociated=true, so only it should report
                // Find My iPhone as enabled.
                Assert.Equal(new[] { true, false, false }, devices.Select(device => device.FindMyIPhoneEnabled));
            }
            finally
            {
                Array.ForEach(files, File.Delete);
            }
        }

        [Fact]
        public void GetDeviceListIsEmptyWithoutDevices()
        {
            // This relies on the other tests having deleted their files.
            Assert.Empty(Devices.GetDeviceList());
        }

        [Fact]
        public async Task DeviceEventTellsWhichDeviceArrived()
        {
            // TrySetResult is used because the handler may run more than once, and a second
            // SetResult would throw.
            var arrived = new TaskCompletionSource<bool>();
            EventHandler<IDeviceEvent> handler = (sender, e) =>
            {
                if (e.UniqueDeviceID == "arriving")
                {
                    arrived.TrySetResult(true);
                }
            };
            Devices.DeviceEvent += handler;
            var file = Attach("arriving", "DeviceName=New iPhone");
            try
            {
                // The 10-second delay bounds the wait: if it finishes first, Assert.Same fails
                // instead of the test hanging.
                Assert.Same(arrived.Task, await Task.WhenAny(arrived.Task, Task.Delay(TimeSpan.FromSeconds(10))));
            }
            finally
            {
                Devices.DeviceEvent -= handler;
                File.Delete(file);
            }
        }

        [Fact]
        public void SuperviseLeavesTheDeviceSupervised()
        {
            var file = Attach("supervised", "DeviceName=Office iPhone", "DeviceClass=iPhone", "com.apple.fmip/IsAssociated=false");
            try
            {
                // Single requires this to be the only device file present.
                Devices.Supervise(Devices.GetDeviceList().Single());

                // Supervising is expected to write this property into the device's file.
                Assert.Contains("CloudConfiguration/IsSupervised=true", File.ReadAllLines(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void SuperviseThrowsWhenTheDeviceIsGone()
        {
            // No file is written for "gone", so opening the device finds nothing, and ThrowsAny
            // also accepts subclasses of InvalidOperationException.
            var device = new IDevice { UniqueDeviceID = "gone", DeviceName = "Old iPhone", DeviceType = IDeviceType.iPhone };

            Assert.ThrowsAny<InvalidOperationException>(() => Devices.Supervise(device));
        }
    }
}
