/*
 * Bundles the account, time-in-force and algo values that an order form starts from, each wrapped
 * as an InlineUserProperty. They can be built from ladder settings, from an existing order
 * definition, or directly, and any property not supplied gets a default-constructed one.
 */
using briribex.api.orderman;
using pelvario.ui;

namespace pelvario.spark
{
    class InlineOrderProperties
    {
        /// <summary>
        /// The three fields are never null after construction, because the last constructor
        /// replaces each missing argument.
        /// </summary>
        public readonly InlineUserProperty<uint> account;
        public readonly InlineUserProperty<TimeInForce> time_in_force;
        public readonly InlineUserProperty<AlgoID> algo;

        /// <summary>
        /// The account flag is false when the settings account is zero, while time-in-force and
        /// algo always pass true.
        /// </summary>
        public InlineOrderProperties(OrdersModel model, LadderSettings settings)
            :
            this(
                new InlineUserProperty<uint>(settings.default_account, settings.default_account != 0),
                new InlineUserProperty<TimeInForce>(settings.default_time_in_force, true),
                new InlineUserProperty<AlgoID>(settings.default_algo, true))
        {

        }

        /// <summary>
        /// No algo is taken from the definition; the null here makes the last constructor supply an
        /// empty algo property.
        /// </summary>
        public InlineOrderProperties(OrdersModel model, OrderDefinitionImmutable def)
            :
            this(
                new InlineUserProperty<uint>(def.AccountId, def.AccountId != 0),
                new InlineUserProperty<TimeInForce>(def.TimeInForce, true),
                null)
        {
        }

        /// <summary>
        /// Both other constructors chain here.
        /// </summary>
        public InlineOrderProperties(
            InlineUserProperty<uint> account = null,
            InlineUserProperty<TimeInForce> time_in_force = null,
            InlineUserProperty<AlgoID> algo = null)
        {
            this.account = account ?? new InlineUserProperty<uint>();
            this.time_in_force = time_in_force ?? new InlineUserProperty<TimeInForce>();
            this.algo = algo ?? new InlineUserProperty<AlgoID>();
        }
    }
}
