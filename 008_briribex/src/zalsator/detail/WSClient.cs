/*
 * Keeps a WebSocket uplink connected. The constructor starts a background loop that waits for
 * connect() or a stop, then opens a ClientWebSocket, runs a Connection over it and, when that
 * connection ends, decides whether to retry after reconnect_interval_seconds. connect() completes
 * with whatever first lands in _connected: the first handshake reply, or the first failure. A
 * Connection feeds received binary messages to an Uplink and sends queued buffers, first under a
 * handshake timeout and then without one, and it ends with a close sequence bounded by a
 * one-second cancel. stop() and stop_async() complete _stop, which the waits in both loops watch,
 * and then wait for _stopped.
 */
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace briribex.zalsator.detail
{
    internal sealed class WSClient
    {
        internal WSClient(UplinkConfig config,
                          ICore core)
        {
            _config = config;
            _core = core;

            // The loop starts at once but blocks until connect() releases _start or a stop
            // arrives.
            Task.Run(work);
        }

        public async Task<api.ConnectResult> connect()
        {
            Trace.TraceInformation("WsClient: connect");
            // Releasing the semaphore wakes work(). The await then lasts until a handshake reply
            // or a failure sets _connected.
            _start.Release();

            return await _connected.Task;
        }

        private async Task work()
        {
            // Whichever completes first decides: a stop before any connect() ends the loop and
            // still sets _stopped.
            if (await Task.WhenAny(_start.WaitAsync(), _stop.Task) == _stop.Task)
            {
                _stopped.SetResult(true);
                return;
            }

            // A limit of 0 means retries are unbounded.
            var limit = _config.connection_attempts_limit;
            uint attempt = 0;
            try
            {
                Task stop;
                CancellationTokenSource delay_cts = null;

                do
                {
                    ++attempt;

                    // This sets the protocol process-wide through ServicePointManager, not only
                    // for this socket.
                    System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;

                    var client = new ClientWebSocket();
                    // Each attempt gets a fresh socket and its own 30-second connect timeout from
                    // _connect_timeout. When the timeout fires, the connect ends without an open
                    // socket and is treated as a failed attempt.
                    var cts = new CancellationTokenSource(_connect_timeout);
                    stop = _stop.Task;
                    // WhenAny does not rethrow a faulted connect task, so a failed ConnectAsync
                    // shows up only as a socket that is not Open. new Uri, however, throws right
                    // away and is handled by the catch blocks below.
                    await Task.WhenAny(stop, client.ConnectAsync(new Uri(_config.url),
                                                                 cts.Token));
                    if (stop.IsCompleted)
                    {
                        cts.Cancel();
                        break; // stop requested
                    }

                    if (client.State == WebSocketState.Open)
                    {
                        Trace.TraceInformation($"WsClient: Connected to {_config.url} on attempt {attempt}");
                        // Example with limit 3: after a link drops, the next failures count 1, 2
                        // and 3, and the third ends the loop.
                        attempt = 0; // the limit counts the failures after the last connection

                        var conn = new Connection(client, _config, _core, _connected);
                        var result = await conn.work(_stop.Task);
                        if (stop.IsCompleted)
                            break; // stop requested
                        // Closed falls through to the reconnect delay, while Stopped ends the loop
                        // for good.
                        if (result == Connection.Result.Stopped) // client stop
                        {
                            Trace.TraceInformation($"WsClient: Stopping connection attempts to {_config.url}");
                            break;
                        }
                        // TrySetResult succeeds only if connect() has not yet been answered, so a
                        // handshake timeout ends the loop only before any reply. A later timeout
                        // leads to a reconnect.
                        if (result == Connection.Result.HandshakeTimeout &&
                            _connected.TrySetResult(new api.ConnectResult(api.ConnectResult.Status.ConnectionFailure, "Server handshake timeout", "", 0, 0)))
                        {
                            Trace.TraceWarning($"WsClient: Connection to {_config.url} failed, state: {client.State}");
                            break;
                        }
                    }
                    else
                    {
                        // If connect() is still waiting, the first failed attempt answers it and
                        // ends the loop without retrying. Only after _connected is set do failures
                        // count toward the limit.
                        if (_connected.TrySetResult(new api.ConnectResult(api.ConnectResult.Status.ConnectionFailure, "Connection failed", "", 0, 0)))
                        {
                            Trace.TraceWarning($"WsClient: Connection to {_config.url} failed, state: {client.State}");
                            break;
                        }

                        if (limit != 0 && attempt >= limit)
                        {
                            Trace.TraceWarning($"WsClient: Failed to connect to {_config.url} after {attempt} attempts, stopping");
                            break;
                        }

                        Trace.TraceWarning($"WsClient: Failed to connect to {_config.url} (#{attempt}) status: {client.State}");
                    }

                    Trace.TraceInformation($"Reconnecting in {_config.reconnect_interval_seconds} seconds");
                    delay_cts = new CancellationTokenSource();
                    // The delay is cut short by a stop, and its token is canceled after the loop
                    // ends.
                    await Task.WhenAny(stop, Task.Delay(TimeSpan.FromSeconds(_config.reconnect_interval_seconds), delay_cts.Token));
                }
                while (!stop.IsCompleted);
                delay_cts?.Cancel();
            }
            catch (UriFormatException)
            {
                Trace.TraceWarning("WsClient: Invalid url '" + _config.url + "'");
                // The catch blocks use TrySetResult, so an answer already given to connect() is
                // kept. Either way, _stopped is set afterwards.
                _connected.TrySetResult(new api.ConnectResult(api.ConnectResult.Status.ConnectionFailure, "Invalid URL", "", 0, 0));
            }
            catch (ArgumentException e)
            {
                Trace.TraceWarning($"WsClient: Unsupported url: '{_config.url}': {e}");
                _connected.TrySetResult(new api.ConnectResult(api.ConnectResult.Status.ConnectionFailure, "Invalid URL", "", 0, 0));
            }
            catch (Exception e)
            {
                Trace.TraceWarning($"WsClient: Exception (Url={_config.url}): {e}");
                _connected.TrySetResult(new api.ConnectResult(api.ConnectResult.Status.ConnectionFailure, $"Connection failed: {e}", "", 0, 0));
            }

            Trace.TraceInformation("WsClient: stopped");
            _stopped.SetResult(true);
        }

        public void stop()
        {
            // SetResult throws if _stop is already set, so this and stop_async together may be
            // called only once. This call also blocks the calling thread until work() finishes.
            _stop.SetResult(true);
            _stopped.Task.Wait();
        }

        public async Task stop_async()
        {
            _stop.SetResult(true);
            await _stopped.Task;
        }

        private class Connection : INetConnection
        {
            internal Connection(ClientWebSocket ws,
                                UplinkConfig config,
                                ICore core,
                                TaskCompletionSource<api.ConnectResult> on_handshake_completed)
            {
                _ws = ws;
                _uplink = new Uplink(config,
                                     core,
                                     this);
                _handshake_timeout = TimeSpan.FromSeconds(config.handshake_timeout_seconds);
                _on_handshake_completed = on_handshake_completed;
            }

            /// <summary>
            /// Runs until the connection is finished and returns why: Stopped or Closed as set by
            /// close(), HandshakeTimeout, or the default Closed when the socket or the stop ended
            /// it.
            /// </summary>
            internal async Task<Result> work(Task<bool> stop_requested)
            {
                Trace.TraceInformation($"{System.Threading.Thread.CurrentThread.ManagedThreadId}: WsClient: start read/write loop");

                var close_requested = _close_requested.Task;
                // on_handshake_completed cancels this delay. A canceled delay means the handshake
                // arrived, while a delay that runs to completion means it timed out.
                var handshake_timeout = Task.Delay(_handshake_timeout, _cancel_handshake_timout.Token);
                var out_cancel = new CancellationTokenSource();
                var receive_task = receive();
                var process_out_queue_task = process_out_queue(out_cancel.Token);
                // In this handshake phase, the loop also ends when the timeout delay completes,
                // whether canceled by the handshake or elapsed.
                while (!stop_requested.IsCompleted && !close_requested.IsCompleted && !handshake_timeout.IsCompleted &&
                       _ws.State == WebSocketState.Open)
                {
                    await Task.WhenAny(receive_task,
                                             process_out_queue_task,
                                             stop_requested,
                                             close_requested,
                                             handshake_timeout);
                    // A completed receive or send task is replaced with a fresh call however it
                    // ended, so at most one receive and one queue drain are pending at a time.
                    if (receive_task.IsCompleted)
                        receive_task = receive();
                    if (process_out_queue_task.IsCompleted)
                        process_out_queue_task = process_out_queue(out_cancel.Token);
                }
                // If the loop ended because of a stop, a close or the socket state, the delay is
                // still pending. Neither branch runs then, and the code goes straight to closing.
                if (handshake_timeout.IsCanceled)
                {
                    Trace.TraceInformation($"WsClient: handshake completed");

                    while (!stop_requested.IsCompleted && !close_requested.IsCompleted &&
                           _ws.State == WebSocketState.Open)
                    {
                        await Task.WhenAny(receive_task,
                                                 process_out_queue_task,
                                                 stop_requested,
                                                 close_requested);
                        if (receive_task.IsCompleted)
                            receive_task = receive();
                        if (process_out_queue_task.IsCompleted)
                            process_out_queue_task = process_out_queue(out_cancel.Token);
                    }
                }
                else if (handshake_timeout.Status == TaskStatus.RanToCompletion)
                {
                    Trace.TraceWarning($"WsClient: handshake timed out");
                    _result = Result.HandshakeTimeout;
                }

                // Canceling this token ends a drain that is still waiting for the semaphore. Sends
                // already under way use _cancel instead.
                out_cancel.Cancel();

                _cancel_handshake_timout.Cancel();
                // Everything that uses _cancel, which is receives, sends and the close below, is
                // canceled one second from now, bounding the whole shutdown.
                _cancel.CancelAfter(1000);
                Task close;
                // The close status follows the cause: the code and reason given to close(),
                // ProtocolError for a handshake timeout, and otherwise a normal "shutdown".
                if (close_requested.Status == TaskStatus.RanToCompletion)
                    close = _ws.CloseOutputAsync(_close_code,
                                                               _close_reason,
                                                               _cancel.Token);
                else if (handshake_timeout.Status == TaskStatus.RanToCompletion)
                    close = _ws.CloseOutputAsync(WebSocketCloseStatus.ProtocolError,
                                                               "handshake timed out",
                                                               _cancel.Token);
                else
                    close = _ws.CloseOutputAsync(WebSocketCloseStatus.NormalClosure,
                                                               "shutdown",
                                                               _cancel.Token);
                if (close != null)
                    Trace.TraceInformation($"WsClient: closing output");

                // Receiving continues while the close frame goes out, so incoming frames are still
                // read during the close.
                while (close != null && _ws.State != WebSocketState.Closed)
                {
                    await Task.WhenAny(receive_task, close);
                    if (close.IsCompleted)
                        close = null;
                    if (receive_task.IsCompleted)
                        receive_task = receive();
                }

                Trace.TraceInformation($"WsClient: waiting close frame");
                // After the close frame is sent, the loop keeps reading until the server's close
                // frame moves the state on or the one-second cancel fires. Other exceptions from
                // the receive propagate out to work() in WSClient.
                while (_ws.State == WebSocketState.CloseSent)
                {
                    if (receive_task.IsCompleted)
                        receive_task = receive();
                    try
                    {
                        await receive_task;
                    }
                    catch (OperationCanceledException)
                    {
                        break;
                    }
                }

                Trace.TraceInformation($"WsClient: closed");

                // The Uplink is told the link is gone, and this method waits until on_detached is
                // called before returning.
                _uplink.on_connection_closed();
                await _detached.Task;

                return _result;
            }

            private async Task process_out_queue(CancellationToken cancel)
            {
                // The semaphore is released once per send(), but one wake-up drains the whole
                // queue. Later wake-ups may find the queue empty and finish at once. Each buffer
                // goes out as a single complete binary message, and each send is awaited before
                // the next.
                await _out_rdy.WaitAsync(cancel);
                while (_out_queue.TryDequeue(out var b))
                    await _ws.SendAsync(new ArraySegment<byte>(b), WebSocketMessageType.Binary, true, _cancel.Token);
            }

            public void send(byte[] buffer)
            {
                // Callers only enqueue and signal; the socket write itself happens in
                // process_out_queue from the work loop.
                _out_queue.Enqueue(buffer);
                _out_rdy.Release();
            }

            public void close(WebSocketCloseStatus code,
                              string reason,
                              bool stop)
            {
                _close_code = code;
                _close_reason = reason;
                // Stopped makes WSClient stop reconnecting, while Closed lets it reconnect. A
                // second call throws, because _close_requested can be set only once.
                _result = stop ? Result.Stopped : Result.Closed;
                _close_requested.SetResult(true);
            }

            public void on_handshake_completed(bool success,
                                               string reason,
                                               string server_version,
                                               uint server_major,
                                               uint server_minor)
            {
                // TrySetResult keeps the first answer, so only the first handshake reaches
                // connect(). Reconnections still cancel their own timeout.
                _on_handshake_completed.TrySetResult(new api.ConnectResult(success ? api.ConnectResult.Status.Ok : api.ConnectResult.Status.Error,
                                                                           reason,
                                                                           server_version,
                                                                           server_major,
                                                                           server_minor));
                // A failed handshake also cancels the timer, so the connection moves into the
                // second loop anyway.
                _cancel_handshake_timout.Cancel();
            }

            public void on_detached()
            {
                _detached.SetResult(true);
            }

            private async Task receive()
            {
                // In any other state, the receive completes at once without reading.
                if (_ws.State != WebSocketState.Open &&
                    _ws.State != WebSocketState.CloseSent)
                    return;

                WebSocketReceiveResult res = await _ws.ReceiveAsync(get_input_buffer(),
                                                                    _cancel.Token);
                // A close frame leaves the buffer and _input_length untouched.
                if (res.CloseStatus.HasValue)
                {
                    Trace.TraceInformation($"WsClient: connection closed: {res.CloseStatusDescription}");
                    return;
                }

                // Fragments of one message build up in the buffer until EndOfMessage. Text
                // messages are dropped, and the length is reset for the next message either way.
                _input_length += res.Count;
                if (res.EndOfMessage)
                {
                    if (res.MessageType == WebSocketMessageType.Binary)
                        on_message_received();
                    _input_length = 0;
                }
            }

            private ArraySegment<byte> get_input_buffer()
            {
                if (_input == null)
                {
                    _input = new byte[512];
                    _input_length = 0;
                }
                else
                {
                    var total = _input.Length;
                    var free = total - _input_length;
                    // Each read has at least 512 free bytes. Growth adds min(4×size, 16 MiB), so
                    // 512 becomes 2560 and 2560 becomes 12800; above 4 MiB, the buffer grows by 16
                    // MiB at a time. It is reused and never shrinks.
                    if (free < 512)
                    {
                        var grow = Math.Min(total * 4, 16 * 1024 * 1024);
                        Array.Resize(ref _input, total + grow);
                    }
                }

                return new ArraySegment<byte>(_input, _input_length, _input.Length - _input_length);
            }

            private void on_message_received()
            {
                // The segment points into the reused buffer, which the next receive overwrites, so
                // its contents hold only until on_data returns.
                _uplink.on_data(new ArraySegment<byte>(_input, 0, _input_length));
            }

            /// <summary>
            /// This token is shared by every receive, send and close on the socket, and after
            /// shutdown it fires one second later.
            /// </summary>
            private CancellationTokenSource _cancel = new CancellationTokenSource();
            private CancellationTokenSource _cancel_handshake_timout = new CancellationTokenSource();

            private ConcurrentQueue<byte[]> _out_queue = new ConcurrentQueue<byte[]>();
            private SemaphoreSlim _out_rdy = new SemaphoreSlim(0);

            private ClientWebSocket _ws;
            private Uplink _uplink;

            private TimeSpan _handshake_timeout;

            private TaskCompletionSource<bool> _detached = new TaskCompletionSource<bool>();
            private TaskCompletionSource<api.ConnectResult> _on_handshake_completed;

            private TaskCompletionSource<bool> _close_requested = new TaskCompletionSource<bool>();
            private WebSocketCloseStatus _close_code;
            private string _close_reason;

            private Result _result;

            private byte[] _input;
            private int _input_length;

            /// <summary>
            /// Closed is the default value, so it is the result when nothing else sets _result.
            /// </summary>
            public enum Result { Closed, Stopped, HandshakeTimeout };
        }

        private UplinkConfig _config;
        private ICore _core;
        private TimeSpan _connect_timeout = TimeSpan.FromSeconds(30);

        private TaskCompletionSource<bool> _stop = new TaskCompletionSource<bool>();
        private TaskCompletionSource<bool> _stopped = new TaskCompletionSource<bool>();
        private TaskCompletionSource<api.ConnectResult> _connected = new TaskCompletionSource<api.ConnectResult>();
        /// <summary>
        /// connect() releases this semaphore, and work() waits on it just once before its first
        /// attempt.
        /// </summary>
        private SemaphoreSlim _start = new SemaphoreSlim(0);
    }
}
