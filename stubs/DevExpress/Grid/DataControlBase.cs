// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    public abstract class DataControlBase : Control
    {
        /// <summary>The handle of no row; the same value as DataControllerBase.InvalidRow.</summary>
        public const int InvalidRowHandle = DevExpress.Data.DataControllerBase.InvalidRow;
    }
}
