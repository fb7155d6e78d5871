// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    /// <summary>A column of a <see cref="GridControl"/>, showing the rows' <see cref="FieldName"/> property. Name comes from FrameworkContentElement.</summary>
    public class GridColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register(
            "Header", typeof(object), typeof(GridColumn));

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public string FieldName { get; set; }

        /// <summary>The editor for the column's cells (the stand-in grid edits every cell as text).</summary>
        public BaseEditSettings EditSettings { get; set; }
    }
}
