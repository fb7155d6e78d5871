using System.Windows.Controls.Primitives;
using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Grid.LookUp;

namespace Common.CustomControls
{
    /// <summary>
    /// A lookup edit over a server-mode (instant feedback) source, whose rows are proxies of the
    /// data-service rows; SelectedValue gives the selected row's proxy (a plain row comes wrapped in one).
    /// </summary>
    public class ZALVATIALookUpEdit : LookUpEdit
    {
        /// <summary>The selected row as a server-mode proxy (its OriginalRow is the entity), or null when none is selected.</summary>
        public ReadonlyThreadSafeProxyForObjectFromAnotherThread SelectedValue
        {
            get
            {
                Selector editor = GetTemplateChild("PART_Editor") as Selector;
                object row = editor == null ? null : editor.SelectedItem;
                return row == null ? null : row as ReadonlyThreadSafeProxyForObjectFromAnotherThread ?? new ReadonlyThreadSafeProxyForObjectFromAnotherThread(row);
            }
        }
    }
}
