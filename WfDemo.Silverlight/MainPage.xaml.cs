using System;
using System.Windows.Controls;

namespace WfDemo.Silverlight
{
    public partial class MainPage : UserControl
    {
        public MainPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A manager's login loads the unprocessed orders; any other login or a logout empties the grid.
        /// </summary>
        private void loginControl_LoginStatusChanged(object sender, EventArgs e)
        {
            if (AppContext.Current.LoginStatus.IsLoginSucceeded && AppContext.Current.LoginStatus.IsManager)
                orderProcessControl.LoadUnprocessedOrders();
            else
                orderProcessControl.Clear();
        }
    }
}
