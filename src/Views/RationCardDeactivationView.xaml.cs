using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections;
using System.Linq;
using Common.WCFDataServiceRefrence;
using DevExpress.Xpf.Editors;
using FICModule.ViewModels;
using GalaSoft.MvvmLight.Messaging;

namespace FICModule.Views
{
    /// <summary>
    /// The ration card deactivation screen (reactivation too, by business process): the cards
    /// to deactivate with their reasons.
    /// </summary>
    public partial class RationCardDeactivationView : UserControl
    {
        RationCardDeactivationViewModel objViewModel;

        public RationCardDeactivationView(RationCardDeactivationViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            objViewModel = ViewModel;
            // Each overlay spans all four rows of MainGrid and is given that grid as its parent, so it
            // covers the whole screen when shown.
            cwRationCardDeactivationSearch.SetParent(this.MainGrid);
            cwDeactivationHistorySearchView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
            // Only string messages sent with the "UserViewFocus" token reach doFocus.
            Messenger.Default.Register<String>(this, "UserViewFocus", doFocus);
        }

        // Methods
        public void doFocus(string msg)
        {
            // The view model sends no focus message of its own; ADD and EDIT from the other screens
            // are matched case-insensitively and ignored.
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
            }
        }

        /// <summary>
        /// The view model adds a card row with the reason's name (ZZReason) from its ZZReasonName
        /// field, so the chosen reason's name is put there.
        /// </summary>
        private void lkpDeactivationReason_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            edmxMastersCollection objReason = null;
            IEnumerable rows = lkpDeactivationReason.ItemsSource as IEnumerable;
            if (rows != null && e.NewValue != null)
            {
                objReason = rows.OfType<edmxMastersCollection>().FirstOrDefault(r => r.MastersCollectionId.Equals(e.NewValue));
            }
            objViewModel.ZZReasonName = objReason != null ? objReason.Name : string.Empty;
        }
    }
}
