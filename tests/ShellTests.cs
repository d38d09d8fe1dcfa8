// The shell's (006) pieces that run without WPF: its order predicates and ladder settings.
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

        [Test]
        public void shell_ladder_column_keeps_its_hidden_state_through_bytes()
        {
            var column = new LadderColumnSettings { Show = false };
            Assert.That(LadderColumnSettings.Parser.ParseFrom(column.ToByteArray()).Show, Is.False);
            Assert.That(LadderColumnSettings.Parser.ParseFrom(new LadderColumnSettings().ToByteArray()).Show, Is.True);
        }
    }
}
