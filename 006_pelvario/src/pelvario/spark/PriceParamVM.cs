/*
 * Holds the order price and compares values with the contract's tick-based comparer when a
 * specification is set, and with an epsilon comparer otherwise.
 */
using briribex.api;
using briribex.utils;

namespace pelvario.spark
{
  internal class PriceParamVM : AlgoParamVM<double>
  {
    private ContractSpecificationImmutable? _spec;

    public PriceParamVM() : base ("price", "Price", "Order price", 0, MathUtils.epsilon_eq_comparer) { }

    public ContractSpecificationImmutable? spec
    {
      get { return _spec; }
      set
      {
        _spec      = value;
        // A null spec, or a spec whose tick comparer is null, falls back to the epsilon comparer.
        _comparer  = (_spec.HasValue ? _spec.Value.tick_equality_comparer() : null) ?? MathUtils.epsilon_eq_comparer; 
        notify_property_changed ("spec");
      }
    }
  }
}
