// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Data.Async.Helpers;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Draws the rows of its <see cref="GridControl"/> in the DataGrid of its template
    /// (PART_DataGrid), and keeps the row focused there (the selected one) in <see cref="FocusedRow"/>.
    /// Row handles are positions in the grid's ItemsSource. Rows handed out wrapped in a
    /// <see cref="ReadonlyThreadSafeProxyForObjectFromAnotherThread"/> show the fields of the rows they wrap.
    /// </summary>
    [TemplatePart(Name = "PART_DataGrid", Type = typeof(DataGrid))]
    public abstract class DataViewBase : Control
    {
        public static readonly DependencyProperty FocusedRowProperty = DependencyProperty.Register(
            "FocusedRow", typeof(object), typeof(DataViewBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        private GridControl dataControl;
        private DataGrid dataGrid;

        public object FocusedRow
        {
            get { return GetValue(FocusedRowProperty); }
            set { SetValue(FocusedRowProperty, value); }
        }

        /// <summary>The position of <see cref="FocusedRow"/> in the grid's rows, or InvalidRowHandle.</summary>
        public int FocusedRowHandle
        {
            get
            {
                var rows = dataControl?.ItemsSource as IEnumerable;
                if (rows != null && FocusedRow != null)
                {
                    int handle = 0;
                    foreach (object row in rows)
                    {
                        if (Equals(row, FocusedRow))
                            return handle;
                        handle++;
                    }
                }
                return DataControlBase.InvalidRowHandle;
            }
        }

        /// <summary>Raised when a cell editor closes (the DataGrid ends a cell's edit), with the cell's declared column and row.</summary>
        public event EditorEventHandler HiddenEditor;

        internal GridControl DataControl
        {
            get { return dataControl; }
            set
            {
                dataControl = value;
                ShowRows();
            }
        }

        /// <summary>
        /// The handle of the row that a mouse event happened on: a press on a data row focuses
        /// that row, so it is <see cref="FocusedRowHandle"/>; a press elsewhere in the grid (a
        /// column header, the space below the rows) gives InvalidRowHandle.
        /// </summary>
        public int GetRowHandleByMouseEventArgs(MouseEventArgs e)
        {
            for (var element = e.OriginalSource as DependencyObject;
                 element is Visual && element != this;
                 element = VisualTreeHelper.GetParent(element))
            {
                if (element is DataGridRow)
                    return FocusedRowHandle;
                if (element is DataGrid)
                    return DataControlBase.InvalidRowHandle;
            }
            return FocusedRowHandle;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            dataGrid = GetTemplateChild("PART_DataGrid") as DataGrid;
            if (dataGrid != null)
                dataGrid.CellEditEnding += OnCellEditEnding;
            ShowRows();
        }

        internal void ShowRows()
        {
            if (dataGrid != null)
                dataGrid.ItemsSource = dataControl?.ItemsSource as IEnumerable;
            ShowColumns();
        }

        // The declared columns; with none, or with AutoPopulateColumns, one per property of the
        // rows (of the rows they wrap, for wrapped rows, which are read only).
        private void ShowColumns()
        {
            if (dataGrid == null || dataControl == null)
                return;

            var wrapper = (dataControl.ItemsSource as IEnumerable)?.Cast<object>().FirstOrDefault() as ReadonlyThreadSafeProxyForObjectFromAnotherThread;
            string rowPath = wrapper == null ? string.Empty : "OriginalRow.";
            dataGrid.IsReadOnly = wrapper != null;
            dataGrid.AutoGenerateColumns = false;
            dataGrid.Columns.Clear();
            if (!dataControl.AutoPopulateColumns && dataControl.Columns.Count > 0)
            {
                foreach (GridColumn column in dataControl.Columns)
                {
                    // The edit settings bind to the grid's DataContext.
                    if (column.EditSettings != null)
                        BindingOperations.SetBinding(column.EditSettings, FrameworkContentElement.DataContextProperty, new Binding("DataContext") { Source = dataControl });
                    dataGrid.Columns.Add(column.CreateDataGridColumn(rowPath));
                }
            }
            else if (wrapper != null)
            {
                foreach (PropertyDescriptor field in TypeDescriptor.GetProperties(wrapper.OriginalRow))
                    dataGrid.Columns.Add(new GridColumn { FieldName = field.Name }.CreateDataGridColumn(rowPath));
            }
            else
            {
                dataGrid.AutoGenerateColumns = true;
            }
        }

        private void OnCellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            int index = dataGrid.Columns.IndexOf(e.Column);
            if (HiddenEditor != null && !dataControl.AutoPopulateColumns && index < dataControl.Columns.Count)
                HiddenEditor(this, new EditorEventArgs(dataControl.Columns[index], e.Row.Item));
        }
    }
}
