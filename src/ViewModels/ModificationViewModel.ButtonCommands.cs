/*
 * Handles the toolbar and dialog commands of the ration card modification screen: entering edit
 * mode, saving, deleting, cancelling, searching for a card, and moving the card's workflow
 * activity through accept, release, hold and submit. Most commands switch controls on or off in
 * the child user controls according to the user's rights and the IsAddHeader/IsEditHeader mode
 * flags, then set isBusy and call the FIC or common service agent with a completion callback.
 * Save, cancel, accept and submit rely on data loaded earlier: the first row of
 * objdbmlWorkFlowActivityView and the objreturndbmlRationCard snapshot. The search and submit
 * dialogs are captured from their load events, and this must happen before the show helpers run.
 * Command bodies catch exceptions and show them through ExceptionHandleClass.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using FICModule.ChildWindow;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.WCFDataServiceRefrence;

namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest
    {

        #region "Edit,Save,Cancel"

        /// <summary>
        /// Does anything only if the user holds at least one of the three rights, and each right
        /// then unlocks only its own controls. Clearing the two searched flags and setting
        /// IsEditHeader sets the mode that oncmdSave and oncmdCancel later read. Cancelling an edit
        /// sets both searched flags back to true.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (IsCardRCRights() || IsCardAddressRights() || IsCardModiTyeRights())
                {
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                    IsAddHeader = false;
                    IsEditHeader = true;

                    // Acknowledgement printing is off while editing. Only the edit branch of
                    // oncmdCancel turns it back on.
                    IsEnablebtnPrintACK = false;

                    if (IsCardRCRights())
                    {
                        // Under the fresh inter-island process the card fields stay locked and
                        // only the shop number and lookup button open. Any other process opens the
                        // whole card control and the head-of-family part for this process id.
                        if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId())
                        {
                            objucRationCard.EnabledControl = false;
                            objucRationCard.EnableShopNo();
                            objucRationCard.VisibilityLookupBtn(true);
                        }
                        else
                        {
                            objucRationCard.EnabledControl = true;
                            objucRationCard.VisibilityLookupBtn(true);
                            objucRationCard.EnableHOF(intBusinessProcessId);
                        }
                    }

                    if (IsCardAddressRights())
                    {
                        objucPresentAddress.EnabledControl = true;
                        objucPermanentAddress.EnabledControl = true;
                        objucOldAddress.EnabledControl = true;
                        IsEnabledCopyAddressess = true;
                    }

                    if (IsCardModiTyeRights())
                    {
                        objucModificationType.IsEnabledControl = true;
                    }

                    // The "edit" key switches the shared button control into its edit layout. The
                    // MVVM Light messenger then delivers the string "ADD" to recipients registered
                    // under the "UserViewFocus" token.
                    objucButtonControl.EnableDisableActions("edit");
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("ADD", "UserViewFocus");
                }

            }
            catch (Exception ex)
            {
                // The message box gets the assembly name, declaring type and method name with the
                // exception text. Nothing is rethrown, so the command simply ends after the
                // message.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                     MethodBase.GetCurrentMethod().Name,
                                                     ex.Message.ToString());
            }

        }

        /// <summary>
        /// Runs only when a card row is loaded and the user confirms. The request is keyed on the
        /// process id and the card's acknowledgement id, and RationCardDeleteCompleted receives the
        /// result. A null AcknowledgementId makes .Value throw, which goes to the catch.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (objucRationCard != null && objucRationCard.rowRationCard != null)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        // isBusy is raised before the asynchronous call. If the call throws before
                        // returning, the catch lowers it again.
                        this.isBusy = true;
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard.rowRationCard.AcknowledgementId.Value, RationCardDeleteCompleted);
                    }
                }
            }
            catch (Exception ex)
            {
                // Clears the busy flag raised above, so a failed call does not leave the screen
                // marked busy.
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                     MethodBase.GetCurrentMethod().Name,
                                                     ex.Message.ToString());

            }

        }

        /// <summary>
        /// Needs a loaded card row and present address row, and CheckValidate must pass. It then
        /// builds one returndbmlRationCard payload: the card row, the three address rows in
        /// present, permanent, old order, the header, and the modification-type links. The user
        /// confirms only after the payload is built. IsAddHeader sends an insert and IsEditHeader
        /// sends an edit. If neither flag is set, the confirmation is still shown but nothing is
        /// sent.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null && objucPresentAddress.objdbmlAddressRow != null)
                {
                    if (CheckValidate())
                    {

                        returndbmlRationCard objsendRationCard = new returndbmlRationCard();
                        ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                        ObservableCollection<dbmlAddress> objdbmlAddress = new ObservableCollection<dbmlAddress>();
                        ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                        ObservableCollection<dbmlRCModiTypeLink> objdbmlRCModiTypeLink = new ObservableCollection<dbmlRCModiTypeLink>();
                        ObservableCollection<dbmlWorkFlowActivityView> objSendworkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                        // These fill the header and the card row (with the open status) before
                        // those same objects go into the payload, so they must run before the Add
                        // calls below.
                        SetValueRCHeader();
                        SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());

                        objdbmlRationCardSelfView.Add(objucRationCard.rowRationCard);
                        objdbmlAddress.Add(objucPresentAddress.objdbmlAddressRow);
                        objdbmlAddress.Add(objucPermanentAddress.objdbmlAddressRow);
                        objdbmlAddress.Add(objucOldAddress.objdbmlAddressRow);

                        // Only under this business process id is the selected modification type
                        // linked and sent. Otherwise an empty link collection goes to the service.
                        // The row is added to the control's own collection once, so a repeated
                        // save does not append it again.
                        if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId())
                        {
                            objucModificationType.objdbmlRCModiTypeLinkrow.ModificationTypeId = objucModificationType.intModificationId;
                            objucModificationType.objdbmlRCModiTypeLinkrow.BPId = intBusinessProcessId;
                            if (!objucModificationType.objdbmlRCModiTypeLink.Contains(objucModificationType.objdbmlRCModiTypeLinkrow))
                                objucModificationType.objdbmlRCModiTypeLink.Add(objucModificationType.objdbmlRCModiTypeLinkrow);
                            // From here the payload refers to the control's own link collection,
                            // not to a copy of it.
                            objdbmlRCModiTypeLink = objucModificationType.objdbmlRCModiTypeLink;
                        }

                        objsendRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;
                        objsendRationCard.objdbmlAddress = objdbmlAddress;
                        objsendRationCard.objdbmlRCHeader = this.objdbmlRCHeader;
                        objsendRationCard.objdbmlRCModiTypeLink = objdbmlRCModiTypeLink;

                        // The member list is the member control's own collection. The insert loop
                        // below therefore changes the rows that control holds.
                        objdbmlMemberDetailView = objucMember.objdbmlMemberDetail;

                        if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                        {
                            if (IsAddHeader)
                            {
                                // For an insert, each member row is tied to the card's
                                // RationCardId and has MemberDetailId set to 0. It gets the
                                // current user and today's date, with no time part, as both its
                                // create and update stamps.
                                foreach (dbmlMemberDetailView objMemberDetailView in objdbmlMemberDetailView)
                                {
                                    objMemberDetailView.RationCardId = objucRationCard.rowRationCard.RationCardId;
                                    objMemberDetailView.MemberDetailId = 0;
                                    objMemberDetailView.CreateId = SecurityInfoClient.UserId;
                                    objMemberDetailView.CreateDate = DateTime.Now.Date;
                                    objMemberDetailView.UpdateId = SecurityInfoClient.UserId;
                                    objMemberDetailView.UpdateDate = DateTime.Now.Date;
                                }

                                objsendRationCard.objdbmlMemberDetailView = objdbmlMemberDetailView;
                                this.isBusy = true;
                                AgentFIC.RationCardInsert(objsendRationCard, RationCardInsertCompleted);

                            }
                            else if (IsEditHeader)
                            {
                                // Before an edit, the card row's tehsil, district and village/town
                                // ids are copied from the present address, so the card follows any
                                // address change made on screen.
                                objucRationCard.rowRationCard.TehsilId = objucPresentAddress.objdbmlAddressRow.TehsilId;
                                objucRationCard.rowRationCard.DistrictId = objucPresentAddress.objdbmlAddressRow.DistrictId;
                                objucRationCard.rowRationCard.VillageTownId = objucPresentAddress.objdbmlAddressRow.VillageTownId;

                                var rowEdit = new dbmlWorkFlowActivityView();
                                // The first loaded activity is copied into a new row, so the
                                // changes below apply to that copy and not to the loaded activity.
                                GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                                objSendworkFlowActivityView.Add(rowEdit);

                                // A copy of the first workflow activity row is the edit record:
                                // its id and audit id are zeroed so the service treats it as a new
                                // entry, stamped with this office, this user and the edit
                                // activity. This assumes the loaded card brought at least one
                                // activity row.
                                objSendworkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                                objSendworkFlowActivityView.FirstOrDefault().AuditId = 0;
                                objSendworkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                objSendworkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                objSendworkFlowActivityView.FirstOrDefault().Active = true;
                                objSendworkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                                objsendRationCard.objdbmlWorkFlowActivityView = objSendworkFlowActivityView;

                                this.isBusy = true;
                                // Only the edit path sends a workflow activity. The insert path
                                // sends members instead and leaves the activity field of the
                                // payload unset.
                                AgentFIC.RationCardEdit(objsendRationCard, RationCardEditCompleted);

                            }
                        }
                    }

                }

            }
            catch (Exception ex)
            {
                this.isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                     MethodBase.GetCurrentMethod().Name,
                                                     ex.Message.ToString());
            }

        }

        /// <summary>
        /// Passes the current process id to the search dialog before showing it. The dialog field
        /// is set only by oncmdGDLoadHOFSearch; until then the call fails and the catch reports it.
        /// </summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                objcwRationCardSearchView.BPId = intBusinessProcessId;
                ShowHOFSearchWindow(true);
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
        /// In add mode, cancel clears the form, locks every control and resets the modification id
        /// to 0. In edit mode, it locks the controls and copies the values from the
        /// objreturndbmlRationCard snapshot back into the rows the controls already hold. Because
        /// the add branch clears IsEditHeader, at most one branch runs per call.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                IsEnablebtnPrintACK = false;

                if (IsAddHeader)
                {
                    ClearAll();
                    objucButtonControl.EnableDisableActions("addcancel");
                    objucModificationType.IsEnabledControl = false;
                    objucModificationType.intModificationId = 0;
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = false;
                    objucRationCard.VisibilityLookupBtn(false);
                    objucRationCard.DisableHOF();
                    objucPresentAddress.EnabledControl = false;
                    objucPermanentAddress.EnabledControl = false;
                    objucOldAddress.EnabledControl = false;
                }

                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    objucModificationType.IsEnabledControl = false;
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = false;
                    objucRationCard.VisibilityLookupBtn(false);
                    objucRationCard.DisableHOF();
                    // Printing is turned back on only after an edit is cancelled. After an add is
                    // cancelled it stays off from the first line of the method.
                    IsEnablebtnPrintACK = true;
                    objucPresentAddress.EnabledControl = false;
                    objucPermanentAddress.EnabledControl = false;
                    objucOldAddress.EnabledControl = false;

                    objucRationCard.blnIsSearchedRC = true;
                    objucPresentAddress.blnIsSearchedAddress = true;
                    // The header copy must come before the next line, which reads the link row's
                    // ModificationTypeId to restore the selected modification.
                    GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objucModificationType.objdbmlRowRCHeader);
                    objucModificationType.intModificationId = objucModificationType.objdbmlRCModiTypeLinkrow.ModificationTypeId;
                    GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                    // Each address control takes the first snapshot address whose
                    // AddressTypePropId matches its own type, so the order of the returned
                    // addresses does not matter.
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);

                }

                // Copying between addresses is switched off on every path, including when neither
                // mode was active.
                IsEnabledCopyAddressess = false;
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


        #region "Accept Release ChangeStatus Submit "
        /// <summary>
        /// One button serves two actions, chosen from the first activity row. Accept applies when
        /// the row is pending or revert-pending with UserId 0, the unassigned state the release
        /// branch creates. The copy keeps its ids, takes this office and user, the accept activity
        /// and the open status, and is sent as an edit. Release applies when the row is open and
        /// held by the current user. In any other state nothing happens. strSubmitOperation records
        /// which action was chosen.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlActivitydata = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objdbmlActivity = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlNewActivity = new dbmlWorkFlowActivityView();

                    // Both copies start from the same first row. Only the release branch uses the
                    // second copy.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlActivity);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlNewActivity);

                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() ||
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) &&
                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";
                            objdbmlActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlActivity.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlActivity.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlActivity.Active = true;
                            objdbmlActivity.UserId = SecurityInfoClient.UserId;
                            objdbmlActivitydata.Add(objdbmlActivity);
                            this.isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlActivitydata, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() &&
                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        // Release sends two new rows, both with ids set to 0. The first is an
                        // inactive release record. The second is an active pending row with UserId
                        // 0, which lets it pass the accept check above. Both go in one insert
                        // call.
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            objdbmlActivity.WorkFlowActivityId = 0;
                            objdbmlActivity.AuditId = 0;
                            objdbmlActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlActivity.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlActivity.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlActivity.Active = false;
                            objdbmlActivity.UserId = SecurityInfoClient.UserId;

                            objdbmlNewActivity.WorkFlowActivityId = 0;
                            objdbmlNewActivity.AuditId = 0;
                            objdbmlNewActivity.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlNewActivity.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlNewActivity.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlNewActivity.Active = true;
                            objdbmlNewActivity.UserId = 0;

                            objdbmlActivitydata.Add(objdbmlActivity);
                            objdbmlActivitydata.Add(objdbmlNewActivity);
                            this.isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlActivitydata, WorkFlowActivityInsertCompleted);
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
        /// Opens the hold dialog with the hold status list, a cleared remark and the first status
        /// preselected. If the list is empty, FirstOrDefault returns null and reading StatusId
        /// throws into the catch, so the dialog does not open.
        /// </summary>
        private void oncmdChangeStatus(object obj)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                     MethodBase.GetCurrentMethod().Name,
                                                     ex.Message.ToString());
            }

        }

        /// <summary>
        /// Needs a loaded activity, and both the card and the member submit validations must pass.
        /// It finds the workflow step whose WorkFlowId matches the first activity's. That step's
        /// Sequence goes into intWFSequence and its PropertyId picks the status list offered:
        /// create, approve or final, or the general list. It then clears WorkFlowId and Remark,
        /// preselects the first status and opens the submit window.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                int intPropertyId;

                if (this.objdbmlWorkFlowActivityView != null)
                {


                    if (!objucRationCard.CheckSubmitValidation() || !objucMember.CheckSubmitValidation())
                    {
                        return;
                    }


                    // If no step matches, or Sequence or PropertyId is null, an exception is
                    // thrown here and caught, and the submit window does not open.
                    this.intWFSequence = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    intPropertyId = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;


                    if (intPropertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        // At a create step, with this login type and one of these two activity
                        // ids, a document must be attached. An empty list stops the submit with a
                        // message. If the attachment control or its list is null, the check is
                        // skipped.
                        if (SecurityInfoClient.PortLoginTypePropId==106)
                        {
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 1|| objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 2)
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

                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();

                    }
                    else if (intPropertyId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() ||
                            intPropertyId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();

                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    this.WorkFlowId = null;
                    this.Remark = null;
                    // The first status of the chosen list is preselected. An empty list would
                    // throw here and the window would stay closed.
                    this.ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);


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

        private void oncmdClose(object obj)
        {
            try
            {
                // Only moves the shared button control into its "close" state. Nothing is saved or
                // cleared.
                objucButtonControl.EnableDisableActions("close");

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

        #region "cwRationCardSearchView Methods"

        /// <summary>
        /// Stores the dialog from the event's OriginalSource the first time only. Later load events
        /// keep the first instance.
        /// </summary>
        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwRationCardSearchView == null)
                objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the captured search dialog. If it has not been captured yet, the call
        /// throws and the catch reports it.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                     MethodBase.GetCurrentMethod().Name,
                                                     ex.Message.ToString());
            }
        }

        /// <summary>
        /// Acts only on a double-click over a row while a data row is focused. In both branches the
        /// card is fetched by Set1RCId, and RationCardGetByRationCardIdCompleted loads the result.
        /// The data-service branch hides the dialog before the request. The other branch hides it
        /// after, or shows it again if no row could be read.
        /// </summary>
        private void oncmdMouseDoubleClickHOF(object obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs events = obj as MouseButtonEventArgs;
                    TableView view = events.Source as TableView;
                    int rowHandle = view.GetRowHandleByMouseEventArgs(events);
                    // The handle is InvalidRowHandle when the pointer is not over a row, so clicks
                    // elsewhere in the view are ignored.
                    if (rowHandle == GridControl.InvalidRowHandle) return;

                    // DevExpress gives group rows negative handles, so this test limits the action
                    // to data rows.
                    if (view.FocusedRowHandle >= 0)
                    {
                        if (objcwRationCardSearchView.blnDataService)
                        {
                            var row = view.FocusedRow;
                            // With the data service, the grid's focused row is a DevExpress
                            // thread-safe proxy for a row from another thread. OriginalRow unwraps
                            // it to the search view type before its id is read.
                            Common.WCFDataServiceRefrence.edmxRCHeaderSearchView objdbmlRCHeaderrow = (((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow) as Common.WCFDataServiceRefrence.edmxRCHeaderSearchView;
                            ShowHOFSearchWindow(false);
                            this.isBusy = true;
                            AgentFIC.RationCardGetByRationCardId(objdbmlRCHeaderrow.Set1RCId.Value, RationCardGetByRationCardIdCompleted);
                        }
                        else
                        {

                            dbmlRCHeaderSearchView objctScheme = new dbmlRCHeaderSearchView();
                            // Without the data service the focused row is read straight from the
                            // dialog's grid and cast to the local search view type.
                            objctScheme = (dbmlRCHeaderSearchView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();
                            if (objctScheme != null)
                            {
                                this.isBusy = true;
                                AgentFIC.RationCardGetByRationCardId(objctScheme.Set1RCId.Value, RationCardGetByRationCardIdCompleted);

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
            catch (Exception ex)
            {
                // Any failure hides the search dialog first, so it does not stay open behind the
                // error message.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                     MethodBase.GetCurrentMethod().Name,
                                                     ex.Message.ToString());
            }
        }
        #endregion

        #region "ucSubmitWindow Methods"

        /// <summary>
        /// Stores the submit window from the event's OriginalSource the first time only.
        /// ShowSubmitWindow depends on this having run.
        /// </summary>
        private void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucSubmitWindow == null)
                objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the captured submit window. oncmdSubmit opens it after filling the status
        /// list and the preselected action.
        /// </summary>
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                     MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                     MethodBase.GetCurrentMethod().Name,
                                                     ex.Message.ToString());
            }
        }
        #endregion
    }
}
