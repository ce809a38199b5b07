/*
 * Event data carrying a manager's approve or refuse decision, addressed to one workflow instance.
 */
using System;
using System.Workflow.Activities;

namespace WfDemo.Core
{
    [Serializable]
    public class ManagerOperationRequestArgs : ExternalDataEventArgs
    {
        public bool IsApproved { get; set; }
        public string ManagerName { get; set; }
        /// <summary>
        /// Orders use their workflow instance id as their order id, so this returns InstanceId.
        /// </summary>
        public Guid OrderId { get { return this.InstanceId; } }

        public ManagerOperationRequestArgs(Guid workflowInstanceId, bool isApproved, string managerName)
            : base(workflowInstanceId)
        {
            IsApproved = isApproved;
            ManagerName = managerName;
        }
    }
}
