/*
 * Extension methods that read the map of securities published on the bus under
 * SparkTags.SecuritiesTag (SecurityMD values keyed by uint) and narrow it to those a
 * SecurityCriteria matches, always through ContractPickerModel.security_in_criteria. The
 * Task-returning methods take only the first published map. The observable ones re-run the filter
 * on every map the bus publishes. The collection builders wrap those streams. Most methods treat a
 * null criteria as "no filter", but includes returns false and to_securities returns an empty
 * stream.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex;
using briribex.api;
using briribex.api.md;
using briribex.collections;

namespace pelvario.spark
{
    static class SecurityCriteriaExtensions
    {
        public static async Task<IEnumerable<SecurityMD>> security_mds(this SecurityCriteria self, IBus bus) 
        {
            // FirstAsync completes after the first map arrives, so later updates on the tag are
            // not seen by this call.
            var map = await bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).FirstAsync();
            return self == null ? map.Values : map.Values.Where(s => ContractPickerModel.security_in_criteria(self, s.security));
        }

        public static async Task<IDictionary<uint, SecurityImmutable>> securities(this SecurityCriteria self, IBus bus) 
        {
            // Rebuilds the dictionary keyed by each security's own Id rather than the map key;
            // ToDictionary throws if two entries carry the same Id.
            var map = (await bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).FirstAsync()).Values.Select(md => md.security).ToDictionary(key => key.Id);
            // The filtered case builds a second dictionary from the first rather than reusing it.
            return self == null ? map : map.Values.Where((SecurityImmutable s) => ContractPickerModel.security_in_criteria(self, s)).ToDictionary(key => key.Id);
        }

        public static IObservable<IEnumerable<SecurityImmutable>> subscribe(this SecurityCriteria self, IBus bus) {
            var obs = bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag);
            if (self != null) {
                // The Where is deferred, so the criteria are evaluated each time a consumer
                // enumerates an emitted sequence, not when the map arrives.
                return obs.Select(m => m.Values.Select(smd => smd.security).Where(s => ContractPickerModel.security_in_criteria(self, s)));
            } else {
                return obs.Select(kv => kv.Values.Select(smd => smd.security));
            }
        }

        public static IObservable<IEnumerable<uint>> subscribe_keys(this SecurityCriteria self, IBus bus) {
            var obs = bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag);
            if (self != null) {
                return obs.Select(m => m.Values
                                        .Where(smd => ContractPickerModel.security_in_criteria(self, smd.security))
                                        .Select(smd => smd.security.Id));
            } else {
                return obs.Select(kv => kv.Values.Select(smd => smd.security.Id));
            }
        }

        public static IObservable<IEnumerable<SecurityMD>> subscribe_md(this SecurityCriteria self, IBus bus) 
        {
            var obs = bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag).Select(dict => dict.Values);
            if (self != null) {
                return obs.Select(mds => mds.Where(md => ContractPickerModel.security_in_criteria(self, md.security)));
            } else {
                return obs;
            }
        }

        public static IObservable<IReadOnlyDictionary<uint, SecurityMD>> subscribe_md_map(this SecurityCriteria self, IBus bus) 
        {
            var obs = bus.subscribe<IReadOnlyDictionary<uint, SecurityMD>>(SparkTags.SecuritiesTag);
            // Each emission is copied into a new dictionary that keeps the original uint keys, so
            // consumers never hold the bus's map itself.
            return obs.Select(m => m.Where(kv => ContractPickerModel.security_in_criteria(self, kv.Value.security)).ToDictionary(kv => kv.Key, kv => kv.Value));
        }

        public static ObservableCollection<SecurityMD> to_md_collection(this SecurityCriteria self, IBus bus) 
        {
            // Fed by subscribe_md, so a null criteria yields every security here too.
            return new pelvario.ui.utility.BeholderCollection<SecurityMD>(subscribe_md(self, bus));
        }

        public static ObservableCollection<SecurityImmutable> to_security_collection(this SecurityCriteria self, IBus bus) 
        {
            return new pelvario.ui.utility.BeholderCollection<SecurityImmutable>(
                subscribe_md(self, bus).Select(mds => mds.Select(md => md.security))
                );
        }

        public static bool is_defined(this SecurityCriteria criteria)
        {
            // The ?. chain yields a bool?, and comparing it with true turns a null criteria or
            // null clauses into false; otherwise the result is true when at least one clause
            // reports is_defined.
            return criteria?.clauses?.empty_if_null().Any(c => c.is_defined) == true;
        }

        /// <summary>
        /// This criteria definitely references a single security.  Other combinations may also reference a single security, 
        /// but we are only allowing clauses that hold nothing but one and the same security_key.
        /// </summary>
        public static bool is_single_security(this SecurityCriteria criteria)
        {
            if (criteria.is_defined() && criteria.clauses.All(is_single_security)) {
                // Skip(1).Any() checks whether there is more than one distinct first key without
                // counting them all; for example, clauses keyed [7] and [7] give true, while [7]
                // and [9] give false.
                return !criteria.clauses.DistinctOn(c => c.security_keys[0]).Skip(1).Any();
            }
            return false;
        }

        public static bool is_single_security(this SecurityCriteriaClause clause)
        {
            // Keys [5,5] still count as a single security, but [5,6] do not, and any exchange,
            // symbol or type restriction disqualifies the clause.
            return clause != null &&
                   clause.exchanges.is_null_or_empty() &&
                   clause.symbols.is_null_or_empty() &&
                   clause.security_types.is_null_or_empty() &&
                   !clause.security_keys.is_null_or_empty() &&
                   !clause.security_keys.Distinct().Skip(1).Any();
        }

        public static bool includes(this SecurityCriteria security_criteria, SecurityImmutable security)
        {
            // A null criteria gives false here, unlike the filtering methods where null matches
            // everything.
            return security_criteria != null && ContractPickerModel.security_in_criteria(security_criteria, security);
        }

        public static Func<SecurityCriteria, IObservable<IEnumerable<SecurityImmutable>>> get_to_securities(IBus bus) 
        {
            // The closure captures bus, so callers can map criteria to security streams without
            // passing the bus themselves.
            return sc => to_securities(sc, bus);
        }

        public static IObservable<IEnumerable<SecurityImmutable>> to_securities(SecurityCriteria security_criteria, IBus bus) 
        {
            if (security_criteria != null) {
                return subscribe(security_criteria, bus);
            } else {
                // A null criteria gives a stream that completes at once without emitting anything.
                return Observable.Empty<IEnumerable<SecurityImmutable>>();
            }
        }
    }
}
