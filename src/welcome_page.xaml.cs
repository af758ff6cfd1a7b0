/*
 * Runs a login page: the first edit in the username or password box hides that box's placeholder
 * label, and the login button checks the input before awaiting Api.Api.Instance.LoginAsync. A
 * successful login navigates to ProcessInfoPage, while each failure path writes a resource message
 * into label_loginerror. The isLoginInProgress flag is the shared state, and every exit path of
 * the click handler resets it.
 */
using System;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using supervisionUI.Api;
using supervisionUI.Properties;
using supervisionUI.UI.Views;

namespace supervisionUI
{
    public partial class welcome_page : Page
    {
        public welcome_page()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays true from the start of a login click until one of its exit paths, so clicks made
        /// during the awaited call return at once.
        /// </summary>
        private bool isLoginInProgress;

        private void username_textchanged(object sender, TextChangedEventArgs e)
        {
            Logger.Log("Method:" + MethodBase.GetCurrentMethod().Name, LogLevel.INFO, "username_textchanged");
            label_username.Visibility = Visibility.Hidden;
            // Unsubscribing makes this a one-time handler, so later edits, even clearing the box,
            // leave the label hidden.
            textbox_username.TextChanged -= username_textchanged;
        }

        private void passwordbox_passwordchanged(object sender, RoutedEventArgs e)
        {
            Logger.Log("Method:" + MethodBase.GetCurrentMethod().Name, LogLevel.INFO, "passwordbox_passwordchanged");
            label_password.Visibility = Visibility.Hidden;
            passwordbox_password.PasswordChanged -= passwordbox_passwordchanged;   
        }

        private async void button_loginclick(object sender, RoutedEventArgs e)
        {
            if (isLoginInProgress)
            {
                return;
            }

            isLoginInProgress = true;
            Logger.Log("Method:" + MethodBase.GetCurrentMethod().Name, LogLevel.INFO, "button_loginclick");
            label_loginerror.Visibility = Visibility.Visible;
            label_loginerror.Content = Properties.Resources.authenticatingText;
            // Runs an empty action at Background priority and waits for it, which lets pending
            // rendering finish so the authenticating text shows before the checks and the network
            // call.
            this.Dispatcher.Invoke(() => { }, DispatcherPriority.Background);

            if (string.IsNullOrEmpty(textbox_username.Text) || string.IsNullOrEmpty(passwordbox_password.Password))
            {
                label_loginerror.Content = Properties.Resources.usernameOrPasswordEmpty;
                isLoginInProgress = false;
                return;
            }
            // Only checks for an '@' anywhere, so "a@" passes while "alice" is rejected without
            // contacting the API.
            if (textbox_username.Text.Contains("@") == false)
            {
                label_loginerror.Content = Properties.Resources.invalidUsernameOrPassword;
                isLoginInProgress = false;
                return;
            }
            if (!NetworkInterface.GetIsNetworkAvailable())
            {
                label_loginerror.Content = Properties.Resources.noInternet;
                isLoginInProgress = false;
                return;
            }

           
            try
            { 
                await Api.Api.Instance.LoginAsync(textbox_username.Text, passwordbox_password.Password);
                // Reached only if LoginAsync completes without throwing, and any exception skips
                // navigation.
                NavigationService.Navigate(new ProcessInfoPage());
                
            }
            catch (Exception exception)
            {
                Logger.Log(exception.Message, LogLevel.ERROR, "button_loginclick");
                Logger.Log(exception.StackTrace, LogLevel.ERROR, "button_loginclick");
                // Appends the raw exception message to the localized prefix.
                label_loginerror.Content = Properties.Resources.loginFailed + " " + exception.Message;
                isLoginInProgress = false;
                return;
            }

            isLoginInProgress = false;
        }
    }
}
