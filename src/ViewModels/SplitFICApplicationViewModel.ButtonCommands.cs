/*
 * Runs the toolbar commands of a screen that splits one ration card into two: edit, delete, save,
 * search, cancel, accept or release a workflow item, and change its status. The handlers share
 * view-model state: the IsAddHeader and IsEditHeader mode flags, the second card's user controls
 * (card, three addresses, members, inspection), the loaded objreturndbmlRationCard and the
 * objdbmlWorkFlowActivityView rows. Most handlers set isBusy and then call an asynchronous agent
 * method, passing a completion callback. Save builds one returndbmlRationCard bundle whose
 * contents depend on the mode flags. Cancel turns the controls off again, and in edit mode it
 * copies the loaded rows back into them. Each handler reports exceptions through
 * ExceptionHandleClass with the assembly, type and method names.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

using Microsoft.Practices.Prism;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;

using Common;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;

using System.Reflection;

using FICModule.ChildWindow;
using Common.ServiceAgent.CommonWCFAgent;

using Common.CustomControls;

namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Command Action Methods
        /// <summary>
        /// Puts the screen into edit mode. It clears the searched flags on the card and
        /// present-address controls, which oncmdCancel sets back to true. It then enables only the
        /// second-card controls for which the matching rights check passes. Inspect-by is assigned
        /// in both branches, so its state always follows the current inspection rights. Finally,
        /// when the first activity row's workflow has the mark workflow type, it moves to tab 3.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                #region SetControlEnabledDisable

                objucRationCard2.blnIsSearchedRC = false;
                objucPresentAddress2.blnIsSearchedAddress = false;

                IsEnablebtnPrintACK = false;

                // oncmdSave tests IsAddHeader before IsEditHeader. Clearing IsAddHeader here makes
                // a later save take the edit branch.
                IsAddHeader = false;
                IsEditHeader = true;
                if (IsCard2RCRights())
                {
                    objucRationCard2.EnabledControl = true;
                    objucRationCard2.VisibilityLookupBtn(true);
                }
                // The address rights enable all three address controls and the copy-address option
                // together.
                if (IsCard2AddressRights())
                {
                    objucPresentAddress2.EnabledControl = true;
                    objucPermanentAddress2.EnabledControl = true;
                    objucOldAddress2.EnabledControl = true;
                    IsEnabledCopyAddressess2 = true;                  
                }
                if (IsCard2InspectionRights())
                {
                    objucFICInspection2.EnabledControlInspectBy = true;
                }
                else
                {
                    objucFICInspection2.EnabledControlInspectBy = false;
                }
                // The "edit" action set is undone by "editcancel" in oncmdCancel.
                objucButtonControl.EnableDisableActions("edit");
                Messenger.Default.Send("ADD", "UserViewFocus");
                #endregion

                // Both collections must be non-null and non-empty. Otherwise the tab index stays
                // as it is.
                if (objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0 && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.Count > 0)
                {
                    // Finds the workflow whose WorkFlowId matches the first activity row, then
                    // reads its PropertyId value to compare with the mark workflow type id.
                    int intWorkFlowTypeDetail = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == (objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId)).FirstOrDefault<dbmlWorkFlow>().PropertyId.Value;
                    if (intWorkFlowTypeDetail == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                    {
                        intTabIndex = 3;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Deletes the second card by its AcknowledgementId. This runs only when the card control
        /// has a loaded row and the user confirms. Otherwise it does nothing and shows no message.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (objucRationCard2 != null && objucRationCard2.rowRationCard != null)
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        // isBusy is raised before the asynchronous delete so the screen shows the
                        // pending call until RationCardDeleteCompleted runs.
                        isBusy = true;
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard2.rowRationCard.AcknowledgementId.Value, RationCardDeleteCompleted);
                    }
            }
            catch (Exception ex)
            {
                // Lowers isBusy again when the call throws, so a failed request does not leave the
                // screen marked busy.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Saves only when card 2 has at least one member, the card and present-address controls
        /// both have rows, CheckValidate passes and the user confirms. Only an empty or null member
        /// list produces the "Split Member Required" message. A missing row or a failed
        /// CheckValidate returns without a message from this method.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                #region Validation
                if (objdbmlCard2MemberDetail != null && objdbmlCard2MemberDetail.Count > 0)
                {
                    if (objucRationCard2.rowRationCard != null && objucPresentAddress2.objdbmlAddressRow != null)
                    {
                        if (CheckValidate())
                        {
                            returndbmlRationCard objdbmlReturnRationCard = new returndbmlRationCard();
                            ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                            ObservableCollection<dbmlAddress> objdbmlAddress = new ObservableCollection<dbmlAddress>();
                            ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView1 = new ObservableCollection<dbmlWorkFlowActivityView>();
                            ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                            ObservableCollection<dbmlInspectionView> objdbmlInspectionView = new ObservableCollection<dbmlInspectionView>();

                            // Header and card values are set before the confirmation prompt, so
                            // they are applied even when the user answers No.
                            SetValueRCHeader();
                            SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());

                            if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                            {
                                // Add mode sends both halves of the split. It sends a new row
                                // built from the loaded original card with its three addresses,
                                // then card 2's rows, and it sends both member lists.
                                if (IsAddHeader)
                                {
                                    dbmlRationCardSelfView rowOriginalRationCard = new dbmlRationCardSelfView();
                                    dbmlAddress objdbmlAddressRowPresent = new dbmlAddress();
                                    dbmlAddress objdbmlAddressRowPermanent = new dbmlAddress();
                                    dbmlAddress objdbmlAddressRowOld = new dbmlAddress();

                                    // rowOriginalRationCard and the three address rows start as
                                    // new objects that CopyObject fills from the loaded card and
                                    // its addresses. Each address is picked by its
                                    // AddressTypePropId.
                                    GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), rowOriginalRationCard);

                                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()), objdbmlAddressRowPresent);
                                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()), objdbmlAddressRowPermanent);
                                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()), objdbmlAddressRowOld);

                                    #region  AddressValueAssing

                                    // The rebuilt row gets RationCardId -1, SetRCId 2 and LinkId
                                    // set to the loaded card's RationCardId. Card 1's member rows
                                    // below get the same -1 as their RationCardId. Category, caste
                                    // and religion come from the loaded card.
                                    rowOriginalRationCard.RationCardId = -1;
                                    rowOriginalRationCard.SetRCId = 2;
                                    rowOriginalRationCard.BPId = intBusinessProcessId;
                                    rowOriginalRationCard.LinkId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                                    rowOriginalRationCard.CategoryMCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().CategoryMCId;
                                    rowOriginalRationCard.CastMCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().CastMCId;
                                    rowOriginalRationCard.ReligionMCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ReligionMCId;
                                    // Marks the row with SurrenderFrom "Update" and the open
                                    // status, stamped with the current user, office and full
                                    // DateTime.Now.
                                    rowOriginalRationCard.SurrenderFrom = "Update";
                                    rowOriginalRationCard.CreateId = SecurityInfoClient.UserId;
                                    rowOriginalRationCard.CreateDate = DateTime.Now;
                                    rowOriginalRationCard.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                                    rowOriginalRationCard.OfficeId = SecurityInfoClient.OfficeId;
                                    rowOriginalRationCard.UpdateId = SecurityInfoClient.UserId;
                                    rowOriginalRationCard.UpdateDate = DateTime.Now;

                                    // Each rebuilt address gets DocId -1, the current business
                                    // process id and AddressId 0. The same values are repeated for
                                    // present, permanent and old.
                                    objdbmlAddressRowPresent.DocId = -1;
                                    objdbmlAddressRowPresent.BPId = intBusinessProcessId;
                                    objdbmlAddressRowPresent.AddressId = 0;

                                    objdbmlAddressRowPermanent.DocId = -1;
                                    objdbmlAddressRowPermanent.BPId = intBusinessProcessId;
                                    objdbmlAddressRowPermanent.AddressId = 0;

                                    objdbmlAddressRowOld.DocId = -1;
                                    objdbmlAddressRowOld.BPId = intBusinessProcessId;
                                    objdbmlAddressRowOld.AddressId = 0;
                                    #endregion

                                    // Adds the row rebuilt from the original card first and card
                                    // 2's row second.
                                    objdbmlRationCardSelfView.Add(rowOriginalRationCard);
                                    objdbmlRationCardSelfView.Add(objucRationCard2.rowRationCard);

                                    // Builds six address rows in a fixed order: present, permanent
                                    // and old built from the original card, then card 2's present,
                                    // permanent and old.
                                    objdbmlAddress.Add(objdbmlAddressRowPresent);
                                    objdbmlAddress.Add(objdbmlAddressRowPermanent);
                                    objdbmlAddress.Add(objdbmlAddressRowOld);

                                    objdbmlAddress.Add(objucPresentAddress2.objdbmlAddressRow);
                                    objdbmlAddress.Add(objucPermanentAddress2.objdbmlAddressRow);
                                    objdbmlAddress.Add(objucOldAddress2.objdbmlAddressRow);

                                    objdbmlReturnRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;
                                    objdbmlReturnRationCard.objdbmlAddress = objdbmlAddress;
                                    // Both branches send the same objdbmlRCHeader, which
                                    // SetValueRCHeader filled above.
                                    objdbmlReturnRationCard.objdbmlRCHeader = objdbmlRCHeader;

                                    // Card 1's members are re-stamped before sending: RationCardId
                                    // -1 to match the rebuilt card, MemberDetailId 0, and create
                                    // and update stamps using today's date without the time. For
                                    // example, 3 card-1 members and 2 card-2 members give a list
                                    // of 5, with card 1's rows first.
                                    foreach (dbmlMemberDetailView row in objdbmlCard1MemberDetail)
                                    {
                                        row.RationCardId = -1;
                                        row.MemberDetailId = 0;
                                        row.CreateId = SecurityInfoClient.UserId;
                                        row.CreateDate = System.DateTime.Now.Date;
                                        row.UpdateId = SecurityInfoClient.UserId;
                                        row.UpdateDate = System.DateTime.Now.Date;
                                        objdbmlMemberDetailView.Add(row);
                                    }
                                    // Card 2's members are added as they are, after all of card
                                    // 1's.
                                    foreach (dbmlMemberDetailView row in objucMember2.objdbmlMemberDetail)
                                    {
                                        objdbmlMemberDetailView.Add(row);
                                    }
                                    objdbmlReturnRationCard.objdbmlMemberDetailView = objdbmlMemberDetailView;

                                    // Busy is set immediately before the asynchronous insert,
                                    // which reports back through RationCardSplitInsertCompleted.
                                    isBusy = true;
                                    AgentFIC.RationCardSplitInsert(objdbmlReturnRationCard, RationCardSplitInsertCompleted);
                                }
                                else if (IsEditHeader)
                                {
                                    objdbmlRationCardSelfView.Add(objucRationCard2.rowRationCard);
                                    objdbmlAddress.Add(objucPresentAddress2.objdbmlAddressRow);
                                    objdbmlAddress.Add(objucPermanentAddress2.objdbmlAddressRow);
                                    objdbmlAddress.Add(objucOldAddress2.objdbmlAddressRow);

                                    objdbmlReturnRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;
                                    objdbmlReturnRationCard.objdbmlAddress = objdbmlAddress;
                                    objdbmlReturnRationCard.objdbmlRCHeader = objdbmlRCHeader;

                                    // This takes a copy, so the changes below are not made to the
                                    // first row of objdbmlWorkFlowActivityView.
                                    var rowEdit = new dbmlWorkFlowActivityView();
                                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                                    objdbmlWorkFlowActivityView1.Add(rowEdit);
                                    // On the copied row, WorkFlowActivityId and AuditId are set to
                                    // 0. It then takes the edit activity id, is active, and
                                    // carries the current user and office. It is the only row in
                                    // objdbmlWorkFlowActivityView1.
                                    objdbmlWorkFlowActivityView1.FirstOrDefault().WorkFlowActivityId = 0;
                                    objdbmlWorkFlowActivityView1.FirstOrDefault().AuditId = 0;
                                    objdbmlWorkFlowActivityView1.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                    objdbmlWorkFlowActivityView1.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                    objdbmlWorkFlowActivityView1.FirstOrDefault().Active = true;
                                    objdbmlWorkFlowActivityView1.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                                    objdbmlReturnRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView1;

                                    isBusy = true;
                                    AgentFIC.RationCardSplitEdit(objdbmlReturnRationCard, RationCardSplitEditCompleted);
                                }
                            }
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Split Member Required");                    
                }
                #endregion
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Passes the current business process id to the search window, then opens it.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// The add branch clears both mode flags, so the edit branch below never runs in the same
        /// call. Only one of the two resets happens per cancel.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                // Leaving add mode discards everything. It calls ClearAll, replaces both member
                // lists with empty collections, returns to tab 0 and disables every second-card
                // control.
                if (IsAddHeader)
                {
                    ClearAll();
                    objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                    objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();

                    IsEnablebtnPrintACK = false;

                    objucButtonControl.EnableDisableActions("addcancel");
                    intTabIndex = 0;
                    IsAddHeader = false;
                    IsEditHeader = false;

                    objucRationCard2.EnabledControl = false;
                    objucRationCard2.VisibilityLookupBtn(false);

                    objucPresentAddress2.EnabledControl = false;
                    objucPermanentAddress2.EnabledControl = false;
                    objucOldAddress2.EnabledControl = false;
                    objucMember2.IsEnabledEdit = false;

                    objucAttachment2.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;

                    objucFICInspection2.IsEnabledEdit = false;
                }
                // Leaving edit mode disables the controls, then sets the searched flags true
                // again, reversing what oncmdEdit cleared.
                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    IsEnablebtnPrintACK = false;

                    objucRationCard2.EnabledControl = false;
                    objucRationCard2.VisibilityLookupBtn(false);
                    objucPresentAddress2.EnabledControl = false;
                    objucPermanentAddress2.EnabledControl = false;
                    objucOldAddress2.EnabledControl = false;

                    objucMember2.IsEnabledEdit = false;

                    objucAttachment2.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;

                    objucFICInspection2.IsEnabledEdit = false;
                    objucRationCard2.blnIsSearchedRC = true;
                    objucPresentAddress2.blnIsSearchedAddress = true;
                 
                    objucRationCard2.blnIsSearchedRC = true;
                    objucMember2.blnIsSearchedMember = true;
                    objucPresentAddress2.blnIsSearchedAddress = true;

                    // Inspect-by is cleared unless the header exists and its first row has a
                    // non-null, non-zero InspectById. For example, an InspectById of 5 keeps the
                    // selection, while 0 or null sets it to null.
                    if (!(objdbmlRCHeader != null && objdbmlRCHeader.FirstOrDefault().InspectById != null && objdbmlRCHeader.FirstOrDefault().InspectById != 0))
                        objucFICInspection2.intInspectby = null;

                    // CopyObject writes the loaded card and its present, permanent and old
                    // addresses back into the controls' rows, so unsaved edits are replaced by the
                    // loaded values.
                    GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard2.rowRationCard);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress2.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress2.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress2.objdbmlAddressRow);
                }
                // These resets run after either branch, and also when neither mode flag was set.
                // They turn off copy-address and the edit flags, set the persist ids to -1 and
                // show the member panel.
                IsEnabledCopyAddressess2 = false;
                objucRationCard2.blnIsEdit = false;
                objucPresentAddress2.blnIsEdit = false;
                objucRationCard2.intPersistId = -1;
                objucPresentAddress2.intPersistId = -1;
                objucMember2.intPersistId = -1;
                objucRationCard2.IsVisibleMemberPanel = Visibility.Visible;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Acts on the first activity row in one of two cases. A pending or revert-pending row with
        /// UserId 0 is accepted by the current user. An open row owned by the current user is
        /// released. Rows in any other state cause no action.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView1 = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView rowPendingRow = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView rowInsertRow = new dbmlWorkFlowActivityView();

                    #region  RowAssigned
                    // Both working rows are filled from the same first activity row, so each
                    // branch changes only its own copies.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowPendingRow);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowInsertRow);
                    #endregion

                    // Accept applies only to an unassigned row, where UserId 0 means no one holds
                    // it.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            // strSubmitOperation is set to "accept" or "release" just before the
                            // matching agent call.
                            strSubmitOperation = "accept";
                            #region PendingRow
                            // The accepted row keeps its WorkFlowActivityId. It is sent through
                            // WorkFlowActivityEdit as an update, with open status, active, and the
                            // current user.
                            rowPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                            rowPendingRow.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            rowPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            rowPendingRow.Active = true;
                            rowPendingRow.UserId = SecurityInfoClient.UserId;
                            #endregion

                            objdbmlWorkFlowActivityView1.Add(rowPendingRow);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView1, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            #region RelaseRow
                            // Release zeroes both rows' WorkFlowActivityId and AuditId and sends
                            // them through WorkFlowActivityInsert. The first is an inactive row
                            // with the release activity and status.
                            rowPendingRow.WorkFlowActivityId = 0;
                            rowPendingRow.AuditId = 0;
                            rowPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                            rowPendingRow.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            rowPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            rowPendingRow.Active = false;
                            rowPendingRow.UserId = SecurityInfoClient.UserId;
                            #endregion

                            #region InsertRow
                            // The second row is active and pending with UserId 0. That matches the
                            // accept condition above, so the released item can be accepted again.
                            rowInsertRow.WorkFlowActivityId = 0;
                            rowInsertRow.AuditId = 0;
                            rowInsertRow.OfficeId = SecurityInfoClient.OfficeId;
                            rowInsertRow.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            rowInsertRow.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            rowInsertRow.Active = true;
                            rowInsertRow.UserId = 0;
                            #endregion

                            // The release row goes in before the pending row.
                            objdbmlWorkFlowActivityView1.Add(rowPendingRow);
                            objdbmlWorkFlowActivityView1.Add(rowInsertRow);

                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView1, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Prepares the change-status window before opening it. It loads the hold status list,
        /// clears any earlier remark and preselects the first status's id as HoldActionId.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
    }
}
