using System;
using System.Threading.Tasks;
using System.Windows;
using supervisionUI.IMobileDevice.Models;

namespace supervisionUI.UI.Views
{
    /// <summary>
    /// Interaction logic for SuperviseProgressPage.xaml
    /// </summary>
    public partial class SuperviseProgressPage
    {
        public IDevice Device { get; }

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperviseProgressPage" /> class.
        /// </summary>
        /// <param name="device">The device.</param>
        public SuperviseProgressPage(IDevice device)
        {
            Logger.Log("SuperviseProgressPage()", LogLevel.INFO, ".ctor");
            this.Device = device;
            InitializeComponent();
            this.Loaded += SuperviseProgressPageLoaded;
        }

        /// <summary>
        /// Supervises the device off the UI thread and shows the outcome.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private async void SuperviseProgressPageLoaded(object sender, RoutedEventArgs e)
        {
            // Supervision runs once, even if the page is loaded again.
            this.Loaded -= SuperviseProgressPageLoaded;
            try
            {
                await Task.Run(() => IMobileDevice.IMobileDevice.Instance.Supervise(Device));
                textOutcome.Text = Properties.Resources.superviseCompleted;
            }
            catch (Exception exception)
            {
                Logger.Log(exception.Message, LogLevel.ERROR, "SuperviseProgressPageLoaded");
                Logger.Log(exception.StackTrace, LogLevel.ERROR, "SuperviseProgressPageLoaded");
                textOutcome.Text = Properties.Resources.superviseFailed + " " + exception.Message;
            }
            progressSupervise.IsIndeterminate = false;
        }
    }
}
