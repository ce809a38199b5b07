using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.Runtime;
using Mono.Unix;
using Mono.Unix.Native;

namespace WfDemo.Core
{
    /// <summary>
    /// The console host: runs the workflow runtime and serves OrderProcessService until Ctrl+C.
    /// </summary>
    public class Program : IDisposable
    {
        private const string NetTcpAddress = "net.tcp://127.0.0.1:20002/WfDemo";
        private const string PollingDuplexAddress = "http://127.0.0.1:20001/WfDemo";
        private const string PolicyAddress = "http://127.0.0.1:20001/";

        private static readonly TimeSpan InactiveClientsCheckInterval = TimeSpan.FromHours(1);

        private readonly List<ServiceHost> _hosts = new List<ServiceHost>();
        private readonly Timer _inactiveClientsTimer;

        public OrderProcessService OrderProcessService { get; private set; }

        /// <summary>
        /// Starts the workflow runtime, opens every endpoint and writes what happens to the log.
        /// </summary>
        public Program(TextWriter log)
        {
            WorkflowRuntime workflowRuntime = new WorkflowRuntime();
            ExternalDataExchangeService dataExchangeService = new ExternalDataExchangeService();
            workflowRuntime.AddService(dataExchangeService);
            OrderWorkflowService orderWorkflowService = new OrderWorkflowService(workflowRuntime);
            dataExchangeService.AddService(orderWorkflowService);
            workflowRuntime.StartRuntime();

            this.OrderProcessService = new OrderProcessService(orderWorkflowService);
            this.OrderProcessService.OnExceptionThrown += (sender, e) =>
                log.WriteLine(DateTime.Now + " Exception: " + e.Exception.Message);
            this.OrderProcessService.OnNewOrderPushedToManager += (sender, e) =>
                log.WriteLine(DateTime.Now + " New order " + e.Order.OrderId + " from " + e.Order.ClientUsername + " pushed to managers");
            this.OrderProcessService.OnOrderProcessCompleted += (sender, e) =>
                log.WriteLine(DateTime.Now + " Order " + e.Order.OrderId + (e.Order.IsOrderApproved ? " approved" : " refused") + " by " + e.Order.ManagerName);

            NetTcpBinding netTcpBinding = new NetTcpBinding(SecurityMode.None);
            // Both bindings match the clients' receive timeout, so an idle manager's session stays open.
            netTcpBinding.ReceiveTimeout = TimeSpan.FromHours(5);
            ServiceHost orderProcessHost = new ServiceHost(this.OrderProcessService);
            orderProcessHost.AddServiceEndpoint(typeof(IOrderProcessService), netTcpBinding, NetTcpAddress);
            // The Silverlight client's binding, as its AppContext builds it.
            CustomBinding pollingDuplexBinding = new CustomBinding(new PollingDuplexBindingElement(),
                new BinaryMessageEncodingBindingElement(), new HttpTransportBindingElement());
            pollingDuplexBinding.ReceiveTimeout = TimeSpan.FromHours(5);
            orderProcessHost.AddServiceEndpoint(typeof(IOrderProcessService), pollingDuplexBinding, PollingDuplexAddress);
            // .NET 4's throttle: Mono's defaults let no more than ten sessions into an endpoint.
            orderProcessHost.Description.Behaviors.Add(new ServiceThrottlingBehavior
            {
                MaxConcurrentSessions = 100 * Environment.ProcessorCount,
                MaxConcurrentCalls = 16 * Environment.ProcessorCount
            });
            _hosts.Add(orderProcessHost);
            _hosts.Add(new WebServiceHost(typeof(CrossDomainPolicyService), new Uri(PolicyAddress)));
            foreach (ServiceHost host in _hosts)
            {
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                    log.WriteLine("Listening on " + endpoint.Address.Uri);
            }

            _inactiveClientsTimer = new Timer(state => this.OrderProcessService.RemoveInactiveClients(),
                null, InactiveClientsCheckInterval, InactiveClientsCheckInterval);
        }

        public void Dispose()
        {
            _inactiveClientsTimer.Dispose();
            foreach (ServiceHost host in _hosts)
                host.Close();
        }

        public static void Main(string[] args)
        {
            UnixSignal[] stopSignals = { new UnixSignal(Signum.SIGINT), new UnixSignal(Signum.SIGTERM) };
            using (new Program(Console.Out))
            {
                Console.WriteLine("Press Ctrl+C to stop.");
                // WaitAny alone misses a signal that came before it was called, so it is checked again.
                while (!stopSignals.Any(signal => signal.IsSet))
                    UnixSignal.WaitAny(stopSignals, 1000);
            }
            Console.WriteLine("Stopped.");
            // Mono's own shutdown, Environment.Exit's as well, can hang or fail while it stops its pool threads.
            Stdlib._Exit(0);
        }
    }
}
