/*
 * Exercises the order service through the WPF app's shared AppContext and its service client. Each
 * test gets a fresh instance, which logs a manager in and subscribes to the context's four
 * callback events. What those events deliver is collected in concurrent queues, because callbacks
 * arrive on threads other than the test's. Tests then make calls and either poll the queues with
 * ServerFixture.WaitUntil or sleep half a second where nothing should arrive. The fixture's
 * captured host log and its Program object are read directly to check output and to age and purge
 * registry entries.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using WfDemo.Wpf;
using WfDemo.Wpf.OrderProcessService;
using Xunit;
using WpfAppContext = WfDemo.Wpf.AppContext;

namespace WfDemo.Tests
{
    /// <summary>
    /// The server as its host sets it up, reached through the net.tcp client library as the example
    /// uses it; one connection holds a client's and a manager's login at once.
    /// </summary>
    [Collection("Server")]
    public class OrderProcessTests : IDisposable
    {
        private readonly ServerFixture _server;
        /// <summary>
        /// Current is shared by every test and class, so each handler added in the constructor must
        /// be removed in Dispose, or events would pile up across tests.
        /// </summary>
        private readonly WpfAppContext _context = WpfAppContext.Current;
        /// <summary>
        /// There is one queue per callback event. A queue is safe to fill from callback threads
        /// while a test enumerates it.
        /// </summary>
        private readonly ConcurrentQueue<Order> _newOrders = new ConcurrentQueue<Order>();
        private readonly ConcurrentQueue<Order[]> _orderLists = new ConcurrentQueue<Order[]>();
        private readonly ConcurrentQueue<Order> _results = new ConcurrentQueue<Order>();
        private readonly ConcurrentQueue<bool> _receptions = new ConcurrentQueue<bool>();
        private readonly Guid _managerKey;

        public OrderProcessTests(ServerFixture server)
        {
            _server = server;
            _context.OnNewOrderPlaced += onNewOrderPlaced;
            _context.OnUnprocessedOrdersRetrieved += onUnprocessedOrdersRetrieved;
            _context.OnOrderProcessResultReceived += onOrderProcessResultReceived;
            _context.OnOrderRequestReceived += onOrderRequestReceived;
            // LoginKey is nullable, so a refused manager login throws here and the test fails
            // before its body runs.
            _managerKey = _context.ServiceClient.Login("manager", "456").LoginKey.Value;
        }

        public void Dispose()
        {
            // The manager logs out first, while the handlers are still attached, and the handlers
            // are detached afterwards.
            _context.ServiceClient.Logout(_managerKey);
            _context.OnNewOrderPlaced -= onNewOrderPlaced;
            _context.OnUnprocessedOrdersRetrieved -= onUnprocessedOrdersRetrieved;
            _context.OnOrderProcessResultReceived -= onOrderProcessResultReceived;
            _context.OnOrderRequestReceived -= onOrderRequestReceived;
        }

        private void onNewOrderPlaced(object sender, OrderEventArgs e) { _newOrders.Enqueue(e.Order); }
        private void onUnprocessedOrdersRetrieved(object sender, OrdersEventArgs e) { _orderLists.Enqueue(e.Orders); }
        private void onOrderProcessResultReceived(object sender, OrderEventArgs e) { _results.Enqueue(e.Order); }
        private void onOrderRequestReceived(object sender, OrderRequestReceptionEventArgs e) { _receptions.Enqueue(e.IsOrderRequestReceived); }

        /// <summary>
        /// PlaceOrder yields nothing to the caller, so the order as the server filled it in,
        /// including its OrderId and client name, is taken from the new-order callback. Each call
        /// uses a product id no other test uses, so the callback is matched by that id.
        /// </summary>
        private Order placeOrder(Guid clientKey, string productId)
        {
            _context.ServiceClient.PlaceOrder(clientKey, new Order { ProductId = productId, Quantity = 2, Price = 3.5 });
            ServerFixture.WaitUntil(() => _newOrders.Any(o => o.ProductId == productId), "the new order " + productId);
            return _newOrders.First(o => o.ProductId == productId);
        }

        /// <summary>
        /// Asks the server directly with the manager's key instead of relying on pushed lists.
        /// </summary>
        private bool isUnprocessed(Guid orderId)
        {
            return _context.ServiceClient.GetUnprocessedOrders(_managerKey).Any(o => o.OrderId == orderId);
        }

        /// <summary>
        /// The three password values give a client, a manager and a refusal. A refused login has no
        /// key, and both successful logins get different keys, which are logged out afterwards.
        /// </summary>
        [Fact]
        public void LoginTellsClientsManagersAndRefusals()
        {
            LoginStatus client = _context.ServiceClient.Login("carol", "123");
            LoginStatus manager = _context.ServiceClient.Login("mike", "456");
            LoginStatus refused = _context.ServiceClient.Login("eve", "789");

            Assert.True(client.IsLoginSucceeded);
            Assert.False(client.IsManager);
            Assert.True(manager.IsLoginSucceeded);
            Assert.True(manager.IsManager);
            Assert.False(refused.IsLoginSucceeded);
            Assert.Null(refused.LoginKey);
            Assert.NotEqual(client.LoginKey, manager.LoginKey);
            _context.ServiceClient.Logout(client.LoginKey.Value);
            _context.ServiceClient.Logout(manager.LoginKey.Value);
        }

        /// <summary>
        /// Eleven separate connections are opened in parallel and bounded by 60 seconds. At about
        /// 1.5 s each, serial opening would take around 16.5 s. Each connection then logs in and
        /// out once.
        /// </summary>
        [Fact]
        public async Task ElevenProgramsLoggedInAtOnceAreAllAnswered()
        {
            // Each client its own connection, with the binding and address that AppContext connects with.
            List<OrderProcessServiceClient> clients = Enumerable.Range(0, 11)
                .Select(i => new OrderProcessServiceClient(new InstanceContext(_context), _context.ServiceClient.Endpoint.Binding, _context.ServiceClient.Endpoint.Address))
                .ToList();
            try
            {
                // Mono's net.tcp Open ignores OpenTimeout, so a refused session would wait forever;
                // the host takes about 1.5 s for each connection.
                Task opened = Task.WhenAll(clients.Select(client => Task.Run(() => client.Open())));
                // WhenAny returns whichever task finished first. Comparing it with opened tells
                // success apart from the delay running out.
                Assert.True(await Task.WhenAny(opened, Task.Delay(TimeSpan.FromSeconds(60))) == opened, "Not every connection was opened");
                foreach (OrderProcessServiceClient client in clients)
                {
                    LoginStatus status = client.Login("many", "123");
                    Assert.True(status.IsLoginSucceeded);
                    client.Logout(status.LoginKey.Value);
                }
            }
            finally
            {
                // Abort works whatever state a channel is in, including one that is still opening
                // or has faulted, so cleanup cannot hang or throw on a bad connection.
                clients.ForEach(client => client.Abort());
            }
        }

        /// <summary>
        /// One placed order must show up in the manager's pushed list, in a true reception notice
        /// to the client, in the host's log, and in a direct query of unprocessed orders.
        /// </summary>
        [Fact]
        public void PlacedOrderReachesManagersAndClient()
        {
            Guid clientKey = _context.ServiceClient.Login("bob", "123").LoginKey.Value;

            Order order = placeOrder(clientKey, "P-placed");

            Assert.Equal("bob", order.ClientUsername);
            // No manager has decided yet, so the name is still empty.
            Assert.Null(order.ManagerName);
            ServerFixture.WaitUntil(() => _orderLists.Any(l => l.Any(o => o.OrderId == order.OrderId)), "the pushed list");
            ServerFixture.WaitUntil(() => _receptions.Contains(true), "the reception");
            ServerFixture.WaitUntil(() => _server.Log.Contains("New order " + order.OrderId + " from bob pushed to managers"), "the host's line");
            Assert.True(isUnprocessed(order.OrderId));
            _context.ServiceClient.Logout(clientKey);
        }

        [Fact]
        public void ManagersDecisionReachesClientAndLeavesTheList()
        {
            Guid clientKey = _context.ServiceClient.Login("bob", "123").LoginKey.Value;
            Order approved = placeOrder(clientKey, "P-approved");
            Order refused = placeOrder(clientKey, "P-refused");

            _context.ServiceClient.ProcessOrder(_managerKey, approved.OrderId, true);
            _context.ServiceClient.ProcessOrder(_managerKey, refused.OrderId, false);

            // Counting both ids makes sure both results have come before Single picks each of them
            // out.
            ServerFixture.WaitUntil(() => _results.Count(r => r.OrderId == approved.OrderId || r.OrderId == refused.OrderId) == 2, "both results");
            Order approvedResult = _results.Single(r => r.OrderId == approved.OrderId);
            Order refusedResult = _results.Single(r => r.OrderId == refused.OrderId);
            Assert.True(approvedResult.IsOrderApproved);
            Assert.False(refusedResult.IsOrderApproved);
            Assert.Equal("manager", approvedResult.ManagerName);
            Assert.Equal("manager", refusedResult.ManagerName);
            Assert.False(isUnprocessed(approved.OrderId));
            Assert.False(isUnprocessed(refused.OrderId));
            // Any pushed list that lacks both orders satisfies this, even one pushed later than
            // the decisions.
            ServerFixture.WaitUntil(() => _orderLists.Any(l => !l.Any(o => o.OrderId == approved.OrderId || o.OrderId == refused.OrderId)), "a list without both");
            Assert.Contains("Order " + refused.OrderId + " refused by manager", _server.Log);

            // The managers get the list without the order also when its client has logged out.
            Order left = placeOrder(clientKey, "P-left");
            _context.ServiceClient.Logout(clientKey);
            // The count is taken after logout. Skip then looks only at lists pushed afterwards,
            // since the queue enumerates in the order items were added.
            int pushedLists = _orderLists.Count;
            _context.ServiceClient.ProcessOrder(_managerKey, left.OrderId, true);
            ServerFixture.WaitUntil(() => _orderLists.Skip(pushedLists).Any(l => !l.Any(o => o.OrderId == left.OrderId)), "a list without the logged-out client's order");
        }

        /// <summary>
        /// Decisions made with a client's key or an unknown key are ignored: no result arrives and
        /// the order stays unprocessed. A client asking for the list gets an empty one, not a
        /// fault.
        /// </summary>
        [Fact]
        public void NonManagerCanNeitherProcessNorListOrders()
        {
            Guid clientKey = _context.ServiceClient.Login("bob", "123").LoginKey.Value;
            Order order = placeOrder(clientKey, "P-kept");

            _context.ServiceClient.ProcessOrder(clientKey, order.OrderId, true);
            _context.ServiceClient.ProcessOrder(Guid.NewGuid(), order.OrderId, true);

            Assert.Empty(_context.ServiceClient.GetUnprocessedOrders(clientKey));
            // Nothing is expected to arrive, so a fixed half second gives a wrongly accepted
            // decision time to show before checking.
            Thread.Sleep(500);
            Assert.True(isUnprocessed(order.OrderId));
            Assert.DoesNotContain(_results, r => r.OrderId == order.OrderId);
            _context.ServiceClient.Logout(clientKey);
        }

        /// <summary>
        /// After logout the old key is refused silently: no new-order or reception callback fires,
        /// and the manager's unprocessed count does not change.
        /// </summary>
        [Fact]
        public void OrderFromLoggedOutKeyGoesNowhere()
        {
            Guid clientKey = _context.ServiceClient.Login("bob", "123").LoginKey.Value;
            _context.ServiceClient.Logout(clientKey);
            int unprocessed = _context.ServiceClient.GetUnprocessedOrders(_managerKey).Count;

            _context.ServiceClient.PlaceOrder(clientKey, new Order { ProductId = "P-lost", Quantity = 1, Price = 1 });

            Thread.Sleep(500);
            // The queues are empty at this point only because each test instance starts with new
            // ones.
            Assert.Empty(_newOrders);
            Assert.Empty(_receptions);
            Assert.Equal(unprocessed, _context.ServiceClient.GetUnprocessedOrders(_managerKey).Count);
        }

        /// <summary>
        /// The entry's creation time is moved two days back in the server's own registry, and the
        /// purge is called directly. The manager logged in by the constructor is recent and must
        /// stay.
        /// </summary>
        [Fact]
        public void InactiveClientsAreRemoved()
        {
            Guid oldKey = _context.ServiceClient.Login("old", "123").LoginKey.Value;
            _server.Program.OrderProcessService.ClientRegistry[oldKey].TimeCreated = DateTime.Now.AddDays(-2);

            _server.Program.OrderProcessService.RemoveInactiveClients();

            Assert.False(_server.Program.OrderProcessService.ClientRegistry.ContainsKey(oldKey));
            Assert.True(_server.Program.OrderProcessService.ClientRegistry.ContainsKey(_managerKey));
        }

        /// <summary>
        /// The HTTP port serves both cross-domain policy files as application/xml, each allowing
        /// any domain, and the Silverlight one covers every path under the root.
        /// </summary>
        [Fact]
        public async Task PolicyFilesAreServed()
        {
            using (HttpClient http = new HttpClient())
            {
                HttpResponseMessage flash = await http.GetAsync("http://127.0.0.1:20001/crossdomain.xml");
                HttpResponseMessage silverlight = await http.GetAsync("http://127.0.0.1:20001/clientaccesspolicy.xml");

                Assert.Equal("application/xml", flash.Content.Headers.ContentType.MediaType);
                Assert.Contains("<allow-access-from domain=\"*\" />", await flash.Content.ReadAsStringAsync());
                Assert.Equal("application/xml", silverlight.Content.Headers.ContentType.MediaType);
                string policy = await silverlight.Content.ReadAsStringAsync();
                Assert.Contains("<domain uri=\"*\" />", policy);
                Assert.Contains("<resource path=\"/\" include-subpaths=\"true\" />", policy);
            }
        }
    }
}
