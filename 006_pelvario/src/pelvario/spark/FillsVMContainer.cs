/*
 * Holds a swappable FillsVM and presents its rows and columns through two collections that stay
 * the same object, so a grid can bind to them once. Setting value unlinks and disposes the old
 * view model, then links the new one. Sorting requests go to whichever view model is current,
 * until the container is disposed.
 */
using System;
using System.Collections.ObjectModel;
using briribex.api.orderman;
using pelvario.ui;
using pelvario.ui.controls;
using static pelvario.ui.controls.DIYGrid;
using pelvario.ui.utility;

namespace pelvario.spark
{
  class FillsVMContainer : IHandleGridSorting, IDisposable, IWillLetYouKnowWhenIDispose
  {
    public event Action<bool> OnDisposed;
    bool _disposed;
    public ObservableAggregateCollection<FillsVM.Row> rows { get; } = new ObservableAggregateCollection<FillsVM.Row>();
    public ObservableCollection<ColumnBase> columns { get; } = new ObservableCollection<ColumnBase>();

    public FillsVM value
    {
      get { return _value; }
      set
      {
        if (value != _value)
        {
          if (_disposed)
            throw new ObjectDisposedException("FillsVMContainer");
          // The two-way column link is released before columns is cleared, so the clear happens
          // while the collections are no longer connected.
          Disposable.dispose(ref _columns_duplex);

          if (_value is { } ov)
          {
            columns.Clear();
            rows.clear_collections();
          }
          // The container owns its view model: replacing value, or setting it to null, disposes
          // the previous instance.
          Disposable.dispose(ref _value);
          _value = value;
          if (_value is { } nv)
          {
            _columns_duplex = ObservableAutoWrapper.connect_two_way(nv.columns, columns);
            rows.add_collection(nv.rows);
          }
        }
      }
    }
    FillsVM _value;
    IDisposable _columns_duplex;

    public void Dispose()
    {
      if (_disposed)
        throw new ObjectDisposedException("FillsVMContainer");
      // value is cleared before _disposed is set, because the setter throws once _disposed is
      // true; a second Dispose call throws.
      value = null;
      OnDisposed?.Invoke(true);
      _disposed = true;
    }

    public void on_sorting(object sender, DIYGridSortingEventArgs e)
    {
      if (!_disposed)
        _value?.on_sorting(sender, e);
    }
  }
}
