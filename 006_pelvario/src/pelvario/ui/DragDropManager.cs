/*
 * Adapts three delegates to IDragDropManager, so a caller can supply drag, drop-proposal and drop
 * behaviour as lambdas without writing a class; each interface method passes its arguments to the
 * matching delegate and returns that delegate's result unchanged.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using briribex.utils;
using static pelvario.ui.controls.DIYGrid;


namespace pelvario.ui
{
   public class DragDropManager : IDragDropManager
   {
      /// <summary>
      /// Fixed at construction; the manager holds no other state.
      /// </summary>
      readonly Func<object, DragDropEffects>      _drag;
      readonly Func<object, object, DragDropEffects> _propose_drop;
      readonly Action<object, object>             _drop;


      public DragDropManager(Func<object, DragDropEffects> drag, Func<object, object, DragDropEffects> propose_drop, Action<object, object> drop)
      {
         _drag = drag;
         _propose_drop = propose_drop;
         _drop = drop;
      }


      #region IDragDropManager Members

      public DragDropEffects Drag(object source)                { return _drag(source);            }
      public DragDropEffects ProposeDrop(object source, object target) { return _propose_drop(source, target); }
      public void Drop(object source, object target)            { _drop(source, target);           }
      #endregion
   }
}
