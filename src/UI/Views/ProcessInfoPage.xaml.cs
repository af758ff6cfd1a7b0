using System.Windows;
using System.Windows.Controls;

namespace supervisionUI.UI.Views
{
    public partial class ProcessInfoPage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ProcessInfoPage" /> class.
        /// </summary>
        public ProcessInfoPage()
        {
            Logger.Log("ProcessInfoPage()", LogLevel.INFO, ".ctor");
            InitializeComponent();
        }

        /// <summary>
        /// Continues the clicked.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void Continue_Click(object sender, RoutedEventArgs e)
        {
            // This page has no checks and always leads to the requirements page.
            NavigationService.Navigate(new RequirementsPage());
        }
    }
}
