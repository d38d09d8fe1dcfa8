/*
 * Holds one order record or one fill; the other property stays null.
 */
using briribex.api.orderman;

namespace briribex.history
{
	public class OrderOrFill
	{
		public OrderOrFill(OrderRecord ord)
		{
			order = ord;
		}


		public OrderOrFill(Fill fil)
		{
			fill = fil;
		}


		public OrderRecord order { get; }
		public Fill fill { get; }
	}
}
