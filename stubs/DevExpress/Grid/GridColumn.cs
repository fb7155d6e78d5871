// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Editors.Settings;
using DevExpress.Xpf.Grid.LookUp;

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

        /// <summary>
        /// The editor for the column's cells. Without one a cell is edited as text; with lookup
        /// settings a cell shows the DisplayMember of the settings' item whose ValueMember is its
        /// value, and is edited with a <see cref="LookUpEdit"/> over those items.
        /// </summary>
        public BaseEditSettings EditSettings { get; set; }

        /// <summary>The DataGrid column showing this column, binding each row's field through rowPath.</summary>
        internal DataGridColumn CreateDataGridColumn(string rowPath)
        {
            object header = Header ?? FieldName;
            var settings = EditSettings as LookUpEditSettingsBase;
            if (settings == null)
                return new DataGridTextColumn { Header = header, Binding = string.IsNullOrEmpty(FieldName) ? null : new Binding(rowPath + FieldName) };

            var items = new Binding("ItemsSource") { Source = settings };
            var display = new MultiBinding { Converter = new DisplayMemberConverter(settings) };
            display.Bindings.Add(new Binding(rowPath + FieldName));
            display.Bindings.Add(items);
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, display);

            var editor = new FrameworkElementFactory(typeof(LookUpEdit));
            editor.SetBinding(BaseEdit.EditValueProperty, new Binding(rowPath + FieldName));
            editor.SetBinding(LookUpEditBase.ItemsSourceProperty, items);
            editor.SetValue(LookUpEditBase.DisplayMemberProperty, settings.DisplayMember);
            editor.SetValue(LookUpEditBase.ValueMemberProperty, settings.ValueMember);
            var popup = (settings as LookUpEditSettings)?.PopupContentTemplate;
            if (popup != null)
                editor.SetValue(Control.TemplateProperty, popup);

            return new DataGridTemplateColumn
            {
                Header = header,
                CellTemplate = new DataTemplate { VisualTree = text },
                CellEditingTemplate = new DataTemplate { VisualTree = editor }
            };
        }

        /// <summary>The DisplayMember of the item (values[1]) whose ValueMember is the cell's value (values[0]).</summary>
        private sealed class DisplayMemberConverter : IMultiValueConverter
        {
            private readonly LookUpEditSettingsBase settings;

            public DisplayMemberConverter(LookUpEditSettingsBase settings)
            {
                this.settings = settings;
            }

            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                object item = (values[1] as IEnumerable)?.Cast<object>()
                    .FirstOrDefault(i => Equals(LookUpEditBase.GetMember(i, settings.ValueMember), values[0]));
                return System.Convert.ToString(item == null ? values[0] : LookUpEditBase.GetMember(item, settings.DisplayMember), culture);
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }
    }
}
