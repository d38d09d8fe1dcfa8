using System;
using System.Linq;
using briribex.api;

namespace pelvario.spark
{
    /// <summary>
    /// A synthetic security as the synthetics grid shows it: its name, legs (as a description,
    /// e.g. "+1 ESZ4 -2 ESH5", and as quantity ratios, e.g. "1:-2"), pricing and tick.
    /// </summary>
    internal sealed class SyntheticTuple : IEquatable<SyntheticTuple>
    {
        public static readonly Func<SyntheticTuple, uint> key_fn = t => t.security.Id;

        public SyntheticTuple(SecurityImmutable security)
        {
            this.security = security;
            var legs = security.ContractCase == Security.ContractOneofCase.Synthetic
                ? security.Synthetic.Legs.ToList() : new System.Collections.Generic.List<ContractLegImmutable>();
            n_legs = legs.Count;
            qty_ratios = string.Join(":", legs.Select(l => _signed(l).ToString()));
            description = string.Join(" ", legs.Select(l => $"{_signed(l):+0.##;-0.##} {(l.HasSecurity ? l.Security.ToString() : "?")}"));
        }

        public SecurityImmutable security { get; }
        public uint security_key => security.Id;
        public string name => security.ContractCase == Security.ContractOneofCase.Synthetic ? security.Synthetic.Name : security.Symbol;
        public string description { get; }
        public SyntheticContract.Types.PriceCalc price_calc =>
            security.ContractCase == Security.ContractOneofCase.Synthetic ? security.Synthetic.PriceCalc : default;
        public double tick_size => security.HasContractSpec ? security.ContractSpec.Tick : double.NaN;
        public string qty_ratios { get; }
        public int n_legs { get; }

        static double _signed(ContractLegImmutable l) => l.Side == Side.Sell ? -l.Quantity : l.Quantity;

        public bool Equals(SyntheticTuple other) => other != null && security.Equals(other.security);
        public override bool Equals(object obj) => Equals(obj as SyntheticTuple);
        public override int GetHashCode() => security.Id.GetHashCode();
        public override string ToString() => name;
    }
}
