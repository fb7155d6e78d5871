// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings
{
    /// <summary>The editor a grid column uses for its cells; it reads its bindings from the grid's DataContext.</summary>
    public abstract class BaseEditSettings : FrameworkContentElement
    {
    }
}
