/*
 * Tracks logged-in clients and pending orders for a duplex service, and relays order events
 * between clients, managers and the order workflow. Login registers the caller's callback channel
 * under a new key. PlaceOrder hands an order to the workflow and adds it to the pending list, and
 * ProcessOrder lets a manager settle it and removes it. The workflow's two events then push the
 * new order and the refreshed pending list to managers, and the outcome to the client who placed
 * it. The registry and the pending list each have their own lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using WfDemo.Core.Properties;

namespace WfDemo.Core
{
    /// <summary>
    /// One instance serves every caller and calls may run at the same time, so all shared state
    /// below is reached through the two locks. Calls are not marshalled onto a synchronization
    /// context.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single,
        ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class OrderProcessService : IOrderProcessService
    {
        private readonly OrderWorkflowService _orderWorkflowService;

        /// <summary>
        /// OperationContext.Current is set only while a service operation runs, so this returns the
        /// calling session's callback channel there and null anywhere else, such as in workflow
        /// event handlers.
        /// </summary>
        private IOrderProcessCallback _currentClientChannel
        {
            get
            {
                if (OperationContext.Current != null)
                    return OperationContext.Current.GetCallbackChannel<IOrderProcessCallback>();
                return null;
            }
        }

        /// <summary>
        /// Hands out the live collection; the methods of this class read or change it only under
        /// _unprocessedOrdersLock.
        /// </summary>
        public SortedList<Guid, Order> UnprocessedOrders
        {
            get { return _unprocessedOrders; }
        }

        /// <summary>
        /// Keyed by the login key that Login returns; each entry keeps the callback channel
        /// captured at login.
        /// </summary>
        private SortedList<Guid, OrderProcessClientEntry> _clientRegistry = new SortedList<Guid, OrderProcessClientEntry>();
        private SortedList<Guid, Order> _unprocessedOrders = new SortedList<Guid, Order>();

        public SortedList<Guid, OrderProcessClientEntry> ClientRegistry
        {
            get { return _clientRegistry; }
        }

        /// <summary>
        /// Recursion is allowed, but a thread holding only a read lock still cannot take the write
        /// lock, which is why changes go through upgradeable or write locks.
        /// </summary>
        private ReaderWriterLockSlim _clientRegistryLock = 
            new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
        private ReaderWriterLockSlim _unprocessedOrdersLock = 
            new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

        public OrderProcessService(OrderWorkflowService orderWorkflowService)
        {
            _orderWorkflowService = orderWorkflowService;
            // The workflow raises these two events when it asks for a manager's decision and when
            // a result exists; their handlers do all manager and client pushes.
            _orderWorkflowService.OnProcessRequested += new EventHandler<OrderArgs>(_orderWorkflowService_OnProcessRequested);
            _orderWorkflowService.OnOrderProcessResultGenerated += new EventHandler<OrderArgs>(_orderWorkflowService_OnOrderProcessResultGenerated);
        }

        ~OrderProcessService()
        {
            // A new delegate with the same target and method equals the one added in the
            // constructor, so this removes that subscription.
            _orderWorkflowService.OnProcessRequested -= new EventHandler<OrderArgs>(_orderWorkflowService_OnProcessRequested);
            _orderWorkflowService.OnOrderProcessResultGenerated -= new EventHandler<OrderArgs>(_orderWorkflowService_OnOrderProcessResultGenerated);
        }

        /// <summary>
        /// An unknown key leaves the registry untouched. The upgradeable lock lets the check and
        /// the removal happen without another writer slipping in between.
        /// </summary>
        private void removeClientEntry(Guid loginKey)
        {
            _clientRegistryLock.EnterUpgradeableReadLock();
            try
            {
                if (ClientRegistry.ContainsKey(loginKey))
                {
                    _clientRegistryLock.EnterWriteLock();
                    try
                    {
                        ClientRegistry.Remove(loginKey);
                    }
                    finally
                    {
                        _clientRegistryLock.ExitWriteLock();
                    }
                }
            }
            finally
            {
                _clientRegistryLock.ExitUpgradeableReadLock();
            }
        }

        /// <summary>
        /// Returns false with a null entry when the key is not registered.
        /// </summary>
        private bool tryGetClientEntry(Guid loginKey, out OrderProcessClientEntry clientEntry)
        {
            bool isSucceeded = false;
            clientEntry = null;
            _clientRegistryLock.EnterReadLock();
            try
            {
                isSucceeded = ClientRegistry.ContainsKey(loginKey);
                if (isSucceeded)
                    clientEntry = ClientRegistry[loginKey];
            }
            finally
            {
                _clientRegistryLock.ExitReadLock();
            }
            return isSucceeded;
        }

        /// <summary>
        /// Entries older than one day are dropped, for example 25 hours gives 1.04 days and is
        /// removed, while exactly 24 hours gives 1.0 and stays. Keys are gathered under the read
        /// lock and removed afterwards, because a read lock cannot be upgraded to a write lock.
        /// </summary>
        public void RemoveInactiveClients()
        {
            List<Guid> keysToRemove = new List<Guid>();
            _clientRegistryLock.EnterReadLock();
            try
            {
                keysToRemove.AddRange(_clientRegistry.Values.Where(c => c.TimeSinceCreated.TotalDays > 1).Select(c => c.LoginKey));
            }
            finally { _clientRegistryLock.ExitReadLock(); }
            if (keysToRemove.Count > 0)
            {
                foreach (Guid loginKey in keysToRemove)
                {
                    removeClientEntry(loginKey);
                }
            }
        }

        private void notifyException(Exception ex)
        {
            if (OnExceptionThrown != null)
                OnExceptionThrown(this, new ExceptionArgs(ex));
        }

        /// <summary>
        /// Must run inside a service call so that _currentClientChannel is the caller's channel;
        /// each login gets a new Guid, so one user may hold several entries.
        /// </summary>
        private OrderProcessClientEntry register(string username, string password, bool isManager)
        {
            OrderProcessClientEntry client = new OrderProcessClientEntry(_currentClientChannel, Guid.NewGuid(), isManager, username, password);
            _clientRegistryLock.EnterWriteLock();
            try
            {
                ClientRegistry.Add(client.LoginKey, client);
            }
            finally
            {
                _clientRegistryLock.ExitWriteLock();
            }
            return client;
        }

        private List<OrderProcessClientEntry> getManagers()
        {
            List<OrderProcessClientEntry> allManagers = new List<OrderProcessClientEntry>();
            _clientRegistryLock.EnterReadLock();
            try
            {
                // Copied into a list so that callers can call out over channels after the read
                // lock is released.
                allManagers.AddRange(ClientRegistry.Values.Where(c => c.IsManager));
            }
            finally
            {
                _clientRegistryLock.ExitReadLock();
            }
            return allManagers;
        }

        /// <summary>
        /// Takes snapshots of managers and orders first and releases both locks before any
        /// callback, so a slow or dead channel does not hold a lock.
        /// </summary>
        private void sendUnprocessedOrderListToAllManagers()
        {
            List<OrderProcessClientEntry> allManagers = getManagers();
            List<Order> allUnprocessedOrders = new List<Order>();
            _unprocessedOrdersLock.EnterReadLock();
            try
            {
                // Newest first by TimePlaced, unlike GetUnprocessedOrders, which returns the
                // list's Guid key order.
                allUnprocessedOrders.AddRange(UnprocessedOrders.Values.OrderByDescending(o => o.TimePlaced));
            }
            finally
            {
                _unprocessedOrdersLock.ExitReadLock();
            }

            foreach (OrderProcessClientEntry manager in allManagers)
            {
                if (manager.ClientChannel != null)
                {
                    try
                    {
                        manager.ClientChannel.NotifyUnprocessedOrdersToManagers(allUnprocessedOrders);
                    }
                    catch (Exception ex)
                    {
                        // client may have left without a notice
                        removeClientEntry(manager.LoginKey);
                        notifyException(ex);
                    }
                }
            }
        }

        private void _orderWorkflowService_OnOrderProcessResultGenerated(object sender, OrderArgs e)
        {
            Order order = e.Order;
            OrderProcessClientEntry client;
            // If the placing client is still registered, managers get the refreshed list before
            // the client gets its result. If the client has logged out or been removed, only the
            // managers are told.
            if (tryGetClientEntry(order.ClientLoginKey, out client))
            {
                if (client.ClientChannel != null)
                {
                    try
                    {
                        sendUnprocessedOrderListToAllManagers();
                        Thread.Sleep(1);
                        client.ClientChannel.NotifyResultToClient(order);
                    }
                    catch (Exception ex)
                    {
                        // Any failure here, including the client's own callback, drops the placing
                        // client's registration.
                        removeClientEntry(order.ClientLoginKey);
                        notifyException(ex);
                    }
                }
            }
            else
                sendUnprocessedOrderListToAllManagers();
            // Raised whether or not the client could be reached.
            if (OnOrderProcessCompleted != null)
                OnOrderProcessCompleted(this, e);
        }

        /// <summary>
        /// Pushes the single new order to every manager with a channel, then reports it through
        /// OnNewOrderPushedToManager.
        /// </summary>
        private void _orderWorkflowService_OnProcessRequested(object sender, OrderArgs e)
        {
            List<OrderProcessClientEntry> allManagers = getManagers();
            Order order = e.Order;

            foreach (OrderProcessClientEntry manager in allManagers)
            {
                if (manager.ClientChannel != null)
                {
                    try
                    {
                        manager.ClientChannel.NotifyNewOrderToManagers(order);
                    }
                    catch (Exception ex)
                    {
                        // client may have left without a notice
                        removeClientEntry(manager.LoginKey);
                        notifyException(ex);
                    }
                }
            }
            if (OnNewOrderPushedToManager != null)
                OnNewOrderPushedToManager(this, new OrderArgs(order.WorkflowInstanceId, order));
        }

        public event EventHandler<ExceptionArgs> OnExceptionThrown;
        public event EventHandler<OrderArgs> OnNewOrderPushedToManager;
        public event EventHandler<OrderArgs> OnOrderProcessCompleted;

        /// <summary>
        /// A password equal to ClientPassword registers a plain client and one equal to
        /// ManagerPassword registers a manager. Any other password registers nothing, and the
        /// returned status has a null LoginKey and IsLoginSucceeded false.
        /// </summary>
        public LoginStatus Login(string username, string password)
        {
            Guid? loginKey = null;
            if (password == Settings.Default.ClientPassword)
                loginKey = register(username, password, false).LoginKey;
            else if (password == Settings.Default.ManagerPassword)
                loginKey = register(username, password, true).LoginKey;
            return new LoginStatus
            {
                Username = username,
                Password = password,
                LoginKey = loginKey,
                IsLoginSucceeded = loginKey.HasValue,
                IsManager = (password == Settings.Default.ManagerPassword)
            };
        }

        public void Logout(Guid loginKey)
        {
            removeClientEntry(loginKey);
        }

        /// <summary>
        /// An unknown login key is ignored and gets no reply. Otherwise the client always hears
        /// back through NotifyOrderRequestReceptionToClient, with false if the workflow or the
        /// pending list threw.
        /// </summary>
        public void PlaceOrder(Guid loginKey, Order order)
        {
            bool isSucceeded = false;
            OrderProcessClientEntry client;
            if (tryGetClientEntry(loginKey, out client))
            {
                try
                {
                    order.ClientLoginKey = loginKey;
                    order.ClientUsername = client.Username;
                    order.TimePlaced = DateTime.Now;

                    _unprocessedOrdersLock.EnterWriteLock();
                    try
                    {
                        // The order the workflow returns is the one stored, and its OrderId is the
                        // key. A duplicate key makes Add throw, which is caught below, so the
                        // reply is false.
                        order = _orderWorkflowService.PlaceOrder(order);
                        UnprocessedOrders.Add(order.OrderId, order);
                        isSucceeded = true;
                    }
                    finally
                    {
                        _unprocessedOrdersLock.ExitWriteLock();
                    }

                    // Runs after the write lock is released, because it takes the read lock on the
                    // same list.
                    sendUnprocessedOrderListToAllManagers();
                }
                catch (Exception ex)
                {
                    notifyException(ex);
                }
                client.ClientChannel.NotifyOrderRequestReceptionToClient(isSucceeded);
            }
        }

        /// <summary>
        /// Only a registered manager's key is honoured. Any other key, or an order id no longer
        /// pending, does nothing.
        /// </summary>
        public void ProcessOrder(Guid loginKey, Guid orderId, bool approveOrder)
        {
            // check the login key
            List<OrderProcessClientEntry> processingManagers 
                = getManagers().Where(m => m.LoginKey == loginKey).ToList();
            if (processingManagers.Count > 0)
            {
                _unprocessedOrdersLock.EnterUpgradeableReadLock();
                try
                {
                    if (UnprocessedOrders.ContainsKey(orderId))
                    {
                        _unprocessedOrdersLock.EnterWriteLock();
                        try
                        {
                            // The workflow call comes before Remove, so if it throws, the order
                            // stays pending and the exception leaves the method.
                            _orderWorkflowService.ProcessOrder(orderId, approveOrder, processingManagers[0].Username);
                            UnprocessedOrders.Remove(orderId);
                        }
                        finally
                        {
                            _unprocessedOrdersLock.ExitWriteLock();
                        }
                    }
                }
                finally
                {
                    _unprocessedOrdersLock.ExitUpgradeableReadLock();
                }
            }
        }

        /// <summary>
        /// Non-managers and unknown keys get an empty list rather than an error.
        /// </summary>
        public List<Order> GetUnprocessedOrders(Guid loginKey)
        {
            if (getManagers().Select(m => m.LoginKey).Contains(loginKey))
            {
                _unprocessedOrdersLock.EnterReadLock();
                try
                {
                    return UnprocessedOrders.Values.ToList();
                }
                finally
                {
                    _unprocessedOrdersLock.ExitReadLock();
                }
            }
            return new List<Order>();
        }
    }
}
