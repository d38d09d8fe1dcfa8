/*
 * Filters rows by whether their security matches the criteria held by a ContractPickerModel. The
 * filter copies the model's result_criteria on construction, on clear and on each clause change,
 * and signals a filter change after a clause change. Loading a saved state replaces the criteria
 * until the next clause change or clear.
 */
using System;
using briribex.api;

namespace pelvario.spark.filters {
  // SecurityCriteriaFilter
  // Used as a filter to match symbols with criteria.
  internal class SecurityCriteriaFilter<TRow> : FilterVMBase<TRow, SecurityImmutable, SecurityCriteria>, IDisposable {
    public SecurityCriteriaFilter(ContractPickerModel model, Func<TRow, SecurityImmutable> get_row_val, string prop_name) : base(get_row_val, prop_name) {
      this.model = model;

      _security_criteria = this.model.result_criteria;
      this.model.security_criteria_clause_changed += _on_security_criteria_clause_changed;
    }

    public ContractPickerModel model { get; }

    /// <summary>
    /// Removes the model subscription. Without this call, the model keeps a reference to the filter
    /// and keeps updating it.
    /// </summary>
    public void Dispose() => model.security_criteria_clause_changed -= _on_security_criteria_clause_changed;

    protected override void _clear() {
      _close();
      using (_clear_properties(true))
        _set_default_values();
    }

    /// <summary>
    /// The filter stays inactive when the criteria is null or has zero clauses.
    /// </summary>
    protected override bool _get_active() => _security_criteria != null && _security_criteria.clauses.Length > 0;

    public override SecurityCriteria get_state() => _security_criteria;

    protected override bool _filter(SecurityImmutable value) => ContractPickerModel.security_in_criteria(_security_criteria, value);

    protected override void _load_state_internal(SecurityCriteria state) => _security_criteria = state;

    private void _on_security_criteria_clause_changed(object sender, SecurityCriteriaClauseChangedEventsArgs e) {
      _security_criteria = model.result_criteria;
      _raise_filter_changed();
    }

    private void _set_default_values() => _security_criteria = model.result_criteria;

    private SecurityCriteria _security_criteria;
  }
}
