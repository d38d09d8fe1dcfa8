/*
 * Exposes a one-method RPC service, "ShellBrowserService", whose only call, open, takes a
 * URIRequest and yields a URIResponse. A subclass supplies open. call_method picks the method by
 * the descriptor's index, runs open, and turns the outcome of its task into one final Result that
 * it hands to the callback.
 */
using System;
using System.Linq;
using briribex.api.core;
using Google.Protobuf;

namespace briribex.api.browser
{
	internal abstract class ShellBrowserServiceBlank : ServiceBase
	{
		private static readonly briribex.zalsator.MethodDescriptor open_desc = new briribex.zalsator.MethodDescriptor
		{
			name = "open", index = 0, param = URIRequest.Descriptor,
			result = URIResponse.Descriptor
		};
		/// <summary>
		/// The order of this array must match each descriptor's index, because call_method switches
		/// on index 0 to reach open.
		/// </summary>
		private static readonly briribex.zalsator.MethodDescriptor[] _methods = new briribex.zalsator.MethodDescriptor[]{open_desc
		};

		#region rpc-methods
		public abstract System.Threading.Tasks.Task<URIResponse> open(URIRequest request);
		#endregion
		
		#region properties


		#endregion

		protected ShellBrowserServiceBlank(ServiceContext sc, string qualifier = "")
			: base(sc, "ShellBrowserService", qualifier, _methods)
		{
		}

		public override void call_method(uint req_id, briribex.zalsator.ServiceKey service, briribex.zalsator.MethodDescriptor method, IMessage param, Action<briribex.zalsator.Result> callback)
		{
			switch (method.index)
			{
				case 0:
					try
					{
						// The continuation runs once, whatever state the task ends in, and sends a
						// single Result marked Last. A canceled task has a null Exception, so its
						// GenericError Result carries no message.
						open(param as URIRequest).ContinueWith(t => {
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
						// This path runs when open throws before it returns a task. The caller
						// still gets a single Last Result, carrying the exception's text.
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
		}
	}
}
