using System;
using System.Windows;
using System.Windows.Controls;

using FICModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace FICModule.Views
{
    /// <summary>
    /// The new ration card application screen (fresh, against surrender, correction ...): the card,
    /// addresses, members, attachments, inspection and track, with the surrender header.
    /// </summary>
    public partial class NewApplicationView : UserControl
    {
        public NewApplicationView(NewApplicationViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            // Each overlay spans all four rows of MainGrid and is given that grid as its parent, so it
            // covers the whole screen when shown.
            cwActiveRationCardSearchView.SetParent(this.MainGrid);
            cwActiveSurrenderSearchView.SetParent(this.MainGrid);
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
            // "ADD" and "EDIT" match case-insensitively and bring the Ration Card tab to the front;
            // "lkpState" (exact) asks for the surrender state lookup.
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
                this.dxTabItmRationCard.IsSelected = true;
            }
            else if (msg == "lkpState")
            {
                this.lkpState.Focus();
            }
        }
    }
}
