using System;
using pelvario.ui;
using pelvario.ui.controls;

namespace pelvario.spark.filters
{
    /// <summary>
    /// A time column filter: Anytime (off), Today, since the trading day opened, or a period.
    /// </summary>
    internal class TimeFilterVM<TRow> : FilterVMBase<TRow, DateTime, TimeFilterTuple>, ITimeFilterVM
    {
        TimeFilterMode _mode;
        TimeTextTuple _begin;
        TimeTextTuple _end;
        Func<DateTime, bool> _predicate;

        public TimeFilterVM(Func<TRow, DateTime> get_row_val, string prop_name) : base(get_row_val, prop_name) { }

        public TimeFilterMode mode { get => _mode; set { if (Set(ref _mode, value)) _update(); } }
        public TimeTextTuple begin { get => _begin; set { if (Set(ref _begin, value)) _update(); } }
        public TimeTextTuple end { get => _end; set { if (Set(ref _end, value)) _update(); } }

        void _update()
        {
            _predicate = TimeFilterUtils.build_predicate(get_state());
            if (_mode == TimeFilterMode.Period && _begin.text != null && _begin.result == null) set_error(nameof(begin), "Not a time");
            else clear_error(nameof(begin));
            if (_mode == TimeFilterMode.Period && _end.text != null && _end.result == null) set_error(nameof(end), "Not a time");
            else clear_error(nameof(end));
        }

        public override TimeFilterTuple get_state() => new TimeFilterTuple(_mode, _begin, _end);
        protected override bool _get_active() => _predicate != null;
        protected override bool _filter(DateTime value) => _predicate == null || _predicate(value);

        protected override void _load_state_internal(TimeFilterTuple state)
        {
            using (_clear_properties(false))
            {
                _mode = state?.mode ?? TimeFilterMode.Anytime;
                _begin = state?.begin ?? default;
                _end = state?.end ?? default;
                _update();
            }
        }

        protected override void _clear()
        {
            _close();
            _load_state_internal(null);
        }
    }
}
