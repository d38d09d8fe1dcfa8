// The shell's (006) pieces that run without WPF: its order predicates, ladder settings and id-keyed collections.
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using briribex.utils.proto;
using Google.Protobuf;
using NUnit.Framework;
using pelvario;
using LadderColumnSettings = pelvario.ui.LadderColumnSettings;

namespace tests
{
    public class ShellTests
    {
        [Test]
        public void shell_order_predicates_exclude_their_bounds()
        {
            var less = DoublePredicate.create(DoublePredicate.PredicateTypeOneofCase.LessThan, 0, 10).create();
            Assert.That((less.trigger(9), less.trigger(10)), Is.EqualTo((true, false)));
            var inside = PredicateBuilder.inside_range(10u, 20u);
            Assert.That((inside.trigger(10), inside.trigger(15), inside.trigger(20)), Is.EqualTo((false, true, false)));
            var outside = PredicateBuilder.outside_range(10u, 20u);
            Assert.That((outside.trigger(9), outside.trigger(10), outside.trigger(20), outside.trigger(21)), Is.EqualTo((true, false, false, true)));
            Assert.That((PredicateBuilder.less_than_or_equal_to(10).trigger(10), PredicateBuilder.less_than_or_equal_to(10).trigger(11)), Is.EqualTo((true, false)));
        }

        /// <summary>Predicates built alike from one method, or over sets with the same items, are equal and hash alike.</summary>
        [Test]
        public void shell_order_predicates_built_alike_are_equal()
        {
            System.Func<int, bool> even = i => i % 2 == 0;
            Assert.That(PredicateBuilder.create(even).negate(), Is.EqualTo(PredicateBuilder.create(even).negate()));
            var sets = new HashSet<IPredicate<int>> { PredicateBuilder.in_set<int>(new HashSet<int>(Enumerable.Range(0, 20))) };
            Assert.That(sets.Contains(PredicateBuilder.in_set<int>(new HashSet<int>(Enumerable.Range(0, 20).Reverse()))));
        }

        /// <summary>A whole collection saved at once: a new value before one that carries id 1 gets another id.</summary>
        [Test]
        public void shell_collection_saved_at_once_keeps_the_ids_it_carries()
        {
            var server = DictionaryServer.create<uint, (uint id, string name)>(v => v.id, (v, id) => (id, v.name), DictionaryServer.get_new_uint);
            server.save_all(new[] { (0u, "new"), (1u, "kept") }).Wait();
            var map = server.subscribe().FirstAsync().Wait();
            Assert.That((map[1].name, map[2].name), Is.EqualTo(("kept", "new")));
        }

        [Test]
        public void shell_ladder_column_keeps_its_hidden_state_through_bytes()
        {
            var column = new LadderColumnSettings { Show = false };
            Assert.That(LadderColumnSettings.Parser.ParseFrom(column.ToByteArray()).Show, Is.False);
            Assert.That(LadderColumnSettings.Parser.ParseFrom(new LadderColumnSettings().ToByteArray()).Show, Is.True);
        }
    }
}
