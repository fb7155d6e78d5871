/*
 * Hosts the head-of-family change screen: the constructor binds the given view model, attaches
 * five child windows to MainGrid, and subscribes to messages sent with the "UserViewFocus" token.
 */
namespace FICModule.Views
{
    using FICModule.ViewModels;
    using FICModule.ChildWindow;

    using DevExpress.Xpf.Core;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    public partial class ChangeHeadOfFamily : UserControl
    {
        public ChangeHeadOfFamily(ChangeHeadOfFamilyModel ViewModel)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.DataContext = ViewModel;

            // These calls come after InitializeComponent because that call creates the named child
            // window fields.
            cwActiveRationCardSearchView.SetParent(this.MainGrid);
            cwRationCardSearchView.SetParent(this.MainGrid);
            ucReportViewerView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);

            // Only messages sent with the "UserViewFocus" token reach doFocus.
            Messenger.Default.Register<string>(this, "UserViewFocus", new Action<string>(doFocus));
        }

        public void doFocus(string msg)
        {
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
            }
        }

        /// <summary>
        /// Setting NoAction stops the grid's own error message for a row that failed validation.
        /// </summary>
        private void grd_InvalidRowException(object sender, DevExpress.Xpf.Grid.InvalidRowExceptionEventArgs e)
        {
            e.ExceptionMode = DevExpress.Xpf.Grid.ExceptionMode.NoAction;
        }
    }
}
