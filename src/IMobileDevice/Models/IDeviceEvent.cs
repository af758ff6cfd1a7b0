using System;

namespace supervisionUI.IMobileDevice.Models
{
    /// <summary>
    /// A device came or went.
    /// </summary>
    public class IDeviceEvent : EventArgs
    {
        public IDeviceEvent(string uniqueDeviceID)
        {
            UniqueDeviceID = uniqueDeviceID;
        }

        public string UniqueDeviceID { get; }
    }
}
