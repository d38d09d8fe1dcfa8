/*
 * Immutable holder for an optional value: has_value tells an explicit value, even default(T),
 * apart from the empty parameterless form, and force_override travels with it.
 */
using System.Windows;
using briribex;
using pelvario.utils;

namespace pelvario.ui
{
    public class InlineUserProperty<T>
    {
        public readonly T    value;
        public readonly bool has_value;
        public readonly bool force_override;

        public InlineUserProperty()
        {}

        public InlineUserProperty(T value, bool force_override = false)
        {
            this.value = value;
            this.force_override = force_override;
            has_value = true;
        }
    }
}
