/*
 * Implements the server side of the IndexService protocol. The constructor publishes the server
 * through a ServiceContext and keeps the returned channel. dispatch decodes incoming requests by
 * method number and answers pings and stream-access checks. The nested publisher structs take row
 * changes for three tables (optimal_t, realized_distribution and noise_process), merge them into
 * one batch of StreamUpdate records and hand that batch to the native api_server_update_table
 * call. Every row is keyed by its SecurityKey. The batch always lists additions first, then
 * changes, then removals.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using briribex.api.core;
using static briribex.api.core.ApiNativeMethods;

namespace briribex.api.index
{
  /// <summary>
  /// Subclasses decide which tables to publish by calling the make_*_publisher helpers, and they
  /// can override the allow_* hooks to restrict who may subscribe.
  /// </summary>
  internal abstract class AuthenticatedIndexServiceBase : ApiServer, IDisposable
  {

    /// <summary>
    /// Owned by this instance: it is created in the constructor, freed in Dispose, and every table
    /// this server creates comes from it.
    /// </summary>
    private readonly ServerChannel _channel;

    public AuthenticatedIndexServiceBase(
      ServiceContext context, 
      string qualifier = ""
    )
    {
      // Registers this instance under the service name "IndexService" with the given qualifier, so
      // clients can find it by that pair.
      _channel = context.publish(this, "IndexService", qualifier);
    }

    /// <summary>
    /// Subclasses that override Dispose should call this base version, or the channel is never
    /// disposed.
    /// </summary>
    public virtual void Dispose()
    {
      _channel.Dispose();
    }

    /// <summary>
    /// Each call asks the channel for a new "optimal_t" table handle. Two calls with the same
    /// qualifier produce two publishers.
    /// </summary>
    protected Optimal_tPublisher make_optimal_t_publisher(
      string qualifier = null
    ) 
    {
      return new Optimal_tPublisher(
        _channel.create_table("optimal_t", qualifier)
      );
    }

    /// <summary>
    /// The single key rule for optimal_t rows: both pack and the added/removed matching in publish
    /// depend on it.
    /// </summary>
    protected static uint optimal_t_key(OptimalT row) 
    {
      return row.SecurityKey;
    }

    /// <summary>
    /// By default every token and qualifier is accepted, including a null token. Override this to
    /// refuse access.
    /// </summary>
    public virtual Task<StreamAccessResponse> allow_optimal_t(
      AuthTokenImmutable? token,
      string qualifier
    ) 
    {
      return Task.FromResult(new StreamAccessResponse() {
        Authorized = true
      });
    }

    protected Realized_distributionPublisher make_realized_distribution_publisher(
      string qualifier = null
    ) 
    {
      return new Realized_distributionPublisher(
        _channel.create_table("realized_distribution", qualifier)
      );
    }

    protected static uint realized_distribution_key(RealizedDistribution row) 
    {
      return row.SecurityKey;
    }

    public virtual Task<StreamAccessResponse> allow_realized_distribution(
      AuthTokenImmutable? token,
      string qualifier
    ) 
    {
      return Task.FromResult(new StreamAccessResponse() {
        Authorized = true
      });
    }

    protected Noise_processPublisher make_noise_process_publisher(
      string qualifier = null
    ) 
    {
      return new Noise_processPublisher(
        _channel.create_table("noise_process", qualifier)
      );
    }

    protected static uint noise_process_key(NoiseProcess row) 
    {
      return row.SecurityKey;
    }

    public virtual Task<StreamAccessResponse> allow_noise_process(
      AuthTokenImmutable? token,
      string qualifier
    ) 
    {
      return Task.FromResult(new StreamAccessResponse() {
        Authorized = true
      });
    }

    /// <summary>
    /// The numbers must match the method indices that IndexService passes to subscribe: 0, 1 and 2.
    /// SYS_PING is fixed at -1, so the table entries count up from 0.
    /// </summary>
    private enum ServiceMethods
    {
      SYS_PING = -1,
      OPTIMAL_T,
      REALIZED_DISTRIBUTION,
      NOISE_PROCESS
    }

    /// <summary>
    /// The request stream is parsed only for method numbers this server knows. Ping requests are
    /// answered at once. Access checks are answered when the allow_* task completes, possibly on
    /// another thread.
    /// </summary>
    public override void dispatch(RequestHeader header, System.IO.Stream request_stream, Action<byte[]> on_response)
    {
      switch ((ServiceMethods) header.Method)
      {
        case ServiceMethods.SYS_PING:
        {
          PingPong pp = PingPong.Parser.ParseFrom(request_stream);
          // The parsed ping message is echoed back as its own reply, tagged with the caller's
          // request id.
          respond(header.RequestId, Task.FromResult(pp), on_response);
          break;
        }

        case ServiceMethods.OPTIMAL_T:
        {
          StreamAccessRequest request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          // respond receives the finished task itself, so a faulted or overridden allow_* result
          // still reaches respond together with the original request id.
          allow_optimal_t(header.Token, request.Qualifier)
            .ContinueWith((t) => respond(header.RequestId, t, on_response));
          break;
        }

        case ServiceMethods.REALIZED_DISTRIBUTION:
        {
          StreamAccessRequest request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          allow_realized_distribution(header.Token, request.Qualifier)
            .ContinueWith((t) => respond(header.RequestId, t, on_response));
          break;
        }

        case ServiceMethods.NOISE_PROCESS:
        {
          StreamAccessRequest request = StreamAccessRequest.Parser.ParseFrom(request_stream);
          allow_noise_process(header.Token, request.Qualifier)
            .ContinueWith((t) => respond(header.RequestId, t, on_response));
          break;
        }

        default:
        {
          // If the method number has no case here, the server still replies, with a bare
          // MissingMethod header for that request id, and the request body is left unread.
          ResponseHeader response = new ResponseHeader();
          response.RequestId = header.RequestId;
          response.Code = ApiError.MissingMethod;
          byte[] response_bytes = ApiUtils.serialize(response);
          on_response(response_bytes);
          break;
        }
      }
    }


    /// <summary>
    /// Wraps only the native table handle, so copies of this struct all write to the same table.
    /// </summary>
    protected struct Optimal_tPublisher
    {
      private readonly IntPtr _table;

      public Optimal_tPublisher(IntPtr table)
      {
        _table = table;
      }

      /// <summary>
      /// Serialises the row and pins the bytes so the native side can read them through a raw
      /// pointer. The pin is added to the caller's list so publish can free it later.
      /// </summary>
      private StreamUpdate pack(
        OptimalT item,
        bool is_change,
        List<GCHandle> pinned_buffers
      )
      {
        byte[] buffer = item.ToByteArray();
        GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        pinned_buffers.Add(pin);

        // The cast to int reinterprets the key bits, so keys above 2147483647 turn negative; for
        // example, 4294967295 becomes -1.
        return new StreamUpdate()
        {
          type = is_change ? ChangeType.CHANGE : ChangeType.ADDITION,
          key = (int)optimal_t_key(item),
          buffer_len = buffer.Length,
          buffer = pin.AddrOfPinnedObject()
        };
      }

      /// <summary>
      /// Any argument may be null, which is treated as empty. The removed set is modified: keys
      /// that are matched by an added row are taken out of it.
      /// </summary>
      public void publish(
        List<OptimalT> added = null, 
        HashSet<uint> removed = null,
        List<OptimalT> changed = null
      )
      {
        int n_add = added == null ? 0 : added.Count;
        int n_change = changed == null ? 0 : changed.Count;
        int n_remove = removed == null ? 0 : removed.Count;
        // The array is sized for the worst case. Each key that appears in both added and removed
        // fills only one slot, so index can end below the length, and only index entries are sent.
        StreamUpdate[] updates = new StreamUpdate[n_add + n_change + n_remove];
        int index = 0;
        // Removals carry no payload, so only additions and changes need pins.
        List<GCHandle> pinned_buffers 
          = new List<GCHandle>(n_add + n_change);
          
        try 
        {
          // Do "soft" additions first. The existence of a key in both
          // added and removed implies that the relevant entity has been
          // updated.
          if (added != null)
          {
            foreach (OptimalT item in added)
            {
              uint key = optimal_t_key(item);
              // Because of the above, we can tell whether it's a real
              // addition based on whether it's still in removed.
              bool is_change = (removed != null && removed.Contains(key));

              if (is_change)
              {
                // Taking the key out here keeps the later removal loop from also sending a REMOVE
                // for this entity.
                removed.Remove(key);
              }

              updates[index++] = pack(item, is_change, pinned_buffers);
            }
          }

          // Now do "soft" changes.
          if (changed != null)
          {
            foreach (OptimalT item in changed)
            {
              // Rows passed in changed are always sent as CHANGE, without checking whether their
              // key exists.
              updates[index++] = pack(item, true, pinned_buffers);
            }
          }

          // Lastly, any remaining removals are "hard" removals.
          if (removed != null)
          {
            foreach (uint key in removed)
            {
              updates[index++] = new StreamUpdate()
              {
                type = ChangeType.REMOVE,
                key = (int)key,
                buffer_len = 0
              };
            }
          }

          // The count is index, not updates.Length, so any unused slots at the end of the array
          // are not sent.
          api_server_update_table(_table, updates, index);
        }
        finally
        {
          // The pinned buffers stay valid only until the native call returns. They are freed even
          // if packing or the update throws.
          foreach (GCHandle pin in pinned_buffers)
          {
            pin.Free();
          }
        }
      }

      /// <summary>
      /// With no removed set, the row is always sent as an ADDITION, never a CHANGE.
      /// </summary>
      public void append(OptimalT single)
      {
        publish(new List<OptimalT>(){single});
      }
    }

    /// <summary>
    /// Uses the same batching and pinning rules as Optimal_tPublisher, for RealizedDistribution
    /// rows keyed by SecurityKey.
    /// </summary>
    protected struct Realized_distributionPublisher
    {
      private readonly IntPtr _table;

      public Realized_distributionPublisher(IntPtr table)
      {
        _table = table;
      }

      private StreamUpdate pack(
        RealizedDistribution item,
        bool is_change,
        List<GCHandle> pinned_buffers
      )
      {
        byte[] buffer = item.ToByteArray();
        GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        pinned_buffers.Add(pin);

        return new StreamUpdate()
        {
          type = is_change ? ChangeType.CHANGE : ChangeType.ADDITION,
          key = (int)realized_distribution_key(item),
          buffer_len = buffer.Length,
          buffer = pin.AddrOfPinnedObject()
        };
      }

      public void publish(
        List<RealizedDistribution> added = null, 
        HashSet<uint> removed = null,
        List<RealizedDistribution> changed = null
      )
      {
        int n_add = added == null ? 0 : added.Count;
        int n_change = changed == null ? 0 : changed.Count;
        int n_remove = removed == null ? 0 : removed.Count;
        // Keys matched between added and removed leave unused slots, so the native call receives
        // index rather than the array length.
        StreamUpdate[] updates = new StreamUpdate[n_add + n_change + n_remove];
        int index = 0;
        List<GCHandle> pinned_buffers 
          = new List<GCHandle>(n_add + n_change);
          
        try 
        {
          // Do "soft" additions first. The existence of a key in both
          // added and removed implies that the relevant entity has been
          // updated.
          if (added != null)
          {
            foreach (RealizedDistribution item in added)
            {
              uint key = realized_distribution_key(item);
              // Because of the above, we can tell whether it's a real
              // addition based on whether it's still in removed.
              bool is_change = (removed != null && removed.Contains(key));

              if (is_change)
              {
                removed.Remove(key);
              }

              updates[index++] = pack(item, is_change, pinned_buffers);
            }
          }

          // Now do "soft" changes.
          if (changed != null)
          {
            foreach (RealizedDistribution item in changed)
            {
              updates[index++] = pack(item, true, pinned_buffers);
            }
          }

          // Lastly, any remaining removals are "hard" removals.
          if (removed != null)
          {
            foreach (uint key in removed)
            {
              updates[index++] = new StreamUpdate()
              {
                type = ChangeType.REMOVE,
                key = (int)key,
                buffer_len = 0
              };
            }
          }

          api_server_update_table(_table, updates, index);
        }
        finally
        {
          foreach (GCHandle pin in pinned_buffers)
          {
            pin.Free();
          }
        }
      }

      public void append(RealizedDistribution single)
      {
        publish(new List<RealizedDistribution>(){single});
      }
    }

    /// <summary>
    /// Uses the same batching and pinning rules as Optimal_tPublisher, for NoiseProcess rows keyed
    /// by SecurityKey.
    /// </summary>
    protected struct Noise_processPublisher
    {
      private readonly IntPtr _table;

      public Noise_processPublisher(IntPtr table)
      {
        _table = table;
      }

      private StreamUpdate pack(
        NoiseProcess item,
        bool is_change,
        List<GCHandle> pinned_buffers
      )
      {
        byte[] buffer = item.ToByteArray();
        GCHandle pin = GCHandle.Alloc(buffer, GCHandleType.Pinned);
        pinned_buffers.Add(pin);

        return new StreamUpdate()
        {
          type = is_change ? ChangeType.CHANGE : ChangeType.ADDITION,
          key = (int)noise_process_key(item),
          buffer_len = buffer.Length,
          buffer = pin.AddrOfPinnedObject()
        };
      }

      public void publish(
        List<NoiseProcess> added = null, 
        HashSet<uint> removed = null,
        List<NoiseProcess> changed = null
      )
      {
        int n_add = added == null ? 0 : added.Count;
        int n_change = changed == null ? 0 : changed.Count;
        int n_remove = removed == null ? 0 : removed.Count;
        StreamUpdate[] updates = new StreamUpdate[n_add + n_change + n_remove];
        int index = 0;
        List<GCHandle> pinned_buffers 
          = new List<GCHandle>(n_add + n_change);
          
        try 
        {
          // Do "soft" additions first. The existence of a key in both
          // added and removed implies that the relevant entity has been
          // updated.
          if (added != null)
          {
            foreach (NoiseProcess item in added)
            {
              uint key = noise_process_key(item);
              // Because of the above, we can tell whether it's a real
              // addition based on whether it's still in removed.
              bool is_change = (removed != null && removed.Contains(key));

              if (is_change)
              {
                removed.Remove(key);
              }

              updates[index++] = pack(item, is_change, pinned_buffers);
            }
          }

          // Now do "soft" changes.
          if (changed != null)
          {
            foreach (NoiseProcess item in changed)
            {
              updates[index++] = pack(item, true, pinned_buffers);
            }
          }

          // Lastly, any remaining removals are "hard" removals.
          if (removed != null)
          {
            foreach (uint key in removed)
            {
              updates[index++] = new StreamUpdate()
              {
                type = ChangeType.REMOVE,
                key = (int)key,
                buffer_len = 0
              };
            }
          }

          // Pinned payloads are released in the finally block below once this call returns.
          api_server_update_table(_table, updates, index);
        }
        finally
        {
          foreach (GCHandle pin in pinned_buffers)
          {
            pin.Free();
          }
        }
      }

      public void append(NoiseProcess single)
      {
        publish(new List<NoiseProcess>(){single});
      }
    }
  }
}
