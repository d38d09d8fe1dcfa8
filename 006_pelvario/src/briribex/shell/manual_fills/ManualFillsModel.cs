/*
 * Adapts an OrdersModel for the manual-fills screen. It re-keys the incoming manual fill tuples by
 * ManualFillKey, exposes account and user tables, and forwards create, update and delete calls to
 * the underlying model. The shorter constructor obtains every stream from the model and its
 * factory.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading.Tasks;
using briribex.api;
using briribex.api.core;
using briribex.api.position;
using briribex.collections;
using pelvario;
using pelvario.collections;
using pelvario.spark;

namespace briribex.shell.manual_fills
{
    internal class ManualFillsModel
    {
        private readonly OrdersModel _model;

        public ManualFillsModel(OrdersModel                                   model,
                                IObservable<TableUpdate<ManualFillTuple, int>> manual_fills,
                                IObservable<TableUpdate<AccountTuple, uint>>   accounts,
                                IObservable<TableUpdate<UserTuple, uint>>      users)
        {
            _model = model;

            // Each incoming fill is keyed by its persisted RecordId, so entries in this table
            // always carry a persisted key, never a placeholder.
            this.manual_fills = manual_fills.SelectKeyValue(man_fill => new ManualFillData(new ManualFillKey(man_fill.man_fill.RecordId), man_fill),
                                                            ManualFillData.key_fn);
            this.accounts = accounts;
            this.users = users;
        }

        /// <summary>
        /// The factory's account and user dictionaries are wrapped entry by entry into tuples and
        /// turned into tables keyed by each tuple's id.
        /// </summary>
        public ManualFillsModel(OrdersModel model)
            : this(model, model.on_manual_fill_tuples, model.factory.subscribe_accounts().Select(d => MappedDictionary.create(d, (k, v) => new AccountTuple(k, v))).Table(u => u.id), model.factory.subscribe_users().Select(d => MappedDictionary.create(d, (k, v) => new UserTuple(k, v))).Table(a => a.id))
        {
        }

        public IObservable<TableUpdate<ManualFillData, ManualFillKey>> manual_fills
        {
            get;
        }

        public IObservable<TableUpdate<AccountTuple, uint>> accounts { get; }

        public IObservable<TableUpdate<UserTuple, uint>> users { get; }

        /// <summary>
        /// Returns the model's success flag unchanged. The update call below works the same way,
        /// while delete reports no result.
        /// </summary>
        public async Task<bool> create_fills(IEnumerable<ManualFill> fills)
        {
            return await _model.create_manual_fills(fills);
        }

        public async Task<bool> update_fills(IEnumerable<ManualFill> fills)
        {
            return await _model.update_manual_fills(fills);
        }

        public async Task delete_fills(IEnumerable<ManualFill> fills)
        {
            await _model.delete_manual_fills(fills);
        }
    }
}
