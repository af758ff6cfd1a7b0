namespace supervisionUI.IMobileDevice.Models
{
    /// <summary>
    /// A connected iPhone, iPad or iPod.
    /// </summary>
    public class IDevice
    {
        public string UniqueDeviceID { get; set; }

        public string DeviceName { get; set; }

        public IDeviceType DeviceType { get; set; }

        public bool FindMyIPhoneEnabled { get; set; }
    }
}
