using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Common.CustomControls
{
    /// <summary>
    /// The submit window over a screen: the action, the stage to send the document to and a
    /// remark, bound to the hosting view model (ActionId, lstActivityStatus, WorkFlowId,
    /// dbmlLstWorkFlow, EnabledWF, Remark). OK runs the view model's cmdSubmitDoc, which hides the
    /// window when the submit is done.
    /// </summary>
    public partial class ucSubmitWindow : UserControl
    {
        private readonly ChildWindowHost _host;

        public ucSubmitWindow()
        {
            InitializeComponent();
            _host = new ChildWindowHost(this);
        }

        public void SetParent(Grid parent)
        {
            _host.SetParent(parent);
        }

        /// <summary>Shows the window and returns only after HideHandlerDialog.</summary>
        public void ShowHandlerDialog()
        {
            _host.Show(cmbAction);
        }

        public void HideHandlerDialog()
        {
            _host.Hide();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            ucButtonControl.ExecuteCommand(DataContext, "cmdSubmitDoc");
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }

    /// <summary>
    /// Shows an overlay control over the rest of its parent grid, modally: the other children of
    /// the parent are disabled and Show blocks in a nested dispatcher frame until Hide.
    /// </summary>
    internal class ChildWindowHost
    {
        private readonly UserControl _window;
        private Grid _parent;
        private DispatcherFrame _frame;
        private readonly List<UIElement> _disabled = new List<UIElement>();

        public ChildWindowHost(UserControl window)
        {
            _window = window;
        }

        public void SetParent(Grid parent)
        {
            _parent = parent;
        }

        public void Show(UIElement firstFocus)
        {
            if (_frame != null)
            {
                return;
            }
            _window.Visibility = Visibility.Visible;
            if (_parent != null)
            {
                // SetCurrentValue keeps any binding of IsEnabled on the other children.
                foreach (UIElement child in _parent.Children)
                {
                    if (child != _window && child.IsEnabled)
                    {
                        child.SetCurrentValue(UIElement.IsEnabledProperty, false);
                        _disabled.Add(child);
                    }
                }
            }
            _window.Dispatcher.BeginInvoke(DispatcherPriority.Input, new System.Action(() => firstFocus.Focus()));
            _frame = new DispatcherFrame();
            Dispatcher.PushFrame(_frame);
        }

        public void Hide()
        {
            _window.Visibility = Visibility.Collapsed;
            foreach (UIElement child in _disabled)
            {
                child.SetCurrentValue(UIElement.IsEnabledProperty, true);
            }
            _disabled.Clear();
            if (_frame != null)
            {
                _frame.Continue = false;
                _frame = null;
            }
        }
    }
}
