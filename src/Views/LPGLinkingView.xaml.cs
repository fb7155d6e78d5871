/*
 * Code-behind for a gas connection linking screen that binds its view model and also keeps it in a
 * field for its event handlers. Focus requests arrive as "UserViewFocus" string messages. Entering
 * the agency grid reloads it with the agencies of the selected company. Pressing Enter runs the
 * check-status command and then moves focus on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;


using FICModule.ViewModels;

using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Messaging;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid.LookUp;
using Common.CustomControls;
using DevExpress.Xpf.Editors;
using System.Windows.Controls.Primitives;
using Microsoft.Windows.Controls;

namespace FICModule.Views
{
    public partial class LPGLinkingView : UserControl
    {
        /// <summary>
        /// This is the same object as DataContext, typed so the handlers can read ListGasAgency,
        /// intGasCompanyId and cmdbtnCheckStatus directly.
        /// </summary>
        LPGLinkingViewModel objViewModel;
        public LPGLinkingView(LPGLinkingViewModel ViewModel)
        {
            InitializeComponent();
            this.DataContext = ViewModel;
            objViewModel = ViewModel;
            cwRationCardSearchView.SetParent(this.MainGrid);
            ucChangeStatusWindow.SetParent(this.MainGrid);
            ucSubmitWindow.SetParent(this.MainGrid);
            Messenger.Default.Register<String>(this, "UserViewFocus", doFocus);

        }

        // Methods
        public void doFocus(string msg)
        {
            // Unlike the other views, this compares the exact text with its case, so only
            // "txtRCNo" moves focus to the ration card box.
            if (msg == "txtRCNo")
            {
                this.txtRCNo.Focus();
            }
        }
        private void PART_GridControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // The filter runs on every mouse entry, so the grid always follows the company
            // currently chosen. Example: agencies A (id 1, company 2) and B (id 2, company 3) with
            // intGasCompanyId 2 give RiskIDs {1}, so the grid lists only A.
            ObservableCollection<dbmlGasAgency> LiFilterCollection = new ObservableCollection<dbmlGasAgency>(objViewModel.ListGasAgency.Where(k => k.GasCompanyId == objViewModel.intGasCompanyId));
            ObservableCollection<dbmlGasAgency> LstCondition = new ObservableCollection<dbmlGasAgency>();
            IEnumerable<int> RiskIDs = LiFilterCollection.Select(ee => ee.GasAgencyId);
            LstCondition = new ObservableCollection<dbmlGasAgency>(objViewModel.ListGasAgency
                 .Where(r => RiskIDs.Contains(r.GasAgencyId)));
            (e.Source as GridControl).ItemsSource = LstCondition;
        }

        /// <summary>
        /// Enter moves focus to the next control instead of reaching the editor. The handler is
        /// wired to the ration card number box, so Enter also looks the number up
        /// (cmdbtnCheckStatus; the screen has no separate button for it).
        /// </summary>
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UIElement keyDown = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                // The command receives the text box control itself, not its text, and it runs only
                // when it exists and allows execution.
                if (objViewModel.cmdbtnCheckStatus != null && objViewModel.cmdbtnCheckStatus.CanExecute(txtRCNo))
                {
                    objViewModel.cmdbtnCheckStatus.Execute(txtRCNo);
                }
                // Focus moves only after the lookup, so the command still sees the box that had
                // focus.
                keyDown.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
