using System;
using System.Windows;
using System.Windows.Controls;

using FICModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace FICModule.Views
{
    /// <summary>
    /// The ration card reactivation screen: the card found by its number, its attachments and track.
    /// </summary>
    public partial class RationCardDetailReActivationView : UserControl
    {
        public RationCardDetailReActivationView(RationCardDetailReActivationViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // Each overlay spans all four rows of MainGrid and is given that grid as its parent, so it
            // covers the whole screen when shown.
            cwRationCardReActivationSearchView.SetParent(this.MainGrid);
            ucReportViewerView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
            // Only string messages sent with the "UserViewFocus" token reach doFocus.
            Messenger.Default.Register<String>(this, "UserViewFocus", doFocus);
        }

        // Methods
        public void doFocus(string msg)
        {
            // Exact, case-sensitive match on the control name: the view model asks for the card
            // number box when a new reactivation starts.
            if (msg == "txtRCNo")
            {
                this.txtRCNo.Focus();
            }
        }
    }
}
