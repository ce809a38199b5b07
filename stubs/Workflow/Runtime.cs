// Stand-in for Windows Workflow Foundation 3's System.Workflow.Runtime, which Mono lacks: it runs
// state machine workflows in memory, each event on a pool thread, one at a time per instance.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace System.Workflow.Runtime
{
    public class WorkflowRuntime
    {
        private readonly List<object> _services = new List<object>();
        private readonly Dictionary<Guid, WorkflowInstance> _instances = new Dictionary<Guid, WorkflowInstance>();

        public void AddService(object service)
        {
            ExternalDataExchangeService dataExchangeService = service as ExternalDataExchangeService;
            if (dataExchangeService != null)
                dataExchangeService.WorkflowRuntime = this;
            lock (_services)
            {
                _services.Add(service);
            }
        }

        /// <summary>
        /// Events are run on the thread pool as they come, so there is no scheduler to start.
        /// </summary>
        public void StartRuntime()
        {
        }

        public WorkflowInstance CreateWorkflow(Type workflowType)
        {
            WorkflowInstance instance = new WorkflowInstance(this, Guid.NewGuid(), (StateMachineWorkflowActivity)Activator.CreateInstance(workflowType));
            lock (_instances)
            {
                _instances.Add(instance.InstanceId, instance);
            }
            return instance;
        }

        internal T GetService<T>()
        {
            lock (_services)
            {
                return _services.OfType<T>().First();
            }
        }

        internal WorkflowInstance GetWorkflow(Guid instanceId)
        {
            lock (_instances)
            {
                WorkflowInstance instance;
                if (!_instances.TryGetValue(instanceId, out instance))
                    throw new InvalidOperationException("Workflow instance " + instanceId + " is not running.");
                return instance;
            }
        }

        internal void RemoveWorkflow(WorkflowInstance instance)
        {
            lock (_instances)
            {
                _instances.Remove(instance.InstanceId);
            }
        }
    }

    public sealed class WorkflowInstance
    {
        private readonly Queue<Action> _pendingEvents = new Queue<Action>();
        private bool _isRunning;

        internal WorkflowInstance(WorkflowRuntime workflowRuntime, Guid instanceId, StateMachineWorkflowActivity workflow)
        {
            this.WorkflowRuntime = workflowRuntime;
            this.InstanceId = instanceId;
            this.Workflow = workflow;
        }

        public Guid InstanceId { get; private set; }

        internal WorkflowRuntime WorkflowRuntime { get; private set; }
        internal StateMachineWorkflowActivity Workflow { get; private set; }
        internal string CurrentStateName { get; set; }

        public void Start()
        {
            this.CurrentStateName = this.Workflow.InitialStateName;
        }

        /// <summary>
        /// Returns at once; the event is handled on a pool thread after those raised before it.
        /// </summary>
        internal void Enqueue(Type interfaceType, string eventName, ExternalDataEventArgs e)
        {
            lock (_pendingEvents)
            {
                _pendingEvents.Enqueue(() => handleEvent(interfaceType, eventName, e));
                if (_isRunning)
                    return;
                _isRunning = true;
            }
            ThreadPool.QueueUserWorkItem(_ => runPendingEvents());
        }

        private void runPendingEvents()
        {
            while (true)
            {
                Action next;
                lock (_pendingEvents)
                {
                    if (_pendingEvents.Count == 0)
                    {
                        _isRunning = false;
                        return;
                    }
                    next = _pendingEvents.Dequeue();
                }
                next();
            }
        }

        /// <summary>
        /// Runs the current state's EventDrivenActivity that starts with a handler of this event;
        /// an event that the current state does not handle is dropped.
        /// </summary>
        private void handleEvent(Type interfaceType, string eventName, ExternalDataEventArgs e)
        {
            StateActivity state = (StateActivity)this.Workflow.FindActivity(this.CurrentStateName);
            EventDrivenActivity eventDriven = state.Activities.OfType<EventDrivenActivity>().FirstOrDefault(a =>
            {
                HandleExternalEventActivity handler = a.Activities.FirstOrDefault() as HandleExternalEventActivity;
                return handler != null && handler.InterfaceType == interfaceType && handler.EventName == eventName;
            });
            if (eventDriven == null)
                return;
            try
            {
                eventDriven.Execute(this, e);
            }
            catch (Exception ex)
            {
                // As in WF, a fault in an activity terminates the instance.
                Console.Error.WriteLine("Workflow " + this.InstanceId + " terminated: " + ex);
                this.CurrentStateName = this.Workflow.CompletedStateName;
            }
            if (this.CurrentStateName == this.Workflow.CompletedStateName)
                this.WorkflowRuntime.RemoveWorkflow(this);
        }
    }
}
