namespace WfDemo.Silverlight.OrderProcessService {
    
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class OrderProcessServiceClient : System.ServiceModel.DuplexClientBase<IOrderProcessService>, IOrderProcessService {
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate onBeginLoginDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate onEndLoginDelegate;
        
        private System.Threading.SendOrPostCallback onLoginCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate onBeginLogoutDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate onEndLogoutDelegate;
        
        private System.Threading.SendOrPostCallback onLogoutCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate onBeginPlaceOrderDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate onEndPlaceOrderDelegate;
        
        private System.Threading.SendOrPostCallback onPlaceOrderCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate onBeginProcessOrderDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate onEndProcessOrderDelegate;
        
        private System.Threading.SendOrPostCallback onProcessOrderCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate onBeginGetUnprocessedOrdersDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate onEndGetUnprocessedOrdersDelegate;
        
        private System.Threading.SendOrPostCallback onGetUnprocessedOrdersCompletedDelegate;
        
        private bool useGeneratedCallback;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate onBeginOpenDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate onEndOpenDelegate;
        
        private System.Threading.SendOrPostCallback onOpenCompletedDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate onBeginCloseDelegate;
        
        private System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate onEndCloseDelegate;
        
        private System.Threading.SendOrPostCallback onCloseCompletedDelegate;
        
        /// <remarks/>
        public OrderProcessServiceClient(System.ServiceModel.InstanceContext callbackInstance, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(callbackInstance, binding, remoteAddress) {
        }
        
        /// <remarks/>
        public OrderProcessServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new OrderProcessServiceClientCallback(), binding, remoteAddress) {
        }
        
        private OrderProcessServiceClient(OrderProcessServiceClientCallback callbackImpl, System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                this(new System.ServiceModel.InstanceContext(callbackImpl), binding, remoteAddress) {
            this.useGeneratedCallback = true;
            callbackImpl.Initialize(this);
        }
        
        /// <remarks/>
        public System.Net.CookieContainer CookieContainer {
            get {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    return httpCookieContainerManager.CookieContainer;
                }
                else {
                    return null;
                }
            }
            set {
                System.ServiceModel.Channels.IHttpCookieContainerManager httpCookieContainerManager = this.InnerChannel.GetProperty<System.ServiceModel.Channels.IHttpCookieContainerManager>();
                if ((httpCookieContainerManager != null)) {
                    httpCookieContainerManager.CookieContainer = value;
                }
                else {
                    throw new System.InvalidOperationException("Unable to set the CookieContainer. Please make sure the binding contains an HttpCookieContain" +
                            "erBindingElement.");
                }
            }
        }
        
        /// <remarks/>
        public event System.EventHandler<LoginCompletedEventArgs> LoginCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> LogoutCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> PlaceOrderCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> ProcessOrderCompleted;
        
        /// <remarks/>
        public event System.EventHandler<GetUnprocessedOrdersCompletedEventArgs> GetUnprocessedOrdersCompleted;
        
        /// <remarks/>
        public event System.EventHandler<NotifyNewOrderToManagersReceivedEventArgs> NotifyNewOrderToManagersReceived;
        
        /// <remarks/>
        public event System.EventHandler<NotifyUnprocessedOrdersToManagersReceivedEventArgs> NotifyUnprocessedOrdersToManagersReceived;
        
        /// <remarks/>
        public event System.EventHandler<NotifyResultToClientReceivedEventArgs> NotifyResultToClientReceived;
        
        /// <remarks/>
        public event System.EventHandler<NotifyOrderRequestReceptionToClientReceivedEventArgs> NotifyOrderRequestReceptionToClientReceived;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> OpenCompleted;
        
        /// <remarks/>
        public event System.EventHandler<System.ComponentModel.AsyncCompletedEventArgs> CloseCompleted;
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrderProcessService.BeginLogin(string username, string password, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogin(username, password, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        LoginStatus IOrderProcessService.EndLogin(System.IAsyncResult result) {
            return base.Channel.EndLogin(result);
        }
        
        private System.IAsyncResult OnBeginLogin(object[] inValues, System.AsyncCallback callback, object asyncState) {
            string username = ((string)(inValues[0]));
            string password = ((string)(inValues[1]));
            return ((IOrderProcessService)(this)).BeginLogin(username, password, callback, asyncState);
        }
        
        private object[] OnEndLogin(System.IAsyncResult result) {
            LoginStatus retVal = ((IOrderProcessService)(this)).EndLogin(result);
            return new object[] {
                    retVal};
        }
        
        private void OnLoginCompleted(object state) {
            if ((this.LoginCompleted != null)) {
                System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs)(state));
                this.LoginCompleted(this, new LoginCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void LoginAsync(string username, string password) {
            this.LoginAsync(username, password, null);
        }
        
        /// <remarks/>
        public void LoginAsync(string username, string password, object userState) {
            if ((this.onBeginLoginDelegate == null)) {
                this.onBeginLoginDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate(this.OnBeginLogin);
            }
            if ((this.onEndLoginDelegate == null)) {
                this.onEndLoginDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate(this.OnEndLogin);
            }
            if ((this.onLoginCompletedDelegate == null)) {
                this.onLoginCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLoginCompleted);
            }
            base.InvokeAsync(this.onBeginLoginDelegate, new object[] {
                        username,
                        password}, this.onEndLoginDelegate, this.onLoginCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrderProcessService.BeginLogout(System.Guid loginKey, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginLogout(loginKey, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IOrderProcessService.EndLogout(System.IAsyncResult result) {
            base.Channel.EndLogout(result);
        }
        
        private System.IAsyncResult OnBeginLogout(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid loginKey = ((System.Guid)(inValues[0]));
            return ((IOrderProcessService)(this)).BeginLogout(loginKey, callback, asyncState);
        }
        
        private object[] OnEndLogout(System.IAsyncResult result) {
            ((IOrderProcessService)(this)).EndLogout(result);
            return null;
        }
        
        private void OnLogoutCompleted(object state) {
            if ((this.LogoutCompleted != null)) {
                System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs)(state));
                this.LogoutCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void LogoutAsync(System.Guid loginKey) {
            this.LogoutAsync(loginKey, null);
        }
        
        /// <remarks/>
        public void LogoutAsync(System.Guid loginKey, object userState) {
            if ((this.onBeginLogoutDelegate == null)) {
                this.onBeginLogoutDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate(this.OnBeginLogout);
            }
            if ((this.onEndLogoutDelegate == null)) {
                this.onEndLogoutDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate(this.OnEndLogout);
            }
            if ((this.onLogoutCompletedDelegate == null)) {
                this.onLogoutCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnLogoutCompleted);
            }
            base.InvokeAsync(this.onBeginLogoutDelegate, new object[] {
                        loginKey}, this.onEndLogoutDelegate, this.onLogoutCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrderProcessService.BeginPlaceOrder(System.Guid loginKey, Order order, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginPlaceOrder(loginKey, order, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IOrderProcessService.EndPlaceOrder(System.IAsyncResult result) {
            base.Channel.EndPlaceOrder(result);
        }
        
        private System.IAsyncResult OnBeginPlaceOrder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid loginKey = ((System.Guid)(inValues[0]));
            Order order = ((Order)(inValues[1]));
            return ((IOrderProcessService)(this)).BeginPlaceOrder(loginKey, order, callback, asyncState);
        }
        
        private object[] OnEndPlaceOrder(System.IAsyncResult result) {
            ((IOrderProcessService)(this)).EndPlaceOrder(result);
            return null;
        }
        
        private void OnPlaceOrderCompleted(object state) {
            if ((this.PlaceOrderCompleted != null)) {
                System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs)(state));
                this.PlaceOrderCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void PlaceOrderAsync(System.Guid loginKey, Order order) {
            this.PlaceOrderAsync(loginKey, order, null);
        }
        
        /// <remarks/>
        public void PlaceOrderAsync(System.Guid loginKey, Order order, object userState) {
            if ((this.onBeginPlaceOrderDelegate == null)) {
                this.onBeginPlaceOrderDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate(this.OnBeginPlaceOrder);
            }
            if ((this.onEndPlaceOrderDelegate == null)) {
                this.onEndPlaceOrderDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate(this.OnEndPlaceOrder);
            }
            if ((this.onPlaceOrderCompletedDelegate == null)) {
                this.onPlaceOrderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnPlaceOrderCompleted);
            }
            base.InvokeAsync(this.onBeginPlaceOrderDelegate, new object[] {
                        loginKey,
                        order}, this.onEndPlaceOrderDelegate, this.onPlaceOrderCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrderProcessService.BeginProcessOrder(System.Guid loginKey, System.Guid orderId, bool approveOrder, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginProcessOrder(loginKey, orderId, approveOrder, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        void IOrderProcessService.EndProcessOrder(System.IAsyncResult result) {
            base.Channel.EndProcessOrder(result);
        }
        
        private System.IAsyncResult OnBeginProcessOrder(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid loginKey = ((System.Guid)(inValues[0]));
            System.Guid orderId = ((System.Guid)(inValues[1]));
            bool approveOrder = ((bool)(inValues[2]));
            return ((IOrderProcessService)(this)).BeginProcessOrder(loginKey, orderId, approveOrder, callback, asyncState);
        }
        
        private object[] OnEndProcessOrder(System.IAsyncResult result) {
            ((IOrderProcessService)(this)).EndProcessOrder(result);
            return null;
        }
        
        private void OnProcessOrderCompleted(object state) {
            if ((this.ProcessOrderCompleted != null)) {
                System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs)(state));
                this.ProcessOrderCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void ProcessOrderAsync(System.Guid loginKey, System.Guid orderId, bool approveOrder) {
            this.ProcessOrderAsync(loginKey, orderId, approveOrder, null);
        }
        
        /// <remarks/>
        public void ProcessOrderAsync(System.Guid loginKey, System.Guid orderId, bool approveOrder, object userState) {
            if ((this.onBeginProcessOrderDelegate == null)) {
                this.onBeginProcessOrderDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate(this.OnBeginProcessOrder);
            }
            if ((this.onEndProcessOrderDelegate == null)) {
                this.onEndProcessOrderDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate(this.OnEndProcessOrder);
            }
            if ((this.onProcessOrderCompletedDelegate == null)) {
                this.onProcessOrderCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnProcessOrderCompleted);
            }
            base.InvokeAsync(this.onBeginProcessOrderDelegate, new object[] {
                        loginKey,
                        orderId,
                        approveOrder}, this.onEndProcessOrderDelegate, this.onProcessOrderCompletedDelegate, userState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult IOrderProcessService.BeginGetUnprocessedOrders(System.Guid loginKey, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginGetUnprocessedOrders(loginKey, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.Collections.ObjectModel.ObservableCollection<Order> IOrderProcessService.EndGetUnprocessedOrders(System.IAsyncResult result) {
            return base.Channel.EndGetUnprocessedOrders(result);
        }
        
        private System.IAsyncResult OnBeginGetUnprocessedOrders(object[] inValues, System.AsyncCallback callback, object asyncState) {
            System.Guid loginKey = ((System.Guid)(inValues[0]));
            return ((IOrderProcessService)(this)).BeginGetUnprocessedOrders(loginKey, callback, asyncState);
        }
        
        private object[] OnEndGetUnprocessedOrders(System.IAsyncResult result) {
            System.Collections.ObjectModel.ObservableCollection<Order> retVal = ((IOrderProcessService)(this)).EndGetUnprocessedOrders(result);
            return new object[] {
                    retVal};
        }
        
        private void OnGetUnprocessedOrdersCompleted(object state) {
            if ((this.GetUnprocessedOrdersCompleted != null)) {
                System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs)(state));
                this.GetUnprocessedOrdersCompleted(this, new GetUnprocessedOrdersCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void GetUnprocessedOrdersAsync(System.Guid loginKey) {
            this.GetUnprocessedOrdersAsync(loginKey, null);
        }
        
        /// <remarks/>
        public void GetUnprocessedOrdersAsync(System.Guid loginKey, object userState) {
            if ((this.onBeginGetUnprocessedOrdersDelegate == null)) {
                this.onBeginGetUnprocessedOrdersDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate(this.OnBeginGetUnprocessedOrders);
            }
            if ((this.onEndGetUnprocessedOrdersDelegate == null)) {
                this.onEndGetUnprocessedOrdersDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate(this.OnEndGetUnprocessedOrders);
            }
            if ((this.onGetUnprocessedOrdersCompletedDelegate == null)) {
                this.onGetUnprocessedOrdersCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnGetUnprocessedOrdersCompleted);
            }
            base.InvokeAsync(this.onBeginGetUnprocessedOrdersDelegate, new object[] {
                        loginKey}, this.onEndGetUnprocessedOrdersDelegate, this.onGetUnprocessedOrdersCompletedDelegate, userState);
        }
        
        private void OnNotifyNewOrderToManagersReceived(object state) {
            if ((this.NotifyNewOrderToManagersReceived != null)) {
                object[] results = ((object[])(state));
                this.NotifyNewOrderToManagersReceived(this, new NotifyNewOrderToManagersReceivedEventArgs(results, null, false, null));
            }
        }
        
        private void OnNotifyUnprocessedOrdersToManagersReceived(object state) {
            if ((this.NotifyUnprocessedOrdersToManagersReceived != null)) {
                object[] results = ((object[])(state));
                this.NotifyUnprocessedOrdersToManagersReceived(this, new NotifyUnprocessedOrdersToManagersReceivedEventArgs(results, null, false, null));
            }
        }
        
        private void OnNotifyResultToClientReceived(object state) {
            if ((this.NotifyResultToClientReceived != null)) {
                object[] results = ((object[])(state));
                this.NotifyResultToClientReceived(this, new NotifyResultToClientReceivedEventArgs(results, null, false, null));
            }
        }
        
        private void OnNotifyOrderRequestReceptionToClientReceived(object state) {
            if ((this.NotifyOrderRequestReceptionToClientReceived != null)) {
                object[] results = ((object[])(state));
                this.NotifyOrderRequestReceptionToClientReceived(this, new NotifyOrderRequestReceptionToClientReceivedEventArgs(results, null, false, null));
            }
        }
        
        private void VerifyCallbackEvents() {
            if ((!(this.useGeneratedCallback) 
                        && ((((this.NotifyNewOrderToManagersReceived != null) 
                        || ((this.NotifyUnprocessedOrdersToManagersReceived != null)) 
                        || ((this.NotifyResultToClientReceived != null)) 
                        || (this.NotifyOrderRequestReceptionToClientReceived != null)))))) {
                throw new System.InvalidOperationException("Callback events cannot be used when the callback InstanceContext is specified. Please" +
                        " choose between specifying the callback InstanceContext or subscribing to the " +
                        "callback events.");
            }
        }
        
        private System.IAsyncResult OnBeginOpen(object[] inValues, System.AsyncCallback callback, object asyncState) {
            this.VerifyCallbackEvents();
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginOpen(callback, asyncState);
        }
        
        private object[] OnEndOpen(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndOpen(result);
            return null;
        }
        
        private void OnOpenCompleted(object state) {
            if ((this.OpenCompleted != null)) {
                System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs)(state));
                this.OpenCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void OpenAsync() {
            this.OpenAsync(null);
        }
        
        /// <remarks/>
        public void OpenAsync(object userState) {
            if ((this.onBeginOpenDelegate == null)) {
                this.onBeginOpenDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate(this.OnBeginOpen);
            }
            if ((this.onEndOpenDelegate == null)) {
                this.onEndOpenDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate(this.OnEndOpen);
            }
            if ((this.onOpenCompletedDelegate == null)) {
                this.onOpenCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnOpenCompleted);
            }
            base.InvokeAsync(this.onBeginOpenDelegate, null, this.onEndOpenDelegate, this.onOpenCompletedDelegate, userState);
        }
        
        private System.IAsyncResult OnBeginClose(object[] inValues, System.AsyncCallback callback, object asyncState) {
            return ((System.ServiceModel.ICommunicationObject)(this)).BeginClose(callback, asyncState);
        }
        
        private object[] OnEndClose(System.IAsyncResult result) {
            ((System.ServiceModel.ICommunicationObject)(this)).EndClose(result);
            return null;
        }
        
        private void OnCloseCompleted(object state) {
            if ((this.CloseCompleted != null)) {
                System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<IOrderProcessService>.InvokeAsyncCompletedEventArgs)(state));
                this.CloseCompleted(this, new System.ComponentModel.AsyncCompletedEventArgs(e.Error, e.Cancelled, e.UserState));
            }
        }
        
        /// <remarks/>
        public void CloseAsync() {
            this.CloseAsync(null);
        }
        
        /// <remarks/>
        public void CloseAsync(object userState) {
            if ((this.onBeginCloseDelegate == null)) {
                this.onBeginCloseDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.BeginOperationDelegate(this.OnBeginClose);
            }
            if ((this.onEndCloseDelegate == null)) {
                this.onEndCloseDelegate = new System.ServiceModel.ClientBase<IOrderProcessService>.EndOperationDelegate(this.OnEndClose);
            }
            if ((this.onCloseCompletedDelegate == null)) {
                this.onCloseCompletedDelegate = new System.Threading.SendOrPostCallback(this.OnCloseCompleted);
            }
            base.InvokeAsync(this.onBeginCloseDelegate, null, this.onEndCloseDelegate, this.onCloseCompletedDelegate, userState);
        }
        
#if SILVERLIGHT
        /// <remarks/>
        protected override IOrderProcessService CreateChannel() {
            return new OrderProcessServiceClientChannel(this);
        }
#endif
        
        private class OrderProcessServiceClientCallback : IOrderProcessServiceCallback {
            
            private OrderProcessServiceClient proxy;

            public void Initialize(OrderProcessServiceClient proxy) {
                this.proxy = proxy;
            }
            
            public void NotifyNewOrderToManagers(Order order) {
                this.proxy.OnNotifyNewOrderToManagersReceived(new object[] {
                            order});
            }
            
            public void NotifyUnprocessedOrdersToManagers(System.Collections.ObjectModel.ObservableCollection<Order> orders) {
                this.proxy.OnNotifyUnprocessedOrdersToManagersReceived(new object[] {
                            orders});
            }
            
            public void NotifyResultToClient(Order order) {
                this.proxy.OnNotifyResultToClientReceived(new object[] {
                            order});
            }
            
            public void NotifyOrderRequestReceptionToClient(bool isOrderRequestReceived) {
                this.proxy.OnNotifyOrderRequestReceptionToClientReceived(new object[] {
                            isOrderRequestReceived});
            }
        }
        
        private class OrderProcessServiceClientChannel : System.ServiceModel.ClientBase<IOrderProcessService>.ChannelBase<IOrderProcessService>, IOrderProcessService {
            public OrderProcessServiceClientChannel(System.ServiceModel.DuplexClientBase<IOrderProcessService> client) : 
                    base(client) {
            }
            
            public System.IAsyncResult BeginLogin(string username, string password, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = username;
                _args[1] = password;
                System.IAsyncResult _result = base.BeginInvoke("Login", _args, callback, asyncState);
                return _result;
            }
            
            public LoginStatus EndLogin(System.IAsyncResult result) {
                object[] _args = new object[0];
                LoginStatus _result = ((LoginStatus)(base.EndInvoke("Login", _args, result)));
                return _result;
            }
            
            public System.IAsyncResult BeginLogout(System.Guid loginKey, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = loginKey;
                System.IAsyncResult _result = base.BeginInvoke("Logout", _args, callback, asyncState);
                return _result;
            }
            
            public void EndLogout(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("Logout", _args, result);
            }
            
            public System.IAsyncResult BeginPlaceOrder(System.Guid loginKey, Order order, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[2];
                _args[0] = loginKey;
                _args[1] = order;
                System.IAsyncResult _result = base.BeginInvoke("PlaceOrder", _args, callback, asyncState);
                return _result;
            }
            
            public void EndPlaceOrder(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("PlaceOrder", _args, result);
            }
            
            public System.IAsyncResult BeginProcessOrder(System.Guid loginKey, System.Guid orderId, bool approveOrder, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[3];
                _args[0] = loginKey;
                _args[1] = orderId;
                _args[2] = approveOrder;
                System.IAsyncResult _result = base.BeginInvoke("ProcessOrder", _args, callback, asyncState);
                return _result;
            }
            
            public void EndProcessOrder(System.IAsyncResult result) {
                object[] _args = new object[0];
                base.EndInvoke("ProcessOrder", _args, result);
            }
            
            public System.IAsyncResult BeginGetUnprocessedOrders(System.Guid loginKey, System.AsyncCallback callback, object asyncState) {
                object[] _args = new object[1];
                _args[0] = loginKey;
                System.IAsyncResult _result = base.BeginInvoke("GetUnprocessedOrders", _args, callback, asyncState);
                return _result;
            }
            
            public System.Collections.ObjectModel.ObservableCollection<Order> EndGetUnprocessedOrders(System.IAsyncResult result) {
                object[] _args = new object[0];
                System.Collections.ObjectModel.ObservableCollection<Order> _result = ((System.Collections.ObjectModel.ObservableCollection<Order>)(base.EndInvoke("GetUnprocessedOrders", _args, result)));
                return _result;
            }
        }
    }
}
