// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>
    /// A drop-down list (DevExpress shows a grid in the drop-down); see <see cref="LookUpEditBase"/>.
    /// A grid cell's edit may take the column's <see cref="LookUpEditSettings.PopupContentTemplate"/>
    /// as its template: the template's grid, PART_GridControl, then shows the edit's items, and a
    /// click on one of its rows takes that row's ValueMember as the EditValue.
    /// </summary>
    public class LookUpEdit : LookUpEditBase
    {
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var grid = GetTemplateChild("PART_GridControl") as GridControl;
            if (grid == null)
                return;

            grid.ItemsSource = ItemsSource;
            grid.PreviewMouseLeftButtonUp += (sender, e) =>
            {
                if (grid.View.GetRowHandleByMouseEventArgs(e) != DataControlBase.InvalidRowHandle)
                    EditValue = GetMember(grid.GetFocusedRow(), ValueMember);
            };
        }
    }
}
