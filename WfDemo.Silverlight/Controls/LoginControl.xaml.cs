using System;
using System.Windows;
using System.Windows.Controls;
using WfDemo.Silverlight.OrderProcessService;

namespace WfDemo.Silverlight.Controls
{
    public partial class LoginControl : UserControl
    {
        /// <summary>
        /// Every control reads the same AppContext.Current, so login state and the service client
        /// are shared across the page.
        /// </summary>
        public AppContext AppContext
        {
            get { return AppContext.Current; }
        }

        public event EventHandler LoginStatusChanged;

        /// <summary>
        /// The handlers are attached to the shared client in the constructor and to each client that
        /// replaces it; this detaches them so they stop updating this control.
        /// </summary>
        ~LoginControl()
        {
            AppContext.ServiceClient.LoginCompleted -= ServiceClient_LoginCompleted;
            AppContext.ServiceClient.LogoutCompleted -= ServiceClient_LogoutCompleted;
            AppContext.ServiceClientCreated -= AppContext_ServiceClientCreated;
        }

        public LoginControl()
        {
            InitializeComponent();

            AppContext.ServiceClient.LoginCompleted += ServiceClient_LoginCompleted;
            AppContext.ServiceClient.LogoutCompleted += ServiceClient_LogoutCompleted;
            AppContext.ServiceClientCreated += AppContext_ServiceClientCreated;
        }

        /// <summary>
        /// Attaches the handlers to the client that CheckConnectionStatus built in place of the old one.
        /// </summary>
        private void AppContext_ServiceClientCreated(object sender, EventArgs e)
        {
            AppContext.ServiceClient.LoginCompleted += ServiceClient_LoginCompleted;
            AppContext.ServiceClient.LogoutCompleted += ServiceClient_LogoutCompleted;
        }

        private void ServiceClient_LogoutCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            // After logout the state goes back to a fresh LoginStatus, so later IsLoginSucceeded
            // checks fail until the next login.
            AppContext.LoginStatus = new LoginStatus();
            txtLoginStatus.Text = "IsLoginSucceeded=" + AppContext.LoginStatus.IsLoginSucceeded.ToString() + ", IsManager=" + AppContext.LoginStatus.IsManager.ToString();
            if(LoginStatusChanged!=null)
                LoginStatusChanged(sender, null);
        }

        private void ServiceClient_LoginCompleted(object sender, LoginCompletedEventArgs e)
        {
            // A call that failed has no result: the failure is shown and the shared status stays.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }
            // Replaces the shared status even when the login failed, so a failed attempt also ends
            // a previous session.
            AppContext.LoginStatus = e.Result;            
            txtLoginStatus.Text = "IsLoginSucceeded=" + AppContext.LoginStatus.IsLoginSucceeded.ToString() + ", IsManager=" + AppContext.LoginStatus.IsManager.ToString();
            if (LoginStatusChanged != null)
                LoginStatusChanged(sender, null);
        }

        private void btnLogin_Click(object sender, RoutedEventArgs e)
        {
            // Reopens the client if it was closed or faulted; ServiceClientCreated attaches the
            // handlers to the new one.
            AppContext.CheckConnectionStatus();
            AppContext.ServiceClient.LoginAsync(txtUsername.Text.Trim(), txtPassword.Text.Trim());
        }

        private void btnLogout_Click(object sender, RoutedEventArgs e)
        {
            // LoginKey.Value is read only after a successful login, when a key is expected to be
            // set.
            if (AppContext.LoginStatus.IsLoginSucceeded)
            {
                AppContext.CheckConnectionStatus();
                AppContext.ServiceClient.LogoutAsync(AppContext.LoginStatus.LoginKey.Value);
            }
        }
    }
}
