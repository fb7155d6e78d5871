/*
 * Code-behind that binds the given view model as data context, gives each child window control the
 * main grid as parent, and listens for focus messages that select the split member tab.
 */
#region NameSpaces..
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using System;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
#endregion

namespace FICModule.Views
{
    /// <summary>
    /// Interaction logic for SplitFICApplicationView.xaml
    /// </summary>
    public partial class SplitFICApplicationView : UserControl
    {
        public SplitFICApplicationView(ViewModels.SplitFICApplicationViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            ucReportViewerView.SetParent(MainGrid);
            cwActiveRationCardSearchView.SetParent(MainGrid);
            cwRationCardSearchView.SetParent(MainGrid);
            ucChangeStatusWindow.SetParent(MainGrid);
            ucSubmitWindow.SetParent(MainGrid);
            // Only string messages sent with the "UserViewFocus" token reach doFocus.
            Messenger.Default.Register<string>(this, "UserViewFocus", doFocus);
        }

        public void doFocus(string msg)
        {
            // Upper-casing makes the match case-insensitive: "edit" selects the tab, while any
            // other text is ignored.
            switch(msg.ToUpper())
            {
                case "ADD":
                case "EDIT":
                    dxTabItmSplitMember.IsSelected = true;
                    break;
            }
        }
    }
}
