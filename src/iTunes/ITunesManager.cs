using System;
using System.Linq;
using System.ServiceProcess;
using supervisionUI.Utils;

namespace supervisionUI.iTunes
{
    /// <summary>
    /// Checks iTunes and starts Apple's device-support service.
    /// </summary>
    public static class ITunesManager
    {
        public const string AppleMobileDeviceServiceName = "Apple Mobile Device Service";
        public const string AppleMobileDeviceProcessName = "AppleMobileDeviceProcess";
        private const string ITunesProcessName = "iTunes";

        /// <summary>
        /// Determines whether iTunes is running.
        /// </summary>
        public static bool IsITunesAppRunning()
        {
            return WindowsUtils.IsProcessRunningInForeground(ITunesProcessName);
        }

        /// <summary>
        /// Determines whether the Apple Mobile Device Service is installed.
        /// </summary>
        public static bool IsAppleMobileDeviceServiceExists()
        {
            return GetAppleMobileDeviceService() != null;
        }

        /// <summary>
        /// Gets the Apple Mobile Device Service, or null when it is not installed.
        /// </summary>
        public static ServiceController GetAppleMobileDeviceService()
        {
            return ServiceController.GetServices().FirstOrDefault(service => service.ServiceName == AppleMobileDeviceServiceName);
        }

        /// <summary>
        /// Starts the Apple Mobile Device Service and waits up to 30 seconds for it to run.
        /// </summary>
        /// <returns><c>true</c> if the service runs; otherwise, <c>false</c>.</returns>
        public static bool StartMobileDeviceService()
        {
            try
            {
                using (var service = new ServiceController(AppleMobileDeviceServiceName))
                {
                    service.Start();
                    service.WaitForStatus(ServiceControllerStatus.Running, TimeSpan.FromSeconds(30));
                    return true;
                }
            }
            catch (Exception exception) when (exception is InvalidOperationException || exception is System.ServiceProcess.TimeoutException)
            {
                Logger.Log(exception.Message, LogLevel.ERROR, "StartMobileDeviceService");
                return false;
            }
        }
    }
}
