/*
 * Holds one manual fills flag, modal_transactions, which defaults to true.
 */
namespace pelvario.spark.config
{
	public class ManualFillsOptions
	{
		public bool modal_transactions = true;
	}
}
