using System.Diagnostics;
using System.Linq;
using System.ServiceProcess;
using System.Windows.Forms;

namespace supervisionUI.Utils
{
    /// <summary>
    /// WindowsUtilities
    /// </summary>
    public static class WindowsUtils
    {
        /// <summary>
        /// Determines whether is process running in foreground.
        /// </summary>
        /// <param name="processName">Name of the process.</param>
        /// <returns>
        ///   <c>true</c> if [is process running in foreground] [the specified process name]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsProcessRunningInForeground(string processName)
        {
            // Matches any running process whose name contains processName, so "abc" also matches
            // "xabcy". The comparison is case-sensitive.
            return Process.GetProcesses().Any(p => p.ProcessName.Contains(processName));
        }

        /// <summary>
        /// Determines whether [is windows power sufficient].
        /// </summary>
        /// <returns>
        ///   <c>true</c> if [is windows power sufficient]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsWindowsPowerSufficient()
        {
            var ps = SystemInformation.PowerStatus;
            var chargeStatus = SystemInformation.PowerStatus.BatteryChargeStatus;

            Logger.Log("Utility::IsWindowsPowerSufficient() Charge Status:" + chargeStatus.ToString(), LogLevel.INFO,
                "IsWindowsPowerSufficient");
            Logger.Log("Utility::IsWindowsPowerSufficient() Battery Percent Remaining:" + ps.BatteryLifePercent.ToString(),
                LogLevel.INFO, "IsWindowsPowerSufficient");

            // No battery, an unknown status or charging (alone or with a level flag such as Low)
            // always counts as sufficient, whatever the reported percentage.
            switch (chargeStatus)
            {
                case BatteryChargeStatus.NoSystemBattery: // usually in pc this can be happened
                case BatteryChargeStatus.Unknown:
                case var status when status.HasFlag(BatteryChargeStatus.Charging):
                    return true;
            }

            // BatteryLifePercent is a fraction from 0 to 1, so 0.2 means 20%. For example, 0.35
            // passes and 0.15 fails.
            return ps.BatteryLifePercent >= 0.2;
        }
    }
}
