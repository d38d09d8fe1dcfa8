/*
 * Serves greeting calls. say_hello builds "Hello " plus the caller's name, appends it to the
 * greetings publisher under a new id, and returns it. yell_hello sends the same greeting to the
 * shout service and publishes the upper-cased reply. Both methods share the id counter and the
 * publisher; the constructor locates the shout service and makes the publisher.
 */
using briribex.api.core;
using briribex.api.test;
using pelvario;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace briribex.api.core
{
    internal class HelloServiceServer : HelloServiceBase
    {
        private readonly ShoutService _shout;
        /// <summary>
        /// Not readonly: the publisher is a struct that counts its row keys, and a readonly field would hand
        /// every call a fresh copy, so two ids got the same key.
        /// </summary>
        private GreetingsPublisher _gpub;
        private int id;

        public HelloServiceServer(ServiceContext context) : base(context, "")
        {
            _shout = context.locate<ShoutService>("");
            _gpub = make_greetings_publisher();
        }

        public override async Task<HelloResponse> say_hello(HelloRequest request)
        {
            // Yielding first makes the rest of say_hello run as a continuation, after the caller
            // already holds the task.
            await Task.Yield();
            id++;
            var greeting = "Hello " + request.Name;
            _gpub.append(new HelloLog { Myid = id.ToString(), Message = greeting });
            return new HelloResponse { Message = greeting };
        }

        public override async Task<HelloResponse> yell_hello(HelloRequest request)
        {
            var greeting = "Hello " + request.Name;
            var response = await _shout.upper_async(new ShoutRequest { Msg = greeting });
            // id advances only when the shout call succeeds, so a failed yell publishes nothing
            // and uses up no id.
            if(response.success)
                _gpub.publish(
                    new List<HelloLog> { new HelloLog { Myid = (++id).ToString(), Message = response.value.MSG } },
                    new HashSet<string> { (id - 1).ToString() });

            if(response.success)
                return new HelloResponse { Message = response.value.MSG };
            else
                return new HelloResponse { Message = "Sorry {0}. We cannot yell at you right now.".fmt(request.Name)};
        }
    }
}
