/*
 * Provides the client view of the index service. Each table can be subscribed to as a live stream
 * of keyed updates. Every subscribe method calls the channel with the table's method index and
 * name, a protobuf parser and a row conversion. It then passes the result to reconstitute along
 * with a key function that returns the row's SecurityKey. The subscribei_ variants deliver
 * immutable row types instead of the mutable protobuf messages.
 */
using System;
using briribex.api.core;
using briribex.api.index;
using static briribex.api.core.ApiNativeMethods;

namespace briribex.api.index
{
  /// <summary>
  /// The constructor is private and no factory appears here, so instances cannot be built from
  /// outside the class.
  /// </summary>
  public sealed class IndexService : IApiClient, IDisposable
  {
    private readonly ClientChannel _channel;

    private IndexService(ClientChannel channel)
    {
      _channel = channel;
    }

    public void Dispose()
    {
      _channel.Dispose();
    }

    public IObservable<Update<OptimalT, uint>> subscribe_optimal_t(
      string qualifier = null
    )
    {
      // Index 0 matches OPTIMAL_T in the server's ServiceMethods enumeration. The identity
      // conversion delivers the parsed messages unchanged.
      return _channel.subscribe<OptimalT, OptimalT>(
        0, 
        "optimal_t", 
        qualifier, 
        OptimalT.Parser,
        a => a
      ).reconstitute(key);
    }

    public IObservable<Update<OptimalTImmutable, uint>> subscribei_optimal_t(
      string qualifier = null
    )
    {
      return _channel.subscribe<OptimalT, OptimalTImmutable>(
        0, 
        "optimal_t", 
        qualifier, 
        OptimalT.Parser,
        a => ((OptimalTImmutable?)a).Value
      ).reconstitute(key);
    }

    /// <summary>
    /// The key overloads are chosen by row type, so each reconstitute call gets the matching
    /// SecurityKey accessor.
    /// </summary>
    private static uint key(OptimalT row)
    {
      return row.SecurityKey;
    }

    private static uint key(OptimalTImmutable row)
    {
      return row.SecurityKey;
    }

    public IObservable<Update<RealizedDistribution, uint>> subscribe_realized_distribution(
      string qualifier = null
    )
    {
      // Index 1 matches REALIZED_DISTRIBUTION on the server.
      return _channel.subscribe<RealizedDistribution, RealizedDistribution>(
        1, 
        "realized_distribution", 
        qualifier, 
        RealizedDistribution.Parser,
        a => a
      ).reconstitute(key);
    }

    public IObservable<Update<RealizedDistributionImmutable, uint>> subscribei_realized_distribution(
      string qualifier = null
    )
    {
      return _channel.subscribe<RealizedDistribution, RealizedDistributionImmutable>(
        1, 
        "realized_distribution", 
        qualifier, 
        RealizedDistribution.Parser,
        a => ((RealizedDistributionImmutable?)a).Value
      ).reconstitute(key);
    }

    private static uint key(RealizedDistribution row)
    {
      return row.SecurityKey;
    }

    private static uint key(RealizedDistributionImmutable row)
    {
      return row.SecurityKey;
    }

    public IObservable<Update<NoiseProcess, uint>> subscribe_noise_process(
      string qualifier = null
    )
    {
      // Index 2 matches NOISE_PROCESS on the server.
      return _channel.subscribe<NoiseProcess, NoiseProcess>(
        2, 
        "noise_process", 
        qualifier, 
        NoiseProcess.Parser,
        a => a
      ).reconstitute(key);
    }

    public IObservable<Update<NoiseProcessImmutable, uint>> subscribei_noise_process(
      string qualifier = null
    )
    {
      return _channel.subscribe<NoiseProcess, NoiseProcessImmutable>(
        2, 
        "noise_process", 
        qualifier, 
        NoiseProcess.Parser,
        a => ((NoiseProcessImmutable?)a).Value
      ).reconstitute(key);
    }

    private static uint key(NoiseProcess row)
    {
      return row.SecurityKey;
    }

    private static uint key(NoiseProcessImmutable row)
    {
      return row.SecurityKey;
    }
  }
}
