// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System;

namespace DevExpress.Xpf.Grid
{
    public delegate void EditorEventHandler(object sender, EditorEventArgs e);

    /// <summary>A cell editor's event (DataViewBase.HiddenEditor): the cell's row and column.</summary>
    public class EditorEventArgs : EventArgs
    {
        public EditorEventArgs(GridColumn column, object row)
        {
            Column = column;
            Row = row;
        }

        public GridColumn Column { get; }

        public object Row { get; }
    }
}
