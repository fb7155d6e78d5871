// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
namespace DevExpress.Xpf.Editors
{
    /// <summary>A drop-down list; see <see cref="LookUpEditBase"/>.</summary>
    public class ComboBoxEdit : LookUpEditBase
    {
    }
}
