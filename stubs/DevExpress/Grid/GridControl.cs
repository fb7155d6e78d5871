// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// A grid of the rows of <see cref="ItemsSource"/>. It shows its <see cref="View"/>
    /// (Themes/Generic.xaml), which draws the rows in <see cref="Columns"/>; with no columns,
    /// or with <see cref="AutoPopulateColumns"/>, one column per property of the rows.
    /// </summary>
    [ContentProperty("Columns")]
    public class GridControl : DataControlBase
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(GridControl),
            new PropertyMetadata(null, (d, e) => ((GridControl)d).View?.ShowRows()));

        public static readonly DependencyProperty ViewProperty = DependencyProperty.Register(
            "View", typeof(DataViewBase), typeof(GridControl),
            new PropertyMetadata(null, OnViewChanged));

        static GridControl()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(GridControl), new FrameworkPropertyMetadata(typeof(GridControl)));
        }

        public GridControl()
        {
            Columns = new ObservableCollection<GridColumn>();
            View = new TableView();
        }

        public ObservableCollection<GridColumn> Columns { get; }

        public bool AutoPopulateColumns { get; set; }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public DataViewBase View
        {
            get { return (DataViewBase)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        /// <summary>The row focused in the view, or null.</summary>
        public object GetFocusedRow()
        {
            return View?.FocusedRow;
        }

        private static void OnViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var oldView = (DataViewBase)e.OldValue;
            var newView = (DataViewBase)e.NewValue;
            if (oldView != null)
                oldView.DataControl = null;
            if (newView != null)
                newView.DataControl = (GridControl)d;
        }
    }
}
