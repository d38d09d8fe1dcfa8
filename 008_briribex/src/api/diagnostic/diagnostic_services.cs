/*
 * Server-side bases for two RPC services: a shell script host and a diagnostic service that
 * creates such hosts. Each base registers itself on a channel from the ServiceContext when
 * constructed. It then decodes each request by the method number in its header, calls the matching
 * abstract handler, and sends the serialized result through respond once the handler's task
 * finishes. The script host can also open an "output" table and push row inserts, updates and
 * removals to it through a native update call. The token-less subclasses discard the auth token
 * and forward to simpler abstract methods.
 */
using System.IO;
using System.Threading.Tasks;
using System;
using briribex.api.core;
using System.Runtime.InteropServices;
namespace briribex.api.diagnostic
{
internal abstract class AuthenticatedShellScriptHostBase : ApiServer,IDisposable
{
/// <summary>
/// Holds only the native table handle returned by create_table, so every copy of this struct writes
/// to the same table.
/// </summary>
protected struct OutputPublisher
{
	private readonly System.IntPtr _table;
	public OutputPublisher( System.IntPtr table )
	{
		_table = table;
	}

	/// <summary>
	/// Serializes the row and pins its bytes so native code can read them at a fixed address. The
	/// handle goes into pinned_buffers, which publish frees after the native call, so the pointer
	/// stays valid only until then.
	/// </summary>
	private ApiNativeMethods.StreamUpdate pack(ScriptLines item, bool is_change, System.Collections.Generic.List<GCHandle> pinned_buffers)
	{
		var buffer = item.ToByteArray();
		var pinned_buffer = GCHandle.Alloc(buffer, GCHandleType.Pinned);
		pinned_buffers.Add(pinned_buffer);
		return new ApiNativeMethods.StreamUpdate
		{
			type = is_change ? ApiNativeMethods.ChangeType.PSET : ApiNativeMethods.ChangeType.INSERT,
			key = AuthenticatedShellScriptHostBase.output_key(item),
			buffer_len = buffer.Length,
			buffer = pinned_buffer.AddrOfPinnedObject()
		};
	}

	/// <summary>
	/// Sends all changes as one batch; idx counts the filled slots. An added row whose id is also
	/// in removed is sent as a PSET, and that id is taken out of the caller's removed set. For
	/// example, added ids {1,2} and removed {2,5} yield INSERT 1, PSET 2, REMOVE 5, leaving idx at
	/// 3 in an array of length 4.
	/// </summary>
	public void publish(System.Collections.Generic.List<ScriptLines> added = null, System.Collections.Generic.HashSet<int> removed = null, System.Collections.Generic.List<ScriptLines> changed = null)
	{
		var num_added = added != null ? added.Count : 0;
		var num_changed = changed != null ? changed.Count : 0;
		var num_removed = removed != null ? removed.Count : 0;
		var array = new ApiNativeMethods.StreamUpdate[num_added + num_changed + num_removed];
		var idx = 0;
		// Sized for one pin per packed row; removals carry no buffer.
		var pinned_buffers = new System.Collections.Generic.List<GCHandle>(num_added + num_changed);
		try
		{
			if ( added != null )
			{
				foreach ( var x in added )
				{
					var id = AuthenticatedShellScriptHostBase.output_key(x);
					var is_change = removed != null && removed.Contains( id );
					if ( is_change )
					{
						removed.Remove( id );
					}
					array[ idx++ ] = pack(x, is_change, pinned_buffers);
				}
			}

			if ( changed != null )
			{
				foreach ( var x in changed )
				{
					array[ idx++ ] = pack( x, true, pinned_buffers );
				}
			}

			if ( removed != null )
			{
				foreach ( var x in removed )
				{
					array[ idx++ ] = new ApiNativeMethods.StreamUpdate
					{
						type = ApiNativeMethods.ChangeType.REMOVE,
						key = x,
						buffer_len = 0
					};
				}
			}

			// Passes idx rather than the array length, because merged add/remove pairs leave
			// unused slots at the end.
			ApiNativeMethods.api_server_update_table( _table, array, idx );
		}
		finally
		{
			// Runs even if the native call throws, so pinned buffers are never left pinned.
			foreach ( var x in pinned_buffers )
			{
				x.Free();
			}
		}
	}

	/// <summary>
	/// With no removed set, the row is always sent as an INSERT.
	/// </summary>
	public void append(ScriptLines single)
	{
		publish( new System.Collections.Generic.List<ScriptLines>() { single } );
	}

}

	private readonly ServerChannel _channel;

	/// <summary>
	/// Registers this instance under "ShellScriptHost" with the given qualifier; the channel is
	/// owned here and released in Dispose.
	/// </summary>
	public AuthenticatedShellScriptHostBase( ServiceContext context, string qualifier = "" )
	{
		_channel = context.publish<AuthenticatedShellScriptHostBase>(
			this,
			"ShellScriptHost",
			qualifier );
	}

	public abstract Task<ScriptResultMessage> run(AuthTokenImmutable? token, ScriptLines request);

	public abstract Task<VoidMessage> dispose(AuthTokenImmutable? token, VoidMessage request);

	public virtual void Dispose()
	{
		_channel.Dispose();
	}

	/// <summary>
	/// Each call creates an "output" table on this host's channel, optionally distinguished by
	/// qualifier.
	/// </summary>
	protected OutputPublisher make_output_publisher(string qualifier = null)
	{
		return new OutputPublisher( _channel.create_table("output", qualifier) );
	}

	/// <summary>
	/// The row key that publish uses to match removals and to fill the key of every INSERT and PSET
	/// entry.
	/// </summary>
	protected static int output_key(ScriptLines row)
	{
		return row.Id;
	}

	/// <summary>
	/// By default every output stream request is authorized; subclasses override this to restrict
	/// access.
	/// </summary>
	public virtual Task<StreamAccessResponse> allow_output(AuthTokenImmutable? token,string qualifier)
	{
		return Task.FromResult( new StreamAccessResponse { Authorized = true });
	}

	/// <summary>
	/// Values are the raw header.Method numbers; any other number falls through to the
	/// MissingMethod reply.
	/// </summary>
	private enum ServiceMethods
	{
		SYS_PING = -1
		,RUN = 0
		,DISPOSE = 1
		,OUTPUT = 2
	};

	/// <summary>
	/// Ping is echoed back immediately; the other methods copy RequestId into a local before
	/// ContinueWith, so the reply is tagged with the request that started it.
	/// </summary>
	public override void dispatch(RequestHeader header, Stream request_stream, System.Action<System.Byte[]> on_response)
	{
		byte[] buffer;
		var method = (ServiceMethods)header.Method;
		switch(method)
		{
		case ServiceMethods.SYS_PING:
			var ping = PingPong.Parser.ParseFrom( request_stream );
			respond<PingPong>(header.RequestId,Task.FromResult(ping),on_response);
			break;
		case ServiceMethods.RUN:
			var run_request = ScriptLines.Parser.ParseFrom( request_stream );
			var run_task = run(header.Token,run_request);
			var run_request_id = header.RequestId;
			run_task.ContinueWith(t =>
			{
				respond<ScriptResultMessage>(run_request_id,t,on_response);
			});
			break;
		case ServiceMethods.DISPOSE:
			var dispose_request = VoidMessage.Parser.ParseFrom( request_stream );
			var dispose_task = dispose(header.Token,dispose_request);
			var dispose_request_id = header.RequestId;
			dispose_task.ContinueWith(t =>
			{
				respond<VoidMessage>(dispose_request_id,t,on_response);
			});
			break;
		// Only the request's Qualifier is passed to the access check.
		case ServiceMethods.OUTPUT:
			var allow_output_request = StreamAccessRequest.Parser.ParseFrom( request_stream );
			var allow_output_task = allow_output(header.Token,allow_output_request.Qualifier);
			var allow_output_request_id = header.RequestId;
			allow_output_task.ContinueWith(t =>
			{
				respond<StreamAccessResponse>(allow_output_request_id,t,on_response);
			});
			break;
		default:
			var header_response = new ResponseHeader()
			{ 
				RequestId = header.RequestId,
				Code = ApiError.MissingMethod 
			};
			buffer = ApiUtils.serialize(header_response);
			on_response( buffer );
			break;
		}
	}
}

/// <summary>
/// Forwards both token-taking handlers to token-less abstract versions, ignoring the token.
/// </summary>
internal abstract class ShellScriptHostBase : AuthenticatedShellScriptHostBase,IDisposable
{
	public ShellScriptHostBase(ServiceContext context, string qualifier = "")
		: base(context, qualifier)
	{
	}

	public abstract Task<ScriptResultMessage> run(ScriptLines request);

	public abstract Task<VoidMessage> dispose(VoidMessage request);

	public override Task<ScriptResultMessage> run(AuthTokenImmutable? token, ScriptLines request)
	{
		return run(request);
	}

	public override Task<VoidMessage> dispose(AuthTokenImmutable? token, VoidMessage request)
	{
		return dispose(request);
	}
}

/// <summary>
/// Same dispatch pattern as the script host base, with a single CREATE method that returns a
/// ShellScriptHostHandle.
/// </summary>
internal abstract class AuthenticatedShellDiagnosticServiceBase : ApiServer,IDisposable
{
	private readonly ServerChannel _channel;

	public AuthenticatedShellDiagnosticServiceBase( ServiceContext context, string qualifier = "" )
	{
		_channel = context.publish<AuthenticatedShellDiagnosticServiceBase>(
			this,
			"ShellDiagnosticService",
			qualifier );
	}

	public abstract Task<ShellScriptHostHandle> create(AuthTokenImmutable? token, VoidMessage request);

	public virtual void Dispose()
	{
		_channel.Dispose();
	}

	private enum ServiceMethods
	{
		SYS_PING = -1
		,CREATE = 0
	};

	public override void dispatch(RequestHeader header, Stream request_stream, System.Action<System.Byte[]> on_response)
	{
		byte[] buffer;
		var method = (ServiceMethods)header.Method;
		switch(method)
		{
		case ServiceMethods.SYS_PING:
			var ping = PingPong.Parser.ParseFrom( request_stream );
			respond<PingPong>(header.RequestId,Task.FromResult(ping),on_response);
			break;
		case ServiceMethods.CREATE:
			var create_request = VoidMessage.Parser.ParseFrom( request_stream );
			var create_task = create(header.Token,create_request);
			var create_request_id = header.RequestId;
			create_task.ContinueWith(t =>
			{
				respond<ShellScriptHostHandle>(create_request_id,t,on_response);
			});
			break;
		default:
			var header_response = new ResponseHeader()
			{ 
				RequestId = header.RequestId,
				Code = ApiError.MissingMethod 
			};
			buffer = ApiUtils.serialize(header_response);
			on_response( buffer );
			break;
		}
	}
}

/// <summary>
/// Drops the token and forwards create to the token-less abstract overload.
/// </summary>
internal abstract class ShellDiagnosticServiceBase : AuthenticatedShellDiagnosticServiceBase,IDisposable
{
	public ShellDiagnosticServiceBase(ServiceContext context, string qualifier = "")
		: base(context, qualifier)
	{
	}

	public abstract Task<ShellScriptHostHandle> create(VoidMessage request);

	public override Task<ShellScriptHostHandle> create(AuthTokenImmutable? token, VoidMessage request)
	{
		return create(request);
	}
}

}
