// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows;

namespace DevExpress.Xpf.Core.DataSources
{
    /// <summary>
    /// A data source declared in XAML, in a panel or in resources; it shows nothing itself.
    /// A grid shows its rows by taking <see cref="Data"/> as ItemsSource.
    /// </summary>
    public abstract class ListSourceDataSourceBase : FrameworkElement
    {
        /// <summary>The rows, fetched when read; null while the source has nothing to fetch.</summary>
        public object Data
        {
            get { return GetData(); }
        }

        protected abstract object GetData();
    }
}
