using System;
using System.Linq;

using System.Threading.Tasks;

using System.Reactive.Linq;
using System.Reactive;
using System.Reactive.Concurrency;


using briribex.excel.extensions;

using briribex.api.core;
using briribex.excel;
using briribex.excel.rtd;
using JsonFormatter = briribex.excel.rtd.JsonFormatter;


using ExcelDna.Registration;
using ExcelDna.Integration;
using ExcelDna.Integration.Rtd;


using System.Diagnostics;

using Google.Protobuf;

namespace briribex.api.position
{
	public class MoneyFileService_Excel : IDisposable
	{

		public void Dispose()
		{

		}

		private static readonly object _lock = new object();
		private static readonly Lazy<MoneyFileService> _service = new Lazy<MoneyFileService>(() =>
		{
			return Locator.locate<MoneyFileService>("");
		});

		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark moneyfileservice API Method parse_money_csv with parameter briribex.api.position.Money_CSVBlock")]
		public static async Task<object> spark_moneyfileservice_parse_money_csv_async(object[,] parameters,string service_qualifier=null, bool show_headers = false, bool display_vertically = false)
		{
			try
			{

				IMessage m = null;

				Money_CSVBlock _parameters = null;

				try
				{
					// For each parameter, check if it is a range reference
					// If yes, convert the range reference to text in JSON format

					// Either the parameter is a single cell, in which case check if it is a JSON string
					if (parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
					{
						// A lone empty argument cell yields a default Money_CSVBlock, so the call
						// goes ahead with an empty message instead of failing.
						if (parameters[0,0] == ExcelMissing.Value)
						{
							m = (IMessage)Activator.CreateInstance(typeof(Money_CSVBlock));
						}
						else if(parameters[0,0] is string)
						{
							// A single text cell is taken as the whole message in JSON form; a
							// single non-text cell leaves m null and falls through to the block
							// conversion below.
							m = APIDispatch.generate_imessage(typeof(Money_CSVBlock), (string) parameters[0,0]);
						}
					}

					// Else parse the block into a JSON message
					if(m == null)
					{
						string json = JsonFormatter.format_json(typeof(Money_CSVBlock), parameters);
						m = APIDispatch.generate_imessage(typeof(Money_CSVBlock), json);
					}
					_parameters = (Money_CSVBlock)m;
				}
				catch
				{
					// Input conversion failures return a list of the accepted member names as cell
					// text, so the user sees which fields the block may hold.
					var inputMembers = (from x in typeof(Money_CSVBlock).get_fields_or_properties()
														  where !DataParser.excluded_member(x)
														  select x.Name);
					return "Error in calling method " + "parse_money_csv" + "( " + "briribex.api.position.Money_CSVBlock" + " ), input members are: " + string.Join(",", inputMembers.ToArray());
				}

				// Unlike the synchronous version, this resolves the service per call through the
				// cache keyed by service_qualifier, and the reply is read from its value member.
				var result = await LocatorCache<MoneyFileService>.locate_cached(service_qualifier).parse_money_csv_async(_parameters);
				object[,] retval = new JsonFormatter(result.value).format(show_headers);

				// Transposing happens after formatting, so headers end up in the first column
				// instead of the first row.
				if (display_vertically)
					retval = Utilities.transpose_keep_dimension(retval);

				return retval;
			}
			catch (Exception e)
			{
				// Any failure after input parsing returns the full exception text to the cell
				// rather than the member list.
				Trace.TraceError(e.ToString());
				return e.ToString();
			}

		}

		[ExcelFunction(Category = "spark", Description = "Call BRIRIBEX Spark moneyfileservice API Method parse_money_csv with parameter briribex.api.position.Money_CSVBlock")]
		public static object spark_moneyfileservice_parse_money_csv(object[,] parameters, bool show_headers = false, bool display_vertically =false)
		{
			try
			{

				IMessage m = null;

				Money_CSVBlock _parameters = null;

				// For each parameter, check if it is a range reference
				// If yes, convert the range reference to text in JSON format

				// Either the parameter is a single cell, in which case check if it is a JSON string
				if (parameters.Rank==2 && parameters.GetLength(0)==1 && parameters.GetLength(1)==1)
				{
					if (parameters[0,0] == ExcelMissing.Value)
					{
						m = (IMessage)Activator.CreateInstance(typeof(Money_CSVBlock));
					}
					else if(parameters[0,0] is string)
					{
						m = APIDispatch.generate_imessage(typeof(Money_CSVBlock), (string) parameters[0,0]);
					}
				}

				// Else parse the block into a JSON message
				if(m == null)
				{
					string json = JsonFormatter.format_json(typeof(Money_CSVBlock), parameters);
					m = APIDispatch.generate_imessage(typeof(Money_CSVBlock), json);
				}
				_parameters = (Money_CSVBlock)m;

				// Always uses the one lazily located service, so there is no way to pick a
				// qualifier here.
				var result = _service.Value.parse_money_csv(_parameters);
				object[,] retval = new JsonFormatter(result).format(show_headers);

				if (display_vertically)
					retval = Utilities.transpose_keep_dimension(retval);

				return retval;
			}
			catch (Exception e)
			{
				Trace.TraceError(e.ToString());
			}

			// Reached only after an exception; every failure here, including one from the service
			// itself, reports the input member list instead of the error.
			var inputMembers = (from x in typeof(Money_CSVBlock).get_fields_or_properties()
												  where !DataParser.excluded_member(x)
												  select x.Name);
			return "Error in calling method " + "parse_money_csv" + "( " + "briribex.api.position.Money_CSVBlock" + " ), input members are: " + string.Join(",", inputMembers.ToArray());
		}

	}

}
