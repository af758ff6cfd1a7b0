using System.Windows;
using supervisionUI.UI.Views;

namespace supervisionUI
{
    /// <summary>
    /// Interaction logic for itunes_install.xaml
    /// </summary>
    public partial class itunes_install
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="itunes_install" /> class.
        /// </summary>
        public itunes_install()
        {
            Logger.Log("itunes_install()", LogLevel.INFO, ".ctor");
            InitializeComponent();
        }

        /// <summary>
        /// Runs the requirements check again.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(new RequirementsPage());
        }
    }
}
