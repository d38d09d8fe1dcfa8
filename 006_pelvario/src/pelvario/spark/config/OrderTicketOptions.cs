/*
 * Holds one order ticket flag, close_on_send, which defaults to false.
 */
namespace pelvario.spark.config
{
	public class OrderTicketOptions
	{
		public bool close_on_send;
	}
}
