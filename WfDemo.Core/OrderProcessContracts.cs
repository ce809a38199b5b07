/*
 * Defines a duplex WCF order service: callers log in for a Guid key, pass it to every later call,
 * and receive order events through the callback contract.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;

namespace WfDemo.Core
{
	[ServiceContract(CallbackContract = typeof(IOrderProcessCallback))]
	public interface IOrderProcessService
	{
		[OperationContract]
		LoginStatus Login(string username, string password);

		[OperationContract]
		void Logout(Guid loginKey);

		/// <summary>
		/// One-way, so the caller gets no return value or service fault, and outcomes can reach it
		/// only through callbacks.
		/// </summary>
		[OperationContract(IsOneWay = true)]
		void PlaceOrder(Guid loginKey, Order order);

		[OperationContract(IsOneWay = true)]
		void ProcessOrder(Guid loginKey, Guid orderId, bool approveOrder);

		[OperationContract]
		List<Order> GetUnprocessedOrders(Guid loginKey);
	}

	[ServiceContract]
	public interface IOrderProcessCallback
	{
		[OperationContract(IsOneWay = true)]
		void NotifyNewOrderToManagers(Order order);

		[OperationContract(IsOneWay = true)]
		void NotifyUnprocessedOrdersToManagers(IEnumerable<Order> orders);

		[OperationContract(IsOneWay = true)]
		void NotifyResultToClient(Order order);

		[OperationContract(IsOneWay = true)]
		void NotifyOrderRequestReceptionToClient(bool isOrderRequestReceived);
	}
}
