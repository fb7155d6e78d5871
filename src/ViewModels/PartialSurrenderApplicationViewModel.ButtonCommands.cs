/*
 * Runs the toolbar and workflow buttons of a ration card partial surrender form: add, edit,
 * delete, save, search, cancel, accept or release, change status, submit and close, plus show and
 * hide for the search and submit dialogs. The commands share mode flags with the rest of the
 * partial class: IsAddHeader and IsEditHeader pick the branch in save and cancel, while isBusy and
 * IsEnablebtnPrintACK drive the busy indicator and the print button. Save builds a
 * returndbmlRationCard payload from the main and surrender member lists, calls AgentFIC
 * synchronously, and on success reloads the card through RationCardComponentGetByRationCardId. The
 * dialog references are captured from their own loaded events and must be set before the Show
 * methods run. Most handlers catch every exception and report it through ExceptionHandleClass.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;
using FICModule.ChildWindow;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Regions;

namespace FICModule.ViewModels
{
public partial class PartialSurrenderApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region ButtonControlCommands

        /// <summary>
        /// Add command. It opens the active ration card search window only when IsCardRightsForAdd
        /// passes. It then sends "txEditApplicantNameENG" on the "UserViewFocus" message token so
        /// the view can move focus to that editor.
        /// </summary>
        void oncmdAdd(object obj)
        {
            {
                try
                {
                    if (IsCardRightsForAdd())
                    {
                        ShowActiveRCSearchWindow(true);
                        Messenger.Default.Send("txEditApplicantNameENG", "UserViewFocus");
                    }
                }
                catch (Exception ex)
                {
                    // The report names the executing assembly, the declaring type and the current
                    // method along with the exception message, so the dialog shows where the
                    // failure happened. The other handlers report errors the same way.
                    ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Edit command. It unlocks the form for editing only when both rights checks pass;
        /// otherwise nothing changes.
        /// </summary>
        void oncmdEdit(object obj)
        {
            try
            {
                // The && operator means the member rights check runs only after the detail rights
                // check has passed.
                if (IsCardSurrenderDetailRights() && IsCardSurrenderMemberRights())
                {
                    EnabledControl = true;
                    // Printing the acknowledgement is switched off while editing. A successful
                    // save turns it back on, and so does an edit cancel.
                    IsEnablebtnPrintACK = false;
                    // With IsAddHeader false and IsEditHeader true, oncmdSave takes its edit
                    // branch and oncmdCancel takes its "editcancel" branch.
                    IsAddHeader = false;
                    IsEditHeader = true;
                    objucButtonControl.EnableDisableActions("edit");
                    // The "ADD" string goes out on the same "UserViewFocus" token that the add
                    // command uses.
                    Messenger.Default.Send("ADD", "UserViewFocus");
                }
            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                         System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                         System.Reflection.MethodBase.GetCurrentMethod().Name,
                         ex.Message.ToString());
            }
        }

        /// <summary>
        /// Delete command. It does nothing, and shows no message, when the detail control or its
        /// loaded header row is missing.
        /// </summary>
        void oncmdDelete(object obj)
        {
            try
            {
                if (objucRationCardDetail != null)
                {
                    if (objucRationCardDetail.rowRCHeader != null)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                        {
                            isBusy = true;
                            // The delete is keyed by the business process id and the header's
                            // acknowledgement number. isBusy is not cleared here; the result
                            // arrives later in RationCardDeleteCompleted.
                            AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCardDetail.rowRCHeader.AcknowledgementNo, RationCardDeleteCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                         System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                         System.Reflection.MethodBase.GetCurrentMethod().Name,
                         ex.Message.ToString());
            }
        }

        /// <summary>
        /// Save command. It needs a loaded header row, at least one surrender member and a passing
        /// CheckValidate. After the user confirms, it inserts in add mode or edits in edit mode.
        /// </summary>
        void oncmdSave(object obj)
        {
            {
                try
                {
                    // When there is no header row, nothing is saved and no message is shown.
                    if (objucRationCardDetail.rowRCHeader != null)
                    {
                        // An empty surrender member list goes to the else branch, which tells the
                        // user that a surrender or transfer member is required.
                        if (objdbmlSurrenderMemberDetail.Count > 0)
                        {
                            if (CheckValidate())
                            {
                                // The payload object collects the lists that the service call
                                // needs. Which lists get filled depends on the mode.
                                returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();

                                ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                                ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                                // This local list hides the field of the same name inside this
                                // method. The edit branch reads the loaded activity from
                                // this.objdbmlWorkFlowActivityView and fills only this local list.
                                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                                ObservableCollection<dbmlRCHeader> objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();

                                // The header values are written before the confirmation prompt, so
                                // they are set even when the user then answers No.
                                SetValueRCHeader();
                                if (IsAddHeader)
                                {
                                    // Only add mode sends a ration card row, and it carries the
                                    // open status.
                                    SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());
                                    objdbmlRationCardSelfView.Add(objucRationCardDetail.rowRationCard);
                                    objreturndbmlRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;
                                }
                                // The header list always comes from the class field, never from
                                // the local collection of the same name declared above.
                                objreturndbmlRationCard.objdbmlRCHeader = this.objdbmlRCHeader;

                                if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                                {
                                    // Num records where each member came from: 1 for the main card
                                    // members and 2 for the surrender members. The location step
                                    // below relies on it.
                                    dbmlMemberDetailView row;
                                    if (IsAddHeader)
                                    {
                                        foreach (var item in this.objdbmlMainMemberDetail)
                                        {
                                            row = item;
                                            row.Num = 1;
                                            objdbmlMemberDetailView.Add(row);
                                        }
                                        foreach (var item in this.objdbmlSurrenderMemberDetail)
                                        {
                                            row = item;
                                            row.Num = 2;
                                            objdbmlMemberDetailView.Add(row);
                                        }

                                        // Main card members (Num 1) have district, tehsil and
                                        // village cleared. Surrender members (Num 2) take all
                                        // three, ids and names, from rowRCHeader. For example, a
                                        // surrender member ends up with rowRCHeader.DistrictId,
                                        // while a main member ends up with a null DistrictId.
                                        foreach (var item in objdbmlMemberDetailView)
                                        {
                                            row = item;
                                            if (row.Num == 1)
                                            {
                                                row.DistrictId = null;
                                                row.District = null;
                                                row.TehsilId = null;
                                                row.Tehsil = null;
                                                row.VillageTownId = null;
                                                row.VillageTown = null;
                                            }
                                            else
                                            {
                                                row.DistrictId = rowRCHeader.DistrictId;
                                                row.District = rowRCHeader.District;
                                                row.TehsilId = rowRCHeader.TehsilId;
                                                row.Tehsil = rowRCHeader.Tehsil;
                                                row.VillageTownId = rowRCHeader.VillageTownId;
                                                row.VillageTown = rowRCHeader.VillageTown;
                                            }
                                        }

                                        objreturndbmlRationCard.objdbmlMemberDetailView = objdbmlMemberDetailView;
                                        isBusy = true;
                                        // This is a blocking call that returns the result
                                        // directly, unlike the callback-based AgentFIC calls
                                        // elsewhere in this file.
                                        returndbmlRationCard objreturndbmlRationCardResult = AgentFIC.DuplicateRationCardInsert(objreturndbmlRationCard);
                                        // A StatusId of 1 counts as success. PKTableId then holds
                                        // the ration card id used to reload the saved record.
                                        if (objreturndbmlRationCardResult != null && objreturndbmlRationCardResult.objdbmlStatus.StatusId == 1)
                                        {
                                            int NavRationCardId = objreturndbmlRationCardResult.objdbmlPKTable.PKTableId;
                                            // The "save" mode resets the toolbar. The reload that
                                            // follows is asynchronous, so on success isBusy stays
                                            // set until
                                            // RationCardComponentGetByRationCardIdCompleted runs.
                                            objucButtonControl.EnableDisableActions("save");
                                            AgentFIC.RationCardComponentGetByRationCardId(NavRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                            IsEnablebtnPrintACK = true;
                                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                                        }
                                        else
                                        {
                                            isBusy = false;
                                            // On failure isBusy is cleared first, then the
                                            // server's Status text is shown, and the form stays in
                                            // its current mode.
                                            commonStatic.MessageBoxError(objreturndbmlRationCardResult.objdbmlStatus.Status);
                                        }
                                    }
                                    else if (IsEditHeader)
                                    {
                                        // The edit path copies the first loaded activity row. Its
                                        // ids are zeroed so it goes out as a new edit activity,
                                        // stamped with the current office and user. FirstOrDefault
                                        // assumes the list holds at least one row.
                                        var rowEdit = new dbmlWorkFlowActivityView();
                                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                                        // The local list is empty before this Add, so each
                                        // FirstOrDefault below returns rowEdit. The loaded
                                        // activity row is left untouched.
                                        objdbmlWorkFlowActivityView.Add(rowEdit);
                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                                        objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                                        objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                        objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                        objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                                        objreturndbmlRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;
                                        isBusy = true;
                                        // Edit mode sends the header plus the new activity row.
                                        // Member rows are not included in this payload.
                                        returndbmlRationCard objreturndbmlRationCardResult = AgentFIC.DuplicateRationCardEdit(objreturndbmlRationCard);
                                        // Success and failure are handled exactly as in the insert
                                        // branch above.
                                        if (objreturndbmlRationCardResult != null && objreturndbmlRationCardResult.objdbmlStatus.StatusId == 1)
                                        {
                                            int NavRationCardId = objreturndbmlRationCardResult.objdbmlPKTable.PKTableId;
                                            objucButtonControl.EnableDisableActions("save");
                                            AgentFIC.RationCardComponentGetByRationCardId(NavRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                            IsEnablebtnPrintACK = true;
                                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                                        }
                                        else
                                        {
                                            isBusy = false;
                                            commonStatic.MessageBoxError(objreturndbmlRationCardResult.objdbmlStatus.Status);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Clearing isBusy here keeps the busy indicator from staying on after
                            // a save that never started.
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Partial Surrender/Transfer Member Required");
                        }

                    }
                }
                catch (Exception ex)
                {
                    // isBusy is cleared before the error report, so a failure in a service call or
                    // a payload step does not leave the form stuck in the busy state.
                    isBusy = false;
                    ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Search command. It passes the current business process id to the search dialog and then
        /// shows it. The dialog must already have been captured by oncmdGDLoadHOFSearch.
        /// </summary>
        void oncmdSearch(object obj)
        {
            try
            {
                objcwRationCardSearchView.BPId = intBusinessProcessId;
                ShowHOFSearchWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
            }
        }

        /// <summary>
        /// Cancel command. The two mode checks are independent, so if both flags were true, both
        /// branches would run in order.
        /// </summary>
        void oncmdCancel(object obj)
        {
            try
            {
                // Printing is switched off first. Only the edit branch turns it back on.
                IsEnablebtnPrintACK = false;
                if (IsAddHeader)
                {
                    // In add mode the form is cleared and locked. Both member lists are replaced
                    // with new empty collections, which also drops the grid bindings to the old
                    // ones.
                    ClearAll();
                    DisableControl();
                    objucButtonControl.EnableDisableActions("addcancel");
                    objdbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                    objdbmlSurrenderMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                }
                if (IsEditHeader)
                {
                    // In edit mode unsaved changes are dropped by reloading the card from the
                    // server. The id comes from Set1RCId on the first header of the last loaded
                    // component.
                    objucButtonControl.EnableDisableActions("editcancel");
                    IsEnablebtnPrintACK = true;
                    DisableControl();
                    var NavRationCardId = Convert.ToInt32(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().Set1RCId);
                    AgentFIC.RationCardComponentGetByRationCardId(NavRationCardId, RationCardComponentGetByRationCardIdCompleted);
                }

            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
            }
        }

        #endregion

        #region WorkFlowControls

        /// <summary>
        /// Accept or release command. Both operations are decided from the first loaded activity
        /// row. Accept claims an unassigned pending item for the current user. Release hands an
        /// item the user owns back to the pending queue. In any other state the command does
        /// nothing.
        /// </summary>
        void oncmdAccept(object obj)
        {
            try
            {
                var objdbmlWorkFlowActivityView1 = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    var row1 = new dbmlWorkFlowActivityView();
                    var row2 = new dbmlWorkFlowActivityView();
                    // Two separate copies of the first activity row are made, so changing row1 and
                    // row2 does not touch each other or the loaded row.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), row1);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), row2);


                    // Accept applies only when the status is pending or revert-pending and UserId
                    // is 0, meaning nobody holds the item. For example, a pending row with UserId
                    // 0 takes this branch.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus()
                        || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus())
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {

                            // strSubmitOperation records which operation was sent, before the
                            // service call returns.
                            strSubmitOperation = "accept";

                            // row1 keeps the WorkFlowActivityId and AuditId of the loaded row,
                            // because WorkFlowActivityEdit updates that existing record. The row
                            // becomes open, with the accept activity, and is owned by the current
                            // user.
                            row1.OfficeId = SecurityInfoClient.OfficeId;
                            row1.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            row1.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            row1.Active = true;
                            row1.UserId = SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityView1.Add(row1);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView1, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {

                            strSubmitOperation = "release";

                            // Both rows get zero ids because WorkFlowActivityInsert stores them as
                            // new records.
                            row1.WorkFlowActivityId = 0;
                            row1.AuditId = 0;
                            row1.OfficeId = SecurityInfoClient.OfficeId;
                            row1.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            row1.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            // The release row is inactive and closes out the user's hold on the
                            // item.
                            row1.Active = false;  // for release previous activity
                            row1.UserId = SecurityInfoClient.UserId;

                            row2.WorkFlowActivityId = 0;
                            row2.AuditId = 0;
                            row2.OfficeId = SecurityInfoClient.OfficeId;
                            row2.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            row2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            row2.Active = true;
                            // UserId 0 is the same unowned marker that the accept check tests.
                            // After a release, the item qualifies for accept again, for example by
                            // another user.
                            row2.UserId = 0;


                            objdbmlWorkFlowActivityView1.Add(row1);
                            objdbmlWorkFlowActivityView1.Add(row2);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView1, WorkFlowActivityInsertCompleted);
                        }
                    }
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

        /// <summary>
        /// Change status command. It loads the hold status list, clears the remark, defaults the
        /// action to the first status in the list and opens the change status window.
        /// </summary>
        void oncmdChangeStatus(object obj)
        {
            try
            {
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();

                HoldRemark = null;
                // FirstOrDefault here assumes the hold status list has at least one entry.
                HoldActionId = lstActivityStatus.FirstOrDefault().StatusId;
                ShowChangeStatusWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
            }
        }

        /// <summary>
        /// Submit command. It looks up the workflow definition whose WorkFlowId matches the first
        /// activity row. It stores that definition's sequence in intWFSequence and uses its
        /// PropertyId to choose which status list the submit window offers.
        /// </summary>
        void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    // The same lookup runs twice, once for Sequence and once for PropertyId. Both
                    // assume that a matching definition exists and that each value is set.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    int intWorkFlowPropId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    if (intWorkFlowPropId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        // The attachment rule applies only to create workflows, only for the login
                        // type 106, and only when the current activity is 1 or 2.
                        if (SecurityInfoClient.PortLoginTypePropId == 106)
                        {
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 1 || objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 2)
                            {
                                // Submission is blocked only when the attachment control and its
                                // list both exist and the list is empty. If either one is null,
                                // the check is skipped and the submission goes ahead.
                                if (objucAttachment != null)
                                    if (objucAttachment.objdbmlAttachedDocumentList != null)
                                        if (objucAttachment.objdbmlAttachedDocumentList.Count == 0)
                                        {
                                            commonStatic.MessageBoxInformation("Please Attach Document");
                                            return;
                                        }
                            }
                        }
                        // Create workflows offer the create status list. Approve and final
                        // workflows offer the approve list, and every other type gets the general
                        // list.
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (intWorkFlowPropId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId()
                        || intWorkFlowPropId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    // The submit window starts from a clean state: no workflow id, no remark, and
                    // the first status of the chosen list preselected.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name,
                   ex.Message.ToString());
            }
        }

        /// <summary>
        /// Close command. It only switches the toolbar to its "close" state.
        /// </summary>
        void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
            }
        }
        #endregion

        #region Dialog Events

        #region HOFSearch Events
        /// <summary>
        /// The search dialog is taken from the OriginalSource of its loaded event and stored only
        /// once. Later loads are ignored because of the null check. The cast is not inside a try
        /// block.
        /// </summary>
        void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwRationCardSearchView == null)
                objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the captured search dialog. If it was never captured, the null reference
        /// is reported through the catch block.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
            }
        }

        /// <summary>
        /// Double-click on a search result. It loads the chosen card's details, but only when the
        /// click lands on a row and a row has focus. The id is read from the focused row.
        /// </summary>
        void oncmdMouseDoubleClickHOF(object obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj as MouseButtonEventArgs;
                    TableView view = e.Source as TableView;
                    int rowHandle1 = view.GetRowHandleByMouseEventArgs(e);
                    // Clicks on empty grid space give InvalidRowHandle and are ignored.
                    if (rowHandle1 != GridControl.InvalidRowHandle)
                    {
                        // Negative handles such as grid group rows are skipped, so only data rows
                        // continue.
                        if (view.FocusedRowHandle >= 0)
                        {
                            // With the data service source, grid rows arrive wrapped in a
                            // DevExpress thread-safe proxy. The proxy's OriginalRow has to be
                            // unwrapped before it can be cast to edmxRCHeaderSearchView.
                            if (objcwRationCardSearchView.blnDataService)
                            {
                                var entity = view.FocusedRow;
                                Common.WCFDataServiceRefrence.edmxRCHeaderSearchView row = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)entity).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderSearchView;
                                ShowHOFSearchWindow(false);
                                // Both sources store Set1RCId in intNavAckNo before
                                // GetRCDeatilByAckId loads the details. The data service path does
                                // not set isBusy.
                                intNavAckNo = row.Set1RCId.Value;
                                GetRCDeatilByAckId();
                            }
                            else
                            {
                                dbmlRCHeaderSearchView row = new dbmlRCHeaderSearchView();
                                row = (dbmlRCHeaderSearchView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();

                                // If no row is focused, the dialog stays open so the user can
                                // choose again.
                                if (row != null)
                                {
                                    isBusy = true;
                                    ShowHOFSearchWindow(false);

                                    intNavAckNo = row.Set1RCId.Value;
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
                // The dialog is hidden before the error is reported, so the message does not open
                // behind the search window.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
            }
        }
        #endregion

        #region SubmitWindow
        /// <summary>
        /// Captures the submit dialog from its loaded event in the same once-only way as the search
        /// dialog.
        /// </summary>
        void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucSubmitWindow == null)
                objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the submit dialog. oncmdSubmit depends on this dialog having been
        /// captured before it is called.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                       System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                       System.Reflection.MethodBase.GetCurrentMethod().Name,
                       ex.Message.ToString());
            }
        }
        #endregion

        #endregion

    }
}
