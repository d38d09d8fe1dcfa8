/*
 * Contracts between a network transport and its user: the connection sends, closes, and reports
 * handshake outcome and detach, while the sink receives raw data and closure.
 */
using briribex.zalsator;
using System;

namespace briribex.zalsator
{
    public interface INetConnection
    {
        void send(byte[] buffer);
        void close(System.Net.WebSockets.WebSocketCloseStatus code, string reason, bool stop);
        void on_handshake_completed(bool success, string reason, string server_version, uint server_major, uint server_minor);
        void on_detached();
    }

    public interface INetSink
    {
        void on_data(ArraySegment<byte> input);
        void on_connection_closed();
    }
}
