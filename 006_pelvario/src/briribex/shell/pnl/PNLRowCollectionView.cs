/*
 * Provides a ListCollectionView over P&L rows that allows filtering and grouping and wraps each
 * base group in a PNLRowCollectionViewGroup. The wrapped list is built lazily, on the first Groups
 * read that finds group descriptions and base groups. It passes the current default cell
 * appearances and animation triggers to each group it creates. on_settings replaces those values
 * and pushes them into groups already wrapped, and set_all_expanded forwards an expand or collapse
 * to each group.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Data;
using briribex.api;
using pelvario.ui.utility;
using briribex.utils;
using System.Collections.Immutable;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace briribex.shell.pnl
{
    internal class PNLRowCollectionView : ListCollectionView
    {
        public PNLRowCollectionView(IList list, 
            ImmutableDictionary<PNLView.Columns, PNLCellAppearance> default_appearances,
            IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> triggers
            ) 
            : base(list)
        {
            _defaults_appearances = default_appearances;
            _triggers = triggers;
        }

        public override bool CanFilter
        {
            get { return true; }
        }

        public override bool CanGroup
        {
            get { return true; }
        }

        /// <summary>
        /// The base view's group list, the item-by-item wrapping of it, and the read-only list
        /// handed to callers are set together, once.
        /// </summary>
        private System.Collections.ObjectModel.ReadOnlyObservableCollection<object> _base_groups;
        private System.Collections.ObjectModel.ReadOnlyObservableCollection<object> _groups_wrapper;
        private ObservableAutoWrapper<object, object> _groups;
        public override System.Collections.ObjectModel.ReadOnlyObservableCollection<object> Groups
        {
            get
            {
                // With no group descriptions the view reports no groups.
                if ((GroupDescriptions?.Count ?? 0) == 0)
                    return null;

                if (_groups_wrapper == null)
                {
                    _base_groups = base.Groups;
                    // If the base view has no groups yet, nothing is cached, so a later read tries
                    // again.
                    if (_base_groups == null)
                        return null;
                    // Each wrapper receives the appearances and triggers current when it is
                    // created.
                    _groups = new ObservableAutoWrapper<object, object>(_base_groups, obj => new PNLRowCollectionViewGroup((CollectionViewGroup)obj,this, _defaults_appearances, _triggers));
                    _groups_wrapper = new ReadOnlyObservableCollection<object>(_groups);
                }

                return _groups_wrapper;
            }
        }
        private ImmutableDictionary<PNLView.Columns, PNLCellAppearance> _defaults_appearances;
        private IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> _triggers;
        public void on_settings(ImmutableDictionary<PNLView.Columns, PNLCellAppearance> default_appearances, IReadOnlyList<IPNLAnimationTrigger<PNLNormalizedData>> triggers)
        {
            _defaults_appearances = default_appearances;
            _triggers = triggers;
            // Groups wrapped later read the new values from the stored fields; groups that already
            // exist are updated here.
            foreach (var group in _groups_wrapper.OfTypeSafe<PNLRowCollectionViewGroup>())
            {
                group.on_settings(default_appearances, triggers);
            }
        }

        public void set_all_expanded(bool is_expanded)
        {
            foreach (var group in Groups.OfTypeSafe<PNLRowCollectionViewGroup>())
            {
                group.set_all_expanded(is_expanded);
            }
        }
    }
}
