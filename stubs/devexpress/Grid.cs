// Stand-in for DevExpress XtraGrid (not served here): a GridControl showing its GridView's columns
// over a System.Windows.Forms.DataGridView bound to the DataSource list; cells edit the list's
// objects, a double-click on a row raises DoubleClick, a spin column shows up/down buttons.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending }
}

namespace DevExpress.XtraGrid
{
    public class GridControl : DataGridView
    {
        object dataSource;
        BaseView mainView;

        public GridControl()
        {
            AutoGenerateColumns = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            RowHeadersVisible = false;
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Height = 200;
        }

        public BaseView MainView
        {
            get => mainView;
            set { mainView = value; ((GridView)value).Attach(this); }
        }

        public new object DataSource
        {
            get => dataSource;
            set { dataSource = value; (mainView as GridView)?.RefreshData(); }
        }
    }
}

namespace DevExpress.XtraGrid.Columns
{
    public class GridColumn
    {
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public RepositoryItem ColumnEdit { get; set; }
        public Data.ColumnSortOrder SortOrder { get; set; }
    }

    public class GridColumnCollection : List<GridColumn> { }
}

namespace DevExpress.XtraGrid.Views.Base
{
    public class BaseView : Component { }
}

namespace DevExpress.XtraGrid.Views.Layout
{
    /// <summary>Not used; the forms import its namespace.</summary>
    public class LayoutView : BaseView { }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    public class GridOptionsBehavior
    {
        public bool Editable { get; set; } = true;
    }

    public class GridView : BaseView
    {
        GridControl grid;
        bool built;
        GridColumn focusedColumn;

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();

        public event EventHandler DoubleClick;

        internal void Attach(GridControl grid)
        {
            this.grid = grid;
            // Only a double-click on a data row raises DoubleClick here, whereas DevExpress'
            // GridView raises it for a double-click anywhere on the grid, headers and empty space
            // included.
            grid.CellDoubleClick += (s, e) => { if (e.RowIndex >= 0) DoubleClick?.Invoke(this, EventArgs.Empty); };
            grid.CellContentClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && grid.Columns[e.ColumnIndex].Tag is RepositoryItemSpinEdit spin)
                    spin.OnSpin(this, grid.Columns[e.ColumnIndex].Name == "up");
            };
        }

        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            // This only ends the edit and the current cell stays where it was, whereas in
            // DevExpress setting FocusedColumn moves the focus to that column.
            set { focusedColumn = value; grid?.EndEdit(); }
        }

        public object GetFocusedRowCellValue(string fieldName)
        {
            var row = grid?.CurrentRow?.DataBoundItem;
            return row == null ? null : TypeDescriptor.GetProperties(row)[fieldName]?.GetValue(row);
        }

        /// <summary>Shows the list again, sorted by the sorted column, keeping the focused row.</summary>
        public void RefreshData()
        {
            if (grid == null) return;
            grid.EndEdit();
            var focused = grid.CurrentRow?.DataBoundItem;
            var list = grid.DataSource as IList;
            if (list == null) { grid.DataSource = null; return; }
            var type = list.GetType().GetGenericArguments().FirstOrDefault() ?? typeof(object);
            if (!built) Build(type);
            IEnumerable<object> rows = list.Cast<object>();
            // Only the first ascending column sorts, and only when RefreshData runs, whereas
            // DevExpress re-sorts as soon as SortOrder changes and can sort by several columns,
            // descending too.
            var sort = Columns.FirstOrDefault(c => c.SortOrder == Data.ColumnSortOrder.Ascending);
            if (sort != null)
            {
                var prop = TypeDescriptor.GetProperties(type)[sort.FieldName];
                rows = rows.OrderBy(r => prop.GetValue(r)).ToList();
            }
            var shown = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(type));
            foreach (var r in rows) shown.Add(r);
            ((DataGridView)grid).DataSource = shown;
            int i = focused == null ? -1 : shown.IndexOf(focused);
            if (i >= 0 && grid.Columns.Count > 0)
                grid.CurrentCell = grid.Rows[i].Cells.Cast<DataGridViewCell>().First(c => c.Visible);
        }

        void Build(Type type)
        {
            built = true;
            foreach (var c in Columns)
            {
                if (c.ColumnEdit is RepositoryItemSpinEdit)
                {
                    foreach (var dir in new[] { "up", "down" })
                        grid.Columns.Add(new DataGridViewButtonColumn
                        {
                            Name = dir, HeaderText = dir == "up" ? c.Caption : "", Text = dir == "up" ? "▲" : "▼",
                            UseColumnTextForButtonValue = true, Tag = c.ColumnEdit
                        });
                    continue;
                }
                var p = TypeDescriptor.GetProperties(type)[c.FieldName];
                DataGridViewColumn col = p?.PropertyType == typeof(bool) ? (DataGridViewColumn)new DataGridViewCheckBoxColumn() : new DataGridViewTextBoxColumn();
                col.DataPropertyName = c.FieldName;
                col.HeaderText = c.Caption;
                col.ReadOnly = !OptionsBehavior.Editable;
                grid.Columns.Add(col);
            }
        }
    }
}
