namespace Common.CustomControls
{
    /// <summary>
    /// The same server-mode lookup edit as <see cref="EPSLookUpEdit"/> under the name the new
    /// application view uses; SelectedValue gives the selected row's proxy.
    /// </summary>
    public class ZALVATIALookUpEdit : EPSLookUpEdit
    {
    }
}
