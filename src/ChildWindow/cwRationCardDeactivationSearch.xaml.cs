using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.FICWCFAgent;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// Search of the deactivations of the business process intBusinessProcessId, in server mode.
    /// </summary>
    public partial class cwRationCardDeactivationSearch : UserControl
    {
        private UIElement _parent;
        private bool _hideRequest = false;
        private bool _result = false;

        private FICWCFagent AgentFIC = new FICWCFagent();

        /// <summary>Set by the host before each show; the grid lists the deactivations of this business process.</summary>
        public int intBusinessProcessId = 0;

        public cwRationCardDeactivationSearch()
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
            RCDeactivationViewGetByBPId();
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

        /// <summary>
        /// Fills the grid with the deactivations of intBusinessProcessId.
        /// </summary>
        private void RCDeactivationViewGetByBPId()
        {
            try
            {
                // The context is set along with the query, so that the instant feedback source
                // pages the rows from the data service as the grid scrolls; the focused row is a
                // proxy whose OriginalRow is the edmxRCDeactivationView.
                wcfIFBDSRationCard.DataServiceContext = AgentFIC.GetDataServiceClient();
                wcfIFBDSRationCard.Query = AgentFIC.DSRCDeactivationViewGetByBPId(intBusinessProcessId);
                grdRCDeactivation.ItemsSource = wcfIFBDSRationCard.Data;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }
    }
}
