// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System;
using System.Globalization;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    /// <summary>
    /// A text box (Themes/Generic.xaml) whose <see cref="Text"/> and EditValue follow each other:
    /// typed text becomes the EditValue, and a new EditValue is shown as text.
    /// </summary>
    public class TextEdit : BaseEdit
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register(
            "Text", typeof(string), typeof(TextEdit),
            new FrameworkPropertyMetadata(string.Empty, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault,
                (d, e) => ((TextEdit)d).OnTextChanged((string)e.NewValue)));

        // True while one of Text and EditValue is being set from the other.
        private bool synchronizing;

        static TextEdit()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TextEdit), new FrameworkPropertyMetadata(typeof(TextEdit)));
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>The EditValue for typed text.</summary>
        protected virtual object ParseText(string text)
        {
            return text;
        }

        /// <summary>The text that shows an EditValue.</summary>
        protected virtual string FormatEditValue(object value)
        {
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!synchronizing)
            {
                // SetCurrentValue keeps a binding on Text, whatever its mode.
                synchronizing = true;
                try
                {
                    SetCurrentValue(TextProperty, FormatEditValue(newValue));
                }
                finally
                {
                    synchronizing = false;
                }
            }
            base.OnEditValueChanged(oldValue, newValue);
        }

        private void OnTextChanged(string text)
        {
            if (synchronizing)
                return;

            // Set as a value, so that a two-way binding on EditValue has updated its source
            // before EditValueChanged handlers run.
            synchronizing = true;
            try
            {
                EditValue = ParseText(text);
            }
            finally
            {
                synchronizing = false;
            }
        }
    }
}
