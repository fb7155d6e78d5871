// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    /// <summary>A tab of a <see cref="DXTabControl"/>; Header, content and IsSelected come from TabItem.</summary>
    public class DXTabItem : TabItem
    {
    }
}
