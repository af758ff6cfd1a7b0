using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Navigation;
using supervisionUI.Utils;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using iMobileDevice;
using System.Collections.Generic;
using supervisionUI.UI.Views;
using System.Reflection;

namespace supervisionUI
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {
        public static Dictionary<string, string> devices = new Dictionary<string, string>();
        public MainWindow()
        {
            InitializeComponent();
            // These paths depend on the working directory at startup, which may differ from the
            // executable's folder. They are stored under fixed keys in
            // Application.Current.Properties, so readers must use the same key strings.
            Application.Current.Properties["SupervisionLog"] = Environment.CurrentDirectory + "\\CalreTraLog.txt";
            Application.Current.Properties["BackupRestoreLog"] = Environment.CurrentDirectory + "\\BackupRestoreLog.txt";
            Application.Current.Properties["NotifycallbackLog"] = Environment.CurrentDirectory + "\\NotifycallbackLog.txt";
        }

        /// <summary>
        /// Registers WndProc with the window's HwndSource.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
        }

        /// <summary>
        /// Loading of main window completed event handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onMainWindowLoaded(object sender, RoutedEventArgs e)
        {
            Logger.Log("Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, LogLevel.INFO, "onMainWindowLoaded");
            // The native libraries are loaded before the first page is shown.
            NativeLibraries.Load();
            Logger.Log("Native Libraries loaded", LogLevel.INFO, "onMainWindowLoaded");
            textVersion.Text = $@"v{Assembly.GetExecutingAssembly().GetName().Version} ";
            Logger.Log("Version text:" + textVersion.Text + Environment.NewLine, LogLevel.INFO, "onMainWindowLoaded");
            mainFrame.NavigationService.Navigate(new welcome_page());
        }

        /// <summary>
        /// Minimize application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonMinimizeClick(object sender, MouseButtonEventArgs e)
        {
            Logger.Log("Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, LogLevel.INFO, "buttonMinimizeClick");
            WindowState = WindowState.Minimized;
        }


        /// <summary>
        /// Closes the application.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs" /> instance containing the event data.</param>
        private void buttonCloseClick(object sender, MouseButtonEventArgs e)
        {
            Logger.Log("Method:" + System.Reflection.MethodBase.GetCurrentMethod().Name, LogLevel.INFO, "buttonCloseClick");
            // Closing asks for confirmation only while SuperviseProgressPage is the current page.
            // From any other page the application exits at once with code 0.
            if (mainFrame.NavigationService.Content.GetType() == typeof(SuperviseProgressPage))
            {
                var result = MessageBox.Show(Properties.Resources.appCloseWarning, Properties.Resources.appTitle, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                if (MessageBoxResult.OK == result)
                {
                    Application.Current.Shutdown();
                }
            }
            else
            {
                Application.Current.Shutdown(0);
            }
        }

        /// <summary>
        /// Called when [mouse left button down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void windowMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking anywhere on the window drags it. DragMove is valid only while the left
            // button is pressed, and this handler runs only then.
            DragMove();
        }


        /// <summary>
        /// Windows the procedure.
        /// </summary>
        /// <param name="hwnd">The HWND.</param>
        /// <param name="msg">The MSG.</param>
        /// <param name="wParam">The w param.</param>
        /// <param name="lParam">The l param.</param>
        /// <param name="handled">if set to <c>true</c> [handled].</param>
        /// <returns></returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // Handles the single-instance message by bringing this window to the front. It always
            // returns zero and leaves handled untouched, so every message still reaches default
            // processing.
            if (msg == SingleInstance.WM_SHOWFIRSTINSTANCE)
            {
                WinApi.ShowToFront(new WindowInteropHelper(this).Handle);
            }

            return IntPtr.Zero;
        }

        /// <summary>
        /// Manages the page transition.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="NavigatingCancelEventArgs"/> instance containing the event data.</param>
        private void MainFrame_OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
            // Every navigation gets a 90 ms margin slide that decelerates for most of its length
            // and ends at zero margin.
            ThicknessAnimation ta = new ThicknessAnimation();
            ta.Duration = TimeSpan.FromMilliseconds(90);
            ta.DecelerationRatio = 0.9;
            ta.To = new Thickness(0, 0, 0, 0);

            // New content slides in from the right, starting with a left margin of 500. Back
            // content slides in from the left, starting with a right margin of 500. For other
            // modes such as Forward or Refresh, From is left unset, so the animation starts from
            // the page's current margin.
            if (e.NavigationMode == NavigationMode.New)
            {
                ta.From = new Thickness(500, 0, 0, 0);
            }
            else if (e.NavigationMode == NavigationMode.Back)
            {
                ta.From = new Thickness(0, 0, 500, 0);
            }
            if (e.Content != null)
                (e.Content as Page).BeginAnimation(MarginProperty, ta);
        }
    }
}
