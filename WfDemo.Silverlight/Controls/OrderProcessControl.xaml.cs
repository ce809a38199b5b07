/*
 * Shows a manager's pending orders in a grid and lets the manager approve or refuse the selected
 * one. The orders reach the grid in three ways: a reply to the control's own request, a whole list
 * pushed by the service, or a single new order pushed as a banner line. The handlers are attached
 * to the shared client from AppContext, and they are attached again whenever that client is
 * rebuilt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WfDemo.Silverlight.OrderProcessService;
using System.Collections.ObjectModel;

namespace WfDemo.Silverlight.Controls
{
    public partial class OrderProcessControl : UserControl
    {
        public AppContext AppContext
        {
            get { return AppContext.Current; }
        }

        /// <summary>
        /// The grid's ItemsSource is the only store of the orders; the getter yields null when
        /// nothing is bound or the bound source is not an ObservableCollection of Order.
        /// </summary>
        public ObservableCollection<Order> Orders
        {
            get
            {
                if (dgOrders.ItemsSource != null)
                    return dgOrders.ItemsSource as ObservableCollection<Order>;
                else
                    return null;
            }
            set
            {
                dgOrders.ItemsSource = value;
            }
        }

        /// <summary>
        /// Detaches the handlers from the current shared client and from AppContext so that later
        /// replies no longer reach this control.
        /// </summary>
        ~OrderProcessControl()
        {
            AppContext.ServiceClient.GetUnprocessedOrdersCompleted -= ServiceClient_GetUnprocessedOrdersCompleted;
            AppContext.ServiceClient.NotifyNewOrderToManagersReceived -= ServiceClient_NotifyNewOrderToManagersReceived;
            AppContext.ServiceClient.NotifyUnprocessedOrdersToManagersReceived -= ServiceClient_NotifyUnprocessedOrdersToManagersReceived;
            AppContext.ServiceClientCreated -= AppContext_ServiceClientCreated;
        }

        public OrderProcessControl()
        {
            InitializeComponent();

            AppContext.ServiceClient.GetUnprocessedOrdersCompleted += ServiceClient_GetUnprocessedOrdersCompleted;
            AppContext.ServiceClient.NotifyNewOrderToManagersReceived += ServiceClient_NotifyNewOrderToManagersReceived;
            AppContext.ServiceClient.NotifyUnprocessedOrdersToManagersReceived += ServiceClient_NotifyUnprocessedOrdersToManagersReceived;
            AppContext.ServiceClientCreated += AppContext_ServiceClientCreated;

            // The new-order banner starts hidden and appears only when the service pushes a new
            // order.
            spNewOrder.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Attaches the handlers to the client that CheckConnectionStatus built in place of the old one.
        /// </summary>
        private void AppContext_ServiceClientCreated(object sender, EventArgs e)
        {
            AppContext.ServiceClient.GetUnprocessedOrdersCompleted += ServiceClient_GetUnprocessedOrdersCompleted;
            AppContext.ServiceClient.NotifyNewOrderToManagersReceived += ServiceClient_NotifyNewOrderToManagersReceived;
            AppContext.ServiceClient.NotifyUnprocessedOrdersToManagersReceived += ServiceClient_NotifyUnprocessedOrdersToManagersReceived;
        }

        /// <summary>
        /// A pushed list replaces the grid's whole source, so any rows already shown are dropped.
        /// </summary>
        private void ServiceClient_NotifyUnprocessedOrdersToManagersReceived(object sender, NotifyUnprocessedOrdersToManagersReceivedEventArgs e)
        {
            Orders = e.orders;
        }

        /// <summary>
        /// A new order is shown only in the banner and is not added to the grid; a refresh loads it
        /// into the list.
        /// </summary>
        private void ServiceClient_NotifyNewOrderToManagersReceived(object sender, NotifyNewOrderToManagersReceivedEventArgs e)
        {
            spNewOrder.Visibility = Visibility.Visible;
            tbNewOrder.Text = AppUtilities.GetOrderTextInSingleLine(e.order);
        }

        /// <summary>
        /// A call that failed has no result: the failure is shown and the grid stays as it is.
        /// </summary>
        private void ServiceClient_GetUnprocessedOrdersCompleted(object sender, GetUnprocessedOrdersCompletedEventArgs e)
        {
            if (e.Error != null)
                MessageBox.Show(e.Error.Message);
            else
                Orders = e.Result;
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            LoadUnprocessedOrders();
        }

        /// <summary>
        /// Hides the banner first, then asks for the list only when the user is logged in as a
        /// manager, so the LoginKey is read only after a successful login.
        /// </summary>
        public void LoadUnprocessedOrders()
        {
            spNewOrder.Visibility = Visibility.Collapsed;

            if (AppContext.LoginStatus.IsLoginSucceeded && AppContext.LoginStatus.IsManager)
            {
                // Rebuilds a missing, closed or faulted client before the call; the rebuilt client
                // gets this control's handlers through ServiceClientCreated.
                AppContext.CheckConnectionStatus();
                AppContext.ServiceClient.GetUnprocessedOrdersAsync(AppContext.LoginStatus.LoginKey.Value);
            }
        }

        /// <summary>
        /// Empties the bound collection in place, so the grid keeps the same source, and it does
        /// nothing when no collection is bound.
        /// </summary>
        public void Clear()
        {
            if (Orders != null)
                Orders.Clear();
        }

        /// <summary>
        /// Sends approval for the selected row only if there is a selection and the user is a
        /// logged-in manager; ProcessOrder is one-way, so no completion reply comes back.
        /// </summary>
        private void btnApprove_Click(object sender, RoutedEventArgs e)
        {
            Order selectedOrder = dgOrders.SelectedItem as Order;
            if (selectedOrder != null && AppContext.LoginStatus.IsLoginSucceeded && AppContext.LoginStatus.IsManager)
                AppContext.ServiceClient.ProcessOrderAsync(AppContext.LoginStatus.LoginKey.Value, selectedOrder.OrderId, true);
        }

        /// <summary>
        /// Same checks as approval, but sends false so that the order is refused.
        /// </summary>
        private void btnRefuse_Click(object sender, RoutedEventArgs e)
        {
            Order selectedOrder = dgOrders.SelectedItem as Order;
            if (selectedOrder != null && AppContext.LoginStatus.IsLoginSucceeded && AppContext.LoginStatus.IsManager)
                AppContext.ServiceClient.ProcessOrderAsync(AppContext.LoginStatus.LoginKey.Value, selectedOrder.OrderId, false);
        }
    }
}
