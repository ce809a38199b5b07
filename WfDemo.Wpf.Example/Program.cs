/*
 * Logs in through the shared AppContext with the first two arguments, then takes one path or the
 * other by the role the service reports. A manager wires the context's push events to console
 * output, prints the current unprocessed orders once and then sleeps forever, so only stopping the
 * process ends it. A client builds one order from the last three arguments and places it. It then
 * blocks until the pushed result sets an event, and logs out before returning 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using WfDemo.Wpf.OrderProcessService;

namespace WfDemo.Wpf.Example
{
    /// <summary>
    /// Shows the client library: a client places one order and waits for a manager's decision; a
    /// manager prints the unprocessed orders, then each order or list the service pushes, until
    /// stopped.
    /// </summary>
    public class Program
    {
        public static int Main(string[] args)
        {
            // Two arguments suit a manager and five suit a client. Any other count returns 2
            // before the service is called.
            if (args.Length != 2 && args.Length != 5)
            {
                Console.WriteLine("Usage: WfDemo.Wpf.Example.exe USERNAME PASSWORD [PRODUCT QUANTITY PRICE]");
                return 2;
            }
            AppContext context = AppContext.Current;
            context.LoginStatus = context.ServiceClient.Login(args[0], args[1]);
            Console.WriteLine("IsLoginSucceeded=" + context.LoginStatus.IsLoginSucceeded + ", IsManager=" + context.LoginStatus.IsManager);
            if (!context.LoginStatus.IsLoginSucceeded)
                return 1;
            // Value throws if a login reported as successful carries no key.
            Guid loginKey = context.LoginStatus.LoginKey.Value;

            if (context.LoginStatus.IsManager)
            {
                context.OnNewOrderPlaced += (sender, e) => Console.WriteLine("New order: " + AppUtilities.GetOrderTextInSingleLine(e.Order));
                context.OnUnprocessedOrdersRetrieved += (sender, e) => printOrders(e.Orders);
                printOrders(context.ServiceClient.GetUnprocessedOrders(loginKey));
                // Never returns, so a manager never reaches the order placement below.
                Thread.Sleep(Timeout.Infinite);
            }
            if (args.Length != 5)
            {
                Console.WriteLine("A client needs PRODUCT QUANTITY PRICE to place an order.");
                return 2;
            }

            // Set only by the result handler below. WaitOne further down blocks the main thread
            // without a timeout until then.
            ManualResetEvent resultReceived = new ManualResetEvent(false);
            context.OnOrderRequestReceived += (sender, e) => Console.WriteLine("IsOrderRequestReceived=" + e.IsOrderRequestReceived);
            context.OnOrderProcessResultReceived += (sender, e) =>
            {
                Console.WriteLine(AppUtilities.GetOrderText(e.Order));
                resultReceived.Set();
            };
            // Parsed with the invariant culture, so the price takes a dot as its decimal mark, as
            // in 12.5. A malformed number throws and ends the program.
            Order order = new Order
            {
                ProductId = args[2],
                Quantity = int.Parse(args[3], CultureInfo.InvariantCulture),
                Price = double.Parse(args[4], CultureInfo.InvariantCulture)
            };
            context.ServiceClient.PlaceOrder(loginKey, order);
            Console.WriteLine("Waiting for a manager's decision...");
            resultReceived.WaitOne();
            context.ServiceClient.Logout(loginKey);
            return 0;
        }

        private static void printOrders(IEnumerable<Order> orders)
        {
            Console.WriteLine("Unprocessed orders:");
            foreach (Order order in orders)
                Console.WriteLine("  " + AppUtilities.GetOrderTextInSingleLine(order));
        }
    }
}
