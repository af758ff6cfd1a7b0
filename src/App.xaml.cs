using System.Windows;
using supervisionUI.Utils;

namespace supervisionUI
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App
    {
        /// <summary>
        /// Shows the main window, or brings the running instance to the front and exits.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="StartupEventArgs" /> instance containing the event data.</param>
        private void ApplicationStartup(object sender, StartupEventArgs e)
        {
            if (!SingleInstance.Start())
            {
                SingleInstance.ShowFirstInstance();
                Shutdown();
                return;
            }

            new MainWindow().Show();
        }
    }
}
