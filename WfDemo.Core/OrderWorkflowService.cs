/*
 * Connects callers to order workflows through paired events. PlaceOrder and ProcessOrder raise the
 * events that the workflow waits for. RequestProcess and NotifyProcessResult are called by the
 * workflow and pass the order out through events. Each event carries the workflow instance id,
 * which lets the event be routed to the right instance.
 */
using System;
using System.Text;
using System.Workflow.Runtime;
using System.Workflow.Activities;

namespace WfDemo.Core
{
    public class OrderWorkflowService : IOrderWorkflowService
    {
        private readonly WorkflowRuntime _workflowRuntime;

        public event EventHandler<OrderArgs> OnOrderPlaced;
        public event EventHandler<ManagerOperationRequestArgs> OnManagerOperationRequested;

        public event EventHandler<OrderArgs> OnProcessRequested;
        public event EventHandler<OrderArgs> OnOrderProcessResultGenerated;

        public OrderWorkflowService(WorkflowRuntime workflowRuntime)
        {
            _workflowRuntime = workflowRuntime;
        }

        public Order PlaceOrder(Order order)
        {
            WorkflowInstance wfi = _workflowRuntime.CreateWorkflow(typeof(OrderProcessWorkflow));
            // The instance id also serves as the order id, so ProcessOrder and
            // ManagerOperationRequestArgs.OrderId can address the workflow by order id alone.
            order.OrderId = order.WorkflowInstanceId = wfi.InstanceId;
            wfi.Start();

            // The event is skipped when nothing is subscribed; the order is returned with its new
            // ids either way.
            if (OnOrderPlaced != null)
                OnOrderPlaced(null, new OrderArgs(order.WorkflowInstanceId, order));
            return order;
        }

        /// <summary>
        /// orderId must be the instance id assigned in PlaceOrder; the call does nothing if no
        /// handler is subscribed.
        /// </summary>
        public void ProcessOrder(Guid orderId, bool isApproved, string managerName)
        {
            if (OnManagerOperationRequested != null)
                OnManagerOperationRequested(null, new ManagerOperationRequestArgs(orderId, isApproved, managerName));
        }

        /// <summary>
        /// Called by the workflow's requestProcess activity after the order is placed; forwards the
        /// order to subscribers with this service as the sender.
        /// </summary>
        public void RequestProcess(Order order)
        {
            if (OnProcessRequested != null)
                OnProcessRequested(this, new OrderArgs(order.OrderId, order));
        }

        /// <summary>
        /// Called by the workflow's notifyProcessResult activity once IsOrderApproved and
        /// ManagerName have been set on the order.
        /// </summary>
        public void NotifyProcessResult(Order order)
        {
            if (OnOrderProcessResultGenerated != null)
                OnOrderProcessResultGenerated(this, new OrderArgs(order.OrderId, order));
        }

        private string createOrderProcessResultText(Order order)
        {
            StringBuilder message = new StringBuilder();
            message.AppendLine(DateTime.Now.ToString());
            message.AppendLine("Work Flow = " + order.WorkflowInstanceId.ToString());
            message.AppendLine("Order = Product " + order.ProductId.ToString() + " " + order.Quantity.ToString() + "@" + order.Price.ToString("F2"));
            message.AppendLine("Result = " + (order.IsOrderApproved ? "Approved" : "Refused") + " by " + order.ManagerName);
            return message.ToString();
        }
    }
}
