/*
 * Hosts the duplicate Annapurna ration card screen and switches to its ration card tab when add or
 * edit mode is announced with the "UserViewFocus" message.
 */
namespace FICModule.Views
{
    using FICModule.ChildWindow;
    using FICModule.ViewModels;

    using DevExpress.Xpf.Core;
    using GalaSoft.MvvmLight.Messaging;
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for DuplicateAnnapurnaRationCardView.xaml
    /// </summary>
    public partial class DuplicateAnnapurnaRationCardView : UserControl
    {
        public DuplicateAnnapurnaRationCardView(DuplicateAnnapurnaRationCardViewModel ViewModel)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.DataContext = ViewModel;

            // Attaches three child windows to MainGrid, after InitializeComponent has created
            // them.
            cwRationCardSearchView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);

            Messenger.Default.Register<string>(this, "UserViewFocus", new Action<string>(doFocus));
        }

        public void doFocus(string msg)
        {
            // ToUpper makes the match case-insensitive, so "add", "Add" and "ADD" all select the
            // tab; any other message is ignored.
            if (msg.ToUpper() == "ADD" || msg.ToUpper() == "EDIT")
            {
                dxTabItmRationCard.IsSelected = true;
            }
        }
    }
}
