/*
 * Defines a Workflow Foundation data-exchange service: hosts raise its events to feed orders and
 * manager requests into workflows, and workflows call its methods back.
 */
using System;
using System.Workflow.Activities;

namespace WfDemo.Core
{
	[ExternalDataExchange]
	interface IOrderWorkflowService
	{
		event EventHandler<OrderArgs> OnOrderPlaced;
		event EventHandler<ManagerOperationRequestArgs> OnManagerOperationRequested;
	
		Order PlaceOrder(Order order);
		void ProcessOrder(Guid orderId, bool isApproved, string managerName);
		void RequestProcess(Order order);
		void NotifyProcessResult(Order order);
	}
}
