/*
 * A disposable trading system with a settable name, advanced by calls to RunOne.
 */
using System;

namespace spark_test.System.Tsys.Strategy {
  public interface ITradingSystem : IDisposable
  {
    string TsysName { get; set; }
    int RunOne();
  }
}
