// Stand-in for the Extended WPF Toolkit's BusyIndicator (WPFToolkit.Extended, not served by any registry):
// only what FICModule uses — a content control with IsBusy, plus BusyContent shown while busy.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Microsoft.Windows.Controls
{
    /// <summary>
    /// Shows its content; while <see cref="IsBusy"/> is true the content is disabled and
    /// <see cref="BusyContent"/> is shown over it.
    /// </summary>
    public class BusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BusyIndicator),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty BusyContentProperty =
            DependencyProperty.Register("BusyContent", typeof(object), typeof(BusyIndicator),
                new PropertyMetadata("Please wait..."));

        public BusyIndicator()
        {
            Focusable = false;
            IsTabStop = false;
            // Setting Template as a local value outranks any style, so a Style that sets Template
            // has no effect here, unlike the toolkit's themed default style.
            Template = CreateTemplate();
        }

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        public object BusyContent
        {
            get { return GetValue(BusyContentProperty); }
            set { SetValue(BusyContentProperty, value); }
        }

        // Grid { ContentPresenter "content"; Border "overlay" (hidden) { ContentPresenter BusyContent } };
        // IsBusy = true disables "content" and shows "overlay".
        private static ControlTemplate CreateTemplate()
        {
            var content = new FrameworkElementFactory(typeof(ContentPresenter), "content");

            var busyText = new FrameworkElementFactory(typeof(ContentPresenter));
            busyText.SetValue(ContentPresenter.ContentProperty, new TemplateBindingExtension(BusyContentProperty));
            busyText.SetValue(FrameworkElement.MarginProperty, new Thickness(12, 6, 12, 6));

            var box = new FrameworkElementFactory(typeof(Border));
            box.SetValue(Border.BackgroundProperty, Brushes.White);
            box.SetValue(Border.BorderBrushProperty, Brushes.Gray);
            box.SetValue(Border.BorderThicknessProperty, new Thickness(1));
            box.SetValue(FrameworkElement.HorizontalAlignmentProperty, HorizontalAlignment.Center);
            box.SetValue(FrameworkElement.VerticalAlignmentProperty, VerticalAlignment.Center);
            box.AppendChild(busyText);

            var overlay = new FrameworkElementFactory(typeof(Border), "overlay");
            overlay.SetValue(Border.BackgroundProperty, new SolidColorBrush(Color.FromArgb(0x80, 0xFF, 0xFF, 0xFF)));
            overlay.SetValue(UIElement.VisibilityProperty, Visibility.Collapsed);
            overlay.AppendChild(box);

            var root = new FrameworkElementFactory(typeof(Grid));
            root.AppendChild(content);
            root.AppendChild(overlay);

            // The overlay appears as soon as IsBusy turns true and holds only the bordered text,
            // while the toolkit's control waits its DisplayAfter delay (a tenth of a second by
            // default) and also shows an indeterminate progress bar.
            var busy = new Trigger { Property = IsBusyProperty, Value = true };
            busy.Setters.Add(new Setter(UIElement.IsEnabledProperty, false, "content"));
            busy.Setters.Add(new Setter(UIElement.VisibilityProperty, Visibility.Visible, "overlay"));

            var template = new ControlTemplate(typeof(BusyIndicator)) { VisualTree = root };
            template.Triggers.Add(busy);
            return template;
        }
    }
}
