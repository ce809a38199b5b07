// Stand-in for the Silverlight runtime's DuplexClientBase, compiled into the Silverlight app in place
// of the one it imports (warning CS0436). Silverlight's ClientBase raises each operation's completed
// event through the SynchronizationContext of the thread that started it, the UI thread, where
// Mono's calls it on a pool thread; this hides InvokeAsync to post the completion there. A call
// made while OpenAsync is opening the client waits for it, as in Silverlight, where Mono's fails.
// All else is Mono's DuplexClientBase.
extern alias FrameworkServiceModel;

using System.ComponentModel;
using System.ServiceModel.Channels;
using System.Threading;

namespace System.ServiceModel
{
    public class DuplexClientBase<TChannel> : FrameworkServiceModel::System.ServiceModel.DuplexClientBase<TChannel>
        where TChannel : class
    {
        protected DuplexClientBase(InstanceContext callbackInstance, Binding binding, EndpointAddress remoteAddress)
            : base(callbackInstance, binding, remoteAddress)
        {
        }

        protected new void InvokeAsync(BeginOperationDelegate beginOperationDelegate, object[] inValues,
            EndOperationDelegate endOperationDelegate, SendOrPostCallback operationCompletedCallback, object userState)
        {
            SpinWait.SpinUntil(() => this.State != CommunicationState.Opening, this.Endpoint.Binding.OpenTimeout);
            AsyncOperation operation = AsyncOperationManager.CreateOperation(userState);
            base.InvokeAsync(beginOperationDelegate, inValues, endOperationDelegate,
                state => operation.PostOperationCompleted(operationCompletedCallback, state), userState);
        }
    }
}
