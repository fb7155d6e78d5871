using System;
using System.Windows;
using System.Windows.Controls;

using FICModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace FICModule.Views
{
    /// <summary>
    /// The Annapurna card renewal screen: the ration card, its addresses, attachments, inspection and track.
    /// </summary>
    public partial class RenewalAnnapurnaCardView : UserControl
    {
        public RenewalAnnapurnaCardView(RenewalAnnapurnaCardViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // Each overlay spans all four rows of MainGrid and is given that grid as its parent, so it
            // covers the whole screen when shown.
            cwRationCardSearchView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
            // Only string messages sent with the "UserViewFocus" token reach doFocus.
            Messenger.Default.Register<String>(this, "UserViewFocus", doFocus);
        }

        // Methods
        public void doFocus(string msg)
        {
            // Upper-casing makes the match case-insensitive. Adding or editing brings the Ration
            // Card tab to the front.
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
                this.dxTabItmRationCard.IsSelected = true;
            }
        }
    }
}
