/*
 * Puts the new-application form into one of its screen states from the ration card result already
 * held in objreturndbmlRationCard. SetActiveRationCard opens the loaded card for editing.
 * SetSearchRationCard shows it read-only, then unlocks parts of it from the first workflow
 * activity's user and status and from the current user's rights. SetRightsAfterChangeStatus works
 * out that unlocking again without reloading the form. The three methods share
 * objreturndbmlRationCard, objdbmlWorkFlow and objdbmlWorkFlowActivityView and drive the child
 * view models named objuc*. In this file only SetSearchRationCard assigns
 * objdbmlWorkFlowActivityView, so it has to run before SetRightsAfterChangeStatus.
 */
using System;
using System.Linq;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using Common;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;
using Common.CustomControls;
using DevExpress.Xpf.Editors;
using System.Windows.Threading;
using System.Data.Services.Client;

namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Clears the form, loads lookup data on the first call only, and then fills the form in
        /// edit mode. If any of the self view, address or workflow activity collections is null,
        /// the form stays cleared with batch creation enabled.
        /// </summary>
        private void SetActiveRationCard()
        {
            ClearAll();
            // IsLoadPreData is set to false after the load, so later calls skip
            // LoadPreRequiredData.
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }

            IsEnableCreateBatch = true;

            intTabIndex = 0;
            // These searched flags are true while the rows are copied in. The ration card and
            // present address flags are set back to false near the end of this method.
            objucRationCard.blnIsSearchedRC = true;
            objucMember.blnIsSearchedMember = true;
            objucPresentAddress.blnIsSearchedAddress = true;
            // The check is for null only. The code below reads the first element of both the self
            // view and the header collections, so it needs each of them to hold at least one row.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                int Id = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                // The first self view row is passed to CopyObject with the existing rowRationCard
                // as the target. The self-assignment that follows runs that property's setter
                // again with the same object.
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;
                // The same pattern is used for the header collection and the header row.
                // InspectById is read directly from the source header rather than from the copy.
                GeneralColl<dbmlRCHeader>.CopyCollection(objreturndbmlRationCard.objdbmlRCHeader, objdbmlRCHeader);
                objdbmlRCHeader = objdbmlRCHeader;
                objucFICInspection.intInspectby = objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().InspectById;
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objdbmlRCHeaderrow);
                objdbmlRCHeaderrow = objdbmlRCHeaderrow;
                // For the against-surrender process, the header's StateId decides which panel
                // shows. If it equals GetStateId(), IsvisibleRalritor is Visible and
                // IsvisibleOutsideRalritor is Collapsed; otherwise the two are swapped.
                if (intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId())
                {
                    if (objdbmlRCHeaderrow.StateId == CommonHardCodeFunctions.GetStateId())
                    {
                        IsvisibleOutsideRalritor = System.Windows.Visibility.Collapsed;
                        IsvisibleRalritor = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        IsvisibleOutsideRalritor = System.Windows.Visibility.Visible;
                        IsvisibleRalritor = System.Windows.Visibility.Collapsed;
                    }

                    // The location lookups are refreshed from the top down: districts, then
                    // tehsils, then villages. Each refresh runs only when its own id is positive,
                    // so a StateId of 0 with a DistrictId of 12 still loads the tehsils of
                    // district 12.
                    if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.StateId > 0)
                    {
                        RefreshDistrictByStateId(Convert.ToInt32(objdbmlRCHeaderrow.StateId));
                    }
                    if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.DistrictId > 0)
                    {
                        RefreshTehsilByDistrictId(Convert.ToInt32(objdbmlRCHeaderrow.DistrictId));
                    }
                    if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.TehsilId > 0)
                    {
                        RefreshVillageByTehsilId(Convert.ToInt32(objdbmlRCHeaderrow.TehsilId));
                    }
                }

                // Each address kind is picked by AddressTypePropId and copied into its own new
                // dbmlAddress. This way the present, permanent and old address controls never
                // share one object.
                dbmlAddress objdbmlAddress = new dbmlAddress();

                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objdbmlAddress);
                objucPresentAddress.objdbmlAddressRow = objdbmlAddress;

                dbmlAddress objpermanentdbmlAddress = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objpermanentdbmlAddress);
                objucPermanentAddress.objdbmlAddressRow = objpermanentdbmlAddress;

                dbmlAddress objolddbmlAddress = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objolddbmlAddress);
                objucOldAddress.objdbmlAddressRow = objolddbmlAddress;

                // The member control gets the business process id before it loads the members for
                // this card id.
                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.MemberDetailGetByRationCardId(Id);
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;

                // Leaves the form in header edit mode. Acknowledgement printing is off, ration
                // card printing is on, and the action buttons are set to the "pendingsearch" set.
                objucMember.IsEnabledEdit = true;
                IsVisibleSurrenderPanel = System.Windows.Visibility.Collapsed;
                EnabledControlRefNo = false;
                EnabledControl = true;
                Visibilitylkpbtn = System.Windows.Visibility.Visible;
                objucRationCard.blnIsSearchedRC = false;
                objucPresentAddress.blnIsSearchedAddress = false;
                IsEnablebtnPrintACK = false;
                IsEnablebtnPrintRC = true;
                IsAddHeader = false;
                IsEditHeader = true;
                objucRationCard.VisibilityLookupBtn(true);
                objucRationCard.EnabledControl = true;
                objucRationCard.blnIsEdit = true;
                objucPresentAddress.EnabledControl = true;
                objucPermanentAddress.EnabledControl = true;
                objucOldAddress.EnabledControl = true;

                objucPresentAddress.blnIsEdit = true;
                IsEnabledCopyAddressess = true;

                objucButtonControl.EnableDisableActions("pendingsearch");

                // Sends "ADD" to the "UserViewFocus" token through the MVVM Light messenger and
                // focuses the ration card control. It then sets intPersistId to -1 on three child
                // controls.
                Messenger.Default.Send<string>("ADD", "UserViewFocus");
                objucRationCard.Focused();
                objucRationCard.intPersistId = -1;
                objucPresentAddress.intPersistId = -1;
                objucMember.intPersistId = -1;
            }
        }

        /// <summary>
        /// Opens a found card in view mode. Every editor is disabled first, the card, addresses,
        /// members, attachments, workflow and inspection data are loaded, and then editing is
        /// re-enabled only where the workflow state and the user's rights allow it. Unlike
        /// SetActiveRationCard, batch creation is turned off here before the lookup data loads.
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();
            IsEnableCreateBatch = false;
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }

            intTabIndex = 0;
            IsHOFMobileSearch = true;
            IsAddHeader = false;
            IsEditHeader = false;

            EnabledControlRefNo = false;
            objucRationCard.EnabledControl = false;
            EnabledControl = false;
            Visibilitylkpbtn = System.Windows.Visibility.Collapsed;

            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;

            objucFICInspection.EnabledControlInspectBy = false;

            objucRationCard.blnIsSearchedRC = true;
            objucMember.blnIsSearchedMember = true;
            IsEnablebtnPrintRC = false;
            objucPresentAddress.blnIsSearchedAddress = true;
            // For the search process, ration card printing is on and acknowledgement printing is
            // off. For any other process, acknowledgement printing is on and ration card printing
            // stays off, unless the workflow check further down turns it on.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetSearchRCBPId())
            {
                IsEnablebtnPrintACK = false;
                IsEnablebtnPrintRC = true;
            }
            else
            {
                IsEnablebtnPrintACK = true;
            }
            // As in SetActiveRationCard, this needs non-null collections and a first row in both
            // the self view and the header collections.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                int Id = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;
                GeneralColl<dbmlRCHeader>.CopyCollection(objreturndbmlRationCard.objdbmlRCHeader, objdbmlRCHeader);
                objdbmlRCHeader = objdbmlRCHeader;
                objucFICInspection.intInspectby = objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().InspectById;
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objdbmlRCHeaderrow);
                objdbmlRCHeaderrow = objdbmlRCHeaderrow;
                if (intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId())
                {
                    if (objdbmlRCHeaderrow.StateId == CommonHardCodeFunctions.GetStateId())
                    {
                        IsvisibleOutsideRalritor = System.Windows.Visibility.Collapsed;
                        IsvisibleRalritor = System.Windows.Visibility.Visible;
                    }
                    else
                    {
                        IsvisibleOutsideRalritor = System.Windows.Visibility.Visible;
                        IsvisibleRalritor = System.Windows.Visibility.Collapsed;
                    }

                    if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.StateId > 0)
                    {
                        RefreshDistrictByStateId(Convert.ToInt32(objdbmlRCHeaderrow.StateId));
                    }
                    if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.DistrictId > 0)
                    {
                        RefreshTehsilByDistrictId(Convert.ToInt32(objdbmlRCHeaderrow.DistrictId));
                    }
                    if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.TehsilId > 0)
                    {
                        RefreshVillageByTehsilId(Convert.ToInt32(objdbmlRCHeaderrow.TehsilId));
                    }
                }
                // Addresses are copied only when at least one address row exists. After each row
                // is assigned, its AddressId and AddressTypePropId are kept: the permanent row's
                // values in intPermanentAddressId and intPermanentTypePropId, and the old row's
                // values in intPretoPreAddressId and intPretoPreAddressTypePropId.
                if (objreturndbmlRationCard.objdbmlAddress.Count > 0)
                {
                    dbmlAddress objdbmlAddress = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objdbmlAddress);
                    objucPresentAddress.objdbmlAddressRow = objdbmlAddress;
                    intPermanentAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                    intPermanentTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;

                    dbmlAddress objpermanentdbmlAddress = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objpermanentdbmlAddress);
                    objucPermanentAddress.objdbmlAddressRow = objpermanentdbmlAddress;
                    intPermanentAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                    intPermanentTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;

                    dbmlAddress objolddbmlAddress = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objolddbmlAddress);
                    objucOldAddress.objdbmlAddressRow = objolddbmlAddress;
                    intPretoPreAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                    intPretoPreAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                }

                // The member control gets the business process id and its address-type links
                // before the members for this card are loaded.
                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.BPAddTypePropertyLinkViewGetByBPId(intBusinessProcessId);

                objucMember.MemberDetailGetByRationCardId(Id);

                // Member attachments load with the business process id, the card id and -6.
                // General attachments use the card id as DocId.
                objucMemberAttachment.BusinessProcessId = intBusinessProcessId;
                objucMemberAttachment.LoadDocuments(intBusinessProcessId, Id, -6);

                objucAttachment.DocId = Id;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, Id);

                // The activity view is kept in a field because SetRightsAfterChangeStatus reads it
                // later. The workflow control is set up from the first activity's WorkFlowId,
                // StatusPropertyId and UserId.
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, Id, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                // Clears the track control's query result.
                objucTrack.DSQueryTrack = null;

                //// Populate Inspection Information
                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                // The inspection header fields come from the first self view row: the applicant's
                // name in both languages and the mobile number.
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                objucFICInspection.HOFMobileNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ZZMobileNo;
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;
                // Member, attachment, inspection and SMS editing all start locked. The rights
                // checks below are the only place where this method unlocks them again.
                objucMember.IsEnabledEdit = false;
                objucAttachment.EnabledControl = false;
                objucMemberAttachment.EnabledControl = false;
                objucFICInspection.IsEnabledEdit = false;
                objucFICInspection.IsEnabledSMSEdit = false;
                // AcknowledgementId is nullable, and reading .Value requires it to have a value.
                objucFICInspection.LoadInspectionData(Id, intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);


                // Set Enable/Disable
                if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault() != null)
                {
                    // The workflow definition is found by the first activity's WorkFlowId. A
                    // card-instruction workflow in Submit status turns ration card printing on.
                    // IsInspectionWF follows whether it is an inspection workflow. If no
                    // definition matches, both settings are skipped and IsInspectionWF keeps its
                    // earlier value.
                    if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                    {
                        IsEnablebtnPrintRC = true;
                    }
                    if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                        IsInspectionWF = true;
                    }
                    else
                    {
                        IsInspectionWF = false;
                    }
                }
                // Set Rights
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    // Only the user who holds the activity can unlock editing, and only while its
                    // status is Open. Each area is unlocked by its own rights check. For example,
                    // an inspection workflow where the user has the SMS right but not the
                    // inspection right enables only SMS editing, and intTabIndex becomes 4.
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardMemberRights())
                        {
                            objucMember.IsEnabledEdit = true;
                        }
                        if (IsCardAttachmentRights())
                        {
                            objucMemberAttachment.EnabledControl = true;
                            objucAttachment.EnabledControl = true;
                        }
                        if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                        {
                            if (IsCardInspectionRights() == true)
                            {
                                objucFICInspection.IsEnabledEdit = true;
                                intTabIndex = 4;
                            }
                        }
                        // A mark-type workflow moves intTabIndex to 4 without any rights check.
                        if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                        {
                            intTabIndex = 4;
                        }
                        if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                        {
                            if (IsCardSMSInformation())
                            {
                                objucFICInspection.IsEnabledSMSEdit = true;
                                intTabIndex = 4;
                            }
                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        // If the holding user's activity is on Hold, the "holdchangestatus"
                        // buttons are used. Any other non-Open status uses the "submitsearch"
                        // buttons.
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    // An activity whose UserId is 0 gets the "Pendingsearch" buttons. An activity
                    // held by any other user gets the "Othersearch" buttons. The strings are
                    // passed as they are written, including their letter case.
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
        }

        /// <summary>
        /// Works out the editing rights and the action buttons again after a status change, using
        /// the activity view and the card data already loaded. It does not reload the form.
        /// Inspection editing and the tab index are reset first, so only the checks below decide
        /// them.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            // Set Enable/Disable
            objucFICInspection.IsEnabledEdit = false;
            objucFICInspection.IsEnabledSMSEdit = false;
            intTabIndex = 0;
            // Inspection data is loaded again only for an inspection workflow. It uses the card id
            // and acknowledgement id from the first self view row.
            if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
            {
                objucFICInspection.LoadInspectionData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
            }
            // Ration card printing is only ever turned on here, never off. A value that was
            // already on stays on when this condition is false.
            if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
            {
                IsEnablebtnPrintRC = true;
            }
            // This is the same rights tree as in SetSearchRationCard. The difference is that the
            // Hold and other branches actively lock member and attachment editing, because a
            // previous state may have left them enabled.
            if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
            {
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                {
                    if (IsCardMemberRights())
                    {
                        objucMember.IsEnabledEdit = true;
                    }
                    if (IsCardAttachmentRights())
                    {
                        objucMemberAttachment.EnabledControl = true;
                        objucAttachment.EnabledControl = true;
                    }
                    if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                        if (IsCardInspectionRights() == true)
                        {
                            objucFICInspection.IsEnabledEdit = true;
                            intTabIndex = 4;
                        }
                    }
                    if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                        if (IsCardSMSInformation())
                        {
                            objucFICInspection.IsEnabledSMSEdit = true;
                            intTabIndex = 4;
                        }
                    }
                    // The mark workflow check comes after the inspection checks, but every branch
                    // that changes the tab sets it to 4, so the order does not change the result.
                    if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                    {
                        intTabIndex = 4;
                    }
                    objucButtonControl.EnableDisableActions("Acceptsearch");
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                {
                    objucMember.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;
                    objucButtonControl.EnableDisableActions("holdchangestatus");
                }
                else
                {
                    objucMember.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;
                    objucButtonControl.EnableDisableActions("submitsearch");
                }
            }
            else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
            {
                objucButtonControl.EnableDisableActions("Pendingsearch");
            }
            else
            {
                objucButtonControl.EnableDisableActions("Othersearch");
            }
            // This final check overrides the branches above. When the button control's IsBaseEdit
            // is false, member and attachment editing are locked, while the inspection edit flags
            // keep the values set earlier.
            if (this.objucButtonControl.IsBaseEdit == false)
            {
                objucMember.IsEnabledEdit = false;
                objucAttachment.EnabledControl = false;
                objucMemberAttachment.EnabledControl = false;
            }
        }
    }
}
