/*
 * Measures elapsed time: Hot returns a running timer, elapsed reads the stopwatch at any moment,
 * and disposing stops it, freezing the reading.
 */
using System;
using System.Diagnostics;

namespace briribex.utils.diagnostics
{
  class OpTimer : IDisposable
  {

    readonly Stopwatch _stopwatch = new Stopwatch();


    public static OpTimer Hot()
    {
      var timer = new OpTimer();
      timer.Start();
      return timer;
    }


    public void Start()
    {
      _stopwatch.Start();
    }


    public TimeSpan elapsed => _stopwatch.Elapsed;


    public void Dispose()
    {
      _stopwatch.Stop();
    }


  }
}
