/*
 * Drives the submit and change-status steps of an application's workflow and wires up the child
 * controls the view model relies on. Each control-loaded handler captures a control reference the
 * first time it fires; the show/hide helpers, validations and address copies then use those
 * references, so they must be captured first. Submitting takes two steps: oncmdSubmit validates
 * member data, picks the list of allowed actions from the current step's workflow type and opens
 * the submit dialog. oncmdSubmitDoc then validates the chosen action and builds one or two
 * activity rows for AgentCommon.WorkFlowActivityInsert. oncmdDocStatusChange sends a status-change
 * row through the same insert and completion callback, and the state shared across these steps is
 * ActionId, WorkFlowId, Remark, strSubmitOperation and objdbmlWorkFlowActivityView.
 */
using FICModule.ChildWindow;
using FICModule.ViewModels;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;
using Common;
using System.Windows.Input;
using Common.WCFDataServiceRefrence;
using Common.SmartePDSService;
using System.Windows.Controls;

namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Command Registration

        /// <summary>
        /// The setters are private, so views can bind to these commands but only the view model
        /// assigns them; the matching handlers below take RoutedEventArgs for loaded events and a
        /// plain object for the control itself.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducButtonControl
        { get { return _cmducButtonControl; } private set { _cmducButtonControl = value; } }
        public RelayCommand<RoutedEventArgs> cmdLostFocus
        { get { return _cmdLostFocus; } private set { _cmdLostFocus = value; } }
        public RelayCommand<RoutedEventArgs> cmducWorkFlow
        { get { return _cmducWorkFlow; } private set { _cmducWorkFlow = value; } }

        //New ration card
        public RelayCommand<object> cmducRationCardDetail
        { get { return _cmducRationCardDetail; } private set { _cmducRationCardDetail = value; } }
        public RelayCommand<object> cmducRationCard2
        { get { return _cmducRationCard2; } private set { _cmducRationCard2 = value; } }
        public RelayCommand<object> cmducMember2
        { get { return _cmducMember2; } private set { _cmducMember2 = value; } }
        public RelayCommand<object> cmducPresentAddress2
        { get { return _cmducPresentAddress2; } private set { _cmducPresentAddress2 = value; } }
        /// <summary>
        /// These address-copy commands are typed as ICommand rather than RelayCommand; their
        /// handlers take an object and do nothing when it is null.
        /// </summary>
        public ICommand cmdCheckedPresentToPermanent3
        { get { return _cmdCheckedPresentToPermanent3; } private set { _cmdCheckedPresentToPermanent3 = value; } }
        public ICommand cmdCheckedPresentToPrevious3
        { get { return _cmdCheckedPresentToPrevious3; } private set { _cmdCheckedPresentToPrevious3 = value; } }
        public ICommand cmdCheckedPermanenetToPrevious3
        { get { return _cmdCheckedPermanenetToPrevious3; } private set { _cmdCheckedPermanenetToPrevious3 = value; } }
        #endregion
        #region Function Definition

        #region Submit Function

        /// <summary>
        /// First stage of submission: it validates the member data, finds the current workflow
        /// step, picks the list of actions the user may choose and opens the submit dialog with
        /// reset fields. No data is sent here.
        /// </summary>
        private void oncmdSubmit(object obj)
        {

            try
            {
                // With no current activity row there is no workflow to look up, so the dialog
                // stays closed without a message.
                if (objdbmlWorkFlowActivityView == null) return;
                int intworkflowprop = 0;

                #region validation
                // Both member checks must pass; if either returns false the method returns before
                // any workflow lookup.
                if (objucMember2.CheckValidateMember() == false || objucMember2.CheckSubmitValidation() == false)
                    return;
                #endregion
                // Both lookups match the workflow definition whose WorkFlowId equals that of the
                // first current activity row. If nothing matches, the dereference throws and the
                // catch below reports it.
                intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == (objdbmlWorkFlowActivityView.FirstOrDefault()).WorkFlowId).FirstOrDefault().Sequence.Value;
                // The property id classifies the step, and the branches below compare it against
                // the create, approve and final workflow types.
                intworkflowprop = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == (objdbmlWorkFlowActivityView.FirstOrDefault()).WorkFlowId).FirstOrDefault().PropertyId.Value;
                #region Set Action List
                // Create-type steps get their own action list and two extra gates: a
                // head-of-family photo and, for portal logins, an attached document.
                if (intworkflowprop == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                {
                    lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();

                    #region Checking HOF photo in member
                    if (objucMember2.objdbmlMemberDetail != null && objucMember2.objdbmlMemberDetail.Count > 0)
                    {
                        // The query filters on the self relation id and selects that same id, so
                        // the result is either that id or zero. For example, a family with no
                        // member marked as self yields 0, and the photo check is skipped.
                        int intRelationPropid = Convert.ToInt32(objucMember2.objdbmlMemberDetail.Where(Item => Item.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).Select(Item => Item.RelationHOFMCId).FirstOrDefault());
                        if (intRelationPropid == CommonHardCodeFunctions.GetRelationTypeHOFSelfId())//Self case
                        {
                            if (objucMember2.objucMemberPhoto != null && objucMember2.objucMemberPhoto.objdbmlPhoto != null)
                            {
                                // A photo row with UniqueMemberId 0 counts as no photo attached.
                                // If the photo control or its row is null, the check is skipped
                                // entirely.
                                if (objucMember2.objucMemberPhoto.objdbmlPhoto.UniqueMemberId == 0)
                                {
                                    commonStatic.MessageBoxInformation("Please Attach Photo");
                                    return;
                                }
                            }
                        }
                    }
                    #endregion



                    #region 
                    // Attached documents checking for portal login
                    if (SecurityInfoClient.PortLoginTypePropId == 106)
                    {
                        // Only first activity rows with ActivityPropId 1 or 2 are checked, and
                        // only an empty list blocks. A null attachment control or list lets the
                        // submission continue.
                        if (objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 1 || objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 2)
                        {
                            if (objucAttachment2 != null && objucAttachment2.objdbmlAttachedDocumentList != null)
                            {
                                if (objucAttachment2.objdbmlAttachedDocumentList.Count == 0)
                                {
                                    commonStatic.MessageBoxInformation("Please Attach Document");
                                    return;
                                }
                            }
                        }
                    }
                    #endregion

                }
                else if (intworkflowprop == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intworkflowprop == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                {
                    // Approve and final steps share one action list.
                    lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                }
                else
                {
                    // Any other workflow type falls back to the general action list.
                    lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                }
                #endregion
                // These resets keep an earlier dialog's target workflow and remark from carrying
                // into this submission. ActionId defaults to the first status in the chosen list,
                // and an empty list throws into the catch.
                WorkFlowId = null;
                Remark = null;
                ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                // This needs objucSubmitWindow to have been captured by oncmducSubmitWindow;
                // ShowSubmitWindow catches and reports its own failures.
                ShowSubmitWindow(true);
            }
            catch (Exception ex)
            {
                // Every handler here reports failures the same way: the assembly name, class name,
                // method name and exception message go to the shared message handler.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdClose(object obj)
        {
            try
            {
                // The button control switches its enabled actions for the "close" state. It must
                // already have been captured by oncmducButtonControl.
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        //--------------UPDATED FIC HOF SEARCH ON DOUBLE CLICK OF GRID

        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            // Only the first loaded event's source is kept, so later loads cannot replace the
            // search window reference used by ShowHOFSearchWindow.
            if (obj != null)
            {
                if (objcwRationCardSearchView == null)
                    objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
            }
        }

        /// <summary>
        /// The search window reference is null until oncmdGDLoadHOFSearch has run; a call before
        /// then is reported by the catch.
        /// </summary>
        private void ShowHOFSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwRationCardSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwRationCardSearchView.HideHandlerDialog();
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }


        }

        /// <summary>
        /// Handles a double-click on the search grid. It resolves the focused row, closes the
        /// search dialog, stores the row's acknowledgement id in intNavAckNo and loads the details
        /// through GetRCDeatilByAckId.
        /// </summary>
        private void oncmdMouseDoubleClickHOF(System.Windows.Input.MouseButtonEventArgs obj)
        {
            try
            {
                object kk;
                Common.WCFDataServiceRefrence.edmxRCHeaderSearchView dbml;
                if (obj != null)
                {
                    MouseButtonEventArgs args = (MouseButtonEventArgs)obj;
                    TableView view = args.Source as TableView;
                    // Clicks that do not land on a data row return InvalidRowHandle and are
                    // ignored. The FocusedRowHandle >= 0 check below also skips DevExpress group
                    // rows, which have negative handles.
                    int rowHandle = view.GetRowHandleByMouseEventArgs(args);
                    if (rowHandle != DevExpress.Xpf.Grid.GridControl.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {
                            // When the search is backed by the data service, the grid hands out
                            // rows wrapped in a thread-safe proxy, so the original entity is
                            // unwrapped before its acknowledgement id is read.
                            if (objcwRationCardSearchView.blnDataService == true)
                            {
                                kk = view.FocusedRow;
                                dbml = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)kk).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderSearchView;
                                ShowHOFSearchWindow(false);
                                intNavAckNo = dbml.AcknowledgementId;
                                GetRCDeatilByAckId();
                            }
                            else
                            {
                                // In the non-service mode the focused row is read from the grid
                                // directly. A null row reopens the search dialog, so the user can
                                // pick again.
                                dbmlRCHeaderSearchView dbml1 = new dbmlRCHeaderSearchView();
                                dbml1 = (dbmlRCHeaderSearchView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();
                                if (dbml1 != null)
                                {
                                    // isBusy is raised only on this path before loading the
                                    // details.
                                    isBusy = true;
                                    ShowHOFSearchWindow(false);
                                    intNavAckNo = Convert.ToInt32(dbml1.AcknowledgementId);
                                    GetRCDeatilByAckId();
                                }
                                else
                                {
                                    ShowHOFSearchWindow(true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The search dialog is closed before the error is reported, so it does not stay
                // open over the message.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }




        #endregion
        private void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                // Keeps the first submit dialog instance raised by its loaded event;
                // ShowSubmitWindow depends on it.
                if (objucSubmitWindow == null)
                    objucSubmitWindow = (Common.CustomControls.ucSubmitWindow)obj.OriginalSource;
            }
        }



        private void ShowSubmitWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objucSubmitWindow.ShowHandlerDialog();
                }
                else
                {
                    objucSubmitWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }


        }

        #region Submit Activity Function
        /// <summary>
        /// Second stage of submission. It checks that an action is chosen, requires a target
        /// workflow for Revert and runs extra validations only for Approve or Forward. It then
        /// builds the activity rows and sends them to AgentCommon.WorkFlowActivityInsert.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                // ActionId is nullable, and both null and 0 mean no action was chosen, which shows
                // "Select Action".
                if (ActionId != null && ActionId != 0 && ActionId != null)
                {
                    if ((ActionId == CommonHardCodeFunctions.GetRevertStatus()) && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else if ((ActionId != CommonHardCodeFunctions.GetApproveStatus() && ActionId != CommonHardCodeFunctions.GetForwardStatus()) || (objucRationCard2.CheckSubmitValidation() && objucMember2.CheckSubmitValidation()))
                    {
                        // The inspection control is validated only for Approve or Forward on an
                        // inspection workflow (IsInspectionWF true).
                        if ((ActionId != CommonHardCodeFunctions.GetApproveStatus() && ActionId != CommonHardCodeFunctions.GetForwardStatus()) || IsInspectionWF == false || objucFICInspection2.CheckSubmitValidation())
                        {

                            // The mark check follows the same rule with IsMarkWF, so Reject on a
                            // mark workflow skips CheckSubmitValidateforMark.
                            if ((ActionId != CommonHardCodeFunctions.GetApproveStatus() && ActionId != CommonHardCodeFunctions.GetForwardStatus()) || IsMarkWF == false || CheckSubmitValidateforMark())
                            {
                                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewInsert = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView>();
                                #region value set of reguest state
                                dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewPass = new dbmlWorkFlowActivityView();
                                dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewPending = new dbmlWorkFlowActivityView();
                                // Both new rows start as copies of the first current activity row,
                                // so they keep its identifying fields; the lines below then
                                // overwrite the workflow-specific ones.
                                GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewPass);
                                GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewPending);

                                // Two rows are sent when the action is not Reject, when it is
                                // Reject and some workflow has the card-instruction property type,
                                // or when it is Revert: a closing submit row and a new pending
                                // row. Otherwise only one submit row is sent.
                                if ((ActionId != CommonHardCodeFunctions.GetRejectStatus() || (ActionId == CommonHardCodeFunctions.GetRejectStatus() && (objdbmlWorkFlow.Any(itm => itm.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()))))

                                    || (ActionId == CommonHardCodeFunctions.GetRevertStatus()))
                                {
                                    // Zero ids make the copied row insert as a new record. Active
                                    // false closes the current step, and StatusWorkflowId records
                                    // where the application goes next.
                                    objdbmlWorkFlowActivityViewPass.WorkFlowActivityId = 0;
                                    objdbmlWorkFlowActivityViewPass.AuditId = 0;
                                    objdbmlWorkFlowActivityViewPass.OfficeId = SecurityInfoClient.OfficeId;
                                    objdbmlWorkFlowActivityViewPass.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                    objdbmlWorkFlowActivityViewPass.StatusWorkflowId = WorkFlowId;
                                    objdbmlWorkFlowActivityViewPass.StatusPropertyId = ActionId.Value;
                                    objdbmlWorkFlowActivityViewPass.Active = false;
                                    objdbmlWorkFlowActivityViewPass.UserId = SecurityInfoClient.UserId;
                                    objdbmlWorkFlowActivityViewPass.Remark = Remark;


                                    objdbmlWorkFlowActivityViewPending.WorkFlowActivityId = 0;
                                    objdbmlWorkFlowActivityViewPending.AuditId = 0;
                                    objdbmlWorkFlowActivityViewPending.OfficeId = SecurityInfoClient.OfficeId;
                                    objdbmlWorkFlowActivityViewPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                                    // The pending row requires a selected WorkFlowId. Revert is
                                    // checked for this up front; for other actions a null value
                                    // throws here and the catch reports it.
                                    objdbmlWorkFlowActivityViewPending.WorkFlowId = WorkFlowId.Value;
                                    objdbmlWorkFlowActivityViewPending.StatusWorkflowId = WorkFlowId.Value;
                                    // A reverted application waits under its own pending status,
                                    // so it can be told apart from one forwarded normally.
                                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                                    {
                                        objdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                                    }
                                    else
                                    {
                                        objdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                                    }
                                    // The pending row is the new open step. It has no assigned
                                    // user yet (UserId 0) and records the submitting user as
                                    // PriorUserId.
                                    objdbmlWorkFlowActivityViewPending.Active = true;
                                    objdbmlWorkFlowActivityViewPending.PriorUserId = SecurityInfoClient.UserId;
                                    objdbmlWorkFlowActivityViewPending.UserId = 0;
                                    objdbmlWorkFlowActivityViewPending.Remark = Remark;

                                    objdbmlWorkFlowActivityViewInsert.Add(objdbmlWorkFlowActivityViewPass);
                                    objdbmlWorkFlowActivityViewInsert.Add(objdbmlWorkFlowActivityViewPending);
                                }
                                else
                                {

                                    // Single-row case: the submit row itself stays active and no
                                    // target workflow is set, since nothing is forwarded.
                                    objdbmlWorkFlowActivityViewPass.WorkFlowActivityId = 0;
                                    objdbmlWorkFlowActivityViewPass.AuditId = 0;
                                    objdbmlWorkFlowActivityViewPass.OfficeId = SecurityInfoClient.OfficeId;
                                    objdbmlWorkFlowActivityViewPass.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                    objdbmlWorkFlowActivityViewPass.StatusPropertyId = ActionId.Value;
                                    objdbmlWorkFlowActivityViewPass.Active = true;
                                    objdbmlWorkFlowActivityViewPass.UserId = SecurityInfoClient.UserId;
                                    objdbmlWorkFlowActivityViewPass.Remark = Remark;

                                    objdbmlWorkFlowActivityViewInsert.Add(objdbmlWorkFlowActivityViewPass);

                                }
                                #endregion

                                // The SMS call happens before the insert is started.
                                // strSubmitOperation is "submit" here and "changestatus" in
                                // oncmdDocStatusChange, and both pass the same
                                // WorkFlowActivityInsertCompleted callback.
                                SendSMSSubmitDoc();
                                strSubmitOperation = "submit";
                                isBusy = true;
                                AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewInsert, WorkFlowActivityInsertCompleted);
                            }// end of mark checking WF
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Change Status
        #region ChangeStatusWindow loaded
        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                // Keeps the first change-status dialog instance; ShowChangeStatusWindow uses it.
                if (objucChangeStatusWindow == null)
                    objucChangeStatusWindow = (Common.CustomControls.ucChangeStatusWindow)obj.OriginalSource;
            }
        }
        #endregion
        private void ShowChangeStatusWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objucChangeStatusWindow.ShowHandlerDialog();
                }
                else
                {
                    objucChangeStatusWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Sends a change-status activity, which requires a non-blank HoldRemark. The collection
        /// sent is objdbmlWorkFlowActivityView itself, so the edits below also change the view
        /// model's current first row.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewInsert = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView>();
                    #region value set of reguest state
                    objdbmlWorkFlowActivityViewInsert = objdbmlWorkFlowActivityView;
                    objdbmlWorkFlowActivityViewInsert.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityViewInsert.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityViewInsert.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityViewInsert.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // The status is replaced only when HoldActionId is set and non-zero; otherwise
                    // the row keeps its current StatusPropertyId.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityViewInsert.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    objdbmlWorkFlowActivityViewInsert.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityViewInsert.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityViewInsert.FirstOrDefault().Remark = HoldRemark;
                    #endregion
                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewInsert, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }
        #endregion
        #region Button Control Loaded
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                // Captured once; oncmdClose relies on this reference to switch the button states.
                if (objucButtonControl == null)
                {
                    objucButtonControl = (Common.CustomControls.ucButtonControl)obj.OriginalSource;
                }
            }
        }

        private void oncmdLostFocus(RoutedEventArgs obj)
        {

        }
        #endregion

        #region Work Flow Loaded
        /// <summary>
        /// On its first load the workflow control is also filled for intBusinessProcessId, so that
        /// field must be set before the control loads.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucWorkFlow == null)
                {
                    objucWorkFlow = (Common.CustomControls.ucWorkFlow)obj.OriginalSource;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                }
            }
        }
        #endregion

        #region Ration card detail
        /// <summary>
        /// Unlike the RoutedEventArgs handlers, these receive the control itself as the command
        /// parameter and cast it directly. Only the first non-null instance is kept.
        /// </summary>
        private void oncmducRationCardDetail(object obj)
        {
            if (obj != null)
            {
                if (objucRationCardDetail == null)
                {
                    objucRationCardDetail = (ucRationCardDetail)obj;
                }
            }
        }
        #endregion

        #region Ration Card-2
        /// <summary>
        /// The captured ration card control is validated in oncmdSubmitDoc for Approve and Forward
        /// actions.
        /// </summary>
        private void oncmducRationCard2(object obj)
        {
            if (obj != null)
            {
                if (objucRationCard2 == null)
                {
                    objucRationCard2 = (ucRationCard)obj;
                }
            }
        }
        #endregion

        #region Ration Card Member
        /// <summary>
        /// The captured member control feeds both oncmdSubmit's validations and the head-of-family
        /// photo check.
        /// </summary>
        private void oncmducMember2(object obj)
        {
            if (obj != null)
            {
                if (objucMember2 == null)
                {
                    objucMember2 = (ucMember)obj;
                }
            }
        }
        #endregion

        #region Ration Card Present Address
        /// <summary>
        /// The present address control is the source for both address-copy commands below.
        /// </summary>
        private void oncmducPresentAddress2(object obj)
        {
            if (obj != null)
            {
                if (objucPresentAddress2 == null)
                {
                    objucPresentAddress2 = (Common.CustomControls.ucPresentAddress)obj;
                }
            }
        }

        #endregion

        #region Check Address

        /// <summary>
        /// Copies the present address into the permanent address but restores the permanent row's
        /// own AddressId and AddressTypePropId afterwards, so the row keeps its identity and type.
        /// A null parameter does nothing, and any exception is ignored.
        /// </summary>
        private void oncmdCheckedPresentToPermanent3(object obj)
        {
            try
            {
                if (obj != null)
                {
                    int AddresIdTemp = objucPermanentAddress2.objdbmlAddressRow.AddressId;
                    int AddressTypeIdTemp = objucPermanentAddress2.objdbmlAddressRow.AddressTypePropId;
                    GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress2.objdbmlAddressRow, objucPermanentAddress2.objdbmlAddressRow);
                    objucPermanentAddress2.objdbmlAddressRow.AddressId = AddresIdTemp;
                    objucPermanentAddress2.objdbmlAddressRow.AddressTypePropId = AddressTypeIdTemp;
                }
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Same copy for the previous address: the present address values are taken, while the old
        /// row's AddressId and AddressTypePropId are kept.
        /// </summary>
        private void oncmdCheckedPresentToPrevious3(object obj)
        {
            try
            {
                if (obj != null)
                {
                    int AddressIdTemp = objucOldAddress2.objdbmlAddressRow.AddressId;
                    int AddressTypeIdTemp = objucOldAddress2.objdbmlAddressRow.AddressTypePropId;
                    GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress2.objdbmlAddressRow, objucOldAddress2.objdbmlAddressRow);
                    objucOldAddress2.objdbmlAddressRow.AddressId = AddressIdTemp;
                    objucOldAddress2.objdbmlAddressRow.AddressTypePropId = AddressTypeIdTemp;
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #endregion
    }
}
