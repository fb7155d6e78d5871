/*
 * Adds tab-visibility logic and SMS requests to the modification view model after a workflow
 * action. BPWiseInspectionTabVisibility shows the modification tab only for the two modify
 * business processes. SendSMSSubmitDoc reads shared view-model state: the loaded ration card, the
 * workflow lists, ActionId, intBusinessProcessId and the modification-type control. From that
 * state it picks which SMS numbers to request through Agent.SMSLogGetByBPIdDocIdSMSNo, keyed by
 * business process and the first ration card's id. Every request hands its result to
 * SMSLogGetByBPIdDocIdSMSNoCompleted.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Common;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using FICModule.ChildWindow;
using Common.SmartePDSService;
using Common.ServiceAgent.MasterWCFAgent;
using DevExpress.Xpf.Core;


namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest,INavigationAware
    {
        public Visibility IsVisibleRationAddressTabPage
        {
            set
            {
                _IsVisibleRationAddressTabPage = value;
                // The expression form names the property for the change notification, so bound tab
                // pages pick up the new visibility.
                RaisePropertyChanged(()=>IsVisibleRationAddressTabPage);
            }
            get { return _IsVisibleRationAddressTabPage; }
        }

        private void BPWiseInspectionTabVisibility()
        {
            // Only the modify-ration-card and modify-head-of-family processes keep the
            // modification tab.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() || intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId())
            {
                IsVisibleModificationTabPage = Visibility.Visible;
            }
            else
            {
                IsVisibleModificationTabPage = Visibility.Collapsed;
                // When the tab is collapsed, the selected tab index is also set to 1.
                intTabIndex = 1;
            }
        }
        public void SendSMSSubmitDoc()
        {
            try
            {
                // Nothing is sent unless a ration card with at least one self-view row is loaded.
                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    // The workflow type is the PropertyId of the workflow that owns the first
                    // activity. If either lookup finds nothing, or PropertyId has no value, this
                    // throws and the catch below shows the message instead of sending.
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    if (ActionId != null && (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                    {
                        // The create and card-instruction checks are separate ifs. A workflow type
                        // matching neither sends nothing on forward or approve.
                        if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }

                        if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            // A head-of-family change sends its own single SMS and skips the
                            // per-modification-type checks below.
                            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId())
                            {
                                Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForModificationChangeHOFCategory(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                            }
                            else
                            {
                                ObservableCollection<dbmlRCModiTypeLink> temp = new ObservableCollection<dbmlRCModiTypeLink>();

                                // The control's links reach both the field
                                // objdbmlRCModiTypeLinkTempSMS, which is shared with the rest of
                                // the class, and the local temp, which is only read here.
                                GeneralColl<dbmlRCModiTypeLink>.CopyCollection(objucModificationType.objdbmlRCModiTypeLink, objdbmlRCModiTypeLinkTempSMS);
                                GeneralColl<dbmlRCModiTypeLink>.CopyCollection(objucModificationType.objdbmlRCModiTypeLink, temp);

                                if (temp.Count > 0)
                                {
                                    // Only the first link's type is tested. Any of these six types
                                    // maps to the same applicant SMS number.
                                    if (temp.FirstOrDefault().ModificationTypeId == CommonHardCodeFunctions.GetAddNewMemberModiId()
                                        || temp.FirstOrDefault().ModificationTypeId == CommonHardCodeFunctions.GetAgeCorrectionModiId()
                                        || temp.FirstOrDefault().ModificationTypeId == CommonHardCodeFunctions.GetChangeAddressModiId()
                                        || temp.FirstOrDefault().ModificationTypeId == CommonHardCodeFunctions.GetDeleteMemberModiId()
                                        || temp.FirstOrDefault().ModificationTypeId == CommonHardCodeFunctions.GetNameCorrectionModiId()
                                        || temp.FirstOrDefault().ModificationTypeId == CommonHardCodeFunctions.GetOtherModiId())
                                    {
                                        Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForModificationAddNewMwmber(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                                    }
                                }
                                // The FPS-change link may sit at any position. A card whose first
                                // link is, for example, an address change and which also has an
                                // FPS change gets three requests.
                                var FPSChange = new ObservableCollection<dbmlRCModiTypeLink>(objucModificationType.objdbmlRCModiTypeLink.Where(a => a.ModificationTypeId == CommonHardCodeFunctions.GetFPSChangesModiId()));
                                if (FPSChange.Count > 0 && FPSChange.FirstOrDefault().ModificationTypeId == CommonHardCodeFunctions.GetFPSChangesModiId())
                                {
                                    // An FPS change requests two messages: one for the FPS owner
                                    // and one approval message for the applicant.
                                    Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, CommonHardCodeFunctions.GetSMSToFPSownerForModificationChangeFPS(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                                    Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForArroveApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                                }
                            }
                        }
                    }
                    else if (ActionId != null && ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // A rejection sends an SMS only for the card-instruction workflow type.
                        // Rejections in the create workflow send nothing.
                        if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForRejectApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported in a message box and not rethrown, so the caller
                // continues as if sending had finished.
                commonStatic.MessageBoxInformation(ex.Message);
            }
        }
    }
}
