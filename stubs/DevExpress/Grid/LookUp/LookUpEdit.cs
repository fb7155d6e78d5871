// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>A drop-down list (DevExpress shows a grid in the drop-down); see <see cref="LookUpEditBase"/>.</summary>
    public class LookUpEdit : LookUpEditBase
    {
    }
}
