/*
 * Code-behind for a modification user control that binds the view model given to its constructor.
 * It gives the main grid to six embedded windows for searching active cards, cards in general,
 * inter-island surrenders, status changes, submission and reports. It registers doFocus for
 * "UserViewFocus" string messages.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;


using FICModule.ViewModels;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Messaging;
using Common.SmartePDSService;
using System.Data.Services.Client;
using Common.CustomControls;
using Common;
using System.Windows.Controls.Primitives;
using DevExpress.Xpf.Editors;
namespace FICModule.Views
{
    public partial class ModificationView : UserControl
    {
        public ModificationView(FICModule.ViewModels.ModificationViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // These windows exist only once InitializeComponent has run, which is why SetParent is
            // called after it.
            cwActiveRationCardSearchView.SetParent(this.MainGrid);
            cwRationCardSearchView.SetParent(this.MainGrid);
            cwActiveInterIslandSurrenderView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
            ucReportViewerView.SetParent(this.MainGrid);
            Messenger.Default.Register<String>(this, "UserViewFocus", doFocus);

        }
        // Methods
        public void doFocus(string msg)
        {
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
            }
        }
    }
}
