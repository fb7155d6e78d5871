// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// The base of the editors: a value (<see cref="EditValue"/>) and an event when it changes.
    /// The editor's template names its inner input control PART_Editor; focus given to the
    /// edit goes on to it.
    /// </summary>
    [TemplatePart(Name = "PART_Editor", Type = typeof(UIElement))]
    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty = DependencyProperty.Register(
            "EditValue", typeof(object), typeof(BaseEdit),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((BaseEdit)d).OnEditValueChanged(e.OldValue, e.NewValue)));

        public static readonly RoutedEvent EditValueChangedEvent = EventManager.RegisterRoutedEvent(
            "EditValueChanged", RoutingStrategy.Direct, typeof(EditValueChangedEventHandler), typeof(BaseEdit));

        static BaseEdit()
        {
            // Tab goes straight to the inner editor.
            IsTabStopProperty.OverrideMetadata(typeof(BaseEdit), new FrameworkPropertyMetadata(false));
        }

        public object EditValue
        {
            get { return GetValue(EditValueProperty); }
            set { SetValue(EditValueProperty, value); }
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add { AddHandler(EditValueChangedEvent, value); }
            remove { RemoveHandler(EditValueChangedEvent, value); }
        }

        protected virtual void OnEditValueChanged(object oldValue, object newValue)
        {
            RaiseEvent(new EditValueChangedEventArgs(oldValue, newValue));
        }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            base.OnGotKeyboardFocus(e);
            if (e.NewFocus == this && GetTemplateChild("PART_Editor") is UIElement editor)
                editor.Focus();
        }
    }
}
