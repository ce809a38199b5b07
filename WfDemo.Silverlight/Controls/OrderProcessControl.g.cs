// Written by hand in the form of the code that Silverlight's build generates from OrderProcessControl.xaml.
namespace WfDemo.Silverlight.Controls {
    
    
    public partial class OrderProcessControl : System.Windows.Controls.UserControl {
        
        internal System.Windows.Controls.Grid LayoutRoot;
        
        internal System.Windows.Controls.Button btnRefresh;
        
        internal System.Windows.Controls.StackPanel spNewOrder;
        
        internal System.Windows.Controls.TextBlock tbNewOrder;
        
        internal System.Windows.Controls.DataGrid dgOrders;
        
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
            System.Windows.Application.LoadComponent(this, new System.Uri("/WfDemo.Silverlight;component/Controls/OrderProcessControl.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.btnRefresh = ((System.Windows.Controls.Button)(this.FindName("btnRefresh")));
            this.spNewOrder = ((System.Windows.Controls.StackPanel)(this.FindName("spNewOrder")));
            this.tbNewOrder = ((System.Windows.Controls.TextBlock)(this.FindName("tbNewOrder")));
            this.dgOrders = ((System.Windows.Controls.DataGrid)(this.FindName("dgOrders")));
        }
    }
}
