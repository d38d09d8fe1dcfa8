// 007's utility pieces that stand alone.
using System;
using System.Collections.Generic;
using NUnit.Framework;

namespace tests
{
    public class UtilsTests
    {
        [Test]
        public void observable_from_an_action_emits_what_the_action_is_raised_with()
        {
            Action<int> raise = _ => { };
            var got = new List<int>();
            using (System.Reactive.Linq.ObservableExtensions.FromAction(ref raise).Subscribe(got.Add))
                raise(7);
            Assert.That(got, Is.EqualTo(new[] { 7 }));
        }
    }
}
