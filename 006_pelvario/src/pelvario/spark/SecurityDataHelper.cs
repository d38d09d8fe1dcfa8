/*
 * Security helpers. is_exchange_security tests for an equity or future on a named venue, and the
 * nullable overload returns false for null before deferring to the value overload. Comparers treat
 * securities and their market data as equal by Id alone. Defaults supplies contract specifications
 * and a blank security.
 */
using System.Collections.Generic;
using briribex.api;
using briribex.collections;
using pelvario.co2;
using briribex.utils;

namespace pelvario.spark
{
	static class SecurityDataHelper
	{
		public static bool is_exchange_security(this SecurityImmutable? security)
		{
			return security != null && security.Value.is_exchange_security();
		}

		/// <summary>
		/// Only Equity and Future contracts on a named venue count. Unset and Briribex never
		/// count, whatever the contract.
		/// </summary>
		public static bool is_exchange_security(this SecurityImmutable security)
		{
			switch (security.Exchange)
			{
				case Venue.Unset:
				case Venue.Briribex:
					return false;
				default:
					switch (security.ContractCase)
					{
						case Security.ContractOneofCase.Equity:
						case Security.ContractOneofCase.Future:
							return true;
						default:
							return false;
					}
			}
		}

		public static class EqualityComparer
		{
			public static bool Equals(SecurityMD x, SecurityMD y)
			{
				return x.security.Id == y.security.Id;
			}

			public static int GetHashCode(SecurityMD security_md)
			{
				return security_md.security.Id.GetHashCode();
			}

			/// <summary>
			/// Compares and hashes only security.Id, so two SecurityMD values with the same Id
			/// merge in a set or dictionary even if their md differs.
			/// </summary>
			public static readonly IEqualityComparer<SecurityMD> MDComparer = briribex.utils.EqualityComparer.Create<SecurityMD>(Equals, GetHashCode);

			public static readonly IEqualityComparer<SecurityImmutable> IDComparer = briribex.utils.EqualityComparer.Create((SecurityImmutable s) => s.Id);
		}
		
		public static class Defaults
		{
			/// <summary>
			/// Each get returns a new instance; the static fields below are built once from these.
			/// </summary>
			public static ContractSpecification ContractSpecification => new ContractSpecification()
			{
				CashPerPoint = 1,
				Tick = 1e-4,
				PriceMultiplier = 1,
				MainFraction = 10000,
			};

			public static ContractSpecification ContractSpecificationPennies => new ContractSpecification()
			{
				CashPerPoint = 1,
				Tick = 1e-2,
				PriceMultiplier = 1,
				MainFraction = 100,
			};

			public static Security Security => new Security()
			{
				Symbol = string.Empty,
				Exchange = Venue.Unset,
				ContractSpec = ContractSpecification,
			};

			/// <summary>
			/// In both specs MainFraction is the reciprocal of Tick: 1e-4 gives 10000 and 1e-2
			/// gives 100.
			/// </summary>
			public static readonly ContractSpecificationImmutable ContractSpecificationImmutable = new ContractSpecificationImmutable( ContractSpecification );

			public static ContractSpecificationImmutable ContractSpecificationImmutablePennies = new ContractSpecificationImmutable( ContractSpecificationPennies );

			/// <summary>
			/// Built from the blank Security: empty symbol, Venue.Unset and the 1e-4 tick spec, so
			/// is_exchange_security is false for it.
			/// </summary>
			public static readonly SecurityImmutable SecurityImmutable = new SecurityImmutable( Security );
		}
	}
}
