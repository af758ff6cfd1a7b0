namespace supervisionUI.IMobileDevice.Models
{
    /// <summary>
    /// The device's class.
    /// </summary>
    public enum IDeviceType
    {
        iPhone,
        iPad,
        iPod,
        Unknown
    }
}
