/*
 * Exposes three streaming subscriptions (optimal T, realized distribution, noise process) behind
 * one service dispatcher. call_method uses the method descriptor's index to pick a subclass's
 * subscribe method and wraps each batch the subscription pushes into a Result for the caller's
 * callback. cancel_call uses the same index to route to the matching unsubscribe, passing the
 * request id, so a subscription is identified by the req_id it was opened with. The static
 * descriptor table gives each method its index.
 */
using System;
using System.Linq;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using NLog;
using Google.Protobuf;
using qi = briribex.zalsator;
using briribex.zalsator;

namespace briribex.api.index {
    abstract class IndexServiceBlank : core.ServiceBase {
        /// <summary>
        /// Subclasses deliver updates by invoking sink, possibly many times, each time with a batch
        /// of rows; subs_id is the req_id later passed to the matching unsubscribe.
        /// </summary>
        public abstract void subscribe_optimal_t(uint subs_id, VoidMessage request, Action<System.Collections.Generic.IEnumerable<OptimalT>> sink);
        public abstract void unsubscribe_optimal_t(uint subs_id);
        public abstract void subscribe_realized_distribution(uint subs_id, RealizedDistributionRequest request, Action<System.Collections.Generic.IEnumerable<RealizedDistribution>> sink);
        public abstract void unsubscribe_realized_distribution(uint subs_id);
        public abstract void subscribe_noise_process(uint subs_id, NoiseProcessRequest request, Action<System.Collections.Generic.IEnumerable<NoiseProcess>> sink);
        public abstract void unsubscribe_noise_process(uint subs_id);
        /// <summary>
        /// Each table stream is built with a key function and a removal predicate; rows here are
        /// keyed by their uint SecurityKey.
        /// </summary>
        protected core.TableStream<OptimalT, uint> _optimal_t_stream = new core.TableStream<OptimalT, uint>(optimal_t_key, optimal_t_is_removed);
        protected core.TableStream<RealizedDistribution, uint> _realized_distribution_stream = new core.TableStream<RealizedDistribution, uint>(realized_distribution_key, realized_distribution_is_removed);
        protected core.TableStream<NoiseProcess, uint> _noise_process_stream = new core.TableStream<NoiseProcess, uint>(noise_process_key, noise_process_is_removed);
        /// <summary>
        /// The _methods table is handed to the base together with the service name and optional
        /// qualifier.
        /// </summary>
        protected IndexServiceBlank(core.ServiceContext sc, string qualifier = "") : base(sc, "IndexService", qualifier, _methods) { }

        protected static uint optimal_t_key(OptimalT r) { return r.SecurityKey; }
        /// <summary>
        /// Always false, so no row of this type is ever reported as removed to its stream; the same
        /// holds for the other two predicates below.
        /// </summary>
        protected static bool optimal_t_is_removed(OptimalT r) { return false; }
        protected static uint realized_distribution_key(RealizedDistribution r) { return r.SecurityKey; }
        protected static bool realized_distribution_is_removed(RealizedDistribution r) { return false; }
        protected static uint noise_process_key(NoiseProcess r) { return r.SecurityKey; }
        protected static bool noise_process_is_removed(NoiseProcess r) { return false; }


        public override void call_method(uint req_id, ServiceKey service, MethodDescriptor method, IMessage param, Action<Result> callback) {
            switch (method.index) {
                case 0:
                    try {
                        // Captured per call, so each subscription tracks its own first batch: the
                        // first sink invocation is tagged First and every later one Intermediate.
                        // No successful path here ever sends Last.
                        bool first = true;
                        // If param is not a VoidMessage, the cast yields null and the subscribe
                        // method receives null rather than an exception being raised here.
                        this.subscribe_optimal_t(req_id, param as VoidMessage, values => {
                            var result = new Result {
                                status = ErrorCode.Success,
                                stream_status = first ? StreamStatus.First : StreamStatus.Intermediate,
                                values = (from x in values select (IMessage)x).ToList()
                            };
                            // Cleared only after the Result is built, so the batch currently being
                            // wrapped is still tagged First.
                            first = false;
                            callback(result);
                        });
                    }
                    catch (Exception err) {
                        // A throw during subscribe ends the stream with Last and the exception
                        // message, with status GenericError.
                        var result = new Result {
                            status = ErrorCode.GenericError,
                            stream_status = StreamStatus.Last,
                            error_msg = err.Message
                        };
                        callback(result);
                    }
                    break;
                case 1:
                    try {
                        bool first = true;
                        this.subscribe_realized_distribution(req_id, param as RealizedDistributionRequest, values => {
                            var result = new Result {
                                status = ErrorCode.Success,
                                stream_status = first ? StreamStatus.First : StreamStatus.Intermediate,
                                values = (from x in values select (IMessage)x).ToList()
                            };
                            first = false;
                            callback(result);
                        });
                    }
                    catch (Exception err) {
                        // Only exceptions thrown synchronously inside the try are caught,
                        // including ones from sink calls made before subscribe returns; later sink
                        // calls are not covered by this handler.
                        var result = new Result {
                            status = ErrorCode.GenericError,
                            stream_status = StreamStatus.Last,
                            error_msg = err.Message
                        };
                        callback(result);
                    }
                    break;
                case 2:
                    try {
                        bool first = true;
                        this.subscribe_noise_process(req_id, param as NoiseProcessRequest, values => {
                            var result = new Result {
                                status = ErrorCode.Success,
                                stream_status = first ? StreamStatus.First : StreamStatus.Intermediate,
                                values = (from x in values select (IMessage)x).ToList()
                            };
                            first = false;
                            callback(result);
                        });
                    }
                    catch (Exception err) {
                        var result = new Result {
                            status = ErrorCode.GenericError,
                            stream_status = StreamStatus.Last,
                            error_msg = err.Message
                        };
                        callback(result);
                    }
                    break;

            }
        }

        /// <summary>
        /// Index values mirror call_method; an index with no case does nothing here, just as
        /// call_method then never invokes the callback.
        /// </summary>
        public override void cancel_call(uint req_id, ServiceKey service, MethodDescriptor method) {
            switch (method.index) {
                case 0:
                    this.unsubscribe_optimal_t(req_id);
                    break;
                case 1:
                    this.unsubscribe_realized_distribution(req_id);
                    break;
                case 2:
                    this.unsubscribe_noise_process(req_id);
                    break;

            }
        }


        /// <summary>
        /// index must equal the case label used in call_method and cancel_call and the descriptor's
        /// position in _methods, or requests would be routed to the wrong method.
        /// </summary>
        private static readonly MethodDescriptor optimal_t_desc = new MethodDescriptor() { name = "optimal_t", index = 0, param = VoidMessage.Descriptor, result = OptimalT.Descriptor };
        private static readonly MethodDescriptor realized_distribution_desc = new MethodDescriptor() { name = "realized_distribution", index = 1, param = RealizedDistributionRequest.Descriptor, result = RealizedDistribution.Descriptor };
        private static readonly MethodDescriptor noise_process_desc = new MethodDescriptor() { name = "noise_process", index = 2, param = NoiseProcessRequest.Descriptor, result = NoiseProcess.Descriptor };
        private static readonly MethodDescriptor[] _methods = { optimal_t_desc, realized_distribution_desc, noise_process_desc };
    }
}
