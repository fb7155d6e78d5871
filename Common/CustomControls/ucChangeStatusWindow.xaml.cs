using System.Windows;
using System.Windows.Controls;

namespace Common.CustomControls
{
    /// <summary>
    /// The change-status window over a screen (hold or release a document): the status and a
    /// remark, bound to the hosting view model (HoldActionId, lstActivityStatus, HoldRemark). OK
    /// runs the view model's cmdDocStatusChange, which hides the window when the change is done.
    /// Showing and hiding are in ucChildWindowBase.
    /// </summary>
    public partial class ucChangeStatusWindow : ucChildWindowBase
    {
        public ucChangeStatusWindow()
        {
            InitializeComponent();
        }

        public void SetParent(Grid parent)
        {
            SetWindowParent(parent);
        }

        /// <summary>Shows the window and returns only after HideHandlerDialog.</summary>
        public void ShowHandlerDialog()
        {
            ShowWindow(cmbAction);
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            ucButtonControl.ExecuteCommand(DataContext, "cmdDocStatusChange");
        }
    }
}
