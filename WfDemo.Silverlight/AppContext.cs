using System;
using System.ServiceModel;
using System.ServiceModel.Channels;
using WfDemo.Silverlight.OrderProcessService;

namespace WfDemo.Silverlight
{
    public class AppContext
    {
        private AppContext()
        {
            LoginStatus = new LoginStatus();
            CreateConnectionToService();
        }

        public static AppContext Current
        {
            get { return Nested.Instance; }
        }

        ~AppContext()
        {
        }

        /// <summary>
        /// The nested class defers creating the singleton until Current is first read, and static
        /// initialization runs it only once.
        /// </summary>
        private class Nested
        {
            internal static readonly AppContext Instance = new AppContext();
        }

        public OrderProcessServiceClient ServiceClient { get; set; }

        public event EventHandler ServiceClientCreated;

        public void CreateConnectionToService()
        {
            EndpointAddress address = new EndpointAddress("http://127.0.0.1:20001/WfDemo");
            PollingDuplexBindingElement pdbe = new PollingDuplexBindingElement();
            // ClientPollTimeout bounds each poll; InactivityTimeout and ReceiveTimeout keep an
            // idle duplex session open for up to five hours.
            pdbe.ClientPollTimeout = TimeSpan.FromSeconds(10);
            pdbe.InactivityTimeout = TimeSpan.FromHours(5);
            CustomBinding binding = new CustomBinding(pdbe, new BinaryMessageEncodingBindingElement(), new HttpTransportBindingElement());
            binding.ReceiveTimeout = TimeSpan.FromHours(5);


            // Assigning a new client drops every handler attached to the previous one, so
            // ServiceClientCreated tells the controls to attach theirs to the new one.
            ServiceClient = new OrderProcessServiceClient(binding, address);
            if (ServiceClientCreated != null)
                ServiceClientCreated(this, EventArgs.Empty);
            // Opening is asynchronous, so calls may be queued before the channel is open.
            ServiceClient.OpenAsync();
        }

        /// <summary>
        /// Rebuilds the client when it is missing, Closed or Faulted; a Faulted client can't be
        /// used again, so it is aborted first.
        /// </summary>
        public void CheckConnectionStatus()
        {
            if (ServiceClient == null)
                CreateConnectionToService();
            else if (ServiceClient.State == CommunicationState.Closed)
                CreateConnectionToService();
            else if (ServiceClient.State == CommunicationState.Faulted)
            {
                ServiceClient.Abort();
                CreateConnectionToService();
            }
        }

        public LoginStatus LoginStatus { get; set; }
    }
}
