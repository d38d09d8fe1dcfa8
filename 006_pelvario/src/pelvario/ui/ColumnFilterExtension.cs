/*
 * Defines a markup extension meant for DataGrid columns. It reads the column's owning grid through
 * the non-public DataGridOwner property and then returns the extension object itself as the value.
 * Path is stored and is not read in ProvideValue.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace pelvario.ui
{    
    class ColumnFilterExtension : MarkupExtension
    {
        public ColumnFilterExtension()
        {
        }

        public ColumnFilterExtension(String Path)
        {
            this.Path = Path;
        }

        [ConstructorArgument("Path")]
        public String Path { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Each step checks for null, so a missing target provider, a target that is not a
            // DataGridColumn, or a column without a grid all fall through to the same return.
            var target_provider = serviceProvider.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
            if (target_provider != null)
            {
                var target_column = target_provider.TargetObject as DataGridColumn;
                if (target_column != null)
                {
                    var grid = _get_grid(target_column);
                    if (grid != null)
                    {
                        var dc_type = grid.DataContext.GetType(); 
                    }
                }
            }
            return this;
        }

        DataGrid _get_grid(DataGridColumn column)
        {
            return _grid_owner_prop.GetValue(column,null) as DataGrid;
        }


        /// <summary>
        /// The lookup for the non-public property runs once per type load. GetValue on it gives the
        /// grid that currently owns the column, or null if there is none.
        /// </summary>
        static readonly PropertyInfo _grid_owner_prop = typeof(DataGridColumn).GetProperty("DataGridOwner", BindingFlags.Instance | BindingFlags.NonPublic);
    }
}
