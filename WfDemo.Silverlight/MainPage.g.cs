// Written by hand in the form of the code that Silverlight's build generates from MainPage.xaml.
namespace WfDemo.Silverlight {
    
    
    public partial class MainPage : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal WfDemo.Silverlight.Controls.LoginControl loginControl;
        
        internal WfDemo.Silverlight.Controls.OrderProcessControl orderProcessControl;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/WfDemo.Silverlight;component/MainPage.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.loginControl = ((WfDemo.Silverlight.Controls.LoginControl)(this.FindName("loginControl")));
            this.orderProcessControl = ((WfDemo.Silverlight.Controls.OrderProcessControl)(this.FindName("orderProcessControl")));
        }
    }
}
