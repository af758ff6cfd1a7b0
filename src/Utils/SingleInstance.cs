using System;
using System.Threading;

namespace supervisionUI.Utils
{
    /// <summary>
    /// Keeps one instance of the application running.
    /// </summary>
    public static class SingleInstance
    {
        private const string InstanceName = "supervisionUI-8d7c3f52-single-instance";

        /// <summary>
        /// The message that asks the running instance to show its window.
        /// </summary>
        public static readonly int WM_SHOWFIRSTINSTANCE = WinApi.RegisterWindowMessage(InstanceName);

        // Held for the life of the process, so the name stays taken.
        private static Mutex mutex;

        /// <summary>
        /// Takes the instance mutex.
        /// </summary>
        /// <returns><c>true</c> if this is the only instance; otherwise, <c>false</c>.</returns>
        public static bool Start()
        {
            bool createdNew;
            mutex = new Mutex(true, InstanceName, out createdNew);
            return createdNew;
        }

        /// <summary>
        /// Asks the running instance to bring its window to the front.
        /// </summary>
        public static void ShowFirstInstance()
        {
            WinApi.PostMessage((IntPtr)WinApi.HWND_BROADCAST, WM_SHOWFIRSTINSTANCE, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
