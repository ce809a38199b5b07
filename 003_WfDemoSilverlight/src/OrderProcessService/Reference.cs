namespace WfDemo.Silverlight.OrderProcessService {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="OrderProcessService.IOrderProcessService", CallbackContract=typeof(IOrderProcessServiceCallback))]
    public interface IOrderProcessService {
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IOrderProcessService/Login", ReplyAction="http://tempuri.org/IOrderProcessService/LoginResponse")]
        System.IAsyncResult BeginLogin(string username, string password, System.AsyncCallback callback, object asyncState);
        
        WfDemo.Silverlight.OrderProcessService.LoginStatus EndLogin(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IOrderProcessService/Logout", ReplyAction="http://tempuri.org/IOrderProcessService/LogoutResponse")]
        System.IAsyncResult BeginLogout(System.Guid loginKey, System.AsyncCallback callback, object asyncState);
        
        void EndLogout(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/IOrderProcessService/PlaceOrder")]
        System.IAsyncResult BeginPlaceOrder(System.Guid loginKey, WfDemo.Silverlight.OrderProcessService.Order order, System.AsyncCallback callback, object asyncState);
        
        void EndPlaceOrder(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, AsyncPattern=true, Action="http://tempuri.org/IOrderProcessService/ProcessOrder")]
        System.IAsyncResult BeginProcessOrder(System.Guid loginKey, System.Guid orderId, bool approveOrder, System.AsyncCallback callback, object asyncState);
        
        void EndProcessOrder(System.IAsyncResult result);
        
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://tempuri.org/IOrderProcessService/GetUnprocessedOrders", ReplyAction="http://tempuri.org/IOrderProcessService/GetUnprocessedOrdersResponse")]
        System.IAsyncResult BeginGetUnprocessedOrders(System.Guid loginKey, System.AsyncCallback callback, object asyncState);
        
        System.Collections.ObjectModel.ObservableCollection<WfDemo.Silverlight.OrderProcessService.Order> EndGetUnprocessedOrders(System.IAsyncResult result);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface IOrderProcessServiceCallback {
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IOrderProcessService/NotifyNewOrderToManagers")]
        void NotifyNewOrderToManagers(WfDemo.Silverlight.OrderProcessService.Order order);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IOrderProcessService/NotifyUnprocessedOrdersToManagers")]
        void NotifyUnprocessedOrdersToManagers(System.Collections.ObjectModel.ObservableCollection<WfDemo.Silverlight.OrderProcessService.Order> orders);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IOrderProcessService/NotifyResultToClient")]
        void NotifyResultToClient(WfDemo.Silverlight.OrderProcessService.Order order);
        
        [System.ServiceModel.OperationContractAttribute(IsOneWay=true, Action="http://tempuri.org/IOrderProcessService/NotifyOrderRequestReceptionToClient")]
        void NotifyOrderRequestReceptionToClient(bool isOrderRequestReceived);
    }
    
    public class NotifyNewOrderToManagersReceivedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public NotifyNewOrderToManagersReceivedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public WfDemo.Silverlight.OrderProcessService.Order order {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WfDemo.Silverlight.OrderProcessService.Order)(this.results[0]));
            }
        }
    }
    
    public class NotifyUnprocessedOrdersToManagersReceivedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public NotifyUnprocessedOrdersToManagersReceivedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<WfDemo.Silverlight.OrderProcessService.Order> orders {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WfDemo.Silverlight.OrderProcessService.Order>)(this.results[0]));
            }
        }
    }
    
    public class NotifyResultToClientReceivedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public NotifyResultToClientReceivedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public WfDemo.Silverlight.OrderProcessService.Order order {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WfDemo.Silverlight.OrderProcessService.Order)(this.results[0]));
            }
        }
    }
    
    public class NotifyOrderRequestReceptionToClientReceivedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public NotifyOrderRequestReceptionToClientReceivedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public bool isOrderRequestReceived {
            get {
                this.RaiseExceptionIfNecessary();
                return ((bool)(this.results[0]));
            }
        }
    }
}
