/*
 * Sends applicant SMS notifications for the ration card split workflow, and loads an active ration
 * card into the split screen from a search window. SendSMSSubmitDoc picks an SMS number from the
 * chosen action and the workflow type and asks the service for it asynchronously.
 * SMSLogGetByBPIdDocIdSMSNoCompleted stores the reply in objreturndbmlSMS and calls SMSInsert,
 * which builds one log row and writes it. The search handlers read a card number from the search
 * window, from a grid double-click or from a smart card reader. RationCardGetbyManualRCNo and
 * RationCardGetbyOldRCNo then clear the screen, fetch the card and its members, and put the screen
 * into add mode.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Windows;
using Common;
using System.Windows.Controls;
using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Events;
using System.Windows.Input;
using FICModule.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using System.Data.Services.Client;
using System.IO.IsolatedStorage;
using Microsoft.Win32;
using System.Windows.Forms;
using Microsoft.Practices.Prism;
using Loding;
using DevExpress.Xpf.Grid;
namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region "SMS Insert"

        /// <summary>
        /// this method Send SMSSubmitDoc by SMSNo
        /// </summary>
        public void SendSMSSubmitDoc()
        {
            try
            {
                // Nothing is sent unless a ration card with a non-zero id is loaded and header
                // rows exist, so SMSInsert can later read the card without further checks.
                if (objucRationCard2.rowRationCard != null && objucRationCard2.rowRationCard.RationCardId != 0 && objdbmlRCHeader != null && objdbmlRCHeader.Count > 0)
                {
                    // The workflow type is the PropertyId of the workflow whose id matches the
                    // first workflow activity row. It decides which SMS applies: the create type
                    // sends the acknowledgement and the card instruction type sends the approval
                    // or rejection.
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    // Forward and approve share one path, so forwarding a create-type application
                    // sends the acknowledgement just as approving does.
                    if (ActionId != null && (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                    {
                        if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            // The request is asynchronous. The SMS is built and inserted only when
                            // SMSLogGetByBPIdDocIdSMSNoCompleted runs.
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCard2.rowRationCard.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                        if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCard2.rowRationCard.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForArroveApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                    }
                    else if (ActionId != null && ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // A rejection sends an SMS only for the card instruction workflow type,
                        // and any other action sends nothing.
                        if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCard2.rowRationCard.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForRejectApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                commonStatic.MessageBoxInformation(ex.Message);
            }
        }

        /// <summary>
        /// this method insert SMS in to table
        /// </summary>
        private void SMSInsert()
        {
            try
            {
                // objreturndbmlSMS is set by the completion callback just before this runs. Its
                // first SMS row supplies the number, nature and priority of the log row.
                if (objreturndbmlSMS.objdbmlSMS.Count > 0)
                {
                    // The server date is used instead of the local clock, so the send and out
                    // times follow the server and not the client.
                    DateTime dtOutDate = Agent.GetServerDate();
                    ObservableCollection<dbmlSMSLog> objdbmlSMSLog = new ObservableCollection<dbmlSMSLog>();
                    dbmlSMSLog rowdbmlSMSLog = new dbmlSMSLog();
                    ObservableCollection<dbmlSMS> objdbmlSMS = new ObservableCollection<dbmlSMS>();

                    int intSMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;
                    // An SMS number of zero means no usable template came back, and nothing is
                    // logged.
                    if (objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo != 0)
                    {
                        rowdbmlSMSLog.SMSLogId = 0;
                        rowdbmlSMSLog.BPId = intBusinessProcessId;
                        // DocId and DocDetailId both hold the ration card id, because the split
                        // has no separate detail row.
                        rowdbmlSMSLog.DocId = objucRationCard2.rowRationCard.RationCardId;
                        rowdbmlSMSLog.DocDetailId = objucRationCard2.rowRationCard.RationCardId;
                        rowdbmlSMSLog.SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;
                        rowdbmlSMSLog.SMSNatureId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNatureId;
                        rowdbmlSMSLog.SMSPriorityId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSPriorityId;

                        // If ApplicationDate is null, Convert.ToDateTime gives DateTime.MinValue,
                        // and the acknowledgement then shows 01/01/0001 as the received date.
                        DateTime dtAppDate = Convert.ToDateTime(objucRationCard2.rowRationCard.ApplicationDate);

                        rowdbmlSMSLog.OutSend = "Out";
                        rowdbmlSMSLog.Flag = "SMS";
                        rowdbmlSMSLog.SendDateTime = dtOutDate;
                        rowdbmlSMSLog.OutDateTime = dtOutDate;

                        Common.SmartePDSService.dbmlStatus objdbmlStatus;
                        // Only one of these three branches can match a given SMS number. Each
                        // later branch also checks Count again, and that check matters after a
                        // send.
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate())
                        {
                            // The applicant name comes from the first component view row, and the
                            // text also carries the acknowledgement id and the application date in
                            // dd/MM/yyyy form.
                            rowdbmlSMSLog.SMSMSG = " Dear, " + objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicantName +
                                  " We have received your application for "
                                  + strSMSTitle + " Received on " + dtAppDate.ToString("dd/MM/yyyy")
                                  + " With Acknowledgement No. " + objucRationCard2.rowRationCard.AcknowledgementId;
                            // The acknowledgement goes to the mobile number on the component view,
                            // not the one on the card record. A number is used only when it has
                            // exactly 10 characters, so an 11-character value is skipped silently,
                            // with no message.
                            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().MobileNo != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().MobileNo.Length == 10)
                            {
                                // The number is stored as a decimal. A 10-character value that is
                                // not numeric makes Convert.ToDecimal throw, and the outer catch
                                // reports it.
                                rowdbmlSMSLog.MobileNo = Convert.ToDecimal(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().MobileNo);
                                rowdbmlSMSLog.Email = objucRationCard2.rowRationCard.ZZEmailId;
                                objdbmlSMSLog.Add(rowdbmlSMSLog);
                                // The log collection holds the single row built above and replaces
                                // the one the service returned.
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                // objdbmlSMS is swapped for an empty collection before the insert.
                                // After a send, the Count checks on the later branches are false,
                                // so one call writes at most one SMS.
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                // The insert call is synchronous and returns a status object.
                                objdbmlStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                // A StatusId of 1 means success and needs nothing further. Any
                                // other status shows its text as an error.
                                if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatus.Status);
                                }
                            }
                        }
                        // The approval text and number come from the card record's ZZ fields, not
                        // from the component view.
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForArroveApp())
                        {
                            rowdbmlSMSLog.SMSMSG = " Dear, " + objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicantName +
                             " for " + strSMSTitle + " has been approved.";
                            // The same 10-character rule applies, and a shorter or longer number
                            // skips the approval SMS without a message.
                            if (objucRationCard2.rowRationCard.ZZMobileNo != null && objucRationCard2.rowRationCard.ZZMobileNo.Length == 10)
                            {
                                rowdbmlSMSLog.MobileNo = Convert.ToDecimal(objucRationCard2.rowRationCard.ZZMobileNo);
                                rowdbmlSMSLog.Email = objucRationCard2.rowRationCard.ZZEmailId;
                                objdbmlSMSLog.Add(rowdbmlSMSLog);
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                objdbmlStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatus.Status);
                                }
                            }
                        }
                        // The rejection branch mirrors the approval branch, with only the wording
                        // changed.
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForRejectApp())
                        {
                            rowdbmlSMSLog.SMSMSG = " Dear, " + objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicantName +
                           " for " + strSMSTitle + " has been Rejected.";
                            if (objucRationCard2.rowRationCard.ZZMobileNo != null && objucRationCard2.rowRationCard.ZZMobileNo.Length == 10)
                            {
                                rowdbmlSMSLog.MobileNo = Convert.ToDecimal(objucRationCard2.rowRationCard.ZZMobileNo);
                                rowdbmlSMSLog.Email = objucRationCard2.rowRationCard.ZZEmailId;
                                objdbmlSMSLog.Add(rowdbmlSMSLog);
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                objdbmlStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatus.Status);
                                }
                            }
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported with the assembly, class and method name, so a message box
                // can be traced to SMSInsert.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name,
                                   ex.Message.ToString());

            }
        }

        /// <summary>
        /// Completion handler for the SMS lookup made in SendSMSSubmitDoc. SMSInsert reads the
        /// stored reply through the field, so it must be assigned first.
        /// </summary>
        private void SMSLogGetByBPIdDocIdSMSNoCompleted(object sender, SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs e)
        {
            try
            {
                returndbmlSMS result = e.Result;
                // A status of 1 keeps the reply and goes on to insertion. Any other status shows
                // the service's status text.
                if (result != null && result.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlSMS = result;
                    SMSInsert();
                }
                else
                {
                    commonStatic.MessageBoxError(result.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                         MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                         MethodBase.GetCurrentMethod().Name,
                                         ex.Message.ToString());
            }
        }
        #endregion

        #region "public Variable"

        /// <summary>
        /// Command for reading a card number from the smart card reader chosen in the search
        /// window.
        /// </summary>
        public System.Windows.Input.ICommand cmdActiveRCReadSmartCardData { get; private set; }

        #endregion

        #region "Private Method"

        /// <summary>
        /// this method Read Smart card no
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdActiveRCReadSmartCardData(object obj)
        {
            try
            {
                // Every search handler needs the window captured by oncmdActiveRCSearch. Before
                // that capture, the commands do nothing.
                if (objcwActiveRationCardSearchView != null)
                {
                    // A reader must be chosen first. Its selected value, as a string, is passed to
                    // the connect call.
                    if (objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue == null)
                    {
                        commonStatic.MessageBoxInformation("Please Select Smart Card Reader");
                        return;
                    }
                    else
                    {
                        // If the connection fails, no card is read and no message is shown.
                        bool blnCon = objcwActiveRationCardSearchView.ConnectSmartCardPrinter(objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue.ToString());
                        if (blnCon)
                        {
                            string strCardNo = objcwActiveRationCardSearchView.GetSmartCardNoFromReader();
                            // An empty card number means nothing was read, and the lookup is
                            // skipped.
                            if (strCardNo != "")
                            {
                                RationCardGetbySmartCardNo(strCardNo);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error the search window is hidden before the error is reported, so the
                // dialog does not stay open over the message.
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name,
                                   ex.Message.ToString());
            }
        }

        #endregion

        #region "public Variable"

        /// <summary>
        /// Command for looking up an active card by the number typed in the search window's ration
        /// card box.
        /// </summary>
        public System.Windows.Input.ICommand cmdActiveRationCardGetData { get; private set; }

        /// <summary>
        /// Command for looking up an active card by the number typed in the old ration card box.
        /// </summary>
        public System.Windows.Input.ICommand cmdActiveRCGetbyOldRc { get; private set; }

        #endregion

        #region "Private Method"

        /// <summary>
        /// The window is taken from the event's OriginalSource only once. Later events keep the
        /// first instance, and the other handlers use that field.
        /// </summary>
        private void oncmdActiveRCSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwActiveRationCardSearchView == null)
                objcwActiveRationCardSearchView = (cwActiveRationCardSearchView)obj.OriginalSource;
        }

        /// <summary>
        /// Shows the search dialog when true and hides it when false. An error is reported rather
        /// than passed to the caller.
        /// </summary>
        private void ShowActiveRCSearchWindow(bool blnShow)
        {
            try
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name,
                                   ex.Message.ToString());
            }
        }

        private void oncmdMouseDoubleClickActiveRC(System.Windows.Input.MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj;
                    // The row under the mouse is checked only to confirm the click hit a real row.
                    // The data is then taken from the focused row.
                    TableView view = e.Source as TableView;
                    int rowhandle = view.GetRowHandleByMouseEventArgs(e);
                    if (rowhandle != GridControl.InvalidRowHandle)
                    {
                        // A negative focused handle, such as a group row, is ignored.
                        if (view.FocusedRowHandle >= 0)
                        {
                            object row = view.FocusedRow;
                            // The grid hands out rows wrapped in the DevExpress thread-safe proxy.
                            // The active card view row is that proxy's OriginalRow.
                            edmxActiveRationCardView data = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as edmxActiveRationCardView;
                            // The dialog is hidden before the lookup, and the lookup loads the
                            // card by its manual number as a typed search would.
                            ShowActiveRCSearchWindow(false);
                            isBusy = true;
                            RationCardGetbyManualRCNo(data.ManualRCNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name,
                                   ex.Message.ToString());
            }
            finally
            {
                // isBusy is cleared whether the lookup succeeds or throws.
                isBusy = false;
            }
        }

        /// <summary>
        /// this method get ration card from database by rationcardno
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdActiveRationCardGetData(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    // Only null is rejected here. An empty box passes this check and then fails
                    // the length check below with the wrong-number message.
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Ration card no.");
                        return;
                    }
                    // Typing 0 lists every active ration card in the search window instead of
                    // looking one up.
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                    }
                    else
                    {
                        // Only a 12-character entry is looked up. For example, 123456789012 is
                        // searched, while 12345 gets the wrong-number message. Length is checked
                        // before trimming, so surrounding spaces count toward the 12.
                        if (objcwActiveRationCardSearchView.txtRationCardNo.Text.Length == 12)
                        {
                            RationCardGetbyManualRCNo(objcwActiveRationCardSearchView.txtRationCardNo.Text.Trim());
                        }
                        else
                        {
                            // isBusy set here is cleared again by the finally block once the
                            // message is closed.
                            isBusy = true;
                            commonStatic.MessageBoxInformation("Rationcard No. is wrong.");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name,
                                   ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// this method get ration card from database by old rationcardno
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdActiveRCGetbyOldRc(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    // Unlike the ration card box, an empty old number is caught here with a
                    // prompt.
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == null || objcwActiveRationCardSearchView.txtOldRationCardNo.Text == string.Empty)
                    {
                        commonStatic.MessageBoxInformation("Please enter Old Ration card no.");
                        return;
                    }
                    // As with the ration card box, 0 lists all active cards.
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                    }
                    else
                    {
                        // Old numbers have no length rule. Any other non-empty text is trimmed and
                        // looked up.
                        isBusy = true;
                        RationCardGetbyOldRCNo(objcwActiveRationCardSearchView.txtOldRationCardNo.Text.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                   MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                   MethodBase.GetCurrentMethod().Name,
                                   ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Fetches the card's component data and then the active card record, both by manual
        /// number. Both calls are synchronous. The second call runs only when the first succeeds
        /// and returns at least one component row.
        /// </summary>
        private void RationCardGetbyManualRCNo(string strManualRCNo)
        {
            returndbmlStatus objreturndbmlStatus = new returndbmlStatus();
            returndbmlRationCardComponent result = new returndbmlRationCardComponent();
            returndbmlRationCard rReturndbmlRationCardResult = new returndbmlRationCard();

            // The screen is cleared before the lookup, so a failed search leaves the screen empty
            // and not showing the previous card.
            ClearAll();
            // The component reply is kept in a field, because SMSInsert later reads the applicant
            // name and mobile number from it.
            objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetByManualRCNo(strManualRCNo);

            result = objreturndbmlRationCardComponent;
            // A status of 1 is success, a status of 5 is shown as information instead of an error,
            // and any other status is shown as an error.
            if (result != null && result.objdbmlStatus.StatusId == 1)
            {
                // A successful reply with no component rows is treated as not found.
                if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    rReturndbmlRationCardResult = AgentFIC.ActiveRationCardGetByManualRCNo(strManualRCNo);

                    if (rReturndbmlRationCardResult != null && rReturndbmlRationCardResult.objdbmlStatus.StatusId == 1)
                    {
                        // The dialog closes only once both lookups succeed. On failure it stays
                        // open so another number can be tried.
                        ShowActiveRCSearchWindow(false);

                        // Both member collections are replaced with new instances. The second one
                        // starts empty and holds the members moved to the new card.
                        objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                        objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                        objreturndbmlRationCard = rReturndbmlRationCardResult;
                        if (objreturndbmlRationCardComponent.objdbmlMemberDetailView != null)
                        {
                            // The fetched members are copied into the main card collection when
                            // the reply includes member details.
                            GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlCard1MemberDetail);
                            objdbmlCard1MemberDetail = objdbmlCard1MemberDetail;
                        }
                        // Required lookup data is loaded on the first successful search only, and
                        // the flag stops later searches from loading it again.
                        if (IsLoadPreData)
                        {
                            LoadPreRequiredData();
                            IsLoadPreData = false;
                        }

                        #region "Ration Card"
                        // SetRationCardComponent runs after the members are copied, so it works on
                        // this search's data.
                        SetRationCardComponent();
                        #endregion

                        // The searched flags, the workflow, the focus message and the add actions
                        // are set only when the card has at least one member.
                        if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                        {
                            objucRationCard2.blnIsSearchedRC = true;
                            objucMember2.blnIsSearchedMember = true;
                            objucPresentAddress2.blnIsSearchedAddress = true;
                            foreach (dbmlMemberDetailView rowItem in objdbmlCard1MemberDetail)
                            {
                                // Each member is marked with RationCardId -1 and stamped with the
                                // current user and today's date for both create and update.
                                rowItem.RationCardId = -1;
                                rowItem.CreateId = SecurityInfoClient.UserId;
                                rowItem.CreateDate = DateTime.Now.Date;
                                rowItem.UpdateId = SecurityInfoClient.UserId;
                                rowItem.UpdateDate = DateTime.Now.Date;
                            }

                            // The workflow is reset for this business process, so the split starts
                            // from that process's workflow.
                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                            // Sends "ADD" on the "UserViewFocus" token through the MVVM Light
                            // messenger to any registered view.
                            Messenger.Default.Send<String>("ADD", "UserViewFocus");

                            // Puts the button bar into its add state.
                            objucButtonControl.EnableDisableActions("add");
                        }

                        // Whether or not members were found, the screen moves to add mode. Both
                        // member grids are enabled so members can be moved, and the detail
                        // controls are locked.
                        IsAddHeader = true;
                        IsEditHeader = false;
                        IsEnabledMainMemberGrid = true;
                        IsEnabledSplitMemberGrid = true;
                        objucRationCard2.EnabledControl = false;
                        objucPresentAddress2.EnabledControl = false;
                        objucPermanentAddress2.EnabledControl = false;
                        objucOldAddress2.EnabledControl = false;
                        objucMember2.IsEnabledEdit = false;
                        objucAttachment2.EnabledControl = false;
                        objucMemberAttachment.EnabledControl = false;
                        objucFICInspection2.IsEnabledEdit = false;
                        objucRationCard2.IsVisibleMemberPanel = Visibility.Hidden;
                        objucRationCard2.blnIsEdit = true;
                        objucPresentAddress2.blnIsEdit = true;
                        // The persist ids of the card, present address and member controls are all
                        // set to -1.
                        objucRationCard2.intPersistId = -1;
                        objucPresentAddress2.intPersistId = -1;
                        objucMember2.intPersistId = -1;
                    }
                    else
                    {
                        // The error text comes from the active card lookup's status when that
                        // reply exists.
                        commonStatic.MessageBoxError(rReturndbmlRationCardResult != null ? rReturndbmlRationCardResult.objdbmlStatus.Status : objreturndbmlStatus.objdbmlStatus.Status);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (result != null && result.objdbmlStatus.StatusId == 5)
            {
                commonStatic.MessageBoxInformation(result.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(result.objdbmlStatus.Status);
            }
        }

        /// <summary>
        /// Follows the same steps as RationCardGetbyManualRCNo, but both service calls look the
        /// card up by its old ration card number. The same screen state results.
        /// </summary>
        private void RationCardGetbyOldRCNo(string strOldRCNo)
        {
            returndbmlStatus objreturndbmlStatus = new returndbmlStatus();
            returndbmlRationCardComponent result = new returndbmlRationCardComponent();
            returndbmlRationCard rReturndbmlRationCardResult = new returndbmlRationCard();

            // The screen is cleared first here too, so a failed old-number search also empties the
            // screen.
            ClearAll();
            objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetByOldRCNo(strOldRCNo);

            result = objreturndbmlRationCardComponent;
            if (result != null && result.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    // The active card is fetched by old number only after the component lookup
                    // returns rows.
                    rReturndbmlRationCardResult = AgentFIC.ActiveRationCardGetByOldRCNo(strOldRCNo);

                    if (rReturndbmlRationCardResult != null && rReturndbmlRationCardResult.objdbmlStatus.StatusId == 1)
                    {
                        // As with the manual number, the dialog closes only after both lookups
                        // succeed.
                        ShowActiveRCSearchWindow(false);

                        objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                        objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                        objreturndbmlRationCard = rReturndbmlRationCardResult;
                        if (objreturndbmlRationCardComponent.objdbmlMemberDetailView != null)
                        {
                            GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlCard1MemberDetail);
                            objdbmlCard1MemberDetail = objdbmlCard1MemberDetail;
                        }
                        // The one-time load of required data is shared with the manual-number
                        // search through the same flag.
                        if (IsLoadPreData)
                        {
                            LoadPreRequiredData();
                            IsLoadPreData = false;
                        }

                        #region "Ration Card"
                        SetRationCardComponent();
                        #endregion

                        if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                        {
                            // When members exist, the searched flags are set and each member is
                            // restamped with -1 and today's date, as in the manual-number path.
                            objucRationCard2.blnIsSearchedRC = true;
                            objucMember2.blnIsSearchedMember = true;
                            objucPresentAddress2.blnIsSearchedAddress = true;
                            foreach (dbmlMemberDetailView rowItem in objdbmlCard1MemberDetail)
                            {
                                rowItem.RationCardId = -1;
                                rowItem.CreateId = SecurityInfoClient.UserId;
                                rowItem.CreateDate = DateTime.Now.Date;
                                rowItem.UpdateId = SecurityInfoClient.UserId;
                                rowItem.UpdateDate = DateTime.Now.Date;
                            }

                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                            Messenger.Default.Send<String>("ADD", "UserViewFocus");

                            objucButtonControl.EnableDisableActions("add");
                        }

                        // The screen enters the same add mode with the same locked controls and -1
                        // persist ids as the manual-number search.
                        IsAddHeader = true;
                        IsEditHeader = false;
                        IsEnabledMainMemberGrid = true;
                        IsEnabledSplitMemberGrid = true;
                        objucRationCard2.EnabledControl = false;
                        objucPresentAddress2.EnabledControl = false;
                        objucPermanentAddress2.EnabledControl = false;
                        objucOldAddress2.EnabledControl = false;
                        objucMember2.IsEnabledEdit = false;
                        objucAttachment2.EnabledControl = false;
                        objucMemberAttachment.EnabledControl = false;
                        objucFICInspection2.IsEnabledEdit = false;
                        objucRationCard2.IsVisibleMemberPanel = Visibility.Hidden;
                        objucRationCard2.blnIsEdit = true;
                        objucPresentAddress2.blnIsEdit = true;
                        objucRationCard2.intPersistId = -1;
                        objucPresentAddress2.intPersistId = -1;
                        objucMember2.intPersistId = -1;
                    }
                    else
                    {
                        commonStatic.MessageBoxError(rReturndbmlRationCardResult != null ? rReturndbmlRationCardResult.objdbmlStatus.Status : objreturndbmlStatus.objdbmlStatus.Status);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (result != null && result.objdbmlStatus.StatusId == 5)
            {
                // A status of 5 is shown as information, as in the manual-number search.
                commonStatic.MessageBoxInformation(result.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(result.objdbmlStatus.Status);
            }
        }

        #endregion
    }
}
