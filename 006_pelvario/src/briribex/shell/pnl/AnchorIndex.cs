/*
 * Keeps one boolean flag per PNLView.Columns value in an ExpandoObject exposed as anchors, writing
 * it through a typed wrapper that create_mutable builds over the expando's string-keyed
 * dictionary. The constructor sets every column to false, and reset sets each column true exactly
 * when it appears in the given list.
 */
using briribex.collections;
using pelvario.ui.utility;
using System.Collections.Generic;
using System.Dynamic;

namespace briribex.shell.pnl
{
    class AnchorIndex
    {
        public AnchorIndex()
        {
            dynamic expando = new ExpandoObject();
            anchors = expando;
            IDictionary<string, object> properties = expando;
            _wrapped_anchors = properties.create_mutable(EnumHelper.parse<PNLView.Columns>, key => key.ToString(), obj => (bool)obj, a => a);

            foreach (var key in _keys)
                _wrapped_anchors[key] = false;
        }
        public object anchors { get; }

        public void reset(IEnumerable<PNLView.Columns> anchor_list)
        {
            var set = new HashSet<PNLView.Columns>(anchor_list.empty_if_null());

            foreach (var key in _keys)
                _wrapped_anchors[key] = set.Contains(key);
        }

        IDictionary<PNLView.Columns, bool> _wrapped_anchors { get; }
        IReadOnlyList<PNLView.Columns> _keys => EnumHelper.get_values<PNLView.Columns>();
    }
}
