/*
 * Builds synthetic contracts from a name and a sequence of legs, and makes a default leg for a
 * security. A default leg from ContractLeg can be passed in the legs sequence given to
 * SyntheticContract.
 */
using System;
using briribex.api;
using Guid = System.Guid;

namespace briribex.shell
{
    static class SyntheticDataHelper
    {
        public static class Defaults
        {
            public static SyntheticContract SyntheticContract(string name, System.Collections.Generic.IEnumerable<ContractLeg> legs)
            {
                var contract = new SyntheticContract
                {
                    Name = name,
                };

                // Legs are appended to contract.Legs in the order the sequence yields them. A null
                // sequence throws at the foreach, and an empty one gives a contract with no legs.
                foreach (var leg in legs)
                {
                    contract.Legs.Add(leg);
                }

                return contract;
            }

            public static ContractLeg ContractLeg(SecurityImmutable security)
            {
                // The leg stores the result of CloneToMutable, not the immutable security. It is a
                // single-unit buy with multiplier 1.
                return new ContractLeg
                {
                    Security = security.CloneToMutable(),
                    PriceMultiplier = 1,
                    Quantity = 1,
                    Side = Side.Buy
                };
            }
        }
    }
}
