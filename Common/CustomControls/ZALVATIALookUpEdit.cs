using System.Windows.Controls.Primitives;
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Grid.LookUp;

namespace Common.CustomControls
{
    /// <summary>
    /// A lookup edit over a server-mode (instant feedback) source, whose rows are proxies of the
    /// data-service rows; SelectedValue gives the selected row's proxy.
    /// </summary>
    public class ZALVATIALookUpEdit : LookUpEdit
    {
        /// <summary>The selected row when it is a server-mode proxy (its OriginalRow is the entity), else null.</summary>
        public ReadonlyThreadSafeProxyForObjectFromAnotherThread SelectedValue
        {
            get
            {
                Selector editor = GetTemplateChild("PART_Editor") as Selector;
                return editor == null ? null : editor.SelectedItem as ReadonlyThreadSafeProxyForObjectFromAnotherThread;
            }
        }
    }
}
