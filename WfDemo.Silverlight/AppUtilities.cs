/*
 * Builds readable text for an order in two layouts, one spread over several lines and one on a
 * single line, each stamped with the current time at formatting and ending with the approval
 * result only once a manager name is set.
 */
using System;
using System.Linq;
using System.Text;
using WfDemo.Silverlight.OrderProcessService;

namespace WfDemo.Silverlight
{
    public class AppUtilities
    {
        public static string GetOrderText(Order order)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(DateTime.Now.ToString());
            sb.Append("Product Id = " + order.ProductId.ToString() + ", ");
            sb.Append("Quantity = " + order.Quantity.ToString() + ", ");
            // F2 gives two decimals, so a price of 4.5 shows as "4.50".
            sb.Append("Price = " + order.Price.ToString("F2"));
            sb.AppendLine();
            sb.AppendLine("Client = " + order.ClientUsername);
            if (order.ManagerName != null)
                sb.Append("Result = " + (order.IsOrderApproved ? "Approved" : "Refused") + " by " + order.ManagerName);
            return sb.ToString();
        }

        public static string GetOrderTextInSingleLine(Order order)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(DateTime.Now.ToString() + " > ");
            // For product "A7", 3 units at 4.5, this part reads "Product[A7] 3 x $4.50  placed by
            // " and then the username.
            sb.Append("Product[" + order.ProductId.ToString() + "] ");
            sb.Append(order.Quantity.ToString() + " x ");
            sb.Append("$" + order.Price.ToString("F2") + "  ");
            sb.Append("placed by " + order.ClientUsername);
            if (order.ManagerName != null)
                sb.Append("  " + (order.IsOrderApproved ? "Approved" : "Refused") + " by " + order.ManagerName);
            return sb.ToString();
        }
    }
}
