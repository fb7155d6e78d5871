/*
 * Sets up this view model from its navigation parameters, lets the user pick an active ration card
 * (by smart card, card number, old card number or grid double click), and sends a status SMS to
 * the applicant after a workflow action. Every card lookup ends the same way. With status 1 and at
 * least one component row, the result goes into objreturndbmlRationCardComponent, the search
 * window closes, controls switch to add mode and focus is requested through the messenger. The SMS
 * path starts in SendSMSSubmitDoc, which makes an asynchronous template lookup. Its completion
 * handler stores the template in objreturndbmlSMS, and SMSInsert then builds and inserts one log
 * row. OnNavigatedTo must run first, because it sets intBusinessProcessId and strSMSTitle, which
 * both paths read.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Regions;
using FICModule.Views;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using Common;
using System.Windows;
using FICModule.ChildWindow;
using LodingWindow;

#region ESPDS
using Common.SmartePDSService;
using Common.CustomControls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.WCFDataServiceRefrence;
using System.ComponentModel.DataAnnotations;
#endregion

namespace FICModule.ViewModels
{
    public partial class PartialSurrenderApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region INavigationAware

        /// <summary>
        /// Reads the navigation parameters and prepares the view; nothing happens when
        /// BusinessProcessId is missing or empty.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            int i = 0;
            string id = navigationContext.Parameters["BusinessProcessId"];

            if ((!string.IsNullOrEmpty(id)))
            {
                // TryParse leaves i at 0 for non-numeric text, so "abc" is looked up as business
                // process 0; the same i feeds both lookups below.
                int.TryParse(id, out i);
                intBusinessProcessId = i;
                // A missing or empty DocId gives 0, which later skips the acknowledgement load;
                // any other value goes through Convert.ToInt32, which throws on non-numeric text.
                intNavAckNo = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);

                //Fetch Business Process View
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(itm => itm.BusinessProcessId == i);
                // SMSInsert reuses this SMS title in every message text, so SMS sending depends on
                // this navigation having run first.
                strSMSTitle = commonStatic.dbmlBusinessProcessList.FirstOrDefault(itm => itm.BusinessProcessId == i).SMSTitle;
                // Titles are chosen in order. When both are present the result is "Hindi /
                // English", e.g. ViewTitleHindi "A" and ViewTitle "B" give "A / B". Next comes
                // either title alone, and BusinessProcessName is the last fallback.
                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi);
                }
                else if (!string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = CurrentItem.BusinessProcessName;
                }
                // Announces CurrentItem explicitly so views bound to it refresh after the lookup
                // above.
                RaisePropertyChanged("CurrentItem");
                // Both tab captions are fixed strings, set on every navigation regardless of the
                // business process.
                SurrenderTabTitle = "Transfer Detail";
                SurrenderMemberTabTitle = "Transfer Out Members";

                // Commands are rebuilt on every navigation that carries an id.
                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands
                // The acknowledgement lookup runs only when the tracking control exists and DocId
                // parsed to a positive number; DocId 0 leaves the form empty for a new search.
                if (objucTrack != null && intNavAckNo > 0)
                {
                    GetRCDeatilByAckId();
                }
            }
        }

        /// <summary>
        /// Chooses which SMS template to request, based on the workflow type and the current
        /// ActionId; the actual send happens later in SMSLogGetByBPIdDocIdSMSNoCompleted and
        /// SMSInsert.
        /// </summary>
        public void SendSMSSubmitDoc()
        {
            try
            {
                // A loaded card with a non-zero RationCardId and a header is required; otherwise
                // no SMS is requested and nothing is shown.
                if (objucRationCardDetail.rowRCComponentView != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0 && objucRationCardDetail.rowRCHeader != null)
                {
                    // The workflow type comes from the workflow whose id matches the first
                    // activity's WorkFlowId. PropertyId must have a value, or .Value throws and
                    // the catch shows the message.
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    // Forward and Approve share one branch: a create-type workflow requests the
                    // acknowledgement SMS and a card-instruction-type workflow requests the
                    // approval SMS. Reject sends only for the card-instruction type.
                    if (ActionId != null && (ActionId == Common.CommonHardCodeFunctions.GetForwardStatus() || ActionId == Common.CommonHardCodeFunctions.GetApproveStatus()))
                    {
                        //Create Work Flow Type
                        if (intWFTypeId == Common.CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            // The lookup is asynchronous and the template list arrives in
                            // SMSLogGetByBPIdDocIdSMSNoCompleted, so this method returns before
                            // any SMS is logged.
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCardDetail.rowRCComponentView.RationCardId, Common.CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }

                        //Card Instruction Work Flow Type
                        if (intWFTypeId == Common.CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCardDetail.rowRCComponentView.RationCardId, Common.CommonHardCodeFunctions.GetSMSToApplicantForArroveApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                    }
                    else if (ActionId != null && (ActionId == Common.CommonHardCodeFunctions.GetRejectStatus()))
                    {
                        //Card Instruction Work Flow Type (Reject)
                        if (intWFTypeId == Common.CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCardDetail.rowRCComponentView.RationCardId, Common.CommonHardCodeFunctions.GetSMSToApplicantForRejectApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are shown as plain information messages, unlike the other handlers,
                // which report through ExceptionHandleClass.
                commonStatic.MessageBoxInformation(ex.Message);
            }
        }

        /// <summary>
        /// Builds one SMS log row from the template in objreturndbmlSMS and the loaded card, then
        /// sends it through SMSLogInsert. Only the first template in the list is read, and its
        /// SMSNo decides which text is used.
        /// </summary>
        private void SMSInsert()
        {
            try
            {
                // An empty template list, or a first template whose SMSNo is 0, sends nothing and
                // shows nothing.
                if (objreturndbmlSMS.objdbmlSMS.Count > 0)
                {
                    // Both timestamps take the server date, so send and out times match each other
                    // and the server clock rather than the client's.
                    DateTime Now = Agent.GetServerDate();
                    ObservableCollection<dbmlSMSLog> objdbmlSMSLog = new ObservableCollection<dbmlSMSLog>(); dbmlSMSLog rowSMSLog = new dbmlSMSLog();
                    ObservableCollection<dbmlSMS> objdbmlSMS = new ObservableCollection<dbmlSMS>();
                    int SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;

                    //Status SMS functionality
                    if (objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo != 0)
                    {
                        rowSMSLog.SMSLogId = 0;
                        rowSMSLog.BPId = intBusinessProcessId;
                        rowSMSLog.DocId = objucRationCardDetail.rowRCComponentView.RationCardId;
                        // DocId and DocDetailId both carry the RationCardId.
                        rowSMSLog.DocDetailId = objucRationCardDetail.rowRCComponentView.RationCardId;
                        rowSMSLog.SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;
                        rowSMSLog.SMSNatureId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNatureId;
                        rowSMSLog.SMSPriorityId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSPriorityId;
                        // ApplicationDate is converted once here; only the acknowledgement text
                        // uses it, formatted as dd/MM/yyyy.
                        DateTime CreatedDate = Convert.ToDateTime(objucRationCardDetail.rowRCComponentView.ApplicationDate);
                        rowSMSLog.OutSend = "Out";
                        rowSMSLog.Flag = "SMS";

                        rowSMSLog.SendDateTime = Now;
                        rowSMSLog.OutDateTime = Now;

                        //SMS To Applicant For Ack No & App Date
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == Common.CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate())
                        {
                            // strSMSTitle comes from OnNavigatedTo, and the acknowledgement number
                            // from the card header, which SendSMSSubmitDoc required to be present.
                            rowSMSLog.SMSMSG = " Dear, " + objucRationCardDetail.rowRCComponentView.ApplicantName + " We have received your application for " + strSMSTitle + " Received on " + CreatedDate.ToString("dd/MM/yyyy") + " With Acknowledgement No. " + objucRationCardDetail.rowRCHeader.AcknowledgementNo;
                            if (objucRationCardDetail.rowRCComponentView.MobileNo != null && objucRationCardDetail.rowRCComponentView.MobileNo.Length == 10)
                            {
                                // Convert.ToDecimal throws on a 10-character value that is not
                                // numeric, and that ends in the handler at the bottom of this
                                // method.
                                rowSMSLog.MobileNo = Convert.ToDecimal(objucRationCardDetail.rowRCComponentView.MobileNo);
                                rowSMSLog.Email = objucRationCardDetail.rowRCComponentView.EmailId;
                                objdbmlSMSLog.Add(rowSMSLog);
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                // The template list is replaced with an empty collection before
                                // the insert, so the request carries only the log row. The Count >
                                // 0 checks of the later branches then fail, so at most one log row
                                // is inserted per call.
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                dbmlStatus objStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                // A status of 1 counts as success and needs no message; any other
                                // status is shown as an error.
                                if (objStatus != null && objStatus.StatusId == 1)
                                {
                                    //Do Nothing
                                }
                                else { commonStatic.MessageBoxError(objStatus.Status); }
                            }
                        }

                        //SMS To Applicant For Arrove App
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == Common.CommonHardCodeFunctions.GetSMSToApplicantForArroveApp())
                        {
                            rowSMSLog.SMSMSG = " Dear, " + objucRationCardDetail.rowRCComponentView.ApplicantName + " for " + strSMSTitle + " has been approved.";
                            if (objucRationCardDetail.rowRCComponentView.MobileNo != null && objucRationCardDetail.rowRCComponentView.MobileNo.Length == 10)
                            {
                                rowSMSLog.MobileNo = Convert.ToDecimal(objucRationCardDetail.rowRCComponentView.MobileNo);
                                rowSMSLog.Email = objucRationCardDetail.rowRCComponentView.EmailId;
                                objdbmlSMSLog.Add(rowSMSLog);
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                dbmlStatus objStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objStatus != null && objStatus.StatusId == 1)
                                {
                                    //Do Nothing
                                }
                                else { commonStatic.MessageBoxError(objStatus.Status); }
                            }
                        }

                        //SMS To Applicant For Reject App
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == Common.CommonHardCodeFunctions.GetSMSToApplicantForRejectApp())
                        {
                            rowSMSLog.SMSMSG = " Dear, " + objucRationCardDetail.rowRCComponentView.ApplicantName + " for " + strSMSTitle + " has been Rejected.";
                            if (objucRationCardDetail.rowRCComponentView.MobileNo != null && objucRationCardDetail.rowRCComponentView.MobileNo.Length == 10)
                            {
                                rowSMSLog.MobileNo = Convert.ToDecimal(objucRationCardDetail.rowRCComponentView.MobileNo);
                                rowSMSLog.Email = objucRationCardDetail.rowRCComponentView.EmailId;
                                objdbmlSMSLog.Add(rowSMSLog);
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                dbmlStatus objStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objStatus != null && objStatus.StatusId == 1)
                                {
                                    //Do Nothing
                                }
                                else { commonStatic.MessageBoxError(objStatus.Status); }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Completion handler for the template lookup started in SendSMSSubmitDoc; it runs after
        /// that method has returned.
        /// </summary>
        private void SMSLogGetByBPIdDocIdSMSNoCompleted(object sender, SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs e)
        {
            try
            {
                // Reading e.Result on a generated WCF event-args object throws when the call
                // failed, so transport errors end in the catch below.
                returndbmlSMS objreturndbmlSMSTemp = e.Result;
                if (objreturndbmlSMSTemp != null && objreturndbmlSMSTemp.objdbmlStatus.StatusId == 1)
                {
                    // The template is stored before SMSInsert is called, because SMSInsert reads
                    // the field, not a parameter.
                    objreturndbmlSMS = objreturndbmlSMSTemp;
                    SMSInsert();
                }
                else { commonStatic.MessageBoxError(objreturndbmlSMSTemp.objdbmlStatus.Status); }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Ration Card Search Command

        /// <summary>
        /// Command that reads the card number from a smart card reader in the search window; only
        /// this class can assign it.
        /// </summary>
        public ICommand cmdActiveRCReadSmartCardData { get; private set; }

        /// <summary>
        /// Reads the card number from the selected reader and loads the matching card. It does
        /// nothing until oncmdActiveRCSearch has captured the search window.
        /// </summary>
        private void oncmdActiveRCReadSmartCardData(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    // A reader must be chosen in the combo box. Its selected value is passed as
                    // the reader name to ConnectSmartCardPrinter, and a false result ends the
                    // command with no message.
                    if (objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue == null) { commonStatic.MessageBoxInformation("Please Select Smart Card Reader"); return; }
                    if (objcwActiveRationCardSearchView.ConnectSmartCardPrinter(objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue.ToString()))
                    {
                        string StrSmartCardNo = objcwActiveRationCardSearchView.GetSmartCardNoFromReader();
                        // An empty card number ends the command silently.
                        if (StrSmartCardNo != "")
                        {
                            RationCardGetbySmartcardNo(StrSmartCardNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any failure the search window is hidden before the error is reported.
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads a card by smart card number on a BackgroundWorker, so the service call does not
        /// block the UI thread; the result is applied in RunWorkerCompleted.
        /// </summary>
        private void RationCardGetbySmartcardNo(string strSmartCardNo)
        {
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = new returndbmlRationCardComponent();
            // ClearAll runs on the calling thread before the worker starts, so its reset happens
            // before any result can be applied.
            ClearAll();

            BackgroundWorker bw2 = new BackgroundWorker();
            // DoWork runs on a pool thread and only writes the captured local; UI state is touched
            // only in the completed handler.
            bw2.DoWork += (_sendr, _ee) =>
            {
                try
                {
                    objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetBySmartCardNo(strSmartCardNo);
                }
                catch (Exception ex)
                {
                    // If the call throws, the local keeps the empty instance created above and
                    // AgentFIC is reset; the completed handler still runs afterwards.
                    ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                    AgentFIC.reset();
                }
            };
            // When the worker is started from the UI thread, RunWorkerCompleted runs back on it,
            // so bound properties and controls can be updated here.
            bw2.RunWorkerCompleted += (_sendr, _ee) =>
            {
                try
                {
                    LoadingClass.HideLoading();
                    // Status 1 with at least one component row loads the card, and status 1 with
                    // no rows shows "Record not found.". Status 5 is shown as information and
                    // other statuses as errors; both reset AgentFIC.
                    if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 1)
                    {
                        if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                        {
                            ShowActiveRCSearchWindow(false);
                            // The stored component set is replaced only after both checks pass.
                            objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                            // The add-mode flags are set after DisableControl and the workflow
                            // setup for intBusinessProcessId, so they are the values in effect
                            // when this block ends.
                            DisableControl();
                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                            EnabledControl = true;
                            IsAddHeader = true;
                            EnabledControlSurrenderType = true;
                            IsEditHeader = false;
                            // Pre-required data loads only on the first successful search; the
                            // flag is then cleared so later searches skip it.
                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }
                            SetActiveRationCard();
                            // Sends "ADD" to recipients registered with the "UserViewFocus" token,
                            // then switches the button bar to its add state.
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("ADD", "UserViewFocus");
                            objucButtonControl.EnableDisableActions("add");
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Record not found.");
                        }
                    }
                    else if (objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 5)
                    {
                        commonStatic.MessageBoxInformation(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                        AgentFIC.reset();
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                        AgentFIC.reset();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                    AgentFIC.reset();
                }
            };
            bw2.RunWorkerAsync();
        }

        public ICommand cmdActiveRationCardGetData { get; private set; }
        public ICommand cmdActiveRCGetbyOldRc { get; private set; }

        /// <summary>
        /// Shows or hides the search window; if it has not been captured yet, the null access is
        /// caught and reported instead of thrown.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Same flow as RationCardGetbySmartcardNo, keyed by the card's numeric id instead of a
        /// smart card number.
        /// </summary>
        private void RationCardGetbyRCId(int intRCId)
        {
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = new returndbmlRationCardComponent();
            ClearAll();

            BackgroundWorker bw2 = new BackgroundWorker();
            bw2.DoWork += (_sendr, _ee) =>
            {
                try
                {
                    objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetByRCId(intRCId);
                }
                catch (Exception ex)
                {
                    ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                    AgentFIC.reset();
                }
            };
            bw2.RunWorkerCompleted += (_sendr, _ee) =>
            {
                try
                {
                    LoadingClass.HideLoading();
                    if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 1)
                    {
                        if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                        {
                            ShowActiveRCSearchWindow(false);
                            objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                            DisableControl();
                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                            EnabledControl = true;
                            IsAddHeader = true;
                            EnabledControlSurrenderType = true;
                            IsEditHeader = false;
                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }
                            SetActiveRationCard();
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("ADD", "UserViewFocus");
                            objucButtonControl.EnableDisableActions("add");
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Record not found.");
                        }
                    }
                    else if (objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 5)
                    {
                        commonStatic.MessageBoxInformation(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                        AgentFIC.reset();
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                        AgentFIC.reset();
                    }
                }
                catch (Exception ex)
                {
                    ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                    AgentFIC.reset();
                }
            };
            bw2.RunWorkerAsync();
        }

        /// <summary>
        /// Loads a card by its manual card number synchronously on the calling thread, with the
        /// same status handling as the worker-based lookups. Here, status 5 and other failures do
        /// not reset AgentFIC.
        /// </summary>
        private void RationCardGetbyManualRCNo(string strManualRCNo)
        {
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = new returndbmlRationCardComponent();
            ClearAll();

            // This call blocks the UI thread until the service answers.
            objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetByManualRCNo(strManualRCNo);
            if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                {
                    ShowActiveRCSearchWindow(false);
                    objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                    DisableControl();
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    EnabledControl = true;
                    IsAddHeader = true;
                    EnabledControlSurrenderType = true;
                    IsEditHeader = false;
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    SetActiveRationCard();

                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    objucButtonControl.EnableDisableActions("add");
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 5)
            {
                commonStatic.MessageBoxInformation(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
            }
        }

        /// <summary>
        /// Synchronous counterpart of the manual number lookup, keyed by the old card number.
        /// </summary>
        private void RationCardGetbyOldRCNo(string strOldRCNo)
        {
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = new returndbmlRationCardComponent();
            ClearAll();

            objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetByOldRCNo(strOldRCNo);
            if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                {
                    ShowActiveRCSearchWindow(false);
                    objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                    DisableControl();
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    EnabledControl = true;
                    IsAddHeader = true;
                    EnabledControlSurrenderType = true;
                    IsEditHeader = false;
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    SetActiveRationCard();
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    objucButtonControl.EnableDisableActions("add");
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 5)
            {
                commonStatic.MessageBoxInformation(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
            }
        }

        /// <summary>
        /// Captures the search window from the event's OriginalSource the first time only. Later
        /// events keep the first instance, and a source of another type makes the cast throw.
        /// </summary>
        private void oncmdActiveRCSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwActiveRationCardSearchView == null)
                objcwActiveRationCardSearchView = (cwActiveRationCardSearchView)obj.OriginalSource;
        }

        /// <summary>
        /// Handles a double click on a grid row in the search window by loading the focused row's
        /// card by its manual number.
        /// </summary>
        private void oncmdMouseDoubleClickActiveRC(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj;
                    TableView view = e.Source as TableView;
                    // InvalidRowHandle means the click was not on a data row, and DevExpress group
                    // rows have negative handles, so both are ignored.
                    int rowHandle = view.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != GridControl.InvalidRowHandle && view.FocusedRowHandle >= 0)
                    {
                        var row = view.FocusedRow;
                        // The focused row arrives wrapped in a DevExpress thread-safe proxy used
                        // by asynchronous data sources; OriginalRow unwraps it to the underlying
                        // active card view row.
                        var obj1 = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row).OriginalRow as edmxActiveRationCardView;
                        // The window is hidden before the lookup, and a successful lookup hides it
                        // again.
                        ShowActiveRCSearchWindow(false);
                        isBusy = true;
                        RationCardGetbyManualRCNo(obj1.ManualRCNo);
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // The manual number lookup is synchronous, so it has finished by the time isBusy
                // is cleared here.
                isBusy = false;
            }
        }

        /// <summary>
        /// Card number search: empty input asks for a number, "0" lists all active cards in the
        /// window, a 12-character entry is looked up, and any other length is rejected with a
        /// message.
        /// </summary>
        private void oncmdActiveRationCardGetData(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == null || objcwActiveRationCardSearchView.txtRationCardNo.Text == string.Empty) { commonStatic.MessageBoxInformation("Please enter Ration card no."); return; }
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                    }
                    else
                    {
                        // The length is measured before Trim, so spaces count toward the 12
                        // characters, but the trimmed text is what gets looked up.
                        if (objcwActiveRationCardSearchView.txtRationCardNo.Text.Length == 12)
                        {
                            isBusy = true;
                            RationCardGetbyManualRCNo(objcwActiveRationCardSearchView.txtRationCardNo.Text.Trim());
                        }
                        else
                        {
                            isBusy = true;
                            commonStatic.MessageBoxInformation("Ration card No. is Wrong");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Old card number search with the same empty and "0" handling as the card number search,
        /// but any other value is looked up with no length check.
        /// </summary>
        private void oncmdActiveRCGetbyOldRc(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == null || objcwActiveRationCardSearchView.txtOldRationCardNo.Text == string.Empty) { commonStatic.MessageBoxInformation("Please enter Old Ration card no."); return; }
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == Convert.ToString(0))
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
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // isBusy is cleared on every path, including the early return inside the try.
                isBusy = false;
            }
        }

        #endregion
    }
}
