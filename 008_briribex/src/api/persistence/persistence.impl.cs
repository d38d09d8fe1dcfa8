/*
 * Declares the persistence RPC service: five request/response calls (retrieve, retrieve_all,
 * remove, remove_all, store) and one streaming subscription, ns, that delivers batches of Record.
 * Subclasses implement the abstract methods, and call_method maps a descriptor's index to the
 * matching method. It turns each outcome into Result messages for the callback. The one-shot calls
 * end in a single Result marked Last, while ns forwards every batch its sink receives until
 * cancel_call, given the same request id, calls unsubscribe_ns. _ns_stream is built from ns_key
 * and ns_is_removed for subclasses to use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.api.core;
using Google.Protobuf;

namespace briribex.api.persistence
{
	internal abstract class PersistenceServiceBlank : ServiceBase
	{
		/// <summary>
		/// Each descriptor's index is the case label that call_method and cancel_call switch on, so
		/// indices 0 to 5 here and the cases below must stay in step.
		/// </summary>
		private static readonly briribex.zalsator.MethodDescriptor retrieve_desc = new briribex.zalsator.MethodDescriptor
		{
			name = "retrieve", index = 0, param = RetrieveRequest.Descriptor,
			result = RetrieveResponse.Descriptor
		};
		/// <summary>
		/// retrieve_all shares RetrieveResponse as its result type with retrieve, just as
		/// remove_all shares RemoveResponse with remove.
		/// </summary>
		private static readonly briribex.zalsator.MethodDescriptor retrieve_all_desc = new briribex.zalsator.MethodDescriptor
		{
			name = "retrieve_all", index = 1, param = RetrieveAllRequest.Descriptor,
			result = RetrieveResponse.Descriptor
		};
		private static readonly briribex.zalsator.MethodDescriptor remove_desc = new briribex.zalsator.MethodDescriptor
		{
			name = "remove", index = 2, param = RemoveRequest.Descriptor,
			result = RemoveResponse.Descriptor
		};
		private static readonly briribex.zalsator.MethodDescriptor remove_all_desc = new briribex.zalsator.MethodDescriptor
		{
			name = "remove_all", index = 3, param = RemoveAllRequest.Descriptor,
			result = RemoveResponse.Descriptor
		};
		private static readonly briribex.zalsator.MethodDescriptor store_desc = new briribex.zalsator.MethodDescriptor
		{
			name = "store", index = 4, param = StoreRequest.Descriptor,
			result = StoreResponse.Descriptor
		};
		/// <summary>
		/// ns is the only streaming method: its param holds the subscription arguments, and each
		/// streamed value is a Record.
		/// </summary>
		private static readonly briribex.zalsator.MethodDescriptor ns_desc = new briribex.zalsator.MethodDescriptor
		{
			name = "ns", index = 5, param = NamespaceSubArgs.Descriptor,
			result = Record.Descriptor
		};
		private static readonly briribex.zalsator.MethodDescriptor[] _methods = new briribex.zalsator.MethodDescriptor[]{retrieve_desc,retrieve_all_desc,remove_desc,
					remove_all_desc,store_desc,ns_desc
		};

		#region rpc-methods
		public abstract System.Threading.Tasks.Task<RetrieveResponse> retrieve(RetrieveRequest request);
		public abstract System.Threading.Tasks.Task<RetrieveResponse> retrieve_all(RetrieveAllRequest request);
		public abstract System.Threading.Tasks.Task<RemoveResponse> remove(RemoveRequest request);
		public abstract System.Threading.Tasks.Task<RemoveResponse> remove_all(RemoveAllRequest request);
		public abstract System.Threading.Tasks.Task<StoreResponse> store(StoreRequest request);
		/// <summary>
		/// subscribe_ns returns no task. It gets the request id as subs_id and a sink that may be
		/// called many times, and unsubscribe_ns later receives that same id from cancel_call.
		/// </summary>
		public abstract void subscribe_ns(uint subs_id, NamespaceSubArgs request, Action<IEnumerable<Record>> sink);
		public abstract void unsubscribe_ns(uint subs_id);
		#endregion
		
		#region properties


		#endregion

		/// <summary>
		/// Each instance creates this with the two static selectors below. Nothing in this class
		/// reads it, so its use is left to subclasses.
		/// </summary>
		protected briribex.api.core.TableStream<Record, string> _ns_stream = new briribex.api.core.TableStream<Record, string>(ns_key, ns_is_removed);

		protected PersistenceServiceBlank(ServiceContext sc, string qualifier = "")
			: base(sc, "PersistenceService", qualifier, _methods)
		{
		}

		/// <summary>
		/// This is the key selector handed to _ns_stream: a Record is identified by its Key string.
		/// </summary>
		protected static string ns_key(Record r)
		{
			return r.Key;
		}

		/// <summary>
		/// This is the removal predicate handed to _ns_stream: it returns true when the Record's
		/// Removed flag is set.
		/// </summary>
		protected static bool ns_is_removed(Record r)
		{
			return r.Removed;
		}
		public override void call_method(uint req_id, briribex.zalsator.ServiceKey service, briribex.zalsator.MethodDescriptor method, IMessage param, Action<briribex.zalsator.Result> callback)
		{
			// An index with no case below falls through without invoking callback.
			switch (method.index)
			{
				case 0:
					try
					{
						// Whatever state the task ends in, its continuation sends one Last Result.
						// On success it holds the RetrieveResponse; otherwise it is a GenericError
						// with the first inner exception's message, which is absent for a canceled
						// task because its Exception is null.
						retrieve(param as RetrieveRequest).ContinueWith(t => {
							var r = new briribex.zalsator.Result()
							{
							status = briribex.zalsator.ErrorCode.Success, 
							stream_status = briribex.zalsator.StreamStatus.Last
							};
							if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
							{
								r.values.Add(t.Result);
							}
							else
							{
								r.status = briribex.zalsator.ErrorCode.GenericError;
								var e = t.Exception;
								if (e != null && e.InnerExceptions.Count > 0)
								{
									r.error_msg = e.InnerExceptions[0].Message;
								}
							}
							callback(r);
						});
					}
					catch (System.Exception error)
					{
						// This covers retrieve throwing synchronously instead of returning a
						// faulted task; the caller still gets one Last Result.
						var r = new briribex.zalsator.Result
						{
							status = briribex.zalsator.ErrorCode.GenericError, 
							stream_status = briribex.zalsator.StreamStatus.Last, 
							error_msg = error.Message
						};
						callback(r);
					}
					break;
				case 1:
					try
					{
						// Cases 1 through 4 repeat the pattern of case 0 and differ only in which
						// method runs and which request type param is cast to.
						retrieve_all(param as RetrieveAllRequest).ContinueWith(t => {
							var r = new briribex.zalsator.Result()
							{
							status = briribex.zalsator.ErrorCode.Success, 
							stream_status = briribex.zalsator.StreamStatus.Last
							};
							if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
							{
								r.values.Add(t.Result);
							}
							else
							{
								r.status = briribex.zalsator.ErrorCode.GenericError;
								var e = t.Exception;
								if (e != null && e.InnerExceptions.Count > 0)
								{
									r.error_msg = e.InnerExceptions[0].Message;
								}
							}
							callback(r);
						});
					}
					catch (System.Exception error)
					{
						var r = new briribex.zalsator.Result
						{
							status = briribex.zalsator.ErrorCode.GenericError, 
							stream_status = briribex.zalsator.StreamStatus.Last, 
							error_msg = error.Message
						};
						callback(r);
					}
					break;
				case 2:
					try
					{
						remove(param as RemoveRequest).ContinueWith(t => {
							var r = new briribex.zalsator.Result()
							{
							status = briribex.zalsator.ErrorCode.Success, 
							stream_status = briribex.zalsator.StreamStatus.Last
							};
							if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
							{
								r.values.Add(t.Result);
							}
							else
							{
								r.status = briribex.zalsator.ErrorCode.GenericError;
								var e = t.Exception;
								if (e != null && e.InnerExceptions.Count > 0)
								{
									r.error_msg = e.InnerExceptions[0].Message;
								}
							}
							callback(r);
						});
					}
					catch (System.Exception error)
					{
						var r = new briribex.zalsator.Result
						{
							status = briribex.zalsator.ErrorCode.GenericError, 
							stream_status = briribex.zalsator.StreamStatus.Last, 
							error_msg = error.Message
						};
						callback(r);
					}
					break;
				case 3:
					try
					{
						remove_all(param as RemoveAllRequest).ContinueWith(t => {
							var r = new briribex.zalsator.Result()
							{
							status = briribex.zalsator.ErrorCode.Success, 
							stream_status = briribex.zalsator.StreamStatus.Last
							};
							if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
							{
								r.values.Add(t.Result);
							}
							else
							{
								r.status = briribex.zalsator.ErrorCode.GenericError;
								var e = t.Exception;
								if (e != null && e.InnerExceptions.Count > 0)
								{
									r.error_msg = e.InnerExceptions[0].Message;
								}
							}
							callback(r);
						});
					}
					catch (System.Exception error)
					{
						var r = new briribex.zalsator.Result
						{
							status = briribex.zalsator.ErrorCode.GenericError, 
							stream_status = briribex.zalsator.StreamStatus.Last, 
							error_msg = error.Message
						};
						callback(r);
					}
					break;
				case 4:
					try
					{
						store(param as StoreRequest).ContinueWith(t => {
							var r = new briribex.zalsator.Result()
							{
							status = briribex.zalsator.ErrorCode.Success, 
							stream_status = briribex.zalsator.StreamStatus.Last
							};
							if (t.Status == System.Threading.Tasks.TaskStatus.RanToCompletion)
							{
								r.values.Add(t.Result);
							}
							else
							{
								r.status = briribex.zalsator.ErrorCode.GenericError;
								var e = t.Exception;
								if (e != null && e.InnerExceptions.Count > 0)
								{
									r.error_msg = e.InnerExceptions[0].Message;
								}
							}
							callback(r);
						});
					}
					catch (System.Exception error)
					{
						var r = new briribex.zalsator.Result
						{
							status = briribex.zalsator.ErrorCode.GenericError, 
							stream_status = briribex.zalsator.StreamStatus.Last, 
							error_msg = error.Message
						};
						callback(r);
					}
					break;
				case 5:
					try
					{
						// The sink lambda captures this flag, so it belongs to this subscription
						// alone. The first batch is tagged First and every later one Nth; for
						// example, three sink calls give First, Nth, Nth.
						bool first = true;
						subscribe_ns(req_id, param as NamespaceSubArgs, values => {
							// Each batch is copied into a list of IMessage, and an empty batch
							// still produces a Result, just with no values.
							var r = new briribex.zalsator.Result()
							{
								status = briribex.zalsator.ErrorCode.Success, 
								stream_status = (first ? briribex.zalsator.StreamStatus.First : briribex.zalsator.StreamStatus.Nth), 
								values = values.Select(x => (IMessage)x).ToList()
							};
							// The flag is cleared only after the Result is built, so the opening
							// batch keeps its First tag. This path never tags a batch Last.
							first = false;
							callback(r);
						});
					}
					catch (System.Exception error)
					{
						// If subscribe_ns throws synchronously, the stream ends at once with a
						// Last GenericError Result.
						var r = new briribex.zalsator.Result
						{
							status = briribex.zalsator.ErrorCode.GenericError, 
							stream_status = briribex.zalsator.StreamStatus.Last,
							error_msg = error.Message
						};
						callback(r);
					}
					break;
			}
		}

		public override void cancel_call(uint req_id, briribex.zalsator.ServiceKey service, briribex.zalsator.MethodDescriptor method)
		{
			// Only the ns subscription can be canceled; for the one-shot indices 0 to 4,
			// cancel_call does nothing.
			switch (method.index)
			{
				case 5:
					// req_id is the same value that was passed as subs_id to subscribe_ns, which
					// lets the subclass find the subscription to tear down.
					unsubscribe_ns(req_id);
					break;
			}
		}
	}
}
