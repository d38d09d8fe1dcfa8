/*
 * Gives access to synthetic securities and creates new ones. Each securities map from the bus is
 * filtered down to synthetic contracts, and synthetic_tuples turns that stream into a table keyed
 * by security id. Creation goes through SyntheticSecurityService, wrapped by ErrorReporter. A
 * returned key of 0 counts as failure and yields the service's error message instead of a key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using briribex;
using briribex.api.core;
using briribex.api.synthetic;
using briribex.collections;
using briribex.spark;
using briribex.utils;
using pelvario.utils;

namespace pelvario.spark
{
    [Export]
    internal class SpreaderModel
    {
        private readonly briribex.api.IBus _bus;
        private readonly SyntheticSecurityService _service;
        private readonly ErrorReporter _error;

        [ImportingConstructor]
        public SpreaderModel(briribex.api.IBus bus, SyntheticSecurityService service, ErrorReporter error)
        {
            _bus = bus;
            _service = service;
            _error = error;

            // Built once here, whereas synthetic_securities opens a new bus subscription on every
            // access.
            synthetic_tuples = synthetic_securities.Table(smd => smd.security.Id)
                .Select(smd => new SyntheticTuple(smd.security), SyntheticTuple.key_fn);
        }

        public IObservable<IReadOnlyDictionary<uint, pelvario.SecurityMD>> synthetic_securities =>
            _bus.subscribe<IReadOnlyDictionary<uint, pelvario.SecurityMD>>(SparkTags.SecuritiesTag)
                .Select(map => new FilteredDictionary<uint, pelvario.SecurityMD>(map,
                    smd => smd.security.ContractCase == briribex.api.Security.ContractOneofCase.Synthetic));
        public IObservable<TableUpdate<SyntheticTuple, uint>> synthetic_tuples { get; }

        /// <summary>
        /// Each item becomes its own task, and a non-synthetic item is a faulted task rather than
        /// an immediate throw. Each result is (key, null) on success, or (null, message) when the
        /// call failed or returned key 0. An empty message becomes null.
        /// </summary>
        public Task<(uint? result, string error)[]> create_synthetics(IEnumerable<briribex.api.SecurityImmutable> synthetics)
        {
            var tasks = synthetics.Select(
                sec =>
                {
                    if (sec.ContractCase != briribex.api.Security.ContractOneofCase.Synthetic)
                        return Task.FromException<Result<briribex.api.synthetic.CreateResult>>(
                            ExceptionBuilder.Argument.unexpected_case(sec.ContractCase, nameof(sec)));

                    return create_async(sec);
                });

            async Task<Result<briribex.api.synthetic.CreateResult>> create_async(briribex.api.SecurityImmutable security)
                => await _service.create_synthetic_async(security);

            return _error.safe_execute_batch(tasks, resp =>
                {
                    string msg = null;
                    uint? key = null;
                    if (!resp.success)
                    {
                        msg = resp.error_message;
                    }
                    else if (resp.value.Key == 0)
                    {
                        msg = resp.value.ErrorMessage;
                    }
                    else key = resp.value.Key;
                    return (key, msg.NullIfEmpty());
                },
                context_name: "Synthetic",
                operation_type: "creating synthetics");
        }

        public async Task<bool> verify_name_is_unique(string name)
        {
            // Takes the first map within the default timeout.
            var (map, latched) = await synthetic_securities.FirstAsyncTask(SparkUtils.DefaultTimeOut);

            name = name.Trim().ToLower();
            // The comparison trims and lowercases both names, so "  Foo" collides with "foo". The
            // method returns false unless latched is true.
            return latched && !map.Values.Any(st => st.security.Synthetic.Name.Trim().ToLower() == name);
        }

        public Task<uint?> create_synthetic(briribex.api.SecurityImmutable synthetic)
        {
            // Returns null without calling the service when the security is not synthetic.
            if (synthetic.ContractCase != briribex.api.Security.ContractOneofCase.Synthetic)
                return Task.FromResult<uint?>(null);

            // Success requires a nonzero key; on failure the result is null.
            return _error.safe_execute(() => _service.create_synthetic_async(synthetic),
                r => r.Key != 0,
                r => r.ErrorMessage,
                (r, success) => !success ? default(uint?) : r.Key,
                "creating synthetic");
        }
    }
}
