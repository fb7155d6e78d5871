/*
 * Works out which workflow steps the user may pick next for an application and which of its tabs
 * the current user may open, and wires the view's commands to their handlers. BindWorkFlow reads
 * the current action, the process's workflow steps and the activity record, then fills the step
 * list and selected WorkFlowId that the view binds to. The rights checks look up tab element IDs
 * in the element link lists. They use fresh ration card IDs for the fresh process and
 * against-surrender IDs for every other process, so intBusinessProcessId and those lists must be
 * loaded before any check is asked. InitializeCommands also sets panel visibility from
 * intBusinessProcessId, so that value must be set before it runs.
 */
namespace FICModule.ViewModels
{
    using System;
    using System.Linq;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Unity;
    using GalaSoft.MvvmLight.Command;
    using System.Data.Services.Client;
    using DevExpress.Xpf.Core.Commands;
    using System.Windows;
    using System.Windows.Input;
    using Common;
    using FICModule.Views;
    using System.Collections.ObjectModel;
    using DevExpress.Xpf.Grid;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Core;
    using Common.SmartePDSService;

    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Methods
        /// <summary>
        /// Fills dbmlLstWorkFlow with the steps the chosen action may move the application to, and
        /// sets WorkFlowId to the preselected step, or to null when the user must choose.
        /// </summary>
        private void BindWorkFlow()
        {
            // Only the revert path turns the step selector back on, so every other action leaves
            // it locked.
            EnabledWF = false;
            // With no action chosen or no workflow steps loaded, the method only locks the
            // selector; dbmlLstWorkFlow and WorkFlowId keep their earlier values.
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // Forward or approve when the activity's first record already sits on the
                // highest-sequence step: there is no next step, so the list holds only that step.
                // For example, with sequences 1, 2 and 3, an activity on step 3's WorkFlowId lands
                // here.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId ==
                    objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence).Value).FirstOrDefault().WorkFlowId)
                {
                    // The list is filtered by WorkFlowId, not by sequence, so every step row
                    // sharing the last step's id is offered.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>
                         (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));

                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;

                }
                else
                {
                    // Each action below is tested on its own; an action that is none of forward,
                    // approve, revert or reject leaves the list unchanged.
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // Offers the step right after the current sequence, e.g. intWFSequence 2
                        // gives the step with sequence 3.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>
                            (objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        // When no step has the next sequence, the list is empty and WorkFlowId
                        // keeps its earlier value.
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Revert offers every earlier step, e.g. intWFSequence 3 gives steps 1 and
                        // 2. WorkFlowId is cleared and the selector enabled, so the user picks
                        // which step to send back to.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>
                            (objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // Reject keeps the application on its current sequence, so only that step
                        // is offered and preselected.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>
                         (objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }

        /// <summary>
        /// Binds each view event or button command to its handler. Any exception is shown in a
        /// message box rather than thrown, and commands after the failing assignment stay
        /// unassigned.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdEditValueChangedState = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedState);
                cmdEditValueChangedDistrict = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedDistrict);
                cmdEditValueChangedTehsil = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedTehsil);
                cmdEditValueChangedVillageTown = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedVillageTown);
                cmdKeyDownState = new RelayCommand<KeyEventArgs>(oncmdKeyDownState);
                // Sets the surrender and print panel visibility from intBusinessProcessId, which
                // must already hold the process id when this runs.
                BPWiseVisibleSurrenderPanel();
                cmdPrintAcknowledgement = new DelegateCommand<object>(oncmdPrintAcknowledgement);
                cmdPrintPreview = new DelegateCommand<object>(oncmdPrintPreview);
                cmdPrintRationCard = new DelegateCommand<object>(oncmdPrintRationCard);
                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);
                cmdAdd = new DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DelegateCommand<object>(oncmdDelete);
                cmdSave = new DelegateCommand<object>(oncmdSave);
                cmdSearch = new DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DelegateCommand<object>(oncmdAccept);
                cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus);
                cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DelegateCommand<object>(oncmdClose);
                cmdCheckReferenceNo = new DelegateCommand<object>(oncmdCheckReferenceNo);
                cmdGotFocusCheckRefNo = new RelayCommand<RoutedEventArgs>(oncmdGotFocusCheckRefNo);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducRationCard = new RelayCommand<object>(oncmducRationCard);
                cmducMember = new RelayCommand<object>(oncmducMember);
                cmducPresentAddress = new RelayCommand<object>(oncmducPresentAddress);
                cmducPermanentAddress = new RelayCommand<object>(oncmducPermanentAddress);
                cmducOldAddress = new RelayCommand<object>(oncmducOldAddress);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmducFICInspection = new RelayCommand<object>(oncmducFICInspection);
                cmducMemberAttachment = new RelayCommand<object>(oncmducMemberAttachment);
                cmdMouseDoubleClickHOF = new DelegateCommand<object>(oncmdMouseDoubleClickHOF);
                cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadHOFSearch);
                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc= new DelegateCommand<object>(oncmdSubmitDoc);
                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
                cmdCheckedPresentToPermanent = new DelegateCommand<object>(oncmdCheckedPresentToPermanent);
                cmdCheckedPresentToPrevious = new DelegateCommand<object>(oncmdCheckedPresentToPrevious);
                cmdCheckedPermanenetToPrevious = new DelegateCommand<object>(oncmdCheckedPermanenetToPrevious);
                cmducTrack = new RelayCommand<object>(oncmducTrack);
                cmdActiveSurrenderLoad = new RelayCommand<RoutedEventArgs>(oncmdActiveSurrenderLoad);
                cmdMouseDoubleClickActiveSurrender = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickActiveSurrender);
                cmdActiveRCSearch = new RelayCommand<RoutedEventArgs>(oncmdActiveRCSearch);
                cmdMouseDoubleClickActiveRC = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickActiveRC);
                cmdActiveRationCardGetData = new DelegateCommand<object>(oncmdActiveRationCardGetData);
                cmdActiveRCGetbyOldRc = new DelegateCommand<object>(oncmdActiveRCGetbyOldRc);
                cmdCreateBatch = new DelegateCommand<object>(oncmdCreateBatch);
                cmdUpdateBatch= new DelegateCommand<object>(oncmdUpdateBatch);
            }
            catch (Exception ex)
            {
                // Reports the assembly name, the declaring class, this method's name and the
                // exception message.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        /// <summary>
        /// True only when the add-mode link list holds both the ration card tab element and the
        /// address tab element for the current process. A null list, or either element missing,
        /// gives false.
        /// </summary>
        private bool IsCardRightsForAdd()
        {
            bool blnAccess = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                if ((objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0) &&
                (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0))
                {
                    blnAccess = true;
                }
            }
            else
            {
                // Any process other than the fresh one, including correction, is checked against
                // the against-surrender tab IDs.
                if ((objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderRationCardTabId()).ToList().Count > 0) &&
               (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderAddressTabId()).ToList().Count > 0))
                {
                    blnAccess = true;
                }
            }
            return blnAccess;
        }
        /// <summary>
        /// True when the current link list grants the ration card tab for the process; unlike the
        /// add check, it needs no address element.
        /// </summary>
        private bool IsCardRCRights()
        {
            bool blnAccess = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            else
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderRationCardTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            return blnAccess;
        }
        /// <summary>
        /// True when the current link list grants the member tab for the process; a null list gives
        /// false.
        /// </summary>
        private bool IsCardMemberRights()
        {
            bool blnAccess = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshMemberTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            else
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderMemberTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            return blnAccess;
        }
        /// <summary>
        /// True when the current link list grants the address tab for the process, using the fresh
        /// or against-surrender ID as above.
        /// </summary>
        private bool IsCardAddressRights()
        {
            bool blnAccess = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            else
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderAddressTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            return blnAccess;
        }
        /// <summary>
        /// True when the current link list grants the attachment tab for the process; a null list
        /// gives false.
        /// </summary>
        private bool IsCardAttachmentRights()
        {
            bool blnAccess = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAttachmentTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            else
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderAttachmentTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            return blnAccess;
        }
        /// <summary>
        /// True when the current link list grants the inspection tab for the process; a null list
        /// gives false.
        /// </summary>
        private bool IsCardInspectionRights()
        {
            bool blnAccess = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshInspectionTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            else
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderInspectionTabId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            return blnAccess;
        }
        /// <summary>
        /// True when the current link list grants the SMS information element for the process,
        /// using the fresh or against-surrender ID.
        /// </summary>
        private bool IsCardSMSInformation()
        {
            bool blnAccess = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshSMSInformationId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            else
            {
                if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetAgainstSurrenderSMSInformationId()).ToList().Count > 0)
                { blnAccess = true; }
            }
            return blnAccess;
        }

        /// <summary>
        /// Shows the surrender panel only for the against-surrender process and hides it for the
        /// fresh process. For any other process, IsVisibleSurrenderPanel keeps its current value.
        /// </summary>
        private void BPWiseVisibleSurrenderPanel()
        {
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshRCBPId())
            {
                IsVisibleSurrenderPanel = Visibility.Collapsed;
            }
            else if (intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId())
            {
                IsVisibleSurrenderPanel = Visibility.Visible;
            }
            // A separate test, not part of the chain above: for the correction process this shows
            // the print ration card option, and for every other process it leaves IsvisiblePrintRC
            // as it was.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetRCCorrectionBPId())
            {
                IsvisiblePrintRC = Visibility.Visible;
            }
        }
    }
}
