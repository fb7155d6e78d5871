// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    /// <summary>A check box; IsChecked (bool?), Content and the Checked/Unchecked events come from CheckBox.</summary>
    public class CheckEdit : CheckBox
    {
    }
}
