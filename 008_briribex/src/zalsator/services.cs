/*
 * Core types of the service bus: result codes, stream phase markers, service and method
 * identities, and the interfaces linking agents, sessions, the dispatcher and the core. An agent
 * attaches to a core to obtain a session, through which it registers services and calls methods.
 * Each call returns a request id that is later used to cancel it. The agent in turn receives
 * service announcements, incoming calls, cancellations and a detach notice.
 */
using System;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace briribex.zalsator
{
    /// <summary>
    /// As used in the algo service, a subscription sends First on its first batch and Stream on
    /// every later one.
    /// </summary>
    public enum StreamStatus
    {
        [OriginalName("LAST")] Last = 0, // and the only
        [OriginalName("FIRST")] First = 1,
        [OriginalName("STREAM")] Stream = 2
    }
    public enum ErrorCode
    {
        [OriginalName("SUCCESS")] Success = 0,
        [OriginalName("NO_SERVER")] NoServer = 1,
        [OriginalName("SERVER_DISCONNECT")] ServerDisconnect = 2,
        [OriginalName("MISSING_METHOD")] MissingMethod = 3,
        [OriginalName("SERVER_FAULT")] ServerFault = 4,
        [OriginalName("UNEXPECTED_RESPONSE")] UnexpectedResponse = 5,
        [OriginalName("ACCESS_DENIED")] AccessDenied = 6,
        [OriginalName("GENERIC_ERROR")] GenericError = 100,
    }
    public struct ServiceKey
    {
        public string name;
        public string qualifier;
    }
    public struct MethodDescriptor
    {
        public string name;
        /// <summary>
        /// Dispatch key: services switch on it to pick the handler.
        /// </summary>
        public int index;
        public MessageDescriptor param;
        public MessageDescriptor result;
    }

    public interface IAgent
    {
        string name { get; }
        void on_service_added(ServiceDef service);
        void on_service_removed(ServiceKey service);
        void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback);
        void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method);
        // Called when session is detached. And agent must release session and detach
        void on_detached();
    }
    public interface ISession: IDisposable
    {
        IDispatcher dispatcher { get; }
        void register_service(ServiceDef service);
        void unregister_service(ServiceKey service);
        uint call_method(ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback);
        void cancel_call(uint req_id);
    }

    public interface IDispatcher
    {
        /// <summary>
        /// Queues work to run on the session's dispatcher, which the client uses for all changes to
        /// its stream list.
        /// </summary>
        void post(Action action);
    }

    public interface ICore
    {
        ISession attach_agent(IAgent agent);
    }
}
