using System.ServiceProcess;
using supervisionUI.Utils;

namespace supervisionUI.iTunes
{
    /// <summary>
    /// How Apple's device support runs on this computer.
    /// </summary>
    public enum AppleServiceInfo
    {
        PROCESS,
        SERVICE,
        NOT_FOUND
    }

    /// <summary>
    /// Finds Apple's device support.
    /// </summary>
    public static class AppleMobileDeviceServiceCheck
    {
        /// <summary>
        /// SERVICE when the Apple Mobile Device Service runs, else PROCESS when the Store build's
        /// AppleMobileDeviceProcess runs, else NOT_FOUND.
        /// </summary>
        public static AppleServiceInfo AppleMobiledeviceServiceCheck()
        {
            using (var service = ITunesManager.GetAppleMobileDeviceService())
            {
                if (service != null && service.Status == ServiceControllerStatus.Running)
                {
                    return AppleServiceInfo.SERVICE;
                }
            }

            return WindowsUtils.IsProcessRunningInForeground(ITunesManager.AppleMobileDeviceProcessName)
                ? AppleServiceInfo.PROCESS
                : AppleServiceInfo.NOT_FOUND;
        }
    }
}
