/*
 * State machine that carries one order from placement to a manager's decision. It starts in
 * processingState and waits there for OnOrderPlaced. It then stores the order, calls
 * RequestProcess and moves to processedState. There it waits for OnManagerOperationRequested,
 * copies the decision onto the order, calls NotifyProcessResult and moves to completedState, which
 * ends the instance. Both external calls receive the Order property through parameter bindings, so
 * Order must be set before they run.
 */
using System;
using System.Diagnostics;
using System.Workflow.Activities;
using System.Workflow.ComponentModel;

namespace WfDemo.Core
{
    public sealed class OrderProcessWorkflow : StateMachineWorkflowActivity
    {
        private HandleExternalEventActivity orderPlacedEventActivity;
        private EventDrivenActivity eventDrivenActivity1;
        private StateActivity processedState;
        private EventDrivenActivity eventDrivenActivity2;
        private CallExternalMethodActivity notifyProcessResult;
        private HandleExternalEventActivity orderProcessedActivity;
        private SetStateActivity setStateActivity1;
        private SetStateActivity setStateActivity2;
        private StateActivity completedState;
        private CallExternalMethodActivity requestProcess;
        private StateActivity processingState;

        public Order Order { get; set; }
        public OrderProcessWorkflow()
        {
            InitializeComponent();
            this.Order = null;
        }

        /// <summary>
        /// This handler runs only in processedState, after orderPlacedEventActivity_Invoked has set
        /// Order, so Order is not null here.
        /// </summary>
        private void orderProcessedActivity_Invoked(object sender, ExternalDataEventArgs e)
        {
            this.Order.IsOrderApproved = (e as ManagerOperationRequestArgs).IsApproved;
            this.Order.ManagerName = (e as ManagerOperationRequestArgs).ManagerName;
        }

        /// <summary>
        /// Stores the placed order so that the later bindings and the manager handler all work on
        /// this same object.
        /// </summary>
        private void orderPlacedEventActivity_Invoked(object sender, ExternalDataEventArgs e)
        {
            this.Order = (e as OrderArgs).Order;
        }

        [DebuggerNonUserCode]
        private void InitializeComponent()
        {
            this.CanModifyActivities = true;
            ActivityBind resultOrderBind = new ActivityBind();
            WorkflowParameterBinding resultOrderParameter = new WorkflowParameterBinding();
            ActivityBind requestOrderBind = new ActivityBind();
            WorkflowParameterBinding requestOrderParameter = new WorkflowParameterBinding();
            this.setStateActivity2 = new SetStateActivity();
            this.notifyProcessResult = new CallExternalMethodActivity();
            this.orderProcessedActivity = new HandleExternalEventActivity();
            this.setStateActivity1 = new SetStateActivity();
            this.requestProcess = new CallExternalMethodActivity();
            this.orderPlacedEventActivity = new HandleExternalEventActivity();
            this.eventDrivenActivity2 = new EventDrivenActivity();
            this.eventDrivenActivity1 = new EventDrivenActivity();
            this.completedState = new StateActivity();
            this.processedState = new StateActivity();
            this.processingState = new StateActivity();

            // setStateActivity2
            this.setStateActivity2.Name = "setStateActivity2";
            this.setStateActivity2.TargetStateName = "completedState";

            // notifyProcessResult
            this.notifyProcessResult.InterfaceType = typeof(IOrderWorkflowService);
            this.notifyProcessResult.MethodName = "NotifyProcessResult";
            this.notifyProcessResult.Name = "notifyProcessResult";
            resultOrderBind.Name = "OrderProcessWorkflow";
            resultOrderBind.Path = "Order";
            resultOrderParameter.ParameterName = "order";
            resultOrderParameter.SetBinding(WorkflowParameterBinding.ValueProperty, resultOrderBind);
            this.notifyProcessResult.ParameterBindings.Add(resultOrderParameter);

            // orderProcessedActivity
            this.orderProcessedActivity.EventName = "OnManagerOperationRequested";
            this.orderProcessedActivity.InterfaceType = typeof(IOrderWorkflowService);
            this.orderProcessedActivity.Name = "orderProcessedActivity";
            this.orderProcessedActivity.Invoked += new EventHandler<ExternalDataEventArgs>(this.orderProcessedActivity_Invoked);

            // setStateActivity1
            this.setStateActivity1.Name = "setStateActivity1";
            this.setStateActivity1.TargetStateName = "processedState";

            // requestProcess
            this.requestProcess.InterfaceType = typeof(IOrderWorkflowService);
            this.requestProcess.MethodName = "RequestProcess";
            this.requestProcess.Name = "requestProcess";
            requestOrderBind.Name = "OrderProcessWorkflow";
            requestOrderBind.Path = "Order";
            requestOrderParameter.ParameterName = "order";
            requestOrderParameter.SetBinding(WorkflowParameterBinding.ValueProperty, requestOrderBind);
            this.requestProcess.ParameterBindings.Add(requestOrderParameter);

            // orderPlacedEventActivity
            this.orderPlacedEventActivity.EventName = "OnOrderPlaced";
            this.orderPlacedEventActivity.InterfaceType = typeof(IOrderWorkflowService);
            this.orderPlacedEventActivity.Name = "orderPlacedEventActivity";
            this.orderPlacedEventActivity.Invoked += new EventHandler<ExternalDataEventArgs>(this.orderPlacedEventActivity_Invoked);

            // eventDrivenActivity2
            this.eventDrivenActivity2.Activities.Add(this.orderProcessedActivity);
            this.eventDrivenActivity2.Activities.Add(this.notifyProcessResult);
            this.eventDrivenActivity2.Activities.Add(this.setStateActivity2);
            this.eventDrivenActivity2.Name = "eventDrivenActivity2";

            // eventDrivenActivity1
            this.eventDrivenActivity1.Activities.Add(this.orderPlacedEventActivity);
            this.eventDrivenActivity1.Activities.Add(this.requestProcess);
            this.eventDrivenActivity1.Activities.Add(this.setStateActivity1);
            this.eventDrivenActivity1.Name = "eventDrivenActivity1";

            // completedState
            this.completedState.Name = "completedState";

            // processedState
            this.processedState.Activities.Add(this.eventDrivenActivity2);
            this.processedState.Name = "processedState";

            // processingState
            this.processingState.Activities.Add(this.eventDrivenActivity1);
            this.processingState.Name = "processingState";

            // OrderProcessWorkflow
            this.Activities.Add(this.processingState);
            this.Activities.Add(this.processedState);
            this.Activities.Add(this.completedState);
            this.CompletedStateName = "completedState";
            this.DynamicUpdateCondition = null;
            this.InitialStateName = "processingState";
            this.Name = "OrderProcessWorkflow";
            this.CanModifyActivities = false;
        }
    }
}
