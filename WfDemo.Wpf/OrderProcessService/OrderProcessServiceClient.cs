#pragma warning disable 1591

namespace WfDemo.Wpf.OrderProcessService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class OrderProcessServiceClient : System.ServiceModel.DuplexClientBase<WfDemo.Wpf.OrderProcessService.IOrderProcessService>, WfDemo.Wpf.OrderProcessService.IOrderProcessService {
        
        public OrderProcessServiceClient(System.ServiceModel.InstanceContext callbackInstance) : 
                base(callbackInstance) {
        }
        
        public OrderProcessServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName) : 
                base(callbackInstance, endpointConfigurationName) {
        }
        
        public OrderProcessServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, string remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public OrderProcessServiceClient(System.ServiceModel.InstanceContext callbackInstance, string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, endpointConfigurationName, remoteAddress) {
        }
        
        public OrderProcessServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        public WfDemo.Wpf.OrderProcessService.LoginStatus Login(string username, string password) {
            return base.Channel.Login(username, password);
        }
        
        public void Logout(System.Guid loginKey) {
            base.Channel.Logout(loginKey);
        }
        
        public void PlaceOrder(System.Guid loginKey, WfDemo.Wpf.OrderProcessService.Order order) {
            base.Channel.PlaceOrder(loginKey, order);
        }
        
        public void ProcessOrder(System.Guid loginKey, System.Guid orderId, bool approveOrder) {
            base.Channel.ProcessOrder(loginKey, orderId, approveOrder);
        }
        
        public System.Collections.ObjectModel.ObservableCollection<WfDemo.Wpf.OrderProcessService.Order> GetUnprocessedOrders(System.Guid loginKey) {
            return base.Channel.GetUnprocessedOrders(loginKey);
        }
    }
}
#pragma warning restore 1591
