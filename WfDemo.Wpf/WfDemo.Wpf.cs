/*
 * Connects the WPF client to an order-processing WCF duplex service over net.tcp and relays the
 * service's callbacks to the UI as .NET events. AppContext is a lazily created singleton; its
 * constructor opens the connection, and the InstanceContext wrapping it routes service callbacks
 * to its Notify methods. Each Notify method raises one event carrying one of the EventArgs types
 * declared here, so UI code subscribes on AppContext.Current. CheckConnectionStatus should run
 * before service calls to replace a missing or faulted client. AppUtilities turns an order into
 * readable text for display.
 */
using System;
using System.Linq;
using WfDemo.Wpf.OrderProcessService;

namespace WfDemo.Wpf
{
    /// <summary>
    /// Carries one order to subscribers of OnNewOrderPlaced and OnOrderProcessResultReceived.
    /// </summary>
    public class OrderEventArgs : EventArgs
    {
        //---------------------------------------------------------------------
        public Order Order { get; set; }

        //---------------------------------------------------------------------
        public OrderEventArgs(Order order)
        {
            this.Order = order;
        }
    }

    /// <summary>
    /// Carries the batch of orders passed to OnUnprocessedOrdersRetrieved subscribers.
    /// </summary>
    public class OrdersEventArgs : EventArgs
    {
        //---------------------------------------------------------------------
        public Order[] Orders { get; set; }

        //---------------------------------------------------------------------
        public OrdersEventArgs(Order[] orders)
        {
            this.Orders = orders;
        }
    }

    public class AppContext : IOrderProcessServiceCallback
    {
        //---------------------------------------------------------------------
        public static AppContext Current
        {
            // Nested is initialized on first read of Current, and that runs the constructor, which
            // opens the connection. If opening fails there, C# wraps the exception in a
            // TypeInitializationException, and later reads of Current fail the same way.
            get { return Nested.Instance; }
        }

        //---------------------------------------------------------------------
        public event EventHandler<OrderEventArgs> OnNewOrderPlaced;
        public event EventHandler<OrdersEventArgs> OnUnprocessedOrdersRetrieved;
        public event EventHandler<OrderEventArgs> OnOrderProcessResultReceived;
        public event EventHandler<OrderRequestReceptionEventArgs> OnOrderRequestReceived;

        //---------------------------------------------------------------------
        public OrderProcessServiceClient ServiceClient { get; set; }
        public LoginStatus LoginStatus { get; set; }

        //---------------------------------------------------------------------
        ~AppContext()
        {
        }

        //---------------------------------------------------------------------
        AppContext()
        {
            // Because the constructor is private, instances come only from Nested, and Current
            // always returns a client that has already been opened.
            CreateConnectionToService();
        }

        //---------------------------------------------------------------------
        public void CreateConnectionToService()
        {
            // Passing this object as the callback instance means service-initiated callbacks land
            // on this singleton's Notify methods.
            var instanceContext = new System.ServiceModel.InstanceContext(this);
            var ep = new System.ServiceModel.EndpointAddress("net.tcp://127.0.0.1:20002/WfDemo");
            // The binding takes its settings from the named configuration entry in the application
            // config. ReceiveTimeout is then lengthened so the channel can wait up to five hours
            // for incoming messages.
            var binding = new System.ServiceModel.NetTcpBinding("NetTcpBinding_IOrderProcessService");
            binding.ReceiveTimeout = TimeSpan.FromHours(5);
            
            this.ServiceClient = new OrderProcessServiceClient(instanceContext, binding, ep);

            // Opening explicitly makes connection errors surface here, during construction or
            // reconnection, rather than on the first service call.
            this.ServiceClient.Open();
        }

        //---------------------------------------------------------------------
        public void CheckConnectionStatus()
        {
            // Only the null and Faulted states trigger a reconnect. A client that is Closed or
            // Closing is left as it is.
            if (this.ServiceClient == null)
            {
                this.CreateConnectionToService();
            }
            else
            {
                if (this.ServiceClient.State == System.ServiceModel.CommunicationState.Faulted)
                {
                    // A faulted WCF channel cannot be reused, so it is aborted to release its
                    // channel and a new client replaces it; any handlers on the old client are not
                    // carried over, and callers keep reaching it through ServiceClient.
                    this.ServiceClient.Abort();
                    this.CreateConnectionToService();
                }
            }
        }

        //---------------------------------------------------------------------
        public void NotifyNewOrderToManagers(Order order)
        {
            // With no subscribers attached, the notification is dropped.
            if (this.OnNewOrderPlaced != null)
            {
                this.OnNewOrderPlaced(this, new OrderEventArgs(order));
            }
        }

        //---------------------------------------------------------------------
        public void NotifyUnprocessedOrdersToManagers(System.Collections.ObjectModel.ObservableCollection<Order> orders)
        {
            if (this.OnUnprocessedOrdersRetrieved != null)
            {
                // ToArray copies the observable collection, so subscribers receive a fixed
                // snapshot that later collection changes don't affect.
                this.OnUnprocessedOrdersRetrieved(this, new OrdersEventArgs(orders.ToArray()));
            }
        }

        //---------------------------------------------------------------------
        public void NotifyResultToClient(Order order)
        {
            if (this.OnOrderProcessResultReceived != null)
            {
                this.OnOrderProcessResultReceived(this, new OrderEventArgs(order));
            }
        }

        //---------------------------------------------------------------------
        public void NotifyOrderRequestReceptionToClient(bool isOrderRequestReceived)
        {
            if (this.OnOrderRequestReceived != null)
            {
                this.OnOrderRequestReceived(this, new OrderRequestReceptionEventArgs(isOrderRequestReceived));
            }
        }

        //---------------------------------------------------------------------
        private class Nested
        {
            /// <summary>
            /// Static fields of a nested class are initialized only when the class is first used,
            /// which delays creating the AppContext until Current is read.
            /// </summary>
            internal static readonly AppContext Instance = new AppContext();

            //-----------------------------------------------------------------
            // Explicit static constructor to tell C# compiler
            // not to mark type as before field init
            static Nested() { }
        }
    }

    public class AppUtilities
    {
        /// <summary>
        /// The first line is the time the text is formatted, not the time the order was placed. For
        /// example, ProductId 3, Quantity 2 and Price 4.5 give "Product Id = 3, Quantity = 2, Price
        /// = 4.50" on the next line. Dates and numbers follow the current culture.
        /// </summary>
        public static string GetOrderText(Order order)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine(System.DateTime.Now.ToString());
            sb.Append("Product Id = " + order.ProductId.ToString() + ", ");
            sb.Append("Quantity = " + order.Quantity.ToString() + ", ");
            sb.Append("Price = " + order.Price.ToString("F2"));
            sb.AppendLine();
            sb.AppendLine("Client = " + order.ClientUsername);
            // A non-null ManagerName is taken to mean the order has been decided, so the approval
            // result is added only then, with no trailing newline.
            if (order.ManagerName != null)
                sb.Append("Result = " + (order.IsOrderApproved ? "Approved" : "Refused") + " by " + order.ManagerName);
            return sb.ToString();
        }

        /// <summary>
        /// The same data on one line. With the values above and client "client1", this produces
        /// "&lt;now&gt; &gt; Product[3] 2 x $4.50  placed by client1", followed by the result only
        /// when ManagerName is set.
        /// </summary>
        public static string GetOrderTextInSingleLine(Order order)
        {
            var sb = new System.Text.StringBuilder();
            sb.Append(System.DateTime.Now.ToString() + " > ");
            sb.Append("Product[" + order.ProductId.ToString() + "] ");
            sb.Append(order.Quantity.ToString() + " x ");
            sb.Append("$" + order.Price.ToString("F2") + "  ");
            sb.Append("placed by " + order.ClientUsername);
            if (order.ManagerName != null)
                sb.Append("  " + (order.IsOrderApproved ? "Approved" : "Refused") + " by " + order.ManagerName);
            return sb.ToString();
        }
    }

    /// <summary>
    /// Tells OnOrderRequestReceived subscribers whether the service accepted an order request.
    /// </summary>
    public class OrderRequestReceptionEventArgs : EventArgs
    {
        //---------------------------------------------------------------------
        public bool IsOrderRequestReceived { get; set; }

        //---------------------------------------------------------------------
        public OrderRequestReceptionEventArgs(bool isOrderRequestReceived)
        {
            this.IsOrderRequestReceived = isOrderRequestReceived;
        }
    }
}
