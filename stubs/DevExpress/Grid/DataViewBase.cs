// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// Draws the rows of its <see cref="GridControl"/> in the DataGrid of its template
    /// (PART_DataGrid), and keeps the row focused there (the selected one) in <see cref="FocusedRow"/>.
    /// Row handles are positions in the grid's ItemsSource.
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

        internal GridControl DataControl
        {
            get { return dataControl; }
            set
            {
                dataControl = value;
                ShowColumns();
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
            ShowColumns();
            ShowRows();
        }

        internal void ShowRows()
        {
            if (dataGrid != null)
                dataGrid.ItemsSource = dataControl?.ItemsSource as IEnumerable;
        }

        private void ShowColumns()
        {
            if (dataGrid == null || dataControl == null)
                return;

            dataGrid.Columns.Clear();
            dataGrid.AutoGenerateColumns = dataControl.AutoPopulateColumns || dataControl.Columns.Count == 0;
            if (dataGrid.AutoGenerateColumns)
                return;

            foreach (GridColumn column in dataControl.Columns)
            {
                dataGrid.Columns.Add(new DataGridTextColumn
                {
                    Header = column.Header ?? column.FieldName,
                    Binding = string.IsNullOrEmpty(column.FieldName) ? null : new Binding(column.FieldName)
                });
            }
        }
    }
}
