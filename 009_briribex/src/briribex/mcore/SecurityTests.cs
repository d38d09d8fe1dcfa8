/*
 * Tests for SecurityImmutable. Wrappers built from the same Id must be equal by operator and by
 * Equals, and must find the same dictionary entry. Securities read from a sample resource must
 * pass the ordering and self-equality checks of the immutable comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.test;
using briribex.api;
using briribex.resources;
using briribex.utils.proto;
using System.Runtime.Serialization.Json;
using System.Runtime.CompilerServices;

#pragma warning disable CS0618

namespace briribex.mcore
{
	[TestGroup]
	class SecurityTests
	{
		[Test]
		public void test_security_equal()
		{
			var lhs = new SecurityImmutable(new Security { Id = 42u });
			var rhs = new SecurityImmutable(new Security { Id = 42u });
			var rhs2 = new SecurityImmutable(new Security { Id = 4u });

			Assert.IsTrue(lhs == rhs);
			Assert.IsTrue(lhs.Equals(rhs));
			
			Assert.IsFalse(lhs == rhs2);
			Assert.IsFalse(lhs.Equals(rhs2));

			// Looking up with rhs, a separate instance from the key lhs, checks that equal
			// wrappers also hash alike.
			var s = new Dictionary<SecurityImmutable, int> { { lhs, 1 }, { rhs2, 2 } };
			Assert.That(s[rhs] == 1);
			Assert.That(s[rhs2] == 2);
		}

		[Test]
		public void test_security_compare()
		{
			var ss = StreamHelper.ReadProtos<Security>(ResourceHelper.LoadResource("SampleTraderOrderBookCrash.security_proto")).Select(s=>new SecurityImmutable(s)).ToList();

			//The file has the interesting part, in the middle of the file, at approximately 91
			Assert.IsTrue(ss.Count >=91);
			// The list is passed unsorted; the helper copies it and sorts it with the same
			// comparer itself.
			ComparisonTests.transitive_comparison(ss, SecurityHelper.Comparer.InstanceImmutable);
			ComparisonTests.identity_comparison(ss, SecurityHelper.Comparer.InstanceImmutable);
		}
	}
}
