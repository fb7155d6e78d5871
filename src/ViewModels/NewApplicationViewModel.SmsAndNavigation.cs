/*
 * Records an outgoing SMS for a ration card application and handles Prism navigation for the
 * new-application view. A completed service lookup stores the SMS template result in
 * objreturndbmlSMS and calls SMSInsert. SMSInsert builds one log entry from the current ration
 * card row and member mobile number, then submits it through Agent.SMSLogInsert. OnNavigatedTo
 * reads BusinessProcessId and DocId from the navigation parameters and sets CurrentItem, the SMS
 * title and the view title. It then rebuilds the commands and may start loading a ration card.
 * SMSInsert reads strSMSTitle and intBusinessProcessId, which are set during navigation, so
 * navigation has to happen before any SMS is logged.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Microsoft.Practices.Prism.Regions;
using Common.SmartePDSService;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using FICModule.ChildWindow;
using DevExpress.Xpf.Core;
using Common.CustomControls;
using DevExpress.Xpf.Grid;
using Common.ServiceAgent.MasterWCFAgent;
using Microsoft.Practices.Prism.Regions;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;


namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Builds at most one SMS log entry from the first template in objreturndbmlSMS and submits
        /// it with a synchronous Agent call. Any exception, including one thrown by that call, is
        /// caught and shown with this method's name.
        /// </summary>
        private void SMSInsert()
        {
            try
            {
                // When the lookup returned no templates there is nothing to log.
                if (objreturndbmlSMS.objdbmlSMS.Count > 0)
                {
                    // The server's date is used for both SendDateTime and OutDateTime, so the log
                    // does not depend on the client clock.
                    DateTime dtServer = this.Agent.GetServerDate();

                    ObservableCollection<dbmlSMSLog> lstdbmlSMSLog = new ObservableCollection<dbmlSMSLog>();
                    // One log object is filled by whichever branch matches; the list sent to the
                    // service ends up holding just that one entry.
                    dbmlSMSLog objdbmlSMSLog = new dbmlSMSLog();

                    ObservableCollection<dbmlSMS> NewSMS = new ObservableCollection<dbmlSMS>();

                    // A first template whose SMSNo is 0 is skipped entirely and nothing is logged.
                    if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo != 0)
                    {
                        objdbmlSMSLog.SMSLogId = 0;
                        objdbmlSMSLog.BPId = this.intBusinessProcessId;
                        // DocId and DocDetailId both receive the ration card id.
                        objdbmlSMSLog.DocId = objucRationCard.rowRationCard.RationCardId;
                        objdbmlSMSLog.DocDetailId = objucRationCard.rowRationCard.RationCardId;
                        objdbmlSMSLog.SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;
                        objdbmlSMSLog.SMSNatureId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNatureId;
                        objdbmlSMSLog.SMSPriorityId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSPriorityId;
                        // The application date is only used in the acknowledgement text, formatted
                        // as two-digit day, two-digit month and four-digit year.
                        DateTime dAppDate = Convert.ToDateTime(objucRationCard.rowRationCard.ApplicationDate);
                        objdbmlSMSLog.OutSend = "Out";
                        objdbmlSMSLog.Flag = "SMS";
                        objdbmlSMSLog.SendDateTime = dtServer;
                        objdbmlSMSLog.OutDateTime = dtServer;

                        // The message kind is chosen by comparing the template's SMSNo with the
                        // fixed numbers from CommonHardCodeFunctions; this branch is the
                        // acknowledgement.
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate())
                        {
                            //Applicant
                            objdbmlSMSLog.SMSMSG = " Dear, " + objucRationCard.rowRationCard.ApplicantName + " We have received your application for " + strSMSTitle + " Received on " + dAppDate.ToString("dd/MM/yyyy") + " With Acknowledgement No. " + objucRationCard.rowRationCard.AcknowledgementId;
                            // When IsHOFMobileSearch is true, the ration card's own ZZMobileNo is
                            // preferred and taken here without a length check; the member's
                            // head-of-family number is used only when ZZMobileNo is null.
                            if (IsHOFMobileSearch == true)
                            {
                                if (objucRationCard.rowRationCard.ZZMobileNo != null)
                                {
                                    objdbmlSMSLog.MobileNo = Convert.ToDecimal(objucRationCard.rowRationCard.ZZMobileNo);
                                }
                                if (objucRationCard.rowRationCard.ZZMobileNo == null)
                                {
                                    // Only a ten-character number is converted; anything else
                                    // records 0. For example, "0123456789" becomes the decimal
                                    // 123456789 and "98765" gives 0.
                                    if (objucMember.strHOFMobileNo != null && objucMember.strHOFMobileNo.Length == 10)
                                    {
                                        objdbmlSMSLog.MobileNo = Convert.ToDecimal(objucMember.strHOFMobileNo);
                                    }
                                    else
                                    {
                                        objdbmlSMSLog.MobileNo = 0;
                                    }
                                }
                            }
                            else //APP
                            {
                                // If objucMember is null, MobileNo is not assigned in this branch
                                // and keeps whatever value the new log object started with.
                                if (objucMember != null)
                                {
                                    if (objucMember.strHOFMobileNo != null && objucMember.strHOFMobileNo.Length == 10)
                                    {
                                        objdbmlSMSLog.MobileNo = Convert.ToDecimal(objucMember.strHOFMobileNo);
                                    }
                                    else
                                    {
                                        objdbmlSMSLog.MobileNo = 0;
                                    }
                                }
                            }
                            objdbmlSMSLog.Email = objucRationCard.rowRationCard.ZZEmailId;
                            lstdbmlSMSLog.Add(objdbmlSMSLog);
                            // The log list is attached, and objdbmlSMS is replaced by the empty
                            // NewSMS so the payload carries only the log. This also makes the
                            // Count checks of the later branches false, so only one branch runs
                            // per call.
                            objreturndbmlSMS.objdbmlSMSLog = lstdbmlSMSLog;
                            objreturndbmlSMS.objdbmlSMS = NewSMS;

                            // Any StatusId other than 1 is shown to the user as an error.
                            dbmlStatus statusSMS = this.Agent.SMSLogInsert(objreturndbmlSMS);
                            if (statusSMS == null || statusSMS.StatusId != 1)
                            {
                                commonStatic.MessageBoxError(statusSMS.Status);
                            }
                        }


                        // Approval message; the mobile selection matches the acknowledgement
                        // branch except for the ZZMobileNo rule noted below.
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForArroveApp())
                        {
                            //Applicant
                            objdbmlSMSLog.SMSMSG = " Dear, " + objucRationCard.rowRationCard.ApplicantName + " for " + this.strSMSTitle + " has been approved.";


                            if (IsHOFMobileSearch == true)
                            {
                                // Unlike the acknowledgement branch, ZZMobileNo must be exactly
                                // ten characters here, otherwise 0 is recorded; there is no
                                // fallback to the member's number.
                                if (objucRationCard.rowRationCard.ZZMobileNo != null && objucRationCard.rowRationCard.ZZMobileNo.Length == 10)
                                {
                                    objdbmlSMSLog.MobileNo = Convert.ToDecimal(objucRationCard.rowRationCard.ZZMobileNo);
                                }
                                else
                                {
                                    objdbmlSMSLog.MobileNo = 0;
                                }
                            }
                            else //APP
                            {
                                if (objucMember != null)
                                {
                                    if (objucMember.strHOFMobileNo != null && objucMember.strHOFMobileNo.Length == 10)
                                    {
                                        objdbmlSMSLog.MobileNo = Convert.ToDecimal(objucMember.strHOFMobileNo);
                                    }
                                    else
                                    {
                                        objdbmlSMSLog.MobileNo = 0;
                                    }
                                }
                            }
                            objdbmlSMSLog.Email = objucRationCard.rowRationCard.ZZEmailId;
                            lstdbmlSMSLog.Add(objdbmlSMSLog);
                            objreturndbmlSMS.objdbmlSMSLog = lstdbmlSMSLog;
                            objreturndbmlSMS.objdbmlSMS = NewSMS;
                            dbmlStatus statusSMS = this.Agent.SMSLogInsert(objreturndbmlSMS);
                            if (statusSMS == null || statusSMS.StatusId != 1)
                            {
                                commonStatic.MessageBoxError(statusSMS.Status);
                            }
                        }

                        // Rejection message, built with the same mobile and submit steps as the
                        // approval branch.
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForRejectApp())
                        {
                            //To Applicant
                            objdbmlSMSLog.SMSMSG = " Dear, " + objucRationCard.rowRationCard.ApplicantName + " for " + strSMSTitle + " has been Rejected.";


                            if (IsHOFMobileSearch == true)
                            {
                                if (objucRationCard.rowRationCard.ZZMobileNo != null && objucRationCard.rowRationCard.ZZMobileNo.Length == 10)
                                {
                                    objdbmlSMSLog.MobileNo = Convert.ToDecimal(objucRationCard.rowRationCard.ZZMobileNo);
                                }
                                else
                                {
                                    objdbmlSMSLog.MobileNo = 0;
                                }
                            }
                            else //APP
                            {
                                if (objucMember != null)
                                {
                                    if (objucMember.strHOFMobileNo != null && objucMember.strHOFMobileNo.Length == 10)
                                    {
                                        objdbmlSMSLog.MobileNo = Convert.ToDecimal(objucMember.strHOFMobileNo);
                                    }
                                    else
                                    {
                                        objdbmlSMSLog.MobileNo = 0;
                                    }
                                }
                            }
                            objdbmlSMSLog.Email = objucRationCard.rowRationCard.ZZEmailId;
                            lstdbmlSMSLog.Add(objdbmlSMSLog);
                            objreturndbmlSMS.objdbmlSMSLog = lstdbmlSMSLog;
                            objreturndbmlSMS.objdbmlSMS = NewSMS;
                            dbmlStatus statusSMS = this.Agent.SMSLogInsert(objreturndbmlSMS);
                            if (statusSMS == null || statusSMS.StatusId != 1)
                            {
                                commonStatic.MessageBoxError(statusSMS.Status);
                            }
                        }



                    }
                }
            }
            catch (Exception ex)
            {
                //log error
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Completion handler for the asynchronous SMS log lookup. The result is stored in the
        /// field before SMSInsert is called because SMSInsert reads it from there.
        /// </summary>
        private void SMSLogGetByBPIdDocIdSMSNoCompleted(object sender, SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs e)
        {

            try
            {
                returndbmlSMS objReturn;
                objReturn = e.Result;
                // StatusId 1 is the only status treated as success; any other result shows the
                // returned status text.
                if (objReturn != null && objReturn.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlSMS = objReturn;
                    SMSInsert();
                }
                else
                {
                    commonStatic.MessageBoxError(objReturn.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                //log error
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// The view listens on this request; ConfirmNavigationRequest raises it to show the
        /// confirmation prompt.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }

        /// <summary>
        /// When true, leaving the view asks the user first; the setter raises a change notification
        /// so bound controls update.
        /// </summary>
        public bool ConfirmNavigation
        {
            get
            { return this._confirmNavigation; }

            set
            {
                this._confirmNavigation = value;
                this.RaisePropertyChanged(() => this.ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before navigating away. With confirmation on, the user's answer is
        /// passed to the continuation. With it off, navigation continues at once with true.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (this.ConfirmNavigation)
            {
                this.navigationInteractionRequest.Raise(
                    new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    c => continuationCallback(c.Confirmed));
            }
            else
                continuationCallback(true);
        }

        /// <summary>
        /// Lets Prism reuse this instance only when CurrentItem is set and its BusinessProcessId
        /// equals the requested one. Convert.ToInt32 returns 0 for a null string, so a missing
        /// parameter matches only process id 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool isRightView = false;

            string id = navigationContext.Parameters["BusinessProcessId"];

            if (this.CurrentItem != null)
            {
                if (this.CurrentItem.BusinessProcessId == Convert.ToInt32(id))
                {
                    isRightView = true;
                }
            }
            return isRightView;
        }
        /// <summary>
        /// Nothing is saved or released on leaving; the fields set in OnNavigatedTo stay until the
        /// next navigation.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        public void OnNavigatedTo(NavigationContext navigationContext)
        {

            string id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                int intBizId;
                // TryParse leaves 0 when the id is not numeric.
                Int32.TryParse(id, out intBizId);
                intBusinessProcessId = intBizId;
                // A missing or empty DocId gives 0, which later means no ration card is loaded.
                intNavRationCardId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                // The SMS title is stored for later use in the message text that SMSInsert builds.
                this.strSMSTitle = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id)).SMSTitle;


            }
            // The Hindi and English titles are joined as "Hindi / English" when both exist.
            // Otherwise the non-empty one is used, and BusinessProcessName is the fallback.
            // Without a BusinessProcessId, CurrentItem from the previous navigation supplies the
            // title.
            if (!String.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi) && !String.IsNullOrEmpty(this.CurrentItem.ViewTitle))
            {
                ViewTitle = Convert.ToString(this.CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(this.CurrentItem.ViewTitle);
            }
            else
            {
                ViewTitle = !string.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi) ? Convert.ToString(this.CurrentItem.ViewTitleHindi) : !string.IsNullOrEmpty(this.CurrentItem.ViewTitle) ? Convert.ToString(this.CurrentItem.ViewTitle) : this.CurrentItem.BusinessProcessName;
            }

            this.RaisePropertyChanged("CurrentItem");
            // The commands are recreated on every navigation to this view.
            InitializeCommands();
            // Bindings made before this read the new commands (only those: isBusy does not notify).
            foreach (System.Reflection.PropertyInfo command in GetType().GetProperties().Where(p => typeof(System.Windows.Input.ICommand).IsAssignableFrom(p.PropertyType)))
            {
                RaisePropertyChanged(command.Name);
            }
            // A ration card is loaded only when objucTrack exists and DocId was positive. isBusy
            // is set before the asynchronous call. The id is then reset to 0, so a later
            // navigation without BusinessProcessId, which skips reading DocId, does not reload the
            // same card.
            if (this.objucTrack != null && intNavRationCardId > 0)
            {
                this.isBusy = true;
                AgentFIC.RationCardGetByRationCardId(intNavRationCardId, RationCardGetByRationCardIdCompleted);
                intNavRationCardId = 0;
            }
        }
    }
}
