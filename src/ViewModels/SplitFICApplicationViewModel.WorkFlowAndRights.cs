/*
 * Decides what the split-card screen lets the user do after a workflow status change, which
 * workflow steps are offered for the chosen action, wires the screen's commands to their handlers,
 * and checks the user's rights against element ids. SetRightsAfterChangeStatus reads the first row
 * of objdbmlWorkFlowActivityView and the matching row of objdbmlWorkFlow. From them it sets
 * workflow flags and the tab index, then enables editing according to who owns the activity, its
 * status and the Is*Rights checks. BindWorkFlow uses _ActionId and intWFSequence to fill
 * dbmlLstWorkFlow and WorkFlowId. Each rights check tests objdbmlBPWFElementLinkView, or
 * objdbmlBPWFElementLinkViewForAdd, for a tab element id.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Commands;
using GalaSoft.MvvmLight.Command;
using System.Resources;
using System.Windows.Threading;

using Common;
using Common.SmartePDSService;
using Common.CustomControls;

using Loding;

namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region "Change Rights After Change Workflow Status"
        /// <summary>
        /// Set the Rights based on combination of Nature of Document & Status of Document
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            // The three inspection flags are cleared on every call. Later they are turned back on
            // only for an owned, open, inspection-type activity with the matching right, so they
            // never carry over from an earlier status. EnabledControlInspectBy is not set back to
            // true anywhere in this method.
            objucFICInspection2.IsEnabledEdit = false;
            objucFICInspection2.IsEnabledSMSEdit = false;
            objucFICInspection2.EnabledControlInspectBy = false;

            // Precondition: the activity view has at least one row, and its WorkFlowId exists in
            // objdbmlWorkFlow. Otherwise the property reads on objWFView and on the FirstOrDefault
            // results below throw.
            var objWFView = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

            // For an inspection step, the inspection control loads data for the first ration-card
            // row's id and acknowledgement. AcknowledgementId is nullable, and .Value needs it to
            // be set.
            if (objWFView.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
            {
                objucFICInspection2.LoadInspectionData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
            }

            // Printing is enabled only for a card-instruction step whose activity is in submit
            // status. Nothing here sets it back to false, so an earlier true remains.
            if (objWFView.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
            {
                IsEnablebtnPrintRC = true;
            }

            // IsInspectionWF is recomputed on every call from the same workflow type test used
            // above.
            if (objWFView.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())   
                IsInspectionWF = true;
            else
                IsInspectionWF = false;


             // A mark-type step opens tab 3. Any other type resets the tab index to 0, so a
             // previous mark selection does not persist.
             if (objWFView.PropertyId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
             {
                 IsMarkWF = true;
                 intTabIndex = 3;   
             }
             else
             {
                 IsMarkWF = false;
                 intTabIndex = 0;   
             }

            // The activity's UserId chooses one of three paths. If it is the logged-in user, the
            // status decides what can be edited. If it is 0 (not assigned), or if it is any other
            // user, only the button state changes.
            if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
            {
                #region "Login User and Workflow User is same"
                // In open status, each control is enabled only when its right exists. The member,
                // attachment and grid flags are not reset at the top of this method, so a control
                // without the right keeps the value it already had.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                {
                    // The member right enables editing on the second card's member control.
                    if (IsCard2MemberRights())
                    {
                        objucMember2.IsEnabledEdit = true;
                    }
                    // One attachment right enables both the card-level and member-level attachment
                    // controls.
                    if (IsCard2AttachmentRights())
                    {
                        objucAttachment2.EnabledControl = true;
                        objucMemberAttachment.EnabledControl = true;
                    }

                    // The split-members right unlocks both member grids together, so members can
                    // be moved between the main and split lists.
                    if (IsSplitMembersRights())
                    {
                        IsEnabledMainMemberGrid = true;
                        IsEnabledSplitMemberGrid = true;
                    }
                    // Inspection edit needs both an inspection-type step and the inspection right.
                    // Because of the reset at the top, it stays false in every other case.
                    if (objWFView.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())      
                    {
                        if (IsCard2InspectionRights())
                        {
                            objucFICInspection2.IsEnabledEdit = true;
                        }
                    }
                    // SMS editing has the same inspection-type requirement but its own SMS right.
                    // For example, an inspection step with the SMS right but not the inspection
                    // right enables SMS editing only.
                    if (objWFView.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                        if (IsSMSRights())
                        {
                            objucFICInspection2.IsEnabledSMSEdit = true;
                        }
                    }

                    if (objWFView.PropertyId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                     {  
                         intTabIndex = 3;
                     }  
                    // The key "Acceptsearch" chooses the button layout for an open activity owned
                    // by this user.
                    objucButtonControl.EnableDisableActions("Acceptsearch");

                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                {
                    #region "Hold Status"
                    // In hold status, the grids and member and attachment editing are disabled
                    // whatever the rights, and the buttons switch to the hold layout.
                    IsEnabledMainMemberGrid = false;
                    IsEnabledSplitMemberGrid = false;

                    objucMember2.IsEnabledEdit = false;
                    objucAttachment2.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;

                    objucButtonControl.EnableDisableActions("holdchangestatus");
                    #endregion
                }
                else
                {
                    #region "Submit Forward Revert Approve Reject Status"
                    // Any status other than open or hold locks the same set of controls as hold,
                    // but uses the "submitsearch" button layout.
                    IsEnabledMainMemberGrid = false;
                    IsEnabledSplitMemberGrid = false;

                    objucMember2.IsEnabledEdit = false;
                    objucAttachment2.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;
                    objucButtonControl.EnableDisableActions("submitsearch");
                    #endregion
                }
                #endregion
            } //Login User and Workflow User is same
            else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
            {
                // An unassigned activity (UserId 0) only changes the button layout. The editing
                // flags keep whatever values they already had.
                objucButtonControl.EnableDisableActions("Pendingsearch");
            }
            else
            {
                // An activity held by another user gets the "Othersearch" layout. Editing flags
                // are not changed in this branch.
                objucButtonControl.EnableDisableActions("Othersearch");
            }

            // This runs after EnableDisableActions has set IsBaseEdit. When base edit is off, this
            // block overrides any enabling done above for the grids, members and attachments. The
            // inspection and SMS flags are not touched here, and the true branch does nothing.
            if (objucButtonControl.IsBaseEdit)
            {
            }
            else
            {
                IsEnabledMainMemberGrid = false;
                IsEnabledSplitMemberGrid = false;

                objucMember2.IsEnabledEdit = false;
                objucAttachment2.EnabledControl = false;
                objucMemberAttachment.EnabledControl = false;
            }
        }

        /// <summary>
        /// Decides which master workflow shall be displayed
        /// </summary>
        private void BindWorkFlow()
        {
            // The workflow selector starts locked and is unlocked only by the revert branch. With
            // no action, or an empty or null workflow list, dbmlLstWorkFlow and WorkFlowId are
            // left as they were.
            EnabledWF = false;
            //Check for save operation
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // Forward or approve while the current activity is already on the highest-sequence
                // step keeps the list to that activity's own step; otherwise the else branch below
                // chooses the next step from the sequence table.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus()) && //Forward
                    (objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId))
                {
                    // Max over Sequence finds the final step. Example: sequences 1, 2 and 3, with
                    // the activity on the step of sequence 3, gives a list holding just that step,
                    // and WorkFlowId stays on it.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    // The three action tests below are independent. An _ActionId that matches none
                    // of them leaves the list and WorkFlowId unchanged.
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // Forward or approve moves to the next sequence. Example: intWFSequence 2
                        // offers the step with sequence 3. If no such step exists, the list is
                        // empty and WorkFlowId keeps its old value.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }

                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Revert offers every earlier step. Example: intWFSequence 3 lists
                        // sequences 1 and 2. WorkFlowId is cleared and the selector unlocked, so
                        // the user has to pick the target step.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));

                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // Reject keeps the document at its current sequence and preselects that
                        // step.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }
        #endregion

        #region "Commands"
        /// <summary>
        /// create delegate commands
        /// </summary>
        public void InitializeCommands()
        {
            // Each command is bound to its handler. If a construction throws, the error goes to
            // the message-box handler instead of propagating, and every command after the failing
            // one stays unassigned.
            try
            {
                #region "Base Settings"
                this.cmdAdd = new DelegateCommand<Object>(oncmdAdd);
                this.cmdEdit = new DelegateCommand<Object>(oncmdEdit);
                this.cmdDelete = new DelegateCommand<Object>(oncmdDelete);
                this.cmdSave = new DelegateCommand<Object>(oncmdSave);
                this.cmdSearch = new DelegateCommand<Object>(oncmdSearch);
                this.cmdCancel = new DelegateCommand<Object>(oncmdCancel);
                this.cmdAccept = new DelegateCommand<Object>(oncmdAccept);
                this.cmdChangeStatus = new DelegateCommand<Object>(oncmdChangeStatus);
                this.cmdSubmit = new DelegateCommand<Object>(oncmdSubmit);
                this.cmdClose = new DelegateCommand<Object>(oncmdClose);
                #endregion

                this.cmdActiveRCReadSmartCardData = new DelegateCommand<Object>(oncmdActiveRCReadSmartCardData);
                this.cmdPrintAcknowledgement = new DelegateCommand<Object>(oncmdPrintAcknowledgement);
                this.cmdPrintPreview = new DelegateCommand<Object>(oncmdPrintPreview);
                this.cmdPrintRationCard = new DelegateCommand<Object>(oncmdPrintRationCard);

                #region "CRPT Report"
                // RelayCommand<T> handlers receive a typed argument. Here it is the
                // RoutedEventArgs of the bound load event.
                this.cmdReportViewerLoad = new RelayCommand<System.Windows.RoutedEventArgs>(oncmdReportViewerLoad);
                #endregion

                #region"UserControl Action"
                // These commands receive the load or action events of the embedded user controls,
                // which lets this view model reach the control instances it enables and disables
                // above.
                this.cmducButtonControl = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducButtonControl);
                this.cmducWorkFlow = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducWorkFlow);
                this.cmducRationCardDetail = new RelayCommand<Object>(oncmducRationCardDetail);
                this.cmducRationCard2 = new RelayCommand<Object>(oncmducRationCard2);
                this.cmducMember2 = new RelayCommand<Object>(oncmducMember2);
                this.cmducPresentAddress2 = new RelayCommand<Object>(oncmducPresentAddress2);
                this.cmducPermanentAddress2 = new RelayCommand<Object>(oncmducPermanentAddress2);
                this.cmducOldAddress2 = new RelayCommand<Object>(oncmducOldAddress2);
                this.cmducAttachment2 = new RelayCommand<Object>(oncmducAttachment2);
                this.cmducMemberAttachment = new RelayCommand<Object>(oncmducMemberAttachment);
                this.cmducFICInspection2 = new RelayCommand<Object>(oncmducFICInspection2);
                #endregion

                #region "Active Ration Card"
                this.cmdActiveRCSearch = new RelayCommand<RoutedEventArgs>(oncmdActiveRCSearch);
                // Double-click handlers take MouseButtonEventArgs so they can work out which grid
                // row was clicked.
                this.cmdMouseDoubleClickActiveRC = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickActiveRC);
                this.cmdActiveRationCardGetData = new DelegateCommand<Object>(oncmdActiveRationCardGetData);
                this.cmdActiveRCGetbyOldRc = new DelegateCommand<Object>(oncmdActiveRCGetbyOldRc);
                #endregion

                #region "HOF Search"
                this.cmdGDLoadHOFSearch = new RelayCommand<System.Windows.RoutedEventArgs>(oncmdGDLoadHOFSearch);
                this.cmdMouseDoubleClickHOF = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickHOF);
                #endregion

                #region "Submit UserControl"
                this.cmducSubmitWindow = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducSubmitWindow);
                this.cmdSubmitDoc = new DelegateCommand<Object>(oncmdSubmitDoc);
                #endregion

                #region "ChangeStatus UserControl"
                this.cmducChangeStatusWindow = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducChangeStatusWindow);
                this.cmdDocStatusChange = new DelegateCommand<Object>(oncmdDocStatusChange);
                #endregion

                #region "Member Grid Double Click"
                this.cmdMouseDoubleClickMainMember = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickMainMember);
                this.cmdMouseDoubleClickSplitMember = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickSplitMember);
                #endregion

                #region "Tab Changed"
                // The tab handler receives DevExpress tab selection arguments, which carry the
                // newly selected tab.
                this.cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
                #endregion

                #region "Member Address Checked :: Date: 09-May-2013
                // These three commands copy one address block into another when its checkbox is
                // ticked: present to permanent, present to previous, and permanent to previous.
                this.cmdCheckedPresentToPermanent3 = new DelegateCommand<Object>(oncmdCheckedPresentToPermanent3);
                this.cmdCheckedPresentToPrevious3 = new DelegateCommand<Object>(oncmdCheckedPresentToPrevious3);
                this.cmdCheckedPermanenetToPrevious3 = new DelegateCommand<Object>(oncmdCheckedPermanenetToPrevious3);
                #endregion
                this.cmducTrack = new RelayCommand<Object>(oncmducTrack);
            }
            catch (Exception ex)
            {
                // The report names the assembly, class, method and exception message, so the
                // failing command setup can be located.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    (System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString()),
                       (System.Reflection.MethodBase.GetCurrentMethod().Name),
                        (ex.Message.ToString()));
            }
        }

        #region "Split Rights Check"
        /// <summary>
        /// Check Rights for Split Card
        /// </summary>
        /// <returns></returns>
        private bool IsCardRightsForAdd()
        {
            // Adding a split card needs all three element ids (ration card 2 tab, address 2 tab,
            // split members tab) in the add-rights list. Example: if the address tab id is
            // missing, the result is false even when the other two are present.
            bool blnIsRights = false;

            if (objdbmlBPWFElementLinkView != null &&
                     (objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitRationCard2TabId()).ToList().Count > 0 &&
                     objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitAddress2TabId()).ToList().Count > 0 &&
                     objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitSplitMembersTabId()).ToList().Count > 0)
               
                )
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }

        /// <summary>
        /// Each check below returns true when the link view has at least one row whose ElementId
        /// equals the given tab id. A null view gives false. These checks read the link view, not
        /// the add-rights list used above.
        /// </summary>
        private bool IsCard2RCRights()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitRationCard2TabId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        /// <summary>
        /// Gates editing on the second card's member control in SetRightsAfterChangeStatus.
        /// </summary>
        private bool IsCard2MemberRights()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitMember2TabId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        /// <summary>
        /// Same test for the second card's address tab.
        /// </summary>
        private bool IsCard2AddressRights()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitAddress2TabId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        /// <summary>
        /// One right covers both attachment controls when the status is open.
        /// </summary>
        private bool IsCard2AttachmentRights()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitAttachment2TabId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        /// <summary>
        /// Only takes effect on inspection-type steps, where it enables inspection editing.
        /// </summary>
        private bool IsCard2InspectionRights()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitInspection2TabId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        /// <summary>
        /// Gates both member grids together, so splitting members needs this single right.
        /// </summary>
        private bool IsSplitMembersRights()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitSplitMembersTabId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        /// <summary>
        /// Looks up the SMS info tab id. It is checked only on inspection-type steps, and it
        /// enables SMS editing on the inspection control.
        /// </summary>
        private bool IsSMSRights()
        {
            bool blnIsRights = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetSplitSMSInfoTabId()).ToList().Count > 0)
            {
                blnIsRights = true;
            }
            return blnIsRights;
        }
        #endregion
        #endregion
    }
}
