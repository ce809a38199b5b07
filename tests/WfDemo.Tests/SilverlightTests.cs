/*
 * Runs the Silverlight app in this process through SilverlightHost and drives it with text
 * commands such as type, click, select and show, reading the control dump that show returns.
 * Orders are placed as a client through the WPF AppContext's service client, and each order waits
 * for the server's reception notice before the app is inspected. Pushes and replies arrive
 * asynchronously, so checks poll show through waitForShow, and login lets round trips settle
 * before the next command. The host is started once, on first use, and shared by every test in the
 * class.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Windows;
using WfDemo.Silverlight;
using WfDemo.Stubs.Silverlight;
using Xunit;
using SilverlightAppContext = WfDemo.Silverlight.AppContext;
using SilverlightOrder = WfDemo.Silverlight.OrderProcessService.Order;
using WpfAppContext = WfDemo.Wpf.AppContext;
using WpfOrder = WfDemo.Wpf.OrderProcessService.Order;

namespace WfDemo.Tests
{
    /// <summary>
    /// The Silverlight app as the stand-in host starts it, against the server; orders come from a
    /// client of the net.tcp library.
    /// </summary>
    [Collection("Server")]
    public class SilverlightTests
    {
        /// <summary>
        /// This is the text the login status box shows after a manager's login.
        /// </summary>
        private const string ManagerStatus = "IsLoginSucceeded=True, IsManager=True";

        /// <summary>
        /// The first command starts the host. The factory returns only once the app's own service
        /// client reports Opened, so no test acts before the connection exists.
        /// </summary>
        private static readonly Lazy<SilverlightHost> _host = new Lazy<SilverlightHost>(() =>
        {
            SilverlightHost host = SilverlightHost.Start(typeof(App).Assembly);
            ServerFixture.WaitUntil(() => SilverlightAppContext.Current.ServiceClient.State == CommunicationState.Opened, "the app's connection");
            return host;
        });

        private readonly WpfAppContext _client = WpfAppContext.Current;

        private static string execute(string command)
        {
            return _host.Value.Execute(command);
        }

        /// <summary>
        /// Reruns show on every poll until the condition holds. It returns the dump that satisfied
        /// the condition, which the assignment inside the lambda keeps.
        /// </summary>
        private static string waitForShow(Func<string, bool> condition, string what)
        {
            string shown = null;
            ServerFixture.WaitUntil(() => condition(shown = execute("show")), what);
            return shown;
        }

        /// <summary>
        /// The status box is typed over with no text first, so a status left by an earlier login
        /// with the same text cannot satisfy the wait.
        /// </summary>
        private static void login(string username, string password, string expectedStatus)
        {
            execute("type txtLoginStatus");
            execute("type txtUsername " + username);
            execute("type txtPassword " + password);
            execute("click btnLogin");
            waitForShow(s => s.Contains("txtLoginStatus Text=\"" + expectedStatus + "\""), "the status " + expectedStatus);
            ServerFixture.Settle();
        }

        /// <summary>
        /// The comma after the id stops a shorter id from matching a row whose id only begins with
        /// it.
        /// </summary>
        private static string waitForRow(string productId)
        {
            return waitForShow(s => s.Contains("ProductId=" + productId + ","), "the row of " + productId);
        }

        /// <summary>
        /// PlaceOrder is one-way, so the server's notice of reception is waited for: it comes once the
        /// order is in the unprocessed list and that list has been pushed to the managers.
        /// </summary>
        private Guid placeOrder(string productId)
        {
            // The handler exists only for this call and is removed even when the wait times out.
            ConcurrentQueue<bool> receptions = new ConcurrentQueue<bool>();
            EventHandler<WfDemo.Wpf.OrderRequestReceptionEventArgs> onReceived = (sender, e) => receptions.Enqueue(e.IsOrderRequestReceived);
            _client.OnOrderRequestReceived += onReceived;
            try
            {
                // Each order logs in again as a client and returns that key.
                Guid clientKey = _client.ServiceClient.Login("bob", "123").LoginKey.Value;
                _client.ServiceClient.PlaceOrder(clientKey, new WpfOrder { ProductId = productId, Quantity = 2, Price = 3.5 });
                ServerFixture.WaitUntil(() => receptions.Contains(true), "the reception of " + productId);
                return clientKey;
            }
            finally
            {
                _client.OnOrderRequestReceived -= onReceived;
            }
        }

        /// <summary>
        /// Checks the page's layout and that a manager sees an order placed before logging in.
        /// After the app's client is aborted, a client login must show an empty grid, and a second
        /// manager login must list the order again.
        /// </summary>
        [Fact]
        public void ManagersLoginShowsStatusAndUnprocessedOrders()
        {
            string shown = execute("show");
            Assert.StartsWith("MainPage", shown);
            Assert.Contains("LoginControl loginControl", shown);
            Assert.Contains("OrderProcessControl orderProcessControl", shown);
            placeOrder("SL-waiting");

            login("alice", "456", ManagerStatus);

            waitForRow("SL-waiting");

            // A closed client is rebuilt at the next login, and the controls' handlers move to it.
            SilverlightAppContext.Current.ServiceClient.Abort();
            login("carol", "123", "IsLoginSucceeded=True, IsManager=False");
            // The dump has no "row " entry, so the grid holds no rows.
            Assert.DoesNotContain("row ", execute("show"));
            login("alice", "456", ManagerStatus);
            waitForRow("SL-waiting");
        }

        /// <summary>
        /// A pushed order shows the banner with its single-line text and adds the order's row.
        /// Refresh collapses the banner and leaves the row.
        /// </summary>
        [Fact]
        public void PushedOrderShowsBannerAndRefreshHidesIt()
        {
            login("alice", "456", ManagerStatus);

            placeOrder("SL-pushed");

            string shown = waitForShow(s => s.Contains("placed by bob\" Visibility") && s.Contains("ProductId=SL-pushed,"), "the banner and row");
            // The quoted text may begin with anything before " > ". The brackets and the dollar
            // sign are escaped for the regex.
            Assert.Matches("TextBlock tbNewOrder Text=\"[^\"]+ > Product\\[SL-pushed\\] 2 x \\$3.50  placed by bob\" Visibility=Visible", shown);
            Assert.Contains("StackPanel spNewOrder Visibility=Visible", shown);

            execute("click Refresh");
            ServerFixture.Settle();

            Assert.Contains("StackPanel spNewOrder Visibility=Collapsed", execute("show"));
            waitForRow("SL-pushed");
        }

        /// <summary>
        /// For each button, places an order, finds its row index in the dump, selects that row and
        /// clicks. The client's result must match the button and name the manager, and the row must
        /// then leave the grid.
        /// </summary>
        [Fact]
        public void ApproveAndRefuseActOnTheSelectedRow()
        {
            ConcurrentQueue<WpfOrder> results = new ConcurrentQueue<WpfOrder>();
            EventHandler<WfDemo.Wpf.OrderEventArgs> onResult = (sender, e) => results.Enqueue(e.Order);
            _client.OnOrderProcessResultReceived += onResult;
            try
            {
                login("alice", "456", ManagerStatus);
                foreach (string button in new[] { "Approve", "Refuse" })
                {
                    string productId = "SL-" + button;
                    placeOrder(productId);
                    string shown = waitForRow(productId);
                    // Group 1 holds the digits after "row ". The [^\n]* part keeps the match
                    // within a single dump line.
                    string row = Regex.Match(shown, @"row (\d+): [^\n]*ProductId=" + productId + ",").Groups[1].Value;

                    execute("select dgOrders " + row);
                    execute("click " + button);

                    ServerFixture.WaitUntil(() => results.Any(r => r.ProductId == productId), "the result of " + productId);
                    WpfOrder result = results.Single(r => r.ProductId == productId);
                    Assert.Equal(button == "Approve", result.IsOrderApproved);
                    Assert.Equal("alice", result.ManagerName);
                    waitForShow(s => !s.Contains("ProductId=" + productId + ","), "the row to leave");
                }
            }
            finally
            {
                _client.OnOrderProcessResultReceived -= onResult;
            }
        }

        /// <summary>
        /// A refused login and a client login both have to empty a grid that a manager's login had
        /// filled.
        /// </summary>
        [Fact]
        public void RefusedOrClientLoginLeavesGridEmpty()
        {
            placeOrder("SL-hidden");
            // Each array holds a username, a password and the status that login should show.
            foreach (string[] other in new[] { new[] { "eve", "789", "IsLoginSucceeded=False, IsManager=False" }, new[] { "carol", "123", "IsLoginSucceeded=True, IsManager=False" } })
            {
                login("alice", "456", ManagerStatus);
                waitForRow("SL-hidden");

                login(other[0], other[1], other[2]);

                Assert.DoesNotContain("row ", execute("show"));
            }
        }

        [Fact]
        public void UnhandledExceptionIsReportedToThePageAndAppGoesOn()
        {
            // This first command makes sure the host is running before the console is swapped.
            execute("show");
            TextWriter console = Console.Out;
            StringWriter output = new StringWriter();
            // The report is written from the dispatcher's thread, so output is captured through a
            // synchronized writer and read under a lock on it.
            TextWriter synchronizedOutput = TextWriter.Synchronized(output);
            Console.SetOut(synchronizedOutput);
            try
            {
                Deployment.Current.Dispatcher.BeginInvoke(() => { throw new InvalidOperationException("Order \"P9\" lost"); });
                ServerFixture.WaitUntil(() => { lock (synchronizedOutput) { return output.ToString().Contains("Eval: "); } }, "the report to the page");
            }
            finally
            {
                Console.SetOut(console);
            }

            // The message's double quotes appear as single quotes in the evaluated script, where
            // they cannot end its string literal. The app still shows its page afterwards.
            Assert.Contains("Eval: throw new Error(\"Unhandled Error in Silverlight Application Order 'P9' lost", output.ToString());
            Assert.StartsWith("MainPage", execute("show"));
        }

        /// <summary>
        /// Uses the same checks as the WPF test, but with the Silverlight order type. A price of 5
        /// shows as 5.00, and an approval appends an "Approved by" result.
        /// </summary>
        [Fact]
        public void OrderTextsShowResultOnlyOnceManagerDecided()
        {
            SilverlightOrder order = new SilverlightOrder { ProductId = "P5", Quantity = 1, Price = 5, ClientUsername = "bob" };

            Assert.EndsWith("Product Id = P5, Quantity = 1, Price = 5.00" + Environment.NewLine + "Client = bob" + Environment.NewLine, AppUtilities.GetOrderText(order));
            Assert.EndsWith(" > Product[P5] 1 x $5.00  placed by bob", AppUtilities.GetOrderTextInSingleLine(order));

            order.ManagerName = "alice";
            order.IsOrderApproved = true;
            Assert.EndsWith("Result = Approved by alice", AppUtilities.GetOrderText(order));
            Assert.EndsWith("placed by bob  Approved by alice", AppUtilities.GetOrderTextInSingleLine(order));
        }
    }
}
