/*
 * Code-behind for a user control that binds the view model passed to its constructor as the data
 * context, gives the main grid to five embedded search, report, status and submit windows, and
 * listens for string messages sent with the "UserViewFocus" token. Those messages go to doFocus,
 * which compares them against ADD and EDIT without regard to case.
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
    public partial class DuplicateView : UserControl
    {
        public DuplicateView(FICModule.ViewModels.DuplicateViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // These calls come after InitializeComponent, because that call is what assigns the
            // named windows and MainGrid from the XAML.
            cwActiveRationCardSearchView.SetParent(this.MainGrid);
            cwRationCardSearchView.SetParent(this.MainGrid);
            ucReportViewerView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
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
