/*
 * Talks to the data server over one WebSocket, where every message in either direction is a
 * protobuf-serialized WebAPI_2 ClientMsg or ServerMsg. Request methods share one increasing
 * request id counter, wrap a single request in a ClientMsg, send it and return the id so callers
 * can match the reply reports. receive_loop_async reads whole server messages while the socket is
 * open and hands successful information, time bar and time-and-sales reports to the matching
 * events. It logs and drops any report with a non-zero result code. Request times are sent as
 * millisecond offsets from _base_time through time_shift.
 */
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using ProtoBuf;

namespace briribex.history
{
    internal class WebApiConnection
    {
        /// <summary>
        /// Callers subscribe through these delegates to get reports as receive_loop_async decodes
        /// them.
        /// </summary>
        public delegate void InformationReportHandler(WebAPI_2.InformationReport report);
        public delegate void TimeBarReportHandler(historical_2.TimeBarReport report);
        public delegate void TimeAndSalesReportHandler(historical_2.TimeAndSalesReport report);
        public delegate void LogoffHandler(WebAPI_2.ServerMsg server_msg);
        public delegate void ErrorHandler(WebApiErrors error_type);

        private readonly ClientWebSocket _web_socket_client = new ClientWebSocket();
        /// <summary>
        /// Only receive checks this source, and only between chunk reads.
        /// </summary>
        private readonly CancellationTokenSource _cancel_token_source = new CancellationTokenSource();
        private readonly LoggerContext _log;
        private CancellationToken _token;

        /// <summary>
        /// Each request method pre-increments this counter, so the first id sent is 1.
        /// </summary>
        private uint _request_id;
        private bool _connected;
        /// <summary>
        /// Reference time for time_shift; while it has no value, every converted time is
        /// long.MinValue.
        /// </summary>
        private DateTime? _base_time;

        public event InformationReportHandler on_information_report;
        public event TimeBarReportHandler on_time_bar_report;
        public event TimeAndSalesReportHandler on_time_and_sales_report;
        public event LogoffHandler on_logoff;
        public event ErrorHandler on_error;

        public WebApiConnection()
        {
            _log = new LoggerContext(Log.ADBridge, "WebApiConnection");
            _request_id = 0;
            _connected = false;
            _base_time = null;
        }

        /// <summary>
        /// Keeps reading until the socket leaves the Open state. Each message is handled in full
        /// before the next read, and a null from receive is skipped.
        /// </summary>
        private async void receive_loop_async()
        {
            while (_web_socket_client !=null && _web_socket_client.State == WebSocketState.Open)
            {
                WebAPI_2.ServerMsg server_msg = await receive();

                if (server_msg != null)
                {
                    // Banner text from login and logoff reports is only logged.
                    server_msg.login_report?.banners.ForEach(_ => _log.info("LOGIN: " + _.text));
                    server_msg.logoff_report?.banners.ForEach(_ => _log.info("LOGOFF: " + _.text));
                    if (server_msg.logoff_report != null)
                    {
                        on_logoff?.Invoke(server_msg);
                    }

                    if (server_msg.information_reports != null)
                    {
                        foreach (var report in server_msg.information_reports)
                        {
                            if (report.result_code != 0)
                            {
                                _log.error($"WebAPI error for Information Report id: {report.id}");
                                continue;
                            }
                            
                            on_information_report?.Invoke(report);
                        }
                    }

                    // Inside ForEach, the return skips just the current report, acting as a
                    // continue.
                    server_msg.time_bar_reports?.ForEach(_ =>
                    {
                        if (_.result_code != 0)
                        {
                            _log.error($"WebAPI error for Time Bar Report id: {_.report_id}");
                            return;
                        }

                        on_time_bar_report?.Invoke(_);
                    });

                    server_msg.time_and_sales_reports?.ForEach(_ =>
                    {
                        if (_.result_code != 0)
                        {
                            _log.error($"WebAPI error for Time and Sales Report id: {_.report_id}");
                            return;
                        }

                        on_time_and_sales_report?.Invoke(_);
                    });
                }
            }
        }

        /// <summary>
        /// Converts a time to whole milliseconds after _base_time, rounding down. With a base of
        /// 12:00:00.000, 12:00:01.5006 gives 1500, and a time before the base gives a negative
        /// number.
        /// </summary>
        private long time_shift(DateTime d_time)
        {
            var time_ms_double = long.MinValue;
            if (_base_time.HasValue)
            {
                time_ms_double = (long)Math.Floor((d_time - _base_time.Value).TotalMilliseconds);
            }
            return time_ms_double;
        }

        /// <summary>
        /// When the socket is not open, nothing is sent and no error is raised; otherwise the
        /// message goes out as one binary frame marked complete.
        /// </summary>
        private async Task send(WebAPI_2.ClientMsg client_message, string msg_description)
        {
            if (_web_socket_client.State == WebSocketState.Open)
            {
                _log.info(msg_description);
                var memory_stream = new MemoryStream();
                Serializer.Serialize(memory_stream, client_message);
                var worked_bytes = memory_stream.ToArray();
                ArraySegment<byte> buffer = new ArraySegment<byte>(worked_bytes);
                await _web_socket_client.SendAsync(buffer, WebSocketMessageType.Binary, true, CancellationToken.None);
            }
        }

        /// <summary>
        /// Returns null when the socket is not open. Otherwise it gathers 16 KB chunks into a
        /// stream until the frame marked EndOfMessage, then deserializes the whole buffer as one
        /// ServerMsg.
        /// </summary>
        private async Task<WebAPI_2.ServerMsg> receive()
        {
            if (_web_socket_client.State != WebSocketState.Open)
            {
                return null;
            }

            int total_buffer_size = 16384;
            var buffer = new ArraySegment<byte>(new byte[total_buffer_size]);

            MemoryStream memory_stream = new MemoryStream();
            while (!_cancel_token_source.Token.IsCancellationRequested)
            {
                var result = await _web_socket_client.ReceiveAsync(buffer, CancellationToken.None);

                // Only the bytes received in this read are copied, because the shared buffer still
                // holds data from earlier reads.
                if (result.Count > 0)
                {
                    memory_stream.Write(buffer.Array ?? throw new InvalidOperationException(), buffer.Offset, result.Count);
                }
            
                if (result.EndOfMessage) break;
            }

            var readed_bytes = memory_stream.ToArray();
            var message = Serializer.Deserialize<WebAPI_2.ServerMsg>(new MemoryStream(readed_bytes));
            memory_stream.Close();

            _log.info("Received " + readed_bytes.Length + " bytes");

            return message;
        }

        /// <summary>
        /// The logoff text travels as a banner in a LogoffRequest; the server's logoff reply
        /// reaches on_logoff through the receive loop.
        /// </summary>
        public async Task log_off(string logoff_message)
        {
            WebAPI_2.Banner banner = new WebAPI_2.Banner { text = logoff_message };
            WebAPI_2.LogoffRequest request_logoff = new WebAPI_2.LogoffRequest();
            request_logoff.banners.Add(banner);
            WebAPI_2.ClientMsg client_msg = new WebAPI_2.ClientMsg();
            client_msg.logoff_request = request_logoff;
            await send(client_msg, "LogoffRequest");
        }

        /// <summary>
        /// Closes with a normal closure and then disposes the socket; a socket that is not open is
        /// left as is.
        /// </summary>
        public async Task disconnect()
        {
            if (_web_socket_client != null && _web_socket_client.State == WebSocketState.Open)
            {
                await _web_socket_client.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                _web_socket_client.Dispose();
            }
        }

        /// <summary>
        /// Asks the server to resolve a symbol; the answer comes back as an information report
        /// carrying the returned id.
        /// </summary>
        public async Task<uint> symbol_resolution_request(string symbol)
        {
            var ssr = new metadata_2.SymbolResolutionRequest()
            {
                symbol = symbol,
            };

            var information_request = new WebAPI_2.InformationRequest {id = ++_request_id, symbol_resolution_request = ssr};
            var client_msg = new WebAPI_2.ClientMsg
            {
                information_requests = {information_request}
            };

            await send(client_msg, "InformationRequests/SymbolResolutionRequest");

            return information_request.id;
        }

        /// <summary>
        /// Requests the symbol category list down to the given depth, matched by the returned id
        /// like the other information requests.
        /// </summary>
        public async Task<uint> symbol_category_list_request(uint depth)
        {
            var ssr = new symbol_browsing_2.SymbolCategoryListRequest()
            {
                depth = depth,
            };

            var information_request = new WebAPI_2.InformationRequest { id = ++_request_id, symbol_category_list_request = ssr };
            var client_msg = new WebAPI_2.ClientMsg
            {
                information_requests = { information_request }
            };

            await send(client_msg, "InformationRequests/SymbolCategoryListRequest");

            return information_request.id;
        }

        /// <summary>
        /// to_utc_time is optional and is left unset in the parameters when null.
        /// </summary>
        public async Task<uint> time_and_sales_request(uint contract_id, DateTime from_utc_time, DateTime? to_utc_time = null)
        {
            var params_ = new historical_2.TimeAndSalesParameters()
            {
                contract_id = contract_id,
                from_utc_time = time_shift(from_utc_time),
                level = 3
            };

            if (to_utc_time != null)
            {
                params_.to_utc_time = time_shift(to_utc_time.Value);
            }

            var request = new historical_2.TimeAndSalesRequest()
            {
                request_id = ++_request_id,
                time_and_sales_parameters = params_
            };

            var client_msg = new WebAPI_2.ClientMsg
            {
                time_and_sales_requests = { request }
            };

            await send(client_msg, "TimeAndSalesRequest");

            return request.request_id;
        }

        /// <summary>
        /// The bar unit enum is sent as its numeric value, and both times go through time_shift as
        /// in time-and-sales requests.
        /// </summary>
        public async Task<uint> time_bars_request(uint contract_id, historical_2.TimeBarParameters.BarUnit b_unit, DateTime from_utc_time, DateTime? to_utc_time = null)
        {
            var params_ = new historical_2.TimeBarParameters()
            {
                contract_id = contract_id,
                bar_unit = (uint) b_unit,
                from_utc_time = time_shift(from_utc_time)
            };

            if (to_utc_time != null)
            {
                params_.to_utc_time = time_shift(to_utc_time.Value);
            }

            var request = new historical_2.TimeBarRequest()
            {
                request_id = ++_request_id,
                time_bar_parameters = params_
            };

            var client_msg = new WebAPI_2.ClientMsg
            {
                time_bar_requests = { request }
            };

            await send(client_msg, "TimeBarRequests");

            return request.request_id;
        }
    }
}
