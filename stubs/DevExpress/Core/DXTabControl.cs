// Stand-in for DevExpress WPF 13.1 (not served by any registry): only the members FICModule uses.
using System;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public delegate void TabControlSelectionChangedEventHandler(object sender, TabControlSelectionChangedEventArgs e);

    /// <summary>
    /// A tab control whose SelectionChanged reports the newly selected tab. It hides the
    /// selector's event of the same name, so handlers (and EventToCommand) receive a
    /// <see cref="TabControlSelectionChangedEventArgs"/>, and only for this control's own tabs.
    /// </summary>
    public class DXTabControl : TabControl
    {
        public static readonly new RoutedEvent SelectionChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectionChanged", RoutingStrategy.Direct, typeof(TabControlSelectionChangedEventHandler), typeof(DXTabControl));

        public new event TabControlSelectionChangedEventHandler SelectionChanged
        {
            add { AddHandler(SelectionChangedEvent, value); }
            remove { RemoveHandler(SelectionChangedEvent, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            RaiseEvent(new TabControlSelectionChangedEventArgs(SelectedItem));
        }
    }

    public class TabControlSelectionChangedEventArgs : RoutedEventArgs
    {
        public TabControlSelectionChangedEventArgs(object newSelectedItem)
            : base(DXTabControl.SelectionChangedEvent)
        {
            NewSelectedItem = newSelectedItem;
        }

        /// <summary>The tab selected now (a DXTabItem when the tabs are declared as DXTabItems).</summary>
        public object NewSelectedItem { get; }

        protected override void InvokeEventHandler(Delegate genericHandler, object genericTarget)
        {
            ((TabControlSelectionChangedEventHandler)genericHandler)(genericTarget, this);
        }
    }
}
