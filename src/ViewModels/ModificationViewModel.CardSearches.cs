/*
 * Runs the ration-card lookups that start a modification entry in this view model, plus a
 * completion handler for an SMS log query. An active-card search dialog looks up a card by a
 * 12-character manual card number, by an old card number, or by a number read from a smart card
 * reader. An inter-island surrender dialog lists surrender rows and loads a card from them. Each
 * dialog registers itself through a command that stores the view from the event's OriginalSource,
 * and the later handlers read that view's text boxes and grids, so the registering command must
 * run first. A successful lookup stores the result in objreturndbmlRationCard, switches the form
 * into add mode, loads prerequisite data once, calls SetActiveRationCard and sends "ADD" on the
 * "UserViewFocus" token.
 */
#region Namespaces
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using DevExpress.Data.Async.Helpers;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

using Common;
using Common.CustomControls;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using FICModule.Views;
using FICModule.ChildWindow;

#endregion

namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest
    {
        #region SMS
        /// <summary>
        /// Completion handler for the asynchronous SMS log query. A non-null result with StatusId 1
        /// is kept on the view model and processing continues in SMSInsert; any other result shows
        /// the returned status text as an error.
        /// </summary>
        private void SMSLogGetByBPIdDocIdSMSNoCompleted(object sender, SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs e)
        {
            try
            {
                returndbmlSMS objreturndbmlSMS = e.Result;
                if (objreturndbmlSMS != null && objreturndbmlSMS.objdbmlStatus.StatusId == 1)
                {
                    // Stored on the instance field before SMSInsert is called, so the field
                    // already holds this result while SMSInsert runs.
                    this.objreturndbmlSMS = objreturndbmlSMS;
                    SMSInsert();
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlSMS.objdbmlStatus.Status);
                    return;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are not rethrown; they are reported with the assembly name, the
                // declaring type name and the method name.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Search Rational Card

        #region Read Smart Card Data
        /// <summary>
        /// Command for reading a card number from a smart card reader; the setter is private, so
        /// only this class assigns the backing field.
        /// </summary>
        public ICommand cmdActiveRCReadSmartCardData
        {
            get
            {
                return _cmdActiveRCReadSmartCardData;
            }
            private set
            {
                _cmdActiveRCReadSmartCardData = value;
            }
        }
        /// <summary>
        /// Reads the card number from the reader chosen in the search dialog and looks it up in the
        /// background. If the dialog has not been captured yet by oncmdActiveRCSearch, nothing
        /// happens.
        /// </summary>
        private void oncmdActiveRCReadSmartCardData(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    if (objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue == null)
                    {
                        commonStatic.MessageBoxInformation("Please Select Smart Card Reader");
                        return;
                    }
                    // The selected reader's value is passed as text; the card is read only when
                    // this connect call returns true, otherwise the method ends with no message.
                    if (objcwActiveRationCardSearchView.ConnectSmartCardPrinter(objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue.ToString()))
                    {
                        string strSmartCardNo = objcwActiveRationCardSearchView.GetSmartCardNoFromReader();
                        // An empty number from the reader ends the action silently; only a
                        // non-empty number starts the lookup.
                        if (strSmartCardNo != string.Empty)
                        {
                            RationCardGetbySmartcardNo(strSmartCardNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any exception the search dialog is hidden before the error is shown.
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Active Rational Card Search
        /// <summary>
        /// Typed with RoutedEventArgs so the dialog can pass itself as the event source, which
        /// oncmdActiveRCSearch then keeps.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch
        {
            get
            {
                return _cmdActiveRCSearch;
            }
            private set
            {
                _cmdActiveRCSearch = value;
            }
        }
        /// <summary>
        /// Command that searches by the manual card number typed into the search dialog.
        /// </summary>
        public ICommand cmdActiveRationCardGetData
        {
            get
            {
                return _cmdActiveRationCardGetData;
            }
            private set
            {
                _cmdActiveRationCardGetData = value;
            }
        }
        /// <summary>
        /// Command that searches by the old card number typed into the search dialog.
        /// </summary>
        public ICommand cmdActiveRCGetbyOldRc
        {
            get
            {
                return _cmdActiveRCGetbyOldRc;
            }
            private set
            {
                _cmdActiveRCGetbyOldRc = value;
            }
        }
        /// <summary>
        /// Keeps the dialog only the first time; later events are ignored once the field is set, so
        /// every handler works on that same dialog instance. The cast throws if the source is any
        /// other type.
        /// </summary>
        private void oncmdActiveRCSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwActiveRationCardSearchView == null)
                objcwActiveRationCardSearchView = (cwActiveRationCardSearchView)obj.OriginalSource;
        }
        /// <summary>
        /// Double-click on a grid row of the search dialog loads that row's card by its manual card
        /// number.
        /// </summary>
        private void oncmdMouseDoubleClickActiveRC(System.Windows.Input.MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    var mouseargs = (MouseButtonEventArgs)obj;
                    TableView grd = mouseargs.Source as TableView;
                    // The row handle equals GridControl.InvalidRowHandle when the click did not
                    // land on a row, for example on a header or empty space, and then nothing is
                    // done.
                    int rowhandle = grd.GetRowHandleByMouseEventArgs(mouseargs);
                    if (rowhandle != GridControl.InvalidRowHandle)
                    {
                        // Only non-negative focused row handles go on; DevExpress gives group rows
                        // negative handles, so those are skipped.
                        if (grd.FocusedRowHandle >= 0)
                        {
                            var focusRow = grd.FocusedRow;
                            // Rows in this grid arrive wrapped in
                            // ReadonlyThreadSafeProxyForObjectFromAnotherThread, so OriginalRow is
                            // unwrapped to reach the edmxActiveRationCardView entity.
                            edmxActiveRationCardView objdbmlActiveRationCardView = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)(focusRow)).OriginalRow as edmxActiveRationCardView;
                            isBusy = true;
                            // The lookup hides the dialog itself on success; the next line hides
                            // it again whatever the outcome, so the dialog also closes after
                            // "Record not found." or a status message.
                            RationCardGetbyManualRCNo(objdbmlActiveRationCardView.ManualRCNo);
                            ShowActiveRCSearchWindow(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Cleared in finally, so the busy flag covers only the synchronous lookup made in
                // this call.
                isBusy = false;
            }
        }
        /// <summary>
        /// Chooses the action from the manual card number text: "0" lists all active cards, a
        /// 12-character trimmed value is looked up, and anything else is rejected with a message.
        /// </summary>
        private void oncmdActiveRationCardGetData(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    // Only null is tested here; an empty string falls through to the length check
                    // and gets "Ration card No. is Wrong.".
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Ration card no.");
                        return;
                    }
                    else if (objcwActiveRationCardSearchView.txtRationCardNo.Text == Convert.ToString(0))
                    {
                        // Typing "0" calls the dialog's ActiveRationCardViewGetAll instead of a
                        // single-card lookup, and the dialog stays open.
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                    }
                    else
                    {
                        isBusy = true;
                        // Length is measured after trimming, for example " 123456789012 " becomes
                        // 12 characters and is searched, while "12345" is rejected.
                        if (objcwActiveRationCardSearchView.txtRationCardNo.Text.Trim().Length == 12)
                        {
                            RationCardGetbyManualRCNo(objcwActiveRationCardSearchView.txtRationCardNo.Text.Trim());
                        }
                        else
                        {
                            isBusy = true;
                            commonStatic.MessageBoxInformation("Ration card No. is Wrong.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Same flow for the old card number, except that null and empty are both rejected and any
        /// other trimmed text is sent without a length check.
        /// </summary>
        private void oncmdActiveRCGetbyOldRc(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == null || objcwActiveRationCardSearchView.txtOldRationCardNo.Text == string.Empty)
                    {
                        commonStatic.MessageBoxInformation("Please enter Old Ration card no.");
                        return;
                    }
                    else if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                    }
                    else
                    {
                        isBusy = true;
                        RationCardGetbyOldRCNo(objcwActiveRationCardSearchView.txtOldRationCardNo.Text.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// True shows the captured search dialog and false hides it; the dialog must already have
        /// been captured, since the field is used directly.
        /// </summary>
        private void ShowActiveRCSearchWindow(bool blnShow)
        {
            if (blnShow)
            {
                objcwActiveRationCardSearchView.ShowHandlerDialog();
            }
            else
            {
                objcwActiveRationCardSearchView.HideHandlerDialog();
            }
        }
        /// <summary>
        /// Synchronous service lookup by manual card number. The form is cleared and the
        /// acknowledgement print button disabled before the call, so a failed lookup leaves an
        /// empty form.
        /// </summary>
        private void RationCardGetbyManualRCNo(string strManualRCNo)
        {
            returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
            ClearAll();
            IsEnablebtnPrintACK = false;
            objreturndbmlRationCard = AgentFIC.ActiveRationCardGetByManualRCNo(strManualRCNo);
            // StatusId 1 means success, 5 shows the returned status as information, and any other
            // value shows it as an error; for example a status of 5 with text from the service
            // produces an information box and leaves the dialog open.
            if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
            {
                // A successful status with no rows in objdbmlRationCardSelfView counts as not
                // found and the dialog stays open.
                if (objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    ShowActiveRCSearchWindow(false);
                    // The result is stored before SetActiveRationCard runs, so that call works on
                    // this card.
                    this.objreturndbmlRationCard = objreturndbmlRationCard;
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    IsAddHeader = true;
                    IsEditHeader = false;
                    // IsLoadPreData makes LoadPreRequiredData run once; the flag is cleared right
                    // after, so later lookups skip it until the flag is set true again.
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    SetActiveRationCard();
                    // Broadcasts "ADD" to recipients registered for string messages with the
                    // "UserViewFocus" token.
                    Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    IsEnabledCopyAddressess = true;
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (objreturndbmlRationCard.objdbmlStatus.StatusId == 5)
            {
                commonStatic.MessageBoxInformation(objreturndbmlRationCard.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
            }
        }
        /// <summary>
        /// Same flow as the manual number lookup, but the card is fetched by its old card number
        /// through ActiveRationCardGetByOldRCNo.
        /// </summary>
        private void RationCardGetbyOldRCNo(string strOldRCNo)
        {
            returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
            ClearAll();
            IsEnablebtnPrintACK = false;
            objreturndbmlRationCard = AgentFIC.ActiveRationCardGetByOldRCNo(strOldRCNo);
            if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    ShowActiveRCSearchWindow(false);
                    this.objreturndbmlRationCard = objreturndbmlRationCard;
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    IsAddHeader = true;
                    IsEditHeader = false;
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    SetActiveRationCard();
                    Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    IsEnabledCopyAddressess = true;
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (objreturndbmlRationCard.objdbmlStatus.StatusId == 5)
            {
                commonStatic.MessageBoxInformation(objreturndbmlRationCard.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
            }
        }
        /// <summary>
        /// Smart card lookup on a BackgroundWorker: the service calls run in DoWork, and the form
        /// is updated in RunWorkerCompleted, which is raised on the thread that started the worker.
        /// </summary>
        private void RationCardGetbySmartcardNo(string strSmartcardNo)
        {
            BackgroundWorker bw = new BackgroundWorker();
            // These locals are captured by both delegates and carry the service results from
            // DoWork to RunWorkerCompleted.
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCard objreturndbmlRationCard1Temp = new returndbmlRationCard();
            // The form is cleared here on the calling thread before the worker starts.
            ClearAll();
            IsEnablebtnPrintACK = false;
            bw.DoWork += new DoWorkEventHandler
                         (
                             delegate(object o, DoWorkEventArgs ea)
                             {
                                 try
                                 {
                                     // The first call checks the card number; the card itself is
                                     // fetched only when that check returns StatusId 1.
                                     objreturndbmlStatusTemp = AgentFIC.ActiveFICGetBySmartCardNo(strSmartcardNo);
                                     if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                                     {
                                         objreturndbmlRationCard1Temp = AgentFIC.RationCardGetBySmartCardNoWeb(strSmartcardNo);
                                     }
                                     else
                                     {
                                         commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                                         return;
                                     }
                                 }
                                 catch
                                 {
                                     // The rethrown exception ends DoWork and shows up in
                                     // RunWorkerCompleted as ea.Error.
                                     throw;
                                 }
                             }
                         );
            bw.RunWorkerCompleted +=
                new RunWorkerCompletedEventHandler
                (
                    delegate(object o, RunWorkerCompletedEventArgs ea)
                    {
                        // The busy flag is cleared first, whether the work succeeded or failed.
                        isBusy = false;
                        if (ea.Error != null)
                        {
                            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ea.Error.Message.ToString());
                            return;
                        }
                        // The result of the first check decides the branch; when it passed, the
                        // second call's status and row count are handled in the same way as the
                        // synchronous lookups.
                        if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                        {
                            if (objreturndbmlRationCard1Temp != null && objreturndbmlRationCard1Temp.objdbmlStatus.StatusId == 1)
                            {
                                if (objreturndbmlRationCard1Temp.objdbmlRationCardSelfView.Count > 0)
                                {
                                    ShowActiveRCSearchWindow(false);
                                    this.objreturndbmlRationCard = objreturndbmlRationCard1Temp;
                                    objucButtonControl.EnableDisableActions("add");
                                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                    IsAddHeader = true;
                                    IsEditHeader = false;
                                    if (IsLoadPreData)
                                    {
                                        LoadPreRequiredData();
                                        IsLoadPreData = false;
                                    }
                                    SetActiveRationCard();
                                    Messenger.Default.Send<string>("ADD", "UserViewFocus");
                                    IsEnabledCopyAddressess = true;
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation("Record not found.");
                                }
                            }
                            else
                            {
                                // The card call returned a non-success status, and its status text
                                // is shown as an error.
                                commonStatic.MessageBoxError(objreturndbmlRationCard1Temp.objdbmlStatus.Status);
                            }
                        }
                        else
                        {
                            // A first check that returned StatusId 0 shows its text as
                            // information, and any other status shows it as an error.
                            if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 0)
                            {
                                commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                            }
                            else
                            {
                                commonStatic.MessageBoxError(objreturndbmlStatusTemp.objdbmlStatus.Status);
                            }
                        }
                    }
                );
            // Returns at once; the outcome is handled later in the completion delegate.
            bw.RunWorkerAsync();
        }
        #endregion

        #endregion

        #region Rational Card Surrender
        #region Search Rational Card
        /// <summary>
        /// Command the surrender dialog raises with itself as the event source, so
        /// oncmdLoadActiveSurrender can keep it.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdLoadActiveSurrender
        {
            get
            {
                return _cmdLoadActiveSurrender;
            }
            private set
            {
                _cmdLoadActiveSurrender = value;
            }
        }
        /// <summary>
        /// Command for a double-click on a row of the surrender grid.
        /// </summary>
        public ICommand cmdMouseDoubleClickSurrenderRC
        {
            get
            {
                return _cmdMouseDoubleClickSurrenderRC;
            }
            private set
            {
                _cmdMouseDoubleClickSurrenderRC = value;
            }
        }
        /// <summary>
        /// Command that fetches the surrender rows for the typed card number.
        /// </summary>
        public ICommand cmdGetSurrenderDetails
        {
            get
            {
                return _cmdGetSurrenderDetails;
            }
            private set
            {
                _cmdGetSurrenderDetails = value;
            }
        }
        /// <summary>
        /// Surrender rows shown in the dialog's grid; setting the property raises a change
        /// notification for bindings.
        /// </summary>
        public ObservableCollection<dbmlRationCardInterIslandSurrenderView> objdbmlRationCardInterIslandSurrenderView
        {
            get
            {
                return _objdbmlRationCardInterIslandSurrenderView;
            }
            set
            {
                _objdbmlRationCardInterIslandSurrenderView = value;
                RaisePropertyChanged("objdbmlRationCardInterIslandSurrenderView");
            }
        }
        /// <summary>
        /// Shows or hides the surrender dialog; a failure is reported through the exception handler
        /// instead of reaching the caller.
        /// </summary>
        private void ShowActiveSurrenderSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwActiveInterIslandSurrenderView.ShowHandlerDialog();
                }
                else
                {
                    objcwActiveInterIslandSurrenderView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Loads the card for inter-island surrender using the number currently in the dialog's
        /// text box and follows the same success path as the active-card lookups. Any status other
        /// than 1 is shown as an error, with no separate information case.
        /// </summary>
        private void SurrenderDetailGetBySurrenderRCNo(string strRCNO)
        {
            returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
            ClearAll();
            IsEnablebtnPrintACK = false;
            string strManualRCNo = objcwActiveInterIslandSurrenderView.txtRationCardNo.Text;
            objreturndbmlRationCard = AgentFIC.RationCardGetByManualRCNoForInterIslandSurrender(strManualRCNo);
            if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    ShowActiveSurrenderSearchWindow(false);
                    this.objreturndbmlRationCard = objreturndbmlRationCard;
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    IsAddHeader = true;
                    IsEditHeader = false;
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    SetActiveRationCard();
                    Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    IsEnabledCopyAddressess = true;
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
            }
        }
        /// <summary>
        /// Keeps the surrender dialog the first time it raises the command; later events are
        /// ignored once it is set.
        /// </summary>
        private void oncmdLoadActiveSurrender(RoutedEventArgs obj)
        {
            if (obj != null && objcwActiveInterIslandSurrenderView == null)
                objcwActiveInterIslandSurrenderView = (cwActiveInterIslandSurrenderView)obj.OriginalSource;
        }
        /// <summary>
        /// Looks up the surrender rows for a 12-character trimmed card number and puts them in the
        /// dialog's grid. The card is not loaded into the form here, but ClearAll still empties it.
        /// </summary>
        private void oncmdGetSurrenderDetails(object obj)
        {
            try
            {
                if (objcwActiveInterIslandSurrenderView != null)
                {
                    if (objcwActiveInterIslandSurrenderView.txtRationCardNo.Text == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Ration card no.");
                        return;
                    }
                    isBusy = true;
                    // Example: "123456789012" is searched, while "1234" shows "Ration card No. is
                    // Wrong." and nothing is fetched.
                    if (objcwActiveInterIslandSurrenderView.txtRationCardNo.Text.Trim().Length == 12)
                    {
                        returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
                        ClearAll();
                        IsEnablebtnPrintACK = false;
                        string strManualRCNo = objcwActiveInterIslandSurrenderView.txtRationCardNo.Text;
                        objreturndbmlRationCard = AgentFIC.RationCardInterIslandSurrenderViewGetByManualRCNo(strManualRCNo);
                        if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                        {
                            if (objreturndbmlRationCard.objdbmlRationCardInterIslandSurrenderView.Count > 0)
                            {
                                // The rows go both to the notifying property and straight into the
                                // grid's ItemsSource, so the grid shows them even without a
                                // binding.
                                objdbmlRationCardInterIslandSurrenderView = objreturndbmlRationCard.objdbmlRationCardInterIslandSurrenderView;
                                objcwActiveInterIslandSurrenderView.grdSurrenderRationCard.ItemsSource = objdbmlRationCardInterIslandSurrenderView;
                            }
                            else
                            {
                                // A successful status with an empty row list is reported as not
                                // found.
                                commonStatic.MessageBoxInformation("Record not found.");
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                        }
                    }
                    else
                    {
                        isBusy = true;
                        commonStatic.MessageBoxInformation("Ration card No. is Wrong.");
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveSurrenderSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Double-click on a surrender row loads the card for surrender and closes the dialog.
        /// </summary>
        private void oncmdMouseDoubleClickSurrenderRC(System.Windows.Input.MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    var mouseargs = (MouseButtonEventArgs)obj;
                    TableView grd = mouseargs.Source as TableView;
                    // A click outside any row gives InvalidRowHandle and is ignored.
                    int rowhandle = grd.GetRowHandleByMouseEventArgs(mouseargs);
                    if (rowhandle != GridControl.InvalidRowHandle)
                    {
                        if (grd.FocusedRowHandle >= 0)
                        {
                            dbmlRationCardInterIslandSurrenderView objdbmlRationCardInterIslandSurrenderView = new dbmlRationCardInterIslandSurrenderView();
                            // The row comes from the grid's focused row; the card loaded
                            // afterwards uses the number in the dialog's text box, so the row only
                            // has to exist.
                            objdbmlRationCardInterIslandSurrenderView = (dbmlRationCardInterIslandSurrenderView)(objcwActiveInterIslandSurrenderView.grdSurrenderRationCard.GetFocusedRow());

                            if (objdbmlRationCardInterIslandSurrenderView != null)
                            {
                                isBusy = true;
                                // The loaded card comes from the text box number through
                                // SurrenderDetailGetBySurrenderRCNo, and the dialog is then hidden
                                // whatever that lookup returned.
                                SurrenderDetailGetBySurrenderRCNo(objcwActiveInterIslandSurrenderView.txtRationCardNo.Text);
                                ShowActiveSurrenderSearchWindow(false);
                            }
                            else
                            {
                                // When no row object is focused, the dialog is shown again so the
                                // user can choose a row.
                                ShowActiveSurrenderSearchWindow(true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveSurrenderSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Cleared in finally, so the busy flag only covers the synchronous lookup.
                isBusy = false;
            }
        }
        #endregion
        #endregion
    }
}
