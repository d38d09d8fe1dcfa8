/*
 * Routes incoming remote calls for the market-data service to abstract handlers that a subclass
 * supplies, and turns their output into Result messages for the caller's callback. call_method
 * picks a branch by the descriptor's index. Streaming methods (indexes 0, 1 and 7 to 10) start a
 * subscription keyed by req_id and send one Result for each batch their sink receives. One-to-one
 * methods (2 to 6, 11 and 12) wait on the returned Task and send a single Result marked Last.
 * cancel_call passes the same req_id on to stop a streaming subscription. The descriptor table
 * given to the base constructor fixes each method's name and index, and the switch cases in both
 * methods must match those indexes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Google.Protobuf;

using briribex.zalsator;
using briribex.api.core;


namespace briribex.api.md {
	/// <summary>
	/// Subclasses implement every handler declared below; only call_method and cancel_call have
	/// bodies here, and both depend on the index values stored in _methods.
	/// </summary>
	internal abstract class MarketDataServiceBlank : ServiceBase
	{

		// declare remote methods
		public abstract Task<ProductsResponse> get_products(ProductsRequest request);
		/// <summary>
		/// Each one-to-one handler returns a Task; call_method turns a faulted or canceled Task
		/// into a GenericError Result, so a failure reaches the caller through the callback rather
		/// than as an escaping exception.
		/// </summary>
		public abstract Task<SecuritiesResponse> get_securities(SecuritiesRequest request);
		public abstract Task<MDResponse> get_md(MDRequest request);
		public abstract Task<TradesResponse> get_trades(TradesRequest request);
		public abstract Task<EntitlementResponse> is_entitled(EntitlementRequest request);
		public abstract Task<SearchResponse> search(SearchRequest request);
		public abstract Task<SubscribeResponse> subscribe(SubscribeRequest request);
		/// <summary>
		/// For streaming handlers, subs_id is the req_id of the call, and the matching unsubscribe_
		/// method later gets that same value from cancel_call; each invocation of sink becomes one
		/// Result sent to the caller.
		/// </summary>
		public abstract void subscribe_products(UInt32 subs_id, VoidMessage request, Action<IEnumerable<ProductEntry>> sink);
		public abstract void unsubscribe_products(UInt32 subs_id);
		public abstract void subscribe_securities(UInt32 subs_id, VoidMessage request, Action<IEnumerable<Security>> sink);
		public abstract void unsubscribe_securities(UInt32 subs_id);
		public abstract void subscribe_books(UInt32 subs_id, Product request, Action<IEnumerable<BookEntry>> sink);
		public abstract void unsubscribe_books(UInt32 subs_id);
		public abstract void subscribe_trades(UInt32 subs_id, Product request, Action<IEnumerable<co2.TradeMessage>> sink);
		public abstract void unsubscribe_trades(UInt32 subs_id);
		public abstract void subscribe_rfqs(UInt32 subs_id, Product request, Action<IEnumerable<co2.QuoteRequestMessage>> sink);
		public abstract void unsubscribe_rfqs(UInt32 subs_id);
		public abstract void subscribe_misc(UInt32 subs_id, Product request, Action<IEnumerable<MiscEntry>> sink);
		public abstract void unsubscribe_misc(UInt32 subs_id);


		// member variables
		protected TableStream<ProductEntry, UInt32> _products_stream = new TableStream<ProductEntry, UInt32>(products_key, products_is_removed);
		/// <summary>
		/// Each stream, like the products stream above, is built from a key selector and an
		/// is_removed predicate from the static helpers below: products key on ProductId,
		/// securities on Id, books and misc entries on SecurityKey, trades and RFQs on Key.
		/// </summary>
		protected TableStream<Security, UInt32> _securities_stream = new TableStream<Security, UInt32>(securities_key, securities_is_removed);
		protected TableStream<BookEntry, UInt32> _books_stream = new TableStream<BookEntry, UInt32>(books_key, books_is_removed);
		protected TableStream<co2.TradeMessage, UInt32> _trades_stream = new TableStream<co2.TradeMessage, UInt32>(trades_key, trades_is_removed);
		protected TableStream<co2.QuoteRequestMessage, UInt32> _rfqs_stream = new TableStream<co2.QuoteRequestMessage, UInt32>(rfqs_key, rfqs_is_removed);
		protected TableStream<MiscEntry, UInt32> _misc_stream = new TableStream<MiscEntry, UInt32>(misc_key, misc_is_removed);


		// utility functions
		protected static UInt32 products_key(ProductEntry r) { return r.ProductId; }
		/// <summary>
		/// Every is_removed predicate in this class returns false whatever the row holds, so none
		/// of these helpers ever flags a row as removed.
		/// </summary>
		protected static Boolean products_is_removed(ProductEntry r) { return false; }
		protected static UInt32 securities_key(Security r) { return r.Id; }
		protected static Boolean securities_is_removed(Security r) { return false; }
		/// <summary>
		/// Books and misc entries both key on SecurityKey, so two entries for the same security
		/// produce the same key within their stream.
		/// </summary>
		protected static UInt32 books_key(BookEntry r) { return r.SecurityKey; }
		protected static Boolean books_is_removed(BookEntry r) { return false; }
		protected static UInt32 trades_key(co2.TradeMessage r) { return r.Key; }
		protected static Boolean trades_is_removed(co2.TradeMessage r) { return false; }
		protected static UInt32 rfqs_key(co2.QuoteRequestMessage r) { return r.Key; }
		protected static Boolean rfqs_is_removed(co2.QuoteRequestMessage r) { return false; }
		protected static UInt32 misc_key(MiscEntry r) { return r.SecurityKey; }
		protected static Boolean misc_is_removed(MiscEntry r) { return false; }


		// declare method descriptors
		private static readonly MethodDescriptor products_desc = new MethodDescriptor{name = "products", index = 0, param = VoidMessage.Descriptor, result = ProductEntry.Descriptor};
		/// <summary>
		/// index must equal the descriptor's position in _methods and the case label used in
		/// call_method and cancel_call; streaming descriptors take a VoidMessage or Product and
		/// name the streamed element type as their result, not a response wrapper.
		/// </summary>
		private static readonly MethodDescriptor securities_desc = new MethodDescriptor{name = "securities", index = 1, param = VoidMessage.Descriptor, result = Security.Descriptor};
		private static readonly MethodDescriptor get_products_desc = new MethodDescriptor{name = "get_products", index = 2, param = ProductsRequest.Descriptor, result = ProductsResponse.Descriptor};
		private static readonly MethodDescriptor get_securities_desc = new MethodDescriptor{name = "get_securities", index = 3, param = SecuritiesRequest.Descriptor, result = SecuritiesResponse.Descriptor};
		private static readonly MethodDescriptor get_md_desc = new MethodDescriptor{name = "get_md", index = 4, param = MDRequest.Descriptor, result = MDResponse.Descriptor};
		private static readonly MethodDescriptor get_trades_desc = new MethodDescriptor{name = "get_trades", index = 5, param = TradesRequest.Descriptor, result = TradesResponse.Descriptor};
		private static readonly MethodDescriptor is_entitled_desc = new MethodDescriptor{name = "is_entitled", index = 6, param = EntitlementRequest.Descriptor, result = EntitlementResponse.Descriptor};
		private static readonly MethodDescriptor books_desc = new MethodDescriptor{name = "books", index = 7, param = Product.Descriptor, result = BookEntry.Descriptor};
		private static readonly MethodDescriptor trades_desc = new MethodDescriptor{name = "trades", index = 8, param = Product.Descriptor, result = co2.TradeMessage.Descriptor};
		private static readonly MethodDescriptor rfqs_desc = new MethodDescriptor{name = "rfqs", index = 9, param = Product.Descriptor, result = co2.QuoteRequestMessage.Descriptor};
		private static readonly MethodDescriptor misc_desc = new MethodDescriptor{name = "misc", index = 10, param = Product.Descriptor, result = MiscEntry.Descriptor};
		private static readonly MethodDescriptor search_desc = new MethodDescriptor{name = "search", index = 11, param = SearchRequest.Descriptor, result = SearchResponse.Descriptor};
		private static readonly MethodDescriptor subscribe_desc = new MethodDescriptor{name = "subscribe", index = 12, param = SubscribeRequest.Descriptor, result = SubscribeResponse.Descriptor};
		/// <summary>
		/// Array order matches the index fields 0 through 12, and the array is handed to the base
		/// constructor as the service's method table.
		/// </summary>
		private static readonly MethodDescriptor[] _methods = new MethodDescriptor[]{products_desc, securities_desc, get_products_desc, get_securities_desc, get_md_desc, get_trades_desc, is_entitled_desc, books_desc, trades_desc, rfqs_desc, misc_desc, search_desc, subscribe_desc};


		// construction
		protected MarketDataServiceBlank(ServiceContext sc, String qualifier = "") : base(sc, "MarketDataService", qualifier, _methods)
		{
		}


		// request callback
		public override void call_method(UInt32 req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback)
		{
			// There is no default case, so a descriptor whose index is outside 0 to 12 produces no
			// callback at all.
			switch (method.index)	
			{
				// products (streaming method)
				case 0:
				{
					// The try covers only the call to subscribe_products itself; a failure the
					// handler hits after that call has returned cannot reach this catch.
					try
					{
						// first is captured by the sink lambda and belongs to this one
						// subscription, so each call gets its own First marker.
						var first = true;
						// The as cast yields null when param is not a VoidMessage, and the handler
						// then receives that null.
						subscribe_products(req_id, param as VoidMessage, (values) =>
						{
							// Example: a sink fed 3 products and then 2 more yields a
							// Success/First Result with 3 values followed by a Success/Continuing
							// Result with 2; on the success path this dispatcher never marks a
							// streaming Result Last.
							Result result = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Continuing, values = values.Select(x => x as IMessage).ToList()};
							// Cleared only after the Result is built, so the first batch alone
							// carries First.
							first = false;
							callback(result);
						});	
					}
					catch (Exception ex)
					{
						// A throw from starting the subscription ends the stream with GenericError
						// and the exception text in error_msg.
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// securities (streaming method)
				case 1:
				{
					try
					{
						var first = true;
						// Same shape as products, with Security rows; the handler gets req_id as
						// its subs_id, which cancel_call reuses for unsubscribe_securities.
						subscribe_securities(req_id, param as VoidMessage, (values) =>
						{
							Result result = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Continuing, values = values.Select(x => x as IMessage).ToList()};
							first = false;
							callback(result);
						});	
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// get_products (1-to-1 method)
				case 2:
				{
					try		
					{
						// ContinueWith runs the lambda once the task ends in any state, so a
						// one-to-one call sends one Result whether the handler succeeds, faults or
						// is canceled.
						get_products(param as ProductsRequest).ContinueWith(t =>
							{
								Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
								// Only RanToCompletion counts as success, and the response is
								// added as the Result's single value.
								if (t.Status == TaskStatus.RanToCompletion)
								{
									result.values.Add(t.Result);
								}
								else
								{
									// Both faulted and canceled tasks reach this branch.
									result.status = ErrorCode.GenericError;
									// A canceled task has a null Exception, so its Result carries
									// GenericError with no error_msg; for a faulted task the first
									// inner exception's message is used.
									if (t.Exception != null && t.Exception.InnerExceptions.Count > 0)
										result.error_msg = t.Exception.InnerExceptions[0].Message;
								}
								// The callback runs on whatever thread the continuation is
								// scheduled on, which need not be the thread that called
								// call_method.
								callback(result);
							}
						);
					}
					catch (Exception ex)
					{
						// Only a synchronous throw from get_products lands here, and like the
						// streaming cases it is sent with GenericError status and an error_msg.
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// get_securities (1-to-1 method)
				case 3:
				{
					try		
					{
						get_securities(param as SecuritiesRequest).ContinueWith(t =>
							{
								Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
								if (t.Status == TaskStatus.RanToCompletion)
								{
									result.values.Add(t.Result);
								}
								else
								{
									result.status = ErrorCode.GenericError;
									if (t.Exception != null && t.Exception.InnerExceptions.Count > 0)
										result.error_msg = t.Exception.InnerExceptions[0].Message;
								}
								callback(result);
							}
						);
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// get_md (1-to-1 method)
				case 4:
				{
					try		
					{
						// get_md follows the same continuation pattern, with its MDResponse as the
						// single value on success.
						get_md(param as MDRequest).ContinueWith(t =>
							{
								Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
								if (t.Status == TaskStatus.RanToCompletion)
								{
									result.values.Add(t.Result);
								}
								else
								{
									result.status = ErrorCode.GenericError;
									if (t.Exception != null && t.Exception.InnerExceptions.Count > 0)
										result.error_msg = t.Exception.InnerExceptions[0].Message;
								}
								callback(result);
							}
						);
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// get_trades (1-to-1 method)
				case 5:
				{
					try		
					{
						get_trades(param as TradesRequest).ContinueWith(t =>
							{
								Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
								if (t.Status == TaskStatus.RanToCompletion)
								{
									result.values.Add(t.Result);
								}
								else
								{
									result.status = ErrorCode.GenericError;
									if (t.Exception != null && t.Exception.InnerExceptions.Count > 0)
										result.error_msg = t.Exception.InnerExceptions[0].Message;
								}
								callback(result);
							}
						);
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// is_entitled (1-to-1 method)
				case 6:
				{
					try		
					{
						// is_entitled follows the same pattern; a denied entitlement still arrives
						// as a Success Result carrying the EntitlementResponse, since status
						// reflects only how the task ended.
						is_entitled(param as EntitlementRequest).ContinueWith(t =>
							{
								Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
								if (t.Status == TaskStatus.RanToCompletion)
								{
									result.values.Add(t.Result);
								}
								else
								{
									result.status = ErrorCode.GenericError;
									if (t.Exception != null && t.Exception.InnerExceptions.Count > 0)
										result.error_msg = t.Exception.InnerExceptions[0].Message;
								}
								callback(result);
							}
						);
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// books (streaming method)
				case 7:
				{
					try
					{
						var first = true;
						// Books, trades, RFQs and misc subscriptions take a Product as the
						// request; a param of any other type reaches the handler as null.
						subscribe_books(req_id, param as Product, (values) =>
						{
							Result result = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Continuing, values = values.Select(x => x as IMessage).ToList()};
							first = false;
							callback(result);
						});	
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// trades (streaming method)
				case 8:
				{
					try
					{
						var first = true;
						// Each batch of co2.TradeMessage rows is cast to IMessage and listed in
						// one Result, in the order the handler's enumerable yields them.
						subscribe_trades(req_id, param as Product, (values) =>
						{
							Result result = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Continuing, values = values.Select(x => x as IMessage).ToList()};
							first = false;
							callback(result);
						});	
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// rfqs (streaming method)
				case 9:
				{
					try
					{
						var first = true;
						subscribe_rfqs(req_id, param as Product, (values) =>
						{
							Result result = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Continuing, values = values.Select(x => x as IMessage).ToList()};
							first = false;
							callback(result);
						});	
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// misc (streaming method)
				case 10:
				{
					try
					{
						var first = true;
						// misc is the last streaming index, 10, and cancel_call has a matching
						// case so cancellation reaches unsubscribe_misc.
						subscribe_misc(req_id, param as Product, (values) =>
						{
							Result result = new Result { status = ErrorCode.Success, stream_status = first ? StreamStatus.First : StreamStatus.Continuing, values = values.Select(x => x as IMessage).ToList()};
							first = false;
							callback(result);
						});	
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// search (1-to-1 method)
				case 11:
				{
					try		
					{
						// search returns one SearchResponse through the same continuation, so its
						// results arrive in a single Result rather than as a stream.
						search(param as SearchRequest).ContinueWith(t =>
							{
								Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
								if (t.Status == TaskStatus.RanToCompletion)
								{
									result.values.Add(t.Result);
								}
								else
								{
									result.status = ErrorCode.GenericError;
									if (t.Exception != null && t.Exception.InnerExceptions.Count > 0)
										result.error_msg = t.Exception.InnerExceptions[0].Message;
								}
								callback(result);
							}
						);
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}

				// subscribe (1-to-1 method)
				case 12:
				{
					try		
					{
						// Despite its name, subscribe is one-to-one: it returns one
						// SubscribeResponse, and cancel_call has no case for index 12.
						subscribe(param as SubscribeRequest).ContinueWith(t =>
							{
								Result result = new Result { status = ErrorCode.Success, stream_status = StreamStatus.Last };
								if (t.Status == TaskStatus.RanToCompletion)
								{
									result.values.Add(t.Result);
								}
								else
								{
									result.status = ErrorCode.GenericError;
									if (t.Exception != null && t.Exception.InnerExceptions.Count > 0)
										result.error_msg = t.Exception.InnerExceptions[0].Message;
								}
								callback(result);
							}
						);
					}
					catch (Exception ex)
					{
						Result result = new Result { status = ErrorCode.GenericError, stream_status = StreamStatus.Last, error_msg = ex.Message };
						callback(result);
					}
					break;
				}
			}
		}


		// cancel request
		public override void cancel_call(UInt32 req_id, ServiceKey service, MethodDescriptor method)
		{
			// Only streaming indexes have cases; cancelling a one-to-one call (2 to 6, 11, 12) or
			// an unknown index does nothing here, and any pending continuation is left as it is.
			switch (method.index)	
			{
				// req_id is the value passed as subs_id when the subscription started in
				// call_method, so the handler can match it to that subscription.
				case 0: unsubscribe_products(req_id); break;
				case 1: unsubscribe_securities(req_id); break;
				case 7: unsubscribe_books(req_id); break;
				case 8: unsubscribe_trades(req_id); break;
				case 9: unsubscribe_rfqs(req_id); break;
				case 10: unsubscribe_misc(req_id); break;
			}
		}
	}
}
