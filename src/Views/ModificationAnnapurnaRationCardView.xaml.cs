/*
 * Code-behind for a ration card modification user control that binds its view model, gives the
 * main grid to its search, status and submit windows, and responds to "UserViewFocus" string
 * messages through doFocus.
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
    public partial class ModificationAnnapurnaRationCardView : UserControl
    {
        public ModificationAnnapurnaRationCardView(FICModule.ViewModels.ModificationAnnapurnaRationCardViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            cwRationCardSearchView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
            // The token limits delivery to string messages sent with "UserViewFocus", and this
            // view is the recipient.
            Messenger.Default.Register<String>(this, "UserViewFocus", doFocus);

        }
        // Methods
        public void doFocus(string msg)
        {
            // ToUpper makes the match ignore case, so "Edit" becomes "EDIT" and still switches to
            // the ration card tab.
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
                this.dxTabItmRationCard.IsSelected = true;
            }
        }
    }
}
