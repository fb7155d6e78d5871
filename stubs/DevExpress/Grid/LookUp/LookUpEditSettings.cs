// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid.LookUp
{
    /// <summary>A drop-down list editor for a grid column, whose drop-down is <see cref="PopupContentTemplate"/>.</summary>
    public class LookUpEditSettings : LookUpEditSettingsBase
    {
        public static readonly DependencyProperty PopupContentTemplateProperty = DependencyProperty.Register(
            "PopupContentTemplate", typeof(ControlTemplate), typeof(LookUpEditSettings));

        public ControlTemplate PopupContentTemplate
        {
            get { return (ControlTemplate)GetValue(PopupContentTemplateProperty); }
            set { SetValue(PopupContentTemplateProperty, value); }
        }
    }
}
