/*
 * Turns display-model column descriptions into WPF DataGrid column descriptors (text, template or
 * resource-based), super headers that span groups of columns, and per-row cell collections. Each
 * column is bound by its position: to_bound_column builds a bracketed index path, and create_rows
 * keys each row's cells with the same index as a string. invalidate_rw_cells and
 * invalidate_ro_cells later push a data store into any cells that accept updates.
 * SubscribeIsEditing reports the grid's editing state as an observable, and DataGridExVerticalLine
 * values describe border lines compared by value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Data;
using System.Diagnostics;
using pelvario.ui.shell;
using System.Collections.ObjectModel;


namespace pelvario.ui.controls
{
/// <summary>
/// Width holds a count of columns when built by to_super_headers, not a pixel size.
/// </summary>
[DebuggerDisplay("{Content}-{Width}")]
public class DataGridSuperHeader {
  public int Width { get; set; }
  public object Content { get; set; }
  public object DataContext { get; set; }
  public string StyleName { get; set; }
  /// <summary>
  /// Defaults to zero; to_super_headers leaves it unset.
  /// </summary>
  public double min_width = 0.0;
}


/// <summary>
/// Holds the column settings shared by every bound column kind; Width starts as DataGridLength.Auto
/// and the header and cell settings can only be set by subclasses.
/// </summary>
public abstract class BoundColumn : ViewModelBase
{
  protected BoundColumn(
      object header,
      string header_template,
      string header_style_name,
      string cell_path,
      object cell_key,
      string sort_member_path,
      bool read_only,
      DataGridExVerticalLine left_border,
      DataGridExVerticalLine right_border,
      bool bind_width
      )  {
    this.Header             = header;
    this.HeaderTemplateName = header_template;
    this.HeaderStyleName    = header_style_name;
    // The base_path of a subclass ends up here as CellPath.
    this.CellPath           = cell_path;
    this.CellKey            = cell_key;
    this.SortMemberPath     = sort_member_path;
    this.IsReadOnly         = read_only;
    this._left_border       = left_border;
    this._right_border      = right_border;
    this.bind_width         = bind_width;
    this.Width              = DataGridLength.Auto;
  }

  public object Header {
    get; protected set;
  }
  public string HeaderTemplateName {
    get; protected set;
  }
  public string HeaderStyleName {
    get; protected set;
  }
  public string CellPath {
    get; protected set;
  }
  public object CellKey {
    get; protected set;
  }
  public string SortMemberPath {
    get; protected set;
  }
  public bool IsReadOnly {
    get; protected set;
  }
  public Pen vertical_grid_line_pen {
    get; set;
  }

  private DataGridExVerticalLine _left_border;
  public DataGridExVerticalLine left_border {
    get {
      return this._left_border;
    }
    set {
      this._left_border = value;
      RaisePropertyChanged("left_border");
    }
  }

  private DataGridExVerticalLine _right_border;
  /// <summary>
  /// Unlike left_border, setting this raises no change notification.
  /// </summary>
  public DataGridExVerticalLine right_border {
    get {
      return this._right_border;
    }
    set {
      this._right_border = value;
    }
  }


  /// <summary>
  /// Setting Width raises no change notification.
  /// </summary>
  public DataGridLength Width { get; set; }

  private Visibility _visibilty;
  public Visibility Visibility {
    get {        
      return this._visibilty;
    }
    set {
      this._visibilty = value;
      this.RaisePropertyChanged("Visibility");
    }
  }

  public readonly bool bind_width;

  public object Argument { get; set; }

}


/// <summary>
/// Text column whose cell content comes from the given Binding; base_path is stored as CellPath and
/// is separate from that binding.
/// </summary>
public class BoundTextColumn : BoundColumn
{
  public BoundTextColumn(
    object header,
    BindingBase binding,
    string header_style_name = null,
    string header_template   = null,
    string cell_style_name   = null,
    Style cell_style         = null,
    bool read_only           = false,
    string element_style     = null,
    string editing_style     = null,
    string base_path         = "",
    object cell_key          = null,
    string sort_member_path  = null,
    DataGridExVerticalLine left_border = null,
    DataGridExVerticalLine right_border = null,
    bool bind_width = false
    ) : base(header, header_template, header_style_name, base_path, cell_key, 
        sort_member_path, read_only, left_border, right_border, bind_width) {
      this.Binding          = binding;
      this.CellStyleName    = cell_style_name;
      this.CellStyle        = cell_style;
      this.EditingStyleName = editing_style;
      this.ElementStyleName = element_style;
  }



  public BindingBase Binding {
    get; private set;
  }
  public string CellStyleName {
    get; private set;
  }
  public Style CellStyle {
    get; private set;
  }
  public string EditingStyleName {
    get; private set;
  }
  public string ElementStyleName {
    get; private set;
  }
}


/// <summary>
/// Column whose cells are rendered through named templates rather than a direct binding.
/// </summary>
public class BoundTemplateColumn : BoundColumn {
  public BoundTemplateColumn(
    object header,
    string cell_template,
    string header_style_name = null,
    string editing_template  = "",
    string header_template   = null,
    string cell_style_name   = null,
    Style cell_style         = null,
    bool read_only           = false,
    string base_path         = "",
    object cell_key          = null,
    string sort_member_path  = null,
    DataGridExVerticalLine left_border = null,
    DataGridExVerticalLine right_border = null,
    bool bind_width = false,
    Binding clipboard = null
  ) : base(header, header_template, header_style_name, base_path, cell_key, 
        sort_member_path, read_only, left_border, right_border, bind_width) {

    this.CellTemplateName        = cell_template;
    this.CellEditingTemplateName = editing_template;
  
    this.CellStyleName           = cell_style_name;
    this.CellStyle               = cell_style;
    // Without an explicit clipboard binding, copies bind to "value" under base_path: base_path
    // "[4]" gives "[4].value", and the default empty base_path gives ".value".
    this.ClipboardBinding        = clipboard ?? new Binding(base_path + ".value");
  }

  public string CellTemplateName {
    get; private set;
  }
  public string CellEditingTemplateName {
    get; private set;
  }
  public Style CellStyle {
    get; private set;
  }

  public Style HeaderStyle {
    get; private set;
  }

  public string CellStyleName {
    get; private set;
  }


  public Binding ClipboardBinding {
    get; private set;
  }
}




/// <summary>
/// Gets no header template or style and no cell path, is never read-only and never binds width; its
/// cells come from the resource named by resource_key.
/// </summary>
public class BoundResourceColumn : BoundColumn
{
  public BoundResourceColumn(string resource_key, object cell_key, object header=null,
      string sort_member_path=null, DataGridExVerticalLine left_border = null,
      DataGridExVerticalLine right_border = null) :
      base(header, null, null, null, cell_key, sort_member_path, false, left_border,
        right_border, false) {
    ResourceKey = resource_key;
  }

  public string ResourceKey {
    get; private set;
  }
}

static class DataGridExtensions {
  /// <summary>
  /// Each subscriber gets its own last_fired state and handlers, so subscriptions do not affect one
  /// another.
  /// </summary>
  public static IObservable<bool> SubscribeIsEditing(this DataGrid data_grid) {
    return Observable.Create<bool>(o => {
      // Emits the starting state at once: true only if the current item has a realized row that is
      // already editing.
      bool last_fired = data_grid.TryGetCurrentRowView(out var row_view) && row_view.IsEditing;
      o.OnNext(last_fired);

      void handler(object sender, EventArgs e) {
        // Repeated start events are collapsed, so BeginningEdit followed by PreparingCellForEdit
        // emits a single true.
        if (last_fired != true) {
          o.OnNext((last_fired = true));
        }
      }

      void handler2(object sender, EventArgs e) {
        if (last_fired != false) {
          o.OnNext((last_fired = false));
        }
      }

      data_grid.BeginningEdit          += handler;
      data_grid.PreparingCellForEdit   += handler;
      data_grid.CellEditEnding         += handler2;
      data_grid.RowEditEnding          += handler2;

      // Disposing the subscription detaches all four handlers from the grid.
      return Disposable.Create(() => {
        data_grid.BeginningEdit          -= handler;
        data_grid.PreparingCellForEdit   -= handler;
        data_grid.CellEditEnding         -= handler2;
        data_grid.RowEditEnding          -= handler2;
      });
    });
  }


  public static IEnumerable<DataGridSuperHeader> to_super_headers(
      this IEnumerable<IDataGridDisplayModelColumn> columns) {
    // GroupBy collects equal column_group values across the whole sequence, not just neighbouring
    // ones, and yields groups in order of first appearance; a group's size becomes the header
    // Width.
    var col_groups = columns.GroupBy(col => col.column_group);
    foreach (var col_group in col_groups) {
      yield return new DataGridSuperHeader() {
        Width     = col_group.Count(),
        Content   = col_group.Key,
        StyleName = "super_header_style"
      };
    }
  }


  public static IEnumerable<BoundColumn> to_bound_columns(
    this IEnumerable<IDataGridDisplayModelColumn> columns) {
    // A flag is true when the two columns of a PairWise tuple differ in column_group; the appended
    // false supplies the last column's flag so Zip pairs every column with one.
    var newgroup = columns.PairWise().Select(tup => tup.Item1.column_group != tup.Item2.column_group)
      .Concat(new [] { false });

    return columns.Zip(newgroup, (a, b) => new { column = a, is_separator = b })
         .Select((col, index) => to_bound_column(col.column, index, col.is_separator))
          .ToList();
  }



  public static BoundColumn to_bound_column(
      this IDataGridDisplayModelColumn column,
      int index,
      bool newgroup)
  {
    // For index 2 the path is "[2]" and the cell value path is "[2].value".
    var path = APIExtensions.fmt("[{0}]", index);
    var cell_path = path + ".value";
    // A column that starts a new group gets the group separator colour, every other column gets
    // the normal grid line colour; both pens are 1.0 thick.
    var grid_pen = newgroup ? new Pen(BRIRIBEXColors.Grid.grid_vertical_group_separator, 1.0) : new Pen(BRIRIBEXColors.Grid.grid_line, 1.0);

    switch(column.column_type)
    {
      case DataGridKnownColumnType.ReadOnly :
        // The positional nulls leave header style, header template, cell style name and cell style
        // unset, and true makes the column read-only.
        return new BoundTextColumn(column.header, new Binding(cell_path),null,null,null,null,true){
                vertical_grid_line_pen = grid_pen
              };
      case DataGridKnownColumnType.ReadWrite :
        return new BoundTextColumn(column.header, new Binding(cell_path)){
                    vertical_grid_line_pen = grid_pen
                  };
      case DataGridKnownColumnType.ReadWriteTick:
        // Template columns get the bare index path as base path so templates can reach the whole
        // cell; the clipboard still copies the cell's value path.
        return new BoundTemplateColumn(column.header, "rw_tick_template", null, "rw_tick_edit_template",
              null, "rw_tick_style",null, false, path, 
              clipboard: new Binding(cell_path)) {
                vertical_grid_line_pen = grid_pen
              };
      case DataGridKnownColumnType.ReadOnlyDiff:
        return new BoundTemplateColumn(column.header, "diff_template", null, "",
        null, "diff_style", null, true, path, 
        clipboard: new Binding(cell_path)){
                vertical_grid_line_pen = grid_pen
              };
      case DataGridKnownColumnType.ReadWriteDiff:
        return new BoundTemplateColumn(column.header, "diff_template", null, "rw_tick_edit_template",
        null, "diff_style", null, false, path,
        clipboard: new Binding(cell_path)){
                vertical_grid_line_pen = grid_pen
              };
      case DataGridKnownColumnType.ReadOnlyHorizontal2Value:
        // No clipboard binding is passed here, so BoundTemplateColumn falls back to path plus
        // ".value", which equals cell_path.
        return new BoundTemplateColumn(column.header, "ro_horizontal_2val_template", null,
        "", null, "ro_horizontal_2val_style", null, true, path){
                vertical_grid_line_pen = grid_pen
              };


      case DataGridKnownColumnType.SparkLine:
        return new BoundTemplateColumn(
            column.header, "spark_line_template", null, "",
            null, 
            "spark_line_style", null, true, path){
                vertical_grid_line_pen = grid_pen
              };

      // Any column type not listed here makes the conversion throw, so new types need a case here.
      default:
        throw new NotImplementedException();
    }
  }


  public static IEnumerable<DataGridRow<TRow, TCol>> create_rows<TRow, TCol>(
      this IGridDisplayModel<TRow, IDataGridDisplayModelColumn> displaymodel,
      Func<TRow, IDataGridDisplayModelColumn, DataGridCellBase<TRow, TCol>> create_cell
      ) {

    var rows = new ObservableCollection<DataGridRow<TRow, TCol>>();
    // The column order is read once and reused for every row, keeping cell keys consistent across
    // rows.
    var ordered_columns = displaymodel.get_ordered_columns();

    foreach (var row in displaymodel.get_rows()) {
      // create_cell is called once per row and column, and only while the loop below enumerates
      // this lazy sequence.
      var cells = ordered_columns.Select(c => create_cell(row, c));

      var dr = new DataGridRow<TRow, TCol>();
      foreach (var cell in cells.Select((cell, index) => new {cell, index})) {
        // Keys are "0", "1", ... in column order, matching the "[index]" paths built by
        // to_bound_column.
        dr.Add(cell.index.ToString(), cell.cell);
      }

      rows.Add(dr);
    }


    // The result is an ObservableCollection returned as IEnumerable, so callers may cast it to
    // watch changes.
    return rows;
  } 


  public static void invalidate_rw_cells<TRow, TCol, TData>(
      this IEnumerable<DataGridRow<TRow, TCol>> rows,
      ICellDataStore<TRow, TCol, TData> store)
  {
    // A null row collection is a no-op.
    if (rows != null) {     
      foreach (var row in rows) {
        // Only cells implementing the writable update interface are notified; all other cells are
        // skipped.
        foreach (var cell in row.Values.OfType<IUpdateGridCell<TRow, TCol, TData>>()) {
          cell.on_update(store);
        }
      }
    }
  }

  public static void invalidate_ro_cells<TRow, TCol, TData>(
      this IEnumerable<DataGridRow<TRow, TCol>> rows, 
      IReadOnlyCellDataStore<TRow, TCol, TData> store)
  {
    if (rows != null) {
      foreach (var row in rows) {
        // Only cells implementing the read-only update interface are notified here; a cell
        // implementing both interfaces is updated by each method separately.
        foreach (var cell in row.Values.OfType<IUpdateReadOnlyGridCell<TRow, TCol, TData>>()) {
          cell.on_update(store);
        }
      }
    }
  }



  /// <summary>
  /// Returns false when there is no current item or its row is not realized.
  /// </summary>
  public static bool TryGetCurrentRowView(this DataGrid data_grid, out DataGridRow row_view) {
    return data_grid.TryGetRowView(data_grid.CurrentItem, out row_view);
  }


  public static bool TryGetRowView(this DataGrid data_grid, object row_item, out DataGridRow row_view) {
    if (row_item == null) {
      row_view = null;
      return false;
    }

    // ContainerFromItem returns null when no container has been generated for the item, such as a
    // virtualized row, so the result is false.
    row_view = data_grid.ItemContainerGenerator.ContainerFromItem(row_item) as DataGridRow;
    return row_view != null;
  }

}

/// <summary>
/// Describes a vertical border line by colour, thickness and whether it crosses the header and/or
/// the cells, compared by value.
/// </summary>
public class DataGridExVerticalLine : IEquatable<DataGridExVerticalLine> {
  internal DataGridExVerticalLine(bool through_column_header, bool through_cells, Color color, double thickness) {
    this.through_colum_header = through_column_header;
    this.through_cells = through_cells;
    _color = color;
    _thickness = thickness;

    // The pen is created on first use and then reused by this instance only.
    this.pen = new Lazy<Pen>(() => new Pen(new SolidColorBrush(color), thickness));
  }

  private readonly Color  _color;
  private readonly double _thickness;

  public readonly Lazy<Pen>  pen;
  public readonly bool       through_colum_header;
  public readonly bool       through_cells;

  public bool Equals(DataGridExVerticalLine other) {
    // Instances are equal when colour, thickness and both flags match; the lazy pen is ignored.
    return other != null
        && other._color  == this._color
        && other._thickness == this._thickness
        && other.through_colum_header == this.through_colum_header
        && other.through_cells == this.through_cells;
  }

  public override bool Equals(object obj)
  {
     return Equals(obj as DataGridExVerticalLine);
  }


  /// <summary>
  /// Thickness is left out of the hash, which keeps equal objects hashing equally; the flags add 0,
  /// 1, 10 or 11, so both flags set gives 11 plus the colour's hash.
  /// </summary>
  public override int GetHashCode()
  {
    int hash = 0;
    if(through_cells) hash += 1;
    if(through_colum_header) hash += 10;

    return hash + _color.GetHashCode();
  }
}


/// <summary>
/// Each getter builds a new instance on every access, so compare results with Equals rather than by
/// reference; pens are not shared between calls.
/// </summary>
public static class DataGridExVerticalLines {
  public static DataGridExVerticalLine Empty { 
    get {
      return new DataGridExVerticalLine(false, false, Colors.Transparent, 0);
    }
  }

  public static DataGridExVerticalLine ColCellSeparator {
    get {
      return new DataGridExVerticalLine(false, true, BRIRIBEXColors.Grid.grid_line_lighter, 1);
    }
  }

  public static DataGridExVerticalLine ColHeaderSeparator {
    get {
      return new DataGridExVerticalLine(true, false, BRIRIBEXColors.Grid.grid_line_light, 1);
    }
  }


  public static DataGridExVerticalLine ColHeaderCellSeparator {
    get {
      return new DataGridExVerticalLine(true, true, BRIRIBEXColors.Grid.grid_line_lighter, 1);
    }
  }

  public static DataGridExVerticalLine ColGroupCellSeparator {
    get {
      // Group separators are 1.5 thick against 1 for ordinary separators, so group boundaries
      // stand out.
      return new DataGridExVerticalLine(false, true, BRIRIBEXColors.Grid.grid_vertical_group_separator, 1.5);
    }
  }

  public static DataGridExVerticalLine ColGroupHeaderSeparator {
    get {
      return new DataGridExVerticalLine(true, false, BRIRIBEXColors.Grid.grid_vertical_group_separator, 1.5);
    }
  }
 
  public static DataGridExVerticalLine ColGroupHeaderCellSeparator {
    get {
      return new DataGridExVerticalLine(true, true, BRIRIBEXColors.Grid.grid_vertical_group_separator, 1.5);
    }
  }


}

}
