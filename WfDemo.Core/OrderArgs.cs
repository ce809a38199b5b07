/*
 * Event data that delivers an order to the workflow instance named by workflowInstanceId.
 */
using System;
using System.Workflow.Activities;

namespace WfDemo.Core
{
    [Serializable]
    public class OrderArgs : ExternalDataEventArgs
    {
        public Order Order { get; set; }
        public OrderArgs(Guid workflowInstanceId, Order order)
            : base(workflowInstanceId)
        {
            this.Order = order;
        }
    }
}
