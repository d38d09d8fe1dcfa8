/*
 * Position service module that maps account names to numeric ids, returns the initial position for
 * a PositionId, and raises position_changed events.
 */
using briribex.api.core;
using briribex.api.orderman;
using spark_test.System.Tsys.Common;
using System;

namespace spark_test.System.Tsys.PositionService
{
    public interface IPositionService : IModule, IDisposable
    {
        event EventHandler<PositionChangedEventArgs> position_changed;

        uint        get_account_id(string account_name);
        TsysPosition get_initial_position(PositionId position_id);
    }
}
