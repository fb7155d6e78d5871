using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Common.CustomControls
{
    /// <summary>
    /// What the overlay windows share (ucSubmitWindow, ucChangeStatusWindow, ucReportViewerView and
    /// the module's search windows): the window lies over the rest of its parent grid and is shown
    /// modally. The other children of the parent are disabled, never the parent itself, because the
    /// parent holds the window too; and ShowWindow blocks in a nested dispatcher frame until
    /// HideHandlerDialog. Each window's XAML declares this class (or one derived from it) as its
    /// root; the window's own SetParent and ShowHandlerDialog call SetWindowParent and ShowWindow.
    /// </summary>
    public class ucChildWindowBase : UserControl
    {
        private UIElement _parent;
        private DispatcherFrame _frame;
        private readonly List<UIElement> _disabled = new List<UIElement>();

        /// <summary>The element the window is shown over; usually the grid that holds it.</summary>
        protected void SetWindowParent(UIElement parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Shows the window, focuses firstFocus (if any) and returns only after HideHandlerDialog.
        /// A window already shown is left as it is.
        /// </summary>
        protected void ShowWindow(UIElement firstFocus)
        {
            if (_frame != null)
            {
                return;
            }
            Visibility = Visibility.Visible;
            // SetCurrentValue keeps any binding of IsEnabled on the disabled elements.
            Panel panel = _parent as Panel;
            if (panel != null)
            {
                foreach (UIElement child in panel.Children)
                {
                    if (child != this && child.IsEnabled)
                    {
                        child.SetCurrentValue(UIElement.IsEnabledProperty, false);
                        _disabled.Add(child);
                    }
                }
            }
            else if (_parent != null && _parent.IsEnabled && !IsDescendantOf(_parent))
            {
                _parent.SetCurrentValue(UIElement.IsEnabledProperty, false);
                _disabled.Add(_parent);
            }
            if (firstFocus != null)
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => firstFocus.Focus()));
            }
            // The frame also ends when the application shuts down with the window open.
            _frame = new DispatcherFrame();
            Dispatcher.PushFrame(_frame);
        }

        /// <summary>Hides the window, enables what ShowWindow disabled and releases ShowWindow.</summary>
        public void HideHandlerDialog()
        {
            Visibility = Visibility.Collapsed;
            foreach (UIElement element in _disabled)
            {
                element.SetCurrentValue(UIElement.IsEnabledProperty, true);
            }
            _disabled.Clear();
            if (_frame != null)
            {
                _frame.Continue = false;
                _frame = null;
            }
        }

        /// <summary>The close (or cancel) button of the window.</summary>
        protected void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
