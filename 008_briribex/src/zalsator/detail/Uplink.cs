/*
 * Connects the core to one network connection by attaching itself as an agent. Services the remote
 * side reports are registered in the core as remote, and calls routed here go out as requests
 * matched to responses by req_id. Incoming bytes are parsed on the network thread, then handled on
 * the core's dispatcher. A handshake carrying the configured token is sent first. Its result
 * decides whether the listed services are registered or the connection is closed. When the
 * connection closes, the session is disposed, and the core then calls on_detached.
 */
using briribex.zalsator.net;
using Google.Protobuf;
using Google.Protobuf.WellKnownTypes;
using System;
using System.Diagnostics;
using System.Collections.Generic;
using System.Net.WebSockets;

namespace briribex.zalsator.detail {
	internal sealed class Uplink : IAgent, INetSink {
		public string name { get { return "Uplink"; } }

		internal Uplink(UplinkConfig config, ICore core, INetConnection conn) {
            _config = config;
			_qsession = core.attach_agent(this);
            _conn = conn;
			// The handshake is posted after the core's own attach action and after _conn is set,
			// so it runs on the dispatcher with the connection in place.
			_qsession.dispatcher.post(send_handshake);
        }
		void send_handshake() {
			Trace.TraceInformation("{0}: sending handshake (timeout {1} seconds)", name, _config.handshake_timeout_seconds);
            var msg = new ClientToServer {
                Handshake = new Handshake {
                    AccessToken = _config.access_token,
                },
			};
			send(msg);
		}

        public void on_service_added(ServiceDef service) {}
        public void on_service_removed(ServiceKey service) {}

        public void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback) {
			var msg = new ClientToServer {
				Request = new briribex.zalsator.net.Request {
					ReqId = req_id,
					Service = new briribex.zalsator.net.ServiceKey {
						Name = service.name,
						Qualifier = service.qualifier,
					},
					Method = method.name,
					Param = new Any {
						TypeUrl = param.Descriptor.FullName,
						Value = param.ToByteString(),
					},
				},
			};
			// The method is kept so its result parser can decode the response values.
			_active_requests.Add(req_id, new ActiveRequest {
				method = method,
				callback = callback,
			});
			send(msg);
		}
        public void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method) {
			// Only the request id is sent; the service and method are not sent.
			var msg = new ClientToServer {
				Cancel = new briribex.zalsator.net.Cancel {
					ReqId = req_id,
				},
			};
			send(msg);
        }

        public void on_detached() {
            _conn.on_detached();
        }

        void send(IMessage msg) {
            _conn.send(msg.ToByteArray());
        }

		/// <summary>
		/// Parsing runs on the network's calling thread. A parse failure is passed on as null, so
		/// the dispatcher-side handler can close the connection. The session is copied to a local
		/// because on_connection_closed may clear the field.
		/// </summary>
		public void on_data(ArraySegment<byte> input) {
			ServerToClient s2c;
			try {
				s2c = ServerToClient.Parser.ParseFrom(new CodedInputStream(input.Array, input.Offset, input.Count));
			} catch (InvalidProtocolBufferException) {
				s2c = null;
			}
			var session = _qsession;
			if (session == null) {
				return;
			}
			session.dispatcher.post(() => { on_data_coro(s2c); });
		}
		public void on_connection_closed() {
			// Disposing makes the core detach this agent. Clearing the field makes later input,
			// and handlers already queued, do nothing.
			_qsession.Dispose();
			_qsession = null;
		}
		void on_data_coro(ServerToClient s2c) {
			if (_qsession == null) {
				return;
			}
			if (s2c == null) {
				Trace.TraceWarning(name +  ": failed to parse input message, disconnecting");
                _conn.close(WebSocketCloseStatus.InvalidPayloadData, "bad input", false);
				return;
            }
            // Message kinds not listed here, including an unset message, are ignored.
            switch (s2c.MsgCase) {
                case ServerToClient.MsgOneofCase.HandshakeResult:
                    process_handshake_result(s2c.HandshakeResult);
					break;
				case ServerToClient.MsgOneofCase.AdvertiseService:
					process_advertise(s2c.AdvertiseService);
					break;
				case ServerToClient.MsgOneofCase.UnadvertiseService:
					process_unadvertise(s2c.UnadvertiseService);
					break;
				case ServerToClient.MsgOneofCase.Response:
					process_response(s2c.Response);
					break;
            }
        }
		void process_handshake_result(HandshakeResult msg) {
			// The connection hears the outcome before anything else happens. A missing ServerInfo
			// gives a null version and zero for major and minor.
			_conn.on_handshake_completed(msg.Ok, msg.ErrorMsg, msg.ServerInfo?.Version, msg.ServerInfo?.Major ?? 0u, msg.ServerInfo?.Minor ?? 0u);
			if (msg.Ok) {
				Trace.TraceInformation("{0}: handshake succeeded", name);
				foreach (var x in msg.Services) {
					var service = new ServiceDef {
						key = new ServiceKey {
							name = x.Name,
							qualifier = x.Qualifier,
						},
						remote = true,
					};
					// Each service the handshake lists is registered as remote through this
					// agent's session, so calls to it route back here.
					_qsession.register_service(service);
				}
			} else {
                Trace.TraceWarning("{0}: handshake failed: {1}", name, msg.ErrorMsg);
                _conn.close(WebSocketCloseStatus.NormalClosure, "handshake failed", true);
			}
		}
		void process_advertise(net.ServiceKey msg) {
			var service = new ServiceDef {
				key = new ServiceKey {
					name = msg.Name,
					qualifier = msg.Qualifier,
				},
				remote = true,
			};
			_qsession.register_service(service);
		}
		void process_unadvertise(net.ServiceKey msg) {
			_qsession.unregister_service(new ServiceKey {
				name = msg.Name,
				qualifier = msg.Qualifier,
			});
		}
		void process_response(net.Response msg) {
			uint req_id = msg.ReqId;
			ActiveRequest ar;
			// Responses for unknown ids are ignored.
			if (_active_requests.TryGetValue(req_id, out ar)) {
				var y = new Result {
					status = msg.Status,
					error_msg = msg.ErrorMsg,
					stream_status = msg.StreamStatus,
				};
				foreach (var value in msg.Values) {
					IMessage m;
					try {
						// Each value is decoded with the method's result parser.
						m = ar.method.result.Parser.ParseFrom(value.Value);
					} catch (InvalidProtocolBufferException) {
						m = null;
					}
					if (m != null) {
						y.values.Add(m);
					} else {
						// The first value that fails to decode turns the whole result into
						// UnexpectedResponse with no values. The stream status is kept.
						y.status = ErrorCode.UnexpectedResponse;
						y.error_msg = "failed to unpack result";
						y.values.Clear();
						break;
					}
				}
				ar.callback(y);
				// The entry stays for further streamed responses until one says End.
				if (y.stream_status == StreamStatus.End) {
					_active_requests.Remove(req_id);
				}
			}
		}


		UplinkConfig _config;
		ISession _qsession;
		INetConnection _conn;
		struct ActiveRequest {
			internal MethodDescriptor method;
			internal Action<Result> callback;
		}
		Dictionary<uint, ActiveRequest> _active_requests = new Dictionary<uint, ActiveRequest>();
	}
}
