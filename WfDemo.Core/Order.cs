/*
 * Holds the state of one order as a WCF data contract, with plain property wrappers over private
 * fields; every field except the workflow instance id is exchanged over WCF.
 */
using System;
using System.Runtime.Serialization;

namespace WfDemo.Core
{
	/// <summary>
	/// [Serializable] serves field-based formatters such as BinaryFormatter; DataContractSerializer
	/// ignores it here and uses only the [DataMember] properties.
	/// </summary>
	[Serializable]
	[DataContract]
	public class Order
	{
		private string _productId = null;
		private double _price = 0;
		private int _quantity = 0;
		private Guid _orderId = default(Guid);
		private Guid _clientLoginKey = default(Guid);
		private string _clientUsername = null;
		private string _managerName = null;
		/// <summary>
		/// Stamped with the local clock at construction; a deserialized order keeps the sender's
		/// TimePlaced, since DataContractSerializer skips constructors and field initializers.
		/// </summary>
		private DateTime _timePlaced = DateTime.Now;
		private bool _isOrderApproved = false;

		[DataMember]
		public string ProductId
		{
			get { return this._productId; }
			set { this._productId = value; }
		}

		[DataMember]
		public double Price
		{
			get { return this._price; }
			set { this._price = value; }
		}
		[DataMember]
		public int Quantity
		{
			get { return this._quantity; }
			set { this._quantity = value; }
		}
		
		[DataMember]
		public Guid OrderId
		{
			get { return this._orderId; }
			set { this._orderId = value; }
		}

		[DataMember]
		public Guid ClientLoginKey
		{
			get { return this._clientLoginKey; }
			set { this._clientLoginKey = value; }
		}

		[DataMember]
		public string ClientUsername
		{
			get { return this._clientUsername; }
			set { this._clientUsername = value; }
		}

		[DataMember]
		public string ManagerName
		{
			get { return this._managerName; }
			set { this._managerName = value; }
		}

		[DataMember]
		public DateTime TimePlaced
		{
			get { return this._timePlaced; }
			set { this._timePlaced = value; }
		}

		[DataMember]
		public bool IsOrderApproved
		{
			get { return this._isOrderApproved; }
			set { this._isOrderApproved = value; }
		}

		/// <summary>
		/// Without [DataMember], this id never reaches WCF clients and arrives as Guid.Empty on
		/// deserialized orders.
		/// </summary>
		Guid _workflowInstanceId = default(Guid);
		public Guid WorkflowInstanceId
		{
			get { return _workflowInstanceId; }
			set { _workflowInstanceId = value; }
		}
	}
}
