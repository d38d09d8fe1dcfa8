/*
 * At startup, finds by reflection a non-public static field of a type in the assembly that defines
 * Clipboard, and sets that field to Int64.MinValue / 2. It does nothing if either lookup fails.
 */
using System;
using System.Reflection;
using System.Windows;
using briribex.api;
using briribex.utils;

namespace pelvario.ui.workarounds
{
  [System.ComponentModel.Composition.Export(typeof(IInitializable))]
  public class MemoryPressureReducer: IInitializable
  {		
    public int priority => 0;
    public void initialize()
    {
      Type? t = Assembly.GetAssembly(typeof(Clipboard))?.GetType("MS.Internal.MemoryPressure");
      if (t == null)
        return;
      FieldInfo fi = t.GetField("_totalMemory", BindingFlags.Static| BindingFlags.NonPublic);
      if (fi == null)
        return;
      fi.SetValue(null, Int64.MinValue / 2);
    }
  }
}
