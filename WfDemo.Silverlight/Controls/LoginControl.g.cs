// Written by hand in the form of the code that Silverlight's build generates from LoginControl.xaml.
namespace WfDemo.Silverlight.Controls {
    
    
    public partial class LoginControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.TextBox txtUsername;
        
        internal System.Windows.Controls.TextBox txtPassword;
        
        internal System.Windows.Controls.Button btnLogin;
        
        internal System.Windows.Controls.Button btnLogout;
        
        internal System.Windows.Controls.TextBox txtLoginStatus;
        
        private bool _contentLoaded;
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/WfDemo.Silverlight;component/Controls/LoginControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.txtUsername = ((System.Windows.Controls.TextBox)(this.FindName("txtUsername")));
            this.txtPassword = ((System.Windows.Controls.TextBox)(this.FindName("txtPassword")));
            this.btnLogin = ((System.Windows.Controls.Button)(this.FindName("btnLogin")));
            this.btnLogout = ((System.Windows.Controls.Button)(this.FindName("btnLogout")));
            this.txtLoginStatus = ((System.Windows.Controls.TextBox)(this.FindName("txtLoginStatus")));
        }
    }
}
