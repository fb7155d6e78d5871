// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A drop-down list (Themes/Generic.xaml: a ComboBox) over <see cref="ItemsSource"/>, showing
    /// each item's <see cref="DisplayMember"/>; the EditValue is the selected item's <see cref="ValueMember"/>
    /// (the item itself when ValueMember is not set). As in DevExpress, new items keep the EditValue
    /// and show the item that has it; only a pick writes the EditValue.
    /// </summary>
    public class LookUpEditBase : TextEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
            "ItemsSource", typeof(object), typeof(LookUpEditBase));

        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register(
            "DisplayMember", typeof(string), typeof(LookUpEditBase));

        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register(
            "ValueMember", typeof(string), typeof(LookUpEditBase));

        static LookUpEditBase()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LookUpEditBase), new FrameworkPropertyMetadata(typeof(LookUpEditBase)));
        }

        public object ItemsSource
        {
            get { return GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public string DisplayMember
        {
            get { return (string)GetValue(DisplayMemberProperty); }
            set { SetValue(DisplayMemberProperty, value); }
        }

        public string ValueMember
        {
            get { return (string)GetValue(ValueMemberProperty); }
            set { SetValue(ValueMemberProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            var editor = GetTemplateChild("PART_Editor") as Selector;
            if (editor == null)
                return;

            editor.SelectionChanged += (sender, e) =>
            {
                if (editor.SelectedItem != null)
                    EditValue = GetMember(editor.SelectedItem, ValueMember);
            };
            ((INotifyCollectionChanged)editor.Items).CollectionChanged += (sender, e) => editor.SetCurrentValue(Selector.SelectedValueProperty, EditValue);
        }

        /// <summary>The value of the selected item, which is the EditValue.</summary>
        public object SelectedItemValue
        {
            get { return EditValue; }
        }

        /// <summary>The item's property named member (DisplayMember, ValueMember), or the item itself when member is not set.</summary>
        internal static object GetMember(object item, string member)
        {
            return string.IsNullOrEmpty(member) ? item : TypeDescriptor.GetProperties(item)[member]?.GetValue(item);
        }
    }
}
