using System;
using System.Windows;
using System.Windows.Controls;

using FICModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace FICModule.Views
{
    /// <summary>
    /// The partial surrender (transfer) screen: the card, the transfer detail, the members that
    /// leave the card, attachments and track.
    /// </summary>
    public partial class PartialSurrenderApplicationView : UserControl
    {
        public PartialSurrenderApplicationView(PartialSurrenderApplicationViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // Each overlay spans all four rows of MainGrid and is given that grid as its parent, so it
            // covers the whole screen when shown.
            cwActiveRationCardSearchView.SetParent(this.MainGrid);
            cwRationCardSearchView.SetParent(this.MainGrid);
            ucReportViewerView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
            // Only string messages sent with the "UserViewFocus" token reach doFocus.
            Messenger.Default.Register<String>(this, "UserViewFocus", doFocus);
        }

        // Methods
        public void doFocus(string msg)
        {
            // "ADD" and "EDIT" match case-insensitively and bring the card tab to the front. The
            // applicant's name box of the card control is asked for by its name.
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
                this.dxTabItmCard.IsSelected = true;
            }
            else if (msg == "txEditApplicantNameENG")
            {
                this.ucRationCardDetail.txEditApplicantNameENG.Focus();
            }
        }
    }
}
