// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows;

namespace DevExpress.Xpf.Grid
{
    /// <summary>
    /// The table view of a <see cref="GridControl"/> (Themes/Generic.xaml). MouseDoubleClick,
    /// from Control, reaches handlers with the view as the event's Source.
    /// </summary>
    public class TableView : DataViewBase
    {
        public static readonly RoutedEvent InvalidRowExceptionEvent = EventManager.RegisterRoutedEvent(
            "InvalidRowException", RoutingStrategy.Direct, typeof(InvalidRowExceptionEventHandler), typeof(TableView));

        static TableView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TableView), new FrameworkPropertyMetadata(typeof(TableView)));
        }

        /// <summary>Raised (by whoever validates a row) when an edited row is not valid; the stand-in grid never raises it.</summary>
        public event InvalidRowExceptionEventHandler InvalidRowException
        {
            add { AddHandler(InvalidRowExceptionEvent, value); }
            remove { RemoveHandler(InvalidRowExceptionEvent, value); }
        }
    }
}
