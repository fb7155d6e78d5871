using System;
using System.Windows;
using System.Windows.Controls;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// Inter-island surrender search: the host view model lists the surrenders of the card number typed here
    /// into grdSurrenderRationCard and reads its focused row.
    /// </summary>
    public partial class cwActiveInterIslandSurrenderView : UserControl
    {
        private UIElement _parent;
        private bool _hideRequest = false;
        private bool _result = false;

        public cwActiveInterIslandSurrenderView()
        {
            InitializeComponent();
        }

        public void SetParent(UIElement parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Shows the window over the parent and blocks the caller until HideHandlerDialog.
        /// SetParent must be called first, because the parent is disabled while the window is open.
        /// </summary>
        public bool ShowHandlerDialog()
        {
            // Cleared on every show, so a reopened window never shows the previous search.
            txtRationCardNo.Text = string.Empty;
            grdSurrenderRationCard.ItemsSource = null;
            Visibility = Visibility.Visible;
            _parent.IsEnabled = false;
            _hideRequest = false;
            // Pending input and rendering run at Background priority while the caller waits; the
            // loop also ends when the application shuts down with the window open.
            while (!_hideRequest)
            {
                if (Dispatcher.HasShutdownStarted || Dispatcher.HasShutdownFinished)
                {
                    break;
                }
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action(() => { }));
                System.Threading.Thread.Sleep(20);
            }
            return _result;
        }

        /// <summary>
        /// Setting _hideRequest releases the wait loop in ShowHandlerDialog.
        /// </summary>
        public void HideHandlerDialog()
        {
            _hideRequest = true;
            Visibility = Visibility.Collapsed;
            _parent.IsEnabled = true;
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
