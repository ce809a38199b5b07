namespace WfDemo.Silverlight.OrderProcessService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Order", Namespace="http://schemas.datacontract.org/2004/07/WfDemo.Core")]
    public partial class Order : object {
        
        private System.Guid ClientLoginKeyField;
        
        private string ClientUsernameField;
        
        private bool IsOrderApprovedField;
        
        private string ManagerNameField;
        
        private System.Guid OrderIdField;
        
        private double PriceField;
        
        private string ProductIdField;
        
        private int QuantityField;
        
        private System.DateTime TimePlacedField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ClientLoginKey {
            get {
                return this.ClientLoginKeyField;
            }
            set {
                this.ClientLoginKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientUsername {
            get {
                return this.ClientUsernameField;
            }
            set {
                this.ClientUsernameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsOrderApproved {
            get {
                return this.IsOrderApprovedField;
            }
            set {
                this.IsOrderApprovedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ManagerName {
            get {
                return this.ManagerNameField;
            }
            set {
                this.ManagerNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid OrderId {
            get {
                return this.OrderIdField;
            }
            set {
                this.OrderIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Price {
            get {
                return this.PriceField;
            }
            set {
                this.PriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ProductId {
            get {
                return this.ProductIdField;
            }
            set {
                this.ProductIdField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Quantity {
            get {
                return this.QuantityField;
            }
            set {
                this.QuantityField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimePlaced {
            get {
                return this.TimePlacedField;
            }
            set {
                this.TimePlacedField = value;
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LoginStatus", Namespace="http://schemas.datacontract.org/2004/07/WfDemo.Core")]
    public partial class LoginStatus : object {
        
        private bool IsLoginSucceededField;
        
        private bool IsManagerField;
        
        private System.Nullable<System.Guid> LoginKeyField;
        
        private string PasswordField;
        
        private string UsernameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsLoginSucceeded {
            get {
                return this.IsLoginSucceededField;
            }
            set {
                this.IsLoginSucceededField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsManager {
            get {
                return this.IsManagerField;
            }
            set {
                this.IsManagerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.Guid> LoginKey {
            get {
                return this.LoginKeyField;
            }
            set {
                this.LoginKeyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Password {
            get {
                return this.PasswordField;
            }
            set {
                this.PasswordField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Username {
            get {
                return this.UsernameField;
            }
            set {
                this.UsernameField = value;
            }
        }
    }
    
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
    
    public class LoginCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public LoginCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public WfDemo.Silverlight.OrderProcessService.LoginStatus Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((WfDemo.Silverlight.OrderProcessService.LoginStatus)(this.results[0]));
            }
        }
    }
    
    public class GetUnprocessedOrdersCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public GetUnprocessedOrdersCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public System.Collections.ObjectModel.ObservableCollection<WfDemo.Silverlight.OrderProcessService.Order> Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((System.Collections.ObjectModel.ObservableCollection<WfDemo.Silverlight.OrderProcessService.Order>)(this.results[0]));
            }
        }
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
