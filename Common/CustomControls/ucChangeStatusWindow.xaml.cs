using System.Windows;
using System.Windows.Controls;

namespace Common.CustomControls
{
    /// <summary>
    /// The change-status window over a screen (hold or release a document): the status and a
    /// remark, bound to the hosting view model (HoldActionId, lstActivityStatus, HoldRemark). OK
    /// runs the view model's cmdDocStatusChange, which hides the window when the change is done.
    /// </summary>
    public partial class ucChangeStatusWindow : UserControl
    {
        private readonly ChildWindowHost _host;

        public ucChangeStatusWindow()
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
            ucButtonControl.ExecuteCommand(DataContext, "cmdDocStatusChange");
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }
    }
}
