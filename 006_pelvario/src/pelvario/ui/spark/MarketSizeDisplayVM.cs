/*
 * View model for editing a MarketSizeDisplay by picking from fixed preset lists. The user selects
 * a normal format, and only when that is the plain merged preset can an alternate format for
 * implied sizes be chosen; otherwise the implied format mirrors the normal one. Any selection
 * change refreshes that flag and two sample rows, whose text comes from building a display from
 * the current selections and running it through MDDisplayHelper. load_from maps a stored display
 * back onto the options by sequence equality.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using briribex.utils;
using pelvario.spark;
using pelvario.ui.shell;
using static pelvario.ui.spark.MarketSizeDisplay;

namespace pelvario.ui.spark
{
    class MarketSizeDisplayVM : ViewModelBase, IValueFactory<MarketSizeDisplay>
    {
        /// <summary>
        /// Compares element arrays by content; presets hand out a new array per call, so reference
        /// equality would never match.
        /// </summary>
        readonly IEqualityComparer<SizeFormattingElement[]> _comp = EqualityComparer.Create((SizeFormattingElement[] a, SizeFormattingElement[] b) => a.safe_sequence_equals(b));
        
        public class FormattingVM : ViewModelBase, IEquatable<FormattingVM>
        {
            public FormattingVM(SizeFormattingElement[] tokens) { value = tokens; }
            public SizeFormattingElement[] value { get; }
            public bool Equals(FormattingVM other) => other != null && value.safe_sequence_equals(other.value);
            public override bool Equals(object obj) => Equals(obj as FormattingVM);
            public override int GetHashCode() => value.safe_aggregate_hash();
            /// <summary>
            /// Joins element labels, e.g. merged_asterisk shows as "Merged*".
            /// </summary>
            public override string ToString() => string.Join(string.Empty, value);
        }

        readonly Property<FormattingVM> _selected_format;
        readonly Property<FormattingVM> _selected_alternate_implied_format;

        /// <summary>
        /// merged_asterisk is not in this list, so a stored normal list using it finds no option on
        /// load.
        /// </summary>
        public IEnumerable<FormattingVM> format_options { get; } = new[] {
            SizeFormattingElement.direct, SizeFormattingElement.implied, SizeFormattingElement.direct_implied,
            SizeFormattingElement.merged_implied, SizeFormattingElement.merged_direct_implied, SizeFormattingElement.merged,
        }.Select(ts => new FormattingVM(ts)).ToArray();
        public IEnumerable<FormattingVM> alternate_implied_format_options { get; } = new[] {
            SizeFormattingElement.merged, SizeFormattingElement.merged_asterisk, SizeFormattingElement.merged_implied,
            SizeFormattingElement.merged_direct, SizeFormattingElement.merged_direct_implied,
        }.Select(ts => new FormattingVM(ts)).ToArray();

        public MarketSizeDisplayVM()
        {
            _selected_format = backing<FormattingVM>(nameof(selected_format), (FormattingVM)null);
            _selected_alternate_implied_format = backing<FormattingVM>(nameof(selected_alternate_implied_format), (FormattingVM)null);
            // True only when the normal selection is exactly the single-token merged preset; a
            // null selection gives false.
            _can_choose_alternate_implied_format = this.backing(nameof(can_choose_alternate_implied_format), () => (_comp.Equals(SizeFormattingElement.merged, selected_format?.value)));

            void refresh_sample_items(FormattingVM oldval, FormattingVM newval)
            {
                _can_choose_alternate_implied_format.refresh();
                foreach (var item in sample_items)
                    item.refresh();
            }

            // Assigned before the Changed handlers are attached, because the handler iterates it.
            sample_items = new[] {
                new SampleItem(90, 0, this),
                new SampleItem(75, 25, this),
            };
            
            _selected_format.Changed += refresh_sample_items;
            _selected_alternate_implied_format.Changed += refresh_sample_items;
        }

        public class SampleItem : ViewModelBase
        {
            private readonly DelegateProperty<string> _display;
            
            public SampleItem(long direct, long implied, MarketSizeDisplayVM owner)
            {
                this.direct = direct;
                this.implied = implied;
                // Rebuilds the display and formatter on each evaluation, so refresh() is what
                // picks up new selections; for 75/25 with the default display this yields "100*".
                _display = this.backing(nameof(display), () => MDDisplayHelper.get_formatter(owner.create()).Invoke(merged, implied));
            }
            
            public long direct { get; }
            public long implied { get; }

            public long merged { get { return direct + implied; } }
            public string display { get { return _display.Value; } }
            
            public void refresh() { _display.refresh(); }
        }

        public IEnumerable<SampleItem> sample_items { get; }

        public FormattingVM selected_format { get { return _selected_format.Value; } set { _selected_format.Value = value; } }
        public FormattingVM selected_alternate_implied_format { get { return _selected_alternate_implied_format.Value; } set { _selected_alternate_implied_format.Value = value; } }

        readonly DelegateProperty<bool> _can_choose_alternate_implied_format;
        public bool can_choose_alternate_implied_format { get { return _can_choose_alternate_implied_format.Value; } }

        public MarketSizeDisplay create()
        {
            var normal = selected_format?.value;
            // When the alternate choice is disabled, implied_present equals normal, so sizes look
            // the same whatever their implied part.
            var implied_present = can_choose_alternate_implied_format ? selected_alternate_implied_format?.value : normal;
            return new MarketSizeDisplay(normal, implied_present);
        }

        public void load_from(MarketSizeDisplay msd)
        {
            // No match leaves the selection null; selected_format is set first because the flag
            // checked next is computed from it.
            selected_format = format_options.FirstOrDefault(f => _comp.Equals(f.value, msd.normal));
            if (can_choose_alternate_implied_format)
            {
                // Otherwise the alternate selection keeps its previous value.
                selected_alternate_implied_format = alternate_implied_format_options.FirstOrDefault(f => _comp.Equals(f.value, msd.implied_present));
            }
        }
    }
}
