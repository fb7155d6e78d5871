#region using
// Project: FICModule
// File: ModificationViewModel.cs

#region Organization Namespaces

#region .Net NameSpaces

using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.IO;

#endregion .Net NameSpaces

#region External Assemblies

using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Core.Commands;
using Microsoft.Practices.Prism.Regions;
using DevExpress.Xpf.Core;
using DevExpress.Data;
using Microsoft.Practices.Unity;

#endregion External Assemblies

#region Project Namespaces

using Common;
using Common.CustomControls;
using System.Windows.Media.Animation;
using System.Windows.Interop;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;

#endregion Project Namespaces

#endregion Organization Namespaces

#endregion using

namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {

        #region Methods

        /// <summary>
        /// binding work flow based on conditions
        /// </summary>
        void BindWorkFlow()
        {
            // EnabledWF starts out false on every call, and only the Revert branch below turns it
            // back on. Any other action leaves the workflow selector locked to whatever list and
            // WorkFlowId this method picks.
            EnabledWF = false;
            // Nothing is rebound when no action has been chosen or the workflow list is null or
            // empty. In that case dbmlLstWorkFlow and WorkFlowId keep their previous values, and
            // only EnabledWF has been reset.
            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // For Forward or Approve, this compares the current activity's WorkFlowId with the
                // WorkFlowId of the step that has the highest Sequence. For example, with steps at
                // sequences 1, 2 and 3 and the activity on the sequence-3 step, the match keeps
                // the list on that last step instead of looking for a step 4.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    // The list is narrowed to the current step itself, so the selector offers
                    // exactly that one entry.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    // Forward and Approve share this branch whenever the current step is not the
                    // highest-sequence step.
                    if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus()) || (_ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                    {
                        // The list holds the step exactly one after the current sequence. For
                        // example, intWFSequence 2 selects the step with Sequence 3. If no step
                        // has that sequence, the list is empty and WorkFlowId is left unchanged.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    // The Revert, Reject and Forward/Approve checks are separate ifs rather than
                    // else-ifs. Each one compares _ActionId against a different status getter.
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Every earlier step is offered here (Sequence strictly less than the
                        // current one), so a revert can go back any number of steps. When the
                        // current sequence is 1 the list is empty.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        // Revert is the only case where the user picks the target step. The
                        // selector is enabled, and the WorkFlowId cleared on the next line means
                        // no step is preselected.
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // Reject keeps the list on the step with the same sequence as the current
                        // one, so the document stays at its present step.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }

        /// <summary>
        /// Bind commands
        /// </summary>
        public void InitializeCommands()
        {
            // Each call builds fresh command instances, replacing the ones the properties held
            // before. The view bindings therefore pick up new objects whenever this runs again.
            try
            {
                cmdPrintAcknowledgement = new DelegateCommand<object>(oncmdPrintAcknowledgement);
                cmdPrintRationCard = new DelegateCommand<object>(oncmdPrintRationCard);
                // RelayCommand<RoutedEventArgs> entries receive the routed event arguments of a
                // view event such as Loaded. The DelegateCommand<object> entries receive a plain
                // command parameter.
                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);
                cmdPrintPreview = new DelegateCommand<object>(oncmdPrintPreview);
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
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducModificationType = new RelayCommand<object>(oncmducModificationType);
                cmducRationCard = new RelayCommand<object>(oncmducRationCard);
                cmducMember = new RelayCommand<object>(oncmducMember);
                cmducPresentAddress = new RelayCommand<object>(oncmducPresentAddress);
                cmducPermanentAddress = new RelayCommand<object>(oncmducPermanentAddress);
                cmducOldAddress = new RelayCommand<object>(oncmducOldAddress);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmducMemberAttachment = new RelayCommand<object>(oncmducMemberAttachment);
                cmdActiveRCSearch = new RelayCommand<RoutedEventArgs>(oncmdActiveRCSearch);
                // The double-click handlers are typed on MouseButtonEventArgs, so the bound event
                // must deliver mouse button arguments.
                cmdMouseDoubleClickActiveRC = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickActiveRC);
                cmdActiveRationCardGetData = new DelegateCommand<object>(oncmdActiveRationCardGetData);
                cmdActiveRCGetbyOldRc = new DelegateCommand<object>(oncmdActiveRCGetbyOldRc);
                cmdActiveRCReadSmartCardData = new DelegateCommand<object>(oncmdActiveRCReadSmartCardData);
                cmdMouseDoubleClickHOF = new DelegateCommand<object>(oncmdMouseDoubleClickHOF);
                cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadHOFSearch);
                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                // This command uses the DevExpress tab control's own selection-changed arguments
                // rather than the WPF ones.
                cmdRCTabItemChanged = new RelayCommand<DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
                cmdCheckedPresentToPermanent = new DelegateCommand<object>(oncmdCheckedPresentToPermanent);
                cmdCheckedPresentToPrevious = new DelegateCommand<object>(oncmdCheckedPresentToPrevious);
                cmdCheckedPermanenetToPrevious = new DelegateCommand<object>(oncmdCheckedPermanenetToPrevious);
                cmducTrack = new RelayCommand<object>(oncmducTrack);
                cmdMouseDoubleClickSurrenderRC = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickSurrenderRC);
                cmdGetSurrenderDetails = new DelegateCommand<object>(oncmdGetSurrenderDetails);
                cmdLoadActiveSurrender = new RelayCommand<RoutedEventArgs>(oncmdLoadActiveSurrender);
            }
            catch (Exception ex)
            {
                // A failure while building commands is shown in a message box with the assembly,
                // class and method names, and it is not rethrown. Commands assigned before the
                // failing line stay in place, and later ones stay at their old values.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Refreshing work flow element link
        /// </summary>
        void RefreshWorkFlowElementLink()
        {
            // This local variable shadows the WorkFlowId property, so the rights lookup uses the
            // first activity row's step and not the user's selection.
            int WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            // Rights are requested for the current business process and the step the activity is
            // on. The service returns a status object together with the element link list.
            returndbmlBPWFElementLinkView RightsDetails = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, WorkFlowId);
            // A StatusId of 1 is the only case in which the element link list is replaced. The
            // IsCard…Rights checks read that list afterwards.
            if (RightsDetails != null && RightsDetails.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = RightsDetails.objdbmlBPWFElementLinkView;
            }
            else if (RightsDetails != null)
            {
                // A non-success status is shown to the user, and the previous element link list is
                // kept. A null result shows nothing and also keeps the old list.
                commonStatic.MessageBoxError(RightsDetails.objdbmlStatus.Status);
            }
            // Button enable and disable states are recomputed whatever the rights lookup returned,
            // including when it failed or returned null.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// Is Card Rights For Add
        /// </summary>
        /// <returns></returns>
        bool IsCardRightsForAdd()
        {
            // Unlike the other rights checks, this one reads objdbmlBPWFElementLinkViewForAdd, not
            // the list filled by RefreshWorkFlowElementLink. A null list yields false.
            bool blFlag = false;
            // For the ModifyRC process, adding requires both the ration card tab element and the
            // address tab element. If either one is missing, the result is false.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() && objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModificationRationCardTabId())
                .ToList().Count > 0 && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModificationAddressTabId()).ToList().Count > 0)
            {
                blFlag = true;
            }

            // The ModifyHOF process applies the same two-element rule with its own tab ids.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId() && objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModifyHOFRationCardTabId())
                .ToList().Count > 0 && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModifyHOFAddressTabId()).ToList().Count > 0)
            {
                blFlag = true;
            }
            // The FreshInterIsland process grants add rights without looking at any element list.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId())
            {
                blFlag = true;
            }
            // Any other business process id returns false.
            return blFlag;
        }

        /// <summary>
        /// Is Card ModiType Rights
        /// </summary>
        /// <returns></returns>
        bool IsCardModiTyeRights()
        {
            // Only the ModifyRC and ModifyHOF processes are checked here. FreshInterIsland and
            // every other process return false.
            bool blFlag = false;
            // True when the current element link list contains the modification-type tab element
            // for ModifyRC. A null list gives false.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModificationModiTypeTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModifyHOFModiTypeTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            return blFlag;
        }

        /// <summary>
        /// Is Card RC Rights
        /// </summary>
        /// <returns></returns>
        bool IsCardRCRights()
        {
            // All the remaining checks read objdbmlBPWFElementLinkView, so their results reflect
            // the most recent successful RefreshWorkFlowElementLink.
            bool blFlag = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModificationRationCardTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModifyHOFRationCardTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            // FreshInterIsland is checked against its own RC detail tab id instead of the
            // modification tab ids.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId() && objdbmlBPWFElementLinkView != null &&
                objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCDetailTabId()).ToList().Count > 0)
                blFlag = true;
            // The result is true if any process-specific branch matched. Otherwise it is false,
            // including when the list is null.
            return blFlag;
        }

        /// <summary>
        /// Is Card Member Rights
        /// </summary>
        /// <returns></returns>
        bool IsCardMemberRights()
        {
            // Member rights exist only for ModifyRC and ModifyHOF, so FreshInterIsland always gets
            // false here.
            bool blFlag = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModificationMemberTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModifyHOFMemberTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            return blFlag;
        }

        /// <summary>
        /// Is Card Address Rights
        /// </summary>
        /// <returns></returns>
        bool IsCardAddressRights()
        {
            // Address rights cover all three processes, each with its own address tab element id.
            bool blFlag = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModificationAddressTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModifyHOFAddressTabId())
           .ToList().Count > 0)
            {
                blFlag = true;
            }
            // FreshInterIsland checks its RC address detail tab element.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId() && objdbmlBPWFElementLinkView != null &&
               objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCAddressDetailTabId()).ToList().Count > 0)
                blFlag = true;
            return blFlag;
        }

        /// <summary>
        /// Is Card Attachment Rights
        /// </summary>
        /// <returns></returns>
        bool IsCardAttachmentRights()
        {
            // Attachment rights cover all three processes, each with its own attachment tab
            // element id.
            bool blFlag = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModificationAttachmentTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetModifyHOFAttachmentTabId())
                .ToList().Count > 0)
            {
                blFlag = true;
            }
            // FreshInterIsland checks its RC attachment detail tab element.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId() && objdbmlBPWFElementLinkView != null &&
                objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCAttachmentDetailTabId()).ToList().Count > 0)
                blFlag = true;
            return blFlag;
        }
        #endregion Methods

        #region PropertyChanged

        /// <summary>
        /// Controls whether the acknowledgement print action is enabled. The backing field is
        /// declared in another part of this class.
        /// </summary>
        public bool IsEnablebtnPrintACK
        {
            get { return _IsEnablebtnPrintACK; }
            // A change notification is raised on every set, even when the value does not change.
            set { _IsEnablebtnPrintACK = value; RaisePropertyChanged("IsEnablebtnPrintACK"); }
        }

        /// <summary>
        /// Controls whether the ration card print action is enabled, with the same
        /// notify-on-every-set behaviour.
        /// </summary>
        public bool IsEnablebtnPrintRC
        {
            get { return _IsEnablebtnPrintRC; }
            set { _IsEnablebtnPrintRC = value; RaisePropertyChanged("IsEnablebtnPrintRC"); }
        }
        #endregion
    }
}
