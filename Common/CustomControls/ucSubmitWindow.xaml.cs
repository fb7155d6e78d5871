using System.Windows;
using System.Windows.Controls;

namespace Common.CustomControls
{
    /// <summary>
    /// The submit window over a screen: the action, the stage to send the document to and a
    /// remark, bound to the hosting view model (ActionId, lstActivityStatus, WorkFlowId,
    /// dbmlLstWorkFlow, EnabledWF, Remark). OK runs the view model's cmdSubmitDoc, which hides the
    /// window when the submit is done. Showing and hiding are in ucChildWindowBase.
    /// </summary>
    public partial class ucSubmitWindow : ucChildWindowBase
    {
        public ucSubmitWindow()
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
            ucButtonControl.ExecuteCommand(DataContext, "cmdSubmitDoc");
        }
    }
}
