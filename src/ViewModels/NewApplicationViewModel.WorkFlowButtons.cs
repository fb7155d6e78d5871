/*
 * Handles the toolbar and dialog commands of the ration-card application screen: cancelling an add
 * or edit, accepting or releasing the current workflow activity, preparing the hold and submit
 * dialogs, closing, and loading a ration card picked in the search dialog. The workflow commands
 * read the first row of objdbmlWorkFlowActivityView, and the accept, release and card-loading
 * paths call AgentCommon or AgentFIC asynchronously after setting isBusy, leaving the result to
 * the named completion callbacks. The two dialogs are captured from the OriginalSource of their
 * loaded events by oncmdGDLoadHOFSearch and oncmducSubmitWindow. Those must run before
 * ShowHOFSearchWindow or ShowSubmitWindow is used; otherwise the show or hide call fails and the
 * catch block reports it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows;
using System.Reflection;
using Common;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using Common.CustomControls;
using Common.WCFDataServiceRefrence;
using FICModule.ChildWindow;
using Microsoft.Practices.Prism.Regions;
namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest
    {
        #region Cancel

        /// <summary>
        /// Runs at most one of the add or edit branches, because the add branch clears IsEditHeader
        /// before the edit check. The shared reset after both branches runs in every case,
        /// including when neither flag is set.
        /// </summary>
        void oncmdCancel(object obj)
        {
            try
            {
                IsEnablebtnPrintACK = false;
                // Cancelling a new entry clears the whole form, unticks the three copy-address
                // options, locks the ration card, inspection and address controls, hides the
                // lookup buttons and drops any chosen inspector.
                if (IsAddHeader)
                {
                    ClearAll();
                    objucButtonControl.EnableDisableActions("addcancel");
                    CopyAddessChecked = false;
                    CopyAddessChecked2 = false;
                    CopyAddessChecked3 = false;
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = false;
                    objucFICInspection.EnabledControlInspectBy = false;
                    objucRationCard.Visibilitylkpbtn = Visibility.Collapsed;
                    objucPresentAddress.EnabledControl = false;
                    objucPermanentAddress.EnabledControl = false;
                    objucOldAddress.EnabledControl = false;
                    EnabledControl = false;
                    Visibilitylkpbtn = Visibility.Collapsed;
                    objucFICInspection.intInspectby = null;
                }//End if (IsAddHeader)

                if (IsEditHeader)
                {

                    objucButtonControl.EnableDisableActions("editcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = false;
                    objucFICInspection.EnabledControlInspectBy = false;
                    objucRationCard.Visibilitylkpbtn = Visibility.Collapsed;
                    objucPresentAddress.EnabledControl = false;
                    objucPermanentAddress.EnabledControl = false;
                    objucOldAddress.EnabledControl = false;
                    IsEnablebtnPrintACK = true;
                    objucRationCard.blnIsSearchedRC = true;
                    objucPresentAddress.blnIsSearchedAddress = true;
                    EnabledControl = false;
                    Visibilitylkpbtn = Visibility.Collapsed;
                    if (objdbmlRCHeaderrow == null || objdbmlRCHeaderrow.InspectById == 0)
                    { objucFICInspection.intInspectby = null; }

                    if (objreturndbmlRationCard != null)
                    {
                        GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                        GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objdbmlRCHeaderrow);
                        objucFICInspection.intInspectby = objdbmlRCHeaderrow.InspectById;
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);
                    }
                }

                // Resets the edit flags in every case and sets each persist id to -1. The member
                // panel is shown again and copy-address is disabled.
                objucRationCard.blnIsEdit = false;
                objucPresentAddress.blnIsEdit = false;
                objucRationCard.intPersistId = -1;
                objucPresentAddress.intPersistId = -1;
                objucMember.intPersistId = -1;
                objucRationCard.IsVisibleMemberPanel = Visibility.Visible;
                IsEnabledCopyAddressess = false;
                // In the RC correction process the form is cleared even after an edit cancel, and
                // the edit button is turned back on through EnableEditbuttonTemp.
                if (intBusinessProcessId == CommonHardCodeFunctions.GetRCCorrectionBPId())
                {
                    ClearAll();
                    objucButtonControl.EnableEditbuttonTemp();
                }
            }
            catch (Exception ex)
            {
                // Every handler in this class reports errors the same way: assembly name,
                // declaring type, method name and the exception message are passed to the
                // message-box handler.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        #endregion

        #region Accept/Release
        /// <summary>
        /// Chooses accept or release from the status and owner of the current activity row. Both
        /// InsertNew and UpdateCurrent start as field copies of that row. Any other state, or a No
        /// answer in the confirmation box, sends nothing.
        /// </summary>
        void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> myEntityList = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView InsertNew = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView UpdateCurrent = new dbmlWorkFlowActivityView();

                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), InsertNew);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), UpdateCurrent);


                    // Accept applies only to an unassigned case (UserId 0) that is pending or
                    // revert-pending. For example, a pending row with UserId 0 takes this branch.
                    // A pending row held by another user matches neither branch, so nothing
                    // happens.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // The operation name is stored in the shared strSubmitOperation before
                            // the asynchronous call. The accepted row becomes an active, open
                            // activity for the current user and office, and is sent as a
                            // single-item list to WorkFlowActivityEdit.
                            strSubmitOperation = "accept";
                            InsertNew.OfficeId = SecurityInfoClient.OfficeId;
                            InsertNew.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            InsertNew.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            InsertNew.Active = true;
                            InsertNew.UserId = SecurityInfoClient.UserId;
                            myEntityList.Add(InsertNew);
                            // isBusy is raised just before the asynchronous call. The callback
                            // named WorkFlowActivityEditCompleted receives the result.
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(myEntityList, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        // Release applies only when the row is open and belongs to the logged-in
                        // user.
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            // WorkFlowActivityId and AuditId are zeroed on both copies so neither
                            // new row carries the ids of the current row into the insert.
                            // InsertNew records the release as an inactive row with release
                            // status.
                            InsertNew.WorkFlowActivityId = 0;
                            InsertNew.AuditId = 0;
                            InsertNew.OfficeId = SecurityInfoClient.OfficeId;
                            InsertNew.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            InsertNew.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            InsertNew.Active = false;
                            InsertNew.UserId = SecurityInfoClient.UserId;

                            // UpdateCurrent puts the case back into the state the accept branch
                            // looks for: active, pending status and UserId 0. That lets any user
                            // accept it again.
                            UpdateCurrent.WorkFlowActivityId = 0;
                            UpdateCurrent.AuditId = 0;
                            UpdateCurrent.OfficeId = SecurityInfoClient.OfficeId;
                            UpdateCurrent.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            UpdateCurrent.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            UpdateCurrent.Active = true;
                            UpdateCurrent.UserId = 0;
                            // Both rows go to WorkFlowActivityInsert in one list, release row
                            // first, then the new pending row.
                            myEntityList.Add(InsertNew);
                            myEntityList.Add(UpdateCurrent);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(myEntityList, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region ChangeStatus

        /// <summary>
        /// Prepares the hold dialog. It loads the hold status list, clears the previous remark,
        /// defaults HoldActionId to the StatusId of the first entry, then shows the window.
        /// </summary>
        void oncmdChangeStatus(object obj)
        {
            try
            {
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldRemark = null;
                HoldActionId = lstActivityStatus.FirstOrDefault().StatusId;
                ShowChangeStatusWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Submit

        /// <summary>
        /// Validates, then chooses the status list for the current workflow step and opens the
        /// submit dialog. A failed check returns without opening it; the photo and document checks
        /// show their own message first.
        /// </summary>
        void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    // The || short-circuits, so member validation runs only if the ration card
                    // control passes. The inspection control is checked only in an inspection
                    // workflow.
                    if (!objucRationCard.CheckSubmitValidation() || !objucMember.CheckSubmitValidation())
                    {
                        return;
                    }
                    if (IsInspectionWF && !objucFICInspection.CheckSubmitValidation())
                    {
                        return;
                    }
                    // Finds the workflow definition whose WorkFlowId matches the current activity.
                    // Its Sequence is kept in intWFSequence, and its PropertyId decides which
                    // status list applies: create, approve or final, or the general list.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    var intWFPropertyId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;


                    if (intWFPropertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                        if (objucMember.objdbmlMemberDetail != null && objucMember.objdbmlMemberDetail.Count > 0)
                        {
                            // Takes the RelationHOFMCId of the first member whose relation is the
                            // head-of-family self id. Convert.ToInt32 gives 0 when no such member
                            // exists. For example, if the members are all spouses or children,
                            // HeadPropertyId is 0 and the photo check is skipped, assuming the
                            // self id is not 0.
                            int HeadPropertyId = Convert.ToInt32(objucMember.objdbmlMemberDetail.Where(Item => Item.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).Select(Item => Item.RelationHOFMCId).FirstOrDefault());
                            if (HeadPropertyId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                            {
                                if (objucMember.objucMemberPhoto != null && objucMember.objucMemberPhoto.objdbmlPhoto != null)
                                {
                                    // A photo row whose UniqueMemberId is 0 counts as no photo
                                    // attached. If the photo control or its row is null, the check
                                    // is skipped.
                                    if (objucMember.objucMemberPhoto.objdbmlPhoto.UniqueMemberId == 0)
                                    {
                                        commonStatic.MessageBoxInformation("Please Attach Photo");
                                        return;
                                    }

                                }

                            }

                        }
                        // Only for login type 106, and only when the current activity's
                        // ActivityPropId is 1 or 2, an empty attachment list blocks submission. A
                        // null attachment control or list skips this check.
                        if (SecurityInfoClient.PortLoginTypePropId == 106)
                        {
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 1 || objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 2)
                            {
                                if (objucAttachment != null && objucAttachment.objdbmlAttachedDocumentList != null)
                                {
                                    if (objucAttachment.objdbmlAttachedDocumentList.Count == 0)
                                    {
                                        commonStatic.MessageBoxInformation("Please Attach Document");
                                        return;
                                    }
                                }
                            }

                        }

                    }
                    else if (intWFPropertyId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intWFPropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    { lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove(); }
                    else
                    { lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList(); }

                    // Resets the dialog's WorkFlowId and Remark. ActionId defaults to the first
                    // status of the chosen list before the window is shown.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Close

        /// <summary>
        /// Closing only passes the "close" action to the button control.
        /// </summary>
        void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region "ucRationCardSearchView"

        /// <summary>
        /// Keeps the first search dialog that raises this event. Later events and null arguments
        /// leave the stored reference unchanged.
        /// </summary>
        void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objcwRationCardSearchView == null)
                {
                    objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
                }
            }
        }

        /// <summary>
        /// Shows or hides the captured search dialog. If it was never captured, the call throws and
        /// the error is reported by the catch block.
        /// </summary>
        void ShowHOFSearchWindow(bool blnShow)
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
        /// Loads the ration card for a double-clicked search row. The clicked handle must be valid
        /// and the focused handle non-negative, the range DevExpress uses for data rows. The data
        /// itself is then read from the focused row, not from the clicked one.
        /// </summary>
        void oncmdMouseDoubleClickHOF(object obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs myEventArg = obj as MouseButtonEventArgs;

                    DevExpress.Xpf.Grid.TableView view = myEventArg.Source as DevExpress.Xpf.Grid.TableView;
                    //get the row handle of row that is double clicked
                    int _rowHandle = view.GetRowHandleByMouseEventArgs(myEventArg);
                    if (_rowHandle != DevExpress.Xpf.Grid.GridControl.InvalidRowHandle)
                    {
                        //check for valid row data
                        if (view.FocusedRowHandle >= 0)
                        {
                            //get the data context attached to this row
                            object row = view.FocusedRow;

                            // In the search-RC process the rows are header-only BP views that
                            // carry a BPId. Other processes use the plain header view. In each
                            // case there are three sources: member data service rows, header data
                            // service rows, or rows read directly from the grid.
                            if (intBusinessProcessId == CommonHardCodeFunctions.GetSearchRCBPId())
                            {
                                if (objcwRationCardSearchView.blnDataServiceMember)
                                {
                                    // Data-service rows arrive wrapped in DevExpress's thread-safe
                                    // proxy, so OriginalRow is unwrapped and cast. If the cast
                                    // gives null, the dialog is kept open instead of loading
                                    // anything.
                                    edmxRCMemberSearchView objRCMemberSearchView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as edmxRCMemberSearchView;
                                    if (objRCMemberSearchView != null)
                                    {
                                        isBusy = true;
                                        AgentFIC.RationCardGetByRationCardId(objRCMemberSearchView.Set1RCId.Value, RationCardGetByRationCardIdCompleted);
                                        ShowHOFSearchWindow(false);
                                    }
                                    else
                                    {
                                        ShowHOFSearchWindow(true);
                                    }
                                }
                                else if (objcwRationCardSearchView.blnDataService)
                                {
                                    edmxRCHeaderOnlySearchBPView objRCHeaderSearchView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as edmxRCHeaderOnlySearchBPView;

                                    if (objRCHeaderSearchView != null)
                                    {
                                        isBusy = true;
                                        // A row belonging to the RC correction process is loaded
                                        // by its RationCardId. Every other row is loaded by
                                        // Set1RCId.
                                        if (objRCHeaderSearchView.BPId == CommonHardCodeFunctions.GetRCCorrectionBPId() && intBusinessProcessId == CommonHardCodeFunctions.GetSearchRCBPId())//RC Cor
                                        {
                                            AgentFIC.RationCardGetByRationCardId(Convert.ToInt32(objRCHeaderSearchView.RationCardId), RationCardGetByRationCardIdCompleted);
                                        }
                                        else
                                        {
                                            AgentFIC.RationCardGetByRationCardId(Convert.ToInt32(objRCHeaderSearchView.Set1RCId), RationCardGetByRationCardIdCompleted);
                                        }
                                        ShowHOFSearchWindow(false);
                                    }
                                    else
                                    {
                                        ShowHOFSearchWindow(true);
                                    }
                                }
                                else
                                {
                                    // Without a data service, the focused row is read from
                                    // grdRationCardApplicant and cast to the BP view. The new
                                    // instance created on the line before is replaced at once.
                                    dbmlRCHeaderOnlySearchBPView objRCHeaderSearchView = new dbmlRCHeaderOnlySearchBPView();
                                    objRCHeaderSearchView = (dbmlRCHeaderOnlySearchBPView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();
                                    if (objRCHeaderSearchView != null)
                                    {
                                        isBusy = true;
                                        if (objRCHeaderSearchView.BPId == CommonHardCodeFunctions.GetRCCorrectionBPId() && intBusinessProcessId == CommonHardCodeFunctions.GetSearchRCBPId())//RC Cor
                                        {
                                            AgentFIC.RationCardGetByRationCardId(Convert.ToInt32(objRCHeaderSearchView.RationCardId), RationCardGetByRationCardIdCompleted);
                                        }
                                        else
                                        {
                                            AgentFIC.RationCardGetByRationCardId(Convert.ToInt32(objRCHeaderSearchView.Set1RCId), RationCardGetByRationCardIdCompleted);
                                        }
                                        ShowHOFSearchWindow(false);
                                    }
                                    else
                                    {
                                        ShowHOFSearchWindow(true);
                                    }
                                }
                            }
                            else
                            {
                                // Outside the search-RC process there is no BPId check, and every
                                // source loads the card by Set1RCId.
                                if (objcwRationCardSearchView.blnDataServiceMember)
                                {
                                    edmxRCMemberSearchView objRCMemberSearchView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as edmxRCMemberSearchView;
                                    if (objRCMemberSearchView != null)
                                    {
                                        isBusy = true;
                                        AgentFIC.RationCardGetByRationCardId(objRCMemberSearchView.Set1RCId.Value, RationCardGetByRationCardIdCompleted);
                                        ShowHOFSearchWindow(false);
                                    }
                                    else
                                    {
                                        ShowHOFSearchWindow(true);
                                    }
                                }
                                else if (objcwRationCardSearchView.blnDataService)
                                {
                                    edmxRCHeaderSearchView objRCHeaderSearchView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as edmxRCHeaderSearchView;

                                    if (objRCHeaderSearchView != null)
                                    {
                                        isBusy = true;
                                        AgentFIC.RationCardGetByRationCardId(objRCHeaderSearchView.Set1RCId.Value, RationCardGetByRationCardIdCompleted);
                                        ShowHOFSearchWindow(false);
                                    }
                                    else
                                    {
                                        ShowHOFSearchWindow(true);
                                    }
                                }
                                else
                                {
                                    // Reads the grid's focused row as a plain header view; a null
                                    // result keeps the dialog shown.
                                    dbmlRCHeaderSearchView objRCHeaderSearchView = new dbmlRCHeaderSearchView();
                                    objRCHeaderSearchView = (dbmlRCHeaderSearchView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();
                                    if (objRCHeaderSearchView != null)
                                    {
                                        isBusy = true;
                                        AgentFIC.RationCardGetByRationCardId(Convert.ToInt32(objRCHeaderSearchView.Set1RCId), RationCardGetByRationCardIdCompleted);
                                        ShowHOFSearchWindow(false);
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
            }
            catch (Exception ex)
            {
                // Any failure while picking a row, such as a failed cast or a null Set1RCId, hides
                // the search dialog before the error is reported.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region WorkFlow

        /// <summary>
        /// Captures the submit dialog the same way the search dialog is captured: the first
        /// instance seen is kept and later events are ignored.
        /// </summary>
        void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucSubmitWindow == null)
                {
                    objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
                }
            }
        }

        /// <summary>
        /// Called by oncmdSubmit after the dialog fields are reset. If no submit dialog has been
        /// captured yet, the call throws and is reported by the catch block.
        /// </summary>
        void ShowSubmitWindow(bool blnShow)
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



        #endregion


    }
}
