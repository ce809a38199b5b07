// Stand-in for Windows Workflow Foundation 3's System.Workflow.Activities, which Mono lacks: the state
// machine activities and the local-service data exchange that OrderProcessWorkflow uses.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime;

namespace System.Workflow.Activities
{
    [AttributeUsage(AttributeTargets.Interface)]
    public sealed class ExternalDataExchangeAttribute : Attribute
    {
    }

    [Serializable]
    public class ExternalDataEventArgs : EventArgs
    {
        /// <summary>
        /// InstanceId is the only member here, whereas WF3's ExternalDataEventArgs also has
        /// Identity, WaitForIdle, WorkItem and WorkHandler.
        /// </summary>
        public Guid InstanceId { get; set; }

        public ExternalDataEventArgs(Guid instanceId)
        {
            this.InstanceId = instanceId;
        }
    }

    public class StateActivity : CompositeActivity
    {
    }

    public class StateMachineWorkflowActivity : StateActivity
    {
        public string InitialStateName { get; set; }
        public string CompletedStateName { get; set; }
        public object DynamicUpdateCondition { get; set; }
    }

    public sealed class EventDrivenActivity : CompositeActivity
    {
    }

    public sealed class HandleExternalEventActivity : Activity
    {
        public Type InterfaceType { get; set; }
        public string EventName { get; set; }

        public event EventHandler<ExternalDataEventArgs> Invoked;

        internal override void Execute(WorkflowInstance instance, ExternalDataEventArgs e)
        {
            if (Invoked != null)
                Invoked(this, e);
        }
    }

    public sealed class CallExternalMethodActivity : Activity
    {
        private readonly List<WorkflowParameterBinding> _parameterBindings = new List<WorkflowParameterBinding>();

        public Type InterfaceType { get; set; }
        public string MethodName { get; set; }

        public List<WorkflowParameterBinding> ParameterBindings
        {
            get { return _parameterBindings; }
        }

        internal override void Execute(WorkflowInstance instance, ExternalDataEventArgs e)
        {
            object service = instance.WorkflowRuntime.GetService<ExternalDataExchangeService>().GetService(this.InterfaceType);
            MethodInfo method = this.InterfaceType.GetMethod(this.MethodName);
            object[] arguments = method.GetParameters()
                .Select(p => _parameterBindings.Single(b => b.ParameterName == p.Name).GetValue(instance.Workflow))
                .ToArray();
            // No MethodInvoking event is raised before the call, unlike WF3's
            // CallExternalMethodActivity, which raises it so the workflow can set the bound
            // values; here they are read as they already stand.
            method.Invoke(service, arguments);
        }
    }

    public sealed class SetStateActivity : Activity
    {
        public string TargetStateName { get; set; }

        internal override void Execute(WorkflowInstance instance, ExternalDataEventArgs e)
        {
            instance.CurrentStateName = this.TargetStateName;
        }
    }

    /// <summary>
    /// Holds the host's local services: their [ExternalDataExchange] events reach the workflow
    /// instance named by the event's InstanceId, and CallExternalMethodActivity calls their methods.
    /// </summary>
    public class ExternalDataExchangeService
    {
        private readonly List<object> _services = new List<object>();

        internal WorkflowRuntime WorkflowRuntime { get; set; }

        public void AddService(object service)
        {
            foreach (Type interfaceType in service.GetType().GetInterfaces()
                .Where(i => i.IsDefined(typeof(ExternalDataExchangeAttribute), false)))
            {
                foreach (EventInfo eventInfo in interfaceType.GetEvents())
                {
                    EventSink sink = new EventSink(this, interfaceType, eventInfo.Name);
                    eventInfo.AddEventHandler(service, Delegate.CreateDelegate(eventInfo.EventHandlerType, sink, typeof(EventSink).GetMethod("Raise")));
                }
            }
            lock (_services)
            {
                _services.Add(service);
            }
        }

        internal object GetService(Type interfaceType)
        {
            lock (_services)
            {
                return _services.First(s => interfaceType.IsInstanceOfType(s));
            }
        }

        private class EventSink
        {
            private readonly ExternalDataExchangeService _owner;
            private readonly Type _interfaceType;
            private readonly string _eventName;

            public EventSink(ExternalDataExchangeService owner, Type interfaceType, string eventName)
            {
                _owner = owner;
                _interfaceType = interfaceType;
                _eventName = eventName;
            }

            public void Raise(object sender, ExternalDataEventArgs e)
            {
                _owner.WorkflowRuntime.GetWorkflow(e.InstanceId).Enqueue(_interfaceType, _eventName, e);
            }
        }
    }
}
