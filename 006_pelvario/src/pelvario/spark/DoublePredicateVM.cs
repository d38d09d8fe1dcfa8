/*
 * View model that edits a double predicate as a predicate kind plus a minimum and a maximum, each
 * raising change notification through Set. create builds a predicate from the current fields.
 * load_from copies a predicate in, setting the kind first and then only the bounds that kind
 * carries.
 */
using briribex.proto;
using pelvario.ui.shell;
using pelvario.utils;

namespace pelvario.spark
{
    class DoublePredicateVM : ViewModelBase, IValueFactory<DoublePredicate>
    {
        double _minimum;
        double _maximum;
        DoublePredicate.PredicateTypeOneofCase _type;

        public DoublePredicate.PredicateTypeOneofCase type
        {
            get { return _type; }
            set { Set(ref _type, value); }
        }

        public double minimum
        {
            get { return _minimum; }
            set { Set(ref _minimum, value); }
        }

        public double maximum
        {
            get { return _maximum; }
            set { Set(ref _maximum, value); }
        }

        public DoublePredicate create()
        {
            // Both bounds are passed whatever the kind is.
            return DoublePredicate.create(type, minimum, maximum);
        }

        public void load_from(DoublePredicate value)
        {
            // A null predicate leaves the current kind and bounds as they are.
            if (value == null)
                return;
            type = value.predicate_type_case;
            // Bounds the kind does not carry keep their old values, e.g. loading GreaterThan 5
            // sets minimum to 5 and leaves maximum untouched. A kind outside these four cases
            // changes only type.
            switch (type)
            {
                case DoublePredicate.PredicateTypeOneofCase.GreaterThan:
                    minimum = value.greater_than.Value;
                    break;
                case DoublePredicate.PredicateTypeOneofCase.LessThan:
                    maximum = value.less_than.Value;
                    break;
                case DoublePredicate.PredicateTypeOneofCase.InsideRange:
                    _load_range(value.inside_range.Value);
                    break;
                case DoublePredicate.PredicateTypeOneofCase.OutsideRange:
                    _load_range(value.outside_range.Value);
                    break;
            }
        }

        void _load_range(DoubleRange range)
        {
            minimum = range.minimum;
            maximum = range.maximum;
        }
    }
}
