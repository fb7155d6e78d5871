/*
 * Puts the modification screen's child controls into one of several form states, using the
 * ration-card result already loaded into objreturndbmlRationCard. SetActiveRationCard prepares an
 * editable card after DisableControl resets everything, while SetSearchRationCard shows a stored
 * record read-only and then grants edit rights from its workflow activity.
 * SetRightsAfterChangeStatus repeats that rights decision from the objdbmlWorkFlowActivityView
 * field, so the field must already be filled by a search load. Each control gets its data by
 * copying the first matching row into the control's row object. The blnIsSearched flags are raised
 * while rows are loaded and lowered again afterwards.
 */
using System.Linq;
using System.Windows;
using System.Data.Services.Client;
using GalaSoft.MvvmLight;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using System.Data;

using Common;
using Common.CustomControls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;

namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest
    {
        private void SetActiveRationCard()
        {
            // DisableControl turns every control and search flag off first, so the lines below
            // only switch on what this state needs; anything not turned on again stays disabled.
            DisableControl();

            objucModificationType.IsEnabledControl = true;

            objucRationCard.EnabledControl = true;
            objucRationCard.VisibilityLookupBtn(true);
            objucPresentAddress.EnabledControl = true;
            objucPermanentAddress.EnabledControl = true;
            objucOldAddress.EnabledControl = true;
            objucMember.IsEnabledEdit = false;
            
            objucAttachment.EnabledControl = false;
            objucMemberAttachment.EnabledControl = false;


            // These flags stay true while rows are pushed into the controls; the card and address
            // flags are lowered again at the end of this method, but the member flag is left true.
            objucRationCard.blnIsSearchedRC = true;
            objucMember.blnIsSearchedMember = true;
            objucPresentAddress.blnIsSearchedAddress = true;

            SetModifyType();

            #region RationCard
            // The fresh inter-island process keeps the card control disabled except for the shop
            // number, undoing the enable set above. Every other process keeps the card enabled and
            // passes the process id to EnableHOF.
            if (intBusinessProcessId== CommonHardCodeFunctions.GetFreshInterIslandBPId())
            {
                objucRationCard.EnabledControl = false;
                objucRationCard.EnableShopNo();
            }
            else
            {
                objucRationCard.EnabledControl = true;
                objucRationCard.EnableHOF(intBusinessProcessId);
            }
               
            #endregion

            #region Member

            // Runs only when the self view has at least one row; that first row supplies both the
            // card fields and the RationCardId used to load members.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
            {
                int RationCardId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                // The row is assigned back to itself so the property setter runs again after
                // CopyObject has been given it as its target.
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;
                // For the fresh inter-island process the copied card loses its requested and
                // current FPS ids and shop number and name, so it carries no shop.
                if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId())
                {
                    objucRationCard.rowRationCard.RequestedFPSId = null;
                    objucRationCard.rowRationCard.FPSId = null;
                    objucRationCard.rowRationCard.ZZShopNo = null;
                    objucRationCard.rowRationCard.ZZShopName = null;
                }
                // The process id is set on the member control before the member load, so the load
                // runs with the current process.
                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.MemberDetailGetByRationCardId(RationCardId);                
            }
            #endregion
            

            #region Address
            // For each of the present, permanent and old address types, the first address with
            // that type id is copied into a new dbmlAddress and given to the matching control. A
            // type with no row leaves its control's row as it was. For example, with only present
            // and old rows, the permanent control keeps its earlier row.
            if (objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlAddress.Count > 0)
            {
                if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()) != null)
                {
                    dbmlAddress objdbmlAddressPresent = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objdbmlAddressPresent);
                    objucPresentAddress.objdbmlAddressRow = objdbmlAddressPresent;
                }

                if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()) != null)
                {
                    dbmlAddress objdbmlAddressPermanent = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objdbmlAddressPermanent);
                    objucPermanentAddress.objdbmlAddressRow = objdbmlAddressPermanent;
                }

                if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()) != null)
                {
                    dbmlAddress objdbmlAddressOld = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objdbmlAddressOld);
                    objucOldAddress.objdbmlAddressRow = objdbmlAddressOld;
                }
            }
            #endregion

         
            // The track query is cleared, and the application date comes from the server here, not
            // from the stored card as in the search state.
            objucTrack.DSQueryTrack = null;
            AppDate = Agent.GetServerDate();
            objucRationCard.blnIsSearchedRC = false;
            objucPresentAddress.blnIsSearchedAddress = false;
        }

        /// <summary>
        /// Baseline state with every editable control, the lookup button and all three search flags
        /// off. SetActiveRationCard starts from it and re-enables selected parts.
        /// </summary>
        private void DisableControl()
        {
            objucModificationType.IsEnabledControl = false;
            objucRationCard.EnabledControl = false;
            objucRationCard.VisibilityLookupBtn(false);
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;
            objucMember.IsEnabledEdit = false;
            
            objucAttachment.EnabledControl = false;
            objucMemberAttachment.EnabledControl = false;

            objucRationCard.blnIsSearchedRC = false;
            objucMember.blnIsSearchedMember = false;
            objucPresentAddress.blnIsSearchedAddress = false;
        }

        /// <summary>
        /// ClearAll runs first so no values from an earlier card remain before the stored record is
        /// loaded.
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();

            // Pre-required data loads on the first search only; the flag is then cleared, so later
            // searches skip the load until something sets it true again.
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }

            IsAddHeader = false;
            IsEditHeader = false;

            objucModificationType.IsEnabledControl = false;

            objucRationCard.EnabledControl = false;
            objucRationCard.VisibilityLookupBtn(false);
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;

            objucRationCard.blnIsSearchedRC = true;
            objucMember.blnIsSearchedMember = true;
            objucPresentAddress.blnIsSearchedAddress = true;

            objucMember.IsEnabledSurrenderPanel = false;
            // Acknowledgement printing is allowed for any stored record, while card printing
            // starts off and is switched on below only for a submitted card-instruction workflow.
            IsEnablebtnPrintACK = true;
            IsEnablebtnPrintRC = false;

            // Only null is checked here. The first rows of the self view, the RC header and the
            // activity view are read directly, so each is expected to hold at least one row.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                #region Modify Types

                int intRationCardId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                // The card id from the first self-view row drives the modification-type links,
                // members, attachments and workflow below.
                objucModificationType.RCModiTypeLinkGetByRationCardId(intRationCardId);
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objucModificationType.objdbmlRowRCHeader);
                objucModificationType.objdbmlRowRCHeader = objucModificationType.objdbmlRowRCHeader;

                #endregion

                #region RationCard

                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                #endregion

                #region Address

                if (objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlAddress.Count > 0)
                {
                    if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()) != null)
                    {
                        dbmlAddress objdbmlAddressPresent = new dbmlAddress();
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objdbmlAddressPresent);
                        objucPresentAddress.objdbmlAddressRow = objdbmlAddressPresent;

                    }

                    if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()) != null)
                    {
                        dbmlAddress objdbmlAddressPermanent = new dbmlAddress();
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objdbmlAddressPermanent);
                        objucPermanentAddress.objdbmlAddressRow = objdbmlAddressPermanent;
                        // Unlike the active state, the search state keeps the permanent and old
                        // address ids and type ids in fields for use outside this method.
                        intPermanentAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                        intPermanentTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;
                    }

                    if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()) != null)
                    {
                        dbmlAddress objdbmlAddressPretoPre = new dbmlAddress();
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objdbmlAddressPretoPre);
                        objucOldAddress.objdbmlAddressRow = objdbmlAddressPretoPre;
                        intPretoPreAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intPretoPreAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                    }
                }
                #endregion

                #region Members

                objucMember.intBusinessProcessId = intBusinessProcessId;
                // The process's type-property links are loaded before the members of the card.
                objucMember.BPAddTypePropertyLinkViewGetByBPId(intBusinessProcessId);
                objucMember.MemberDetailGetByRationCardId(intRationCardId);
                
                #endregion

                #region Attachment
                // Both attachment controls are keyed by the same process id and card id.
                objucAttachment.DocId = intRationCardId;

                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intRationCardId);

                objucMemberAttachment.BusinessProcessId = intBusinessProcessId;
                objucMemberAttachment.LoadDocuments(intBusinessProcessId, intRationCardId, -6);
                #endregion

                #region Work Flow

                // Stored in a field because SetRightsAfterChangeStatus and the lookup below read
                // the first activity row from it.
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                // The workflow control is set from the first activity row's workflow id, status
                // and assigned user.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intRationCardId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                #endregion

                #region Track
                objucTrack.DSQueryTrack = null;
                #endregion

                #region AppDate

                // For a stored card the application date and acknowledgement number come from the
                // saved card, not the server.
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;

                #endregion

                #region Control Enable/Disable

                // Editing starts off here and is granted only in the owner-with-open-status branch
                // below.
                objucMember.IsEnabledEdit = false;
                objucAttachment.EnabledControl = false;
                objucMemberAttachment.EnabledControl = false;

                // Finds the workflow definition whose id matches the activity. If none is found,
                // every check below fails and the buttons fall through to "Othersearch".
                var objdbmlWorkFlow1 = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                

                // Card printing is enabled only when the workflow is of the card-instruction type
                // and the activity status is submit.
                if (objdbmlWorkFlow1 != null && objdbmlWorkFlow1.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintRC = true;
                }


                // Button states follow who holds the activity. The current user gets
                // "Acceptsearch" on open, "holdchangestatus" on hold, or otherwise "submitsearch".
                // A user id of 0 gets "Pendingsearch", and any other user gets "Othersearch". For
                // example, a found workflow with UserId 0 yields "Pendingsearch".
                if (objdbmlWorkFlow1 != null && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        // Member editing and attachment editing are granted by separate rights
                        // checks, so a user can receive one without the other.
                        if(this.IsCardMemberRights())
                        {
                            objucMember.IsEnabledEdit = true;
                        }

                        if(this.IsCardAttachmentRights())
                        {
                            objucAttachment.EnabledControl = true;
                            objucMemberAttachment.EnabledControl = true;
                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlow1 != null && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlow1 != null && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                #endregion
            }
        }

        /// <summary>
        /// Repeats the search state's rights decision after a status change, reading the workflow
        /// activity already stored in the field. Unlike the search state, the hold and other
        /// branches also disable controls that may have been enabled before. Print rights are only
        /// ever switched on here, never off.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            // Same definition lookup as the search state; a null result sends control to the
            // user-id checks below.
            var objdbmlWorkFlow1 = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

            if (objdbmlWorkFlow1 != null && objdbmlWorkFlow1.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
            {
                IsEnablebtnPrintRC = true;
            }

            if (objdbmlWorkFlow1 != null && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
            {
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                {
                    if (this.IsCardMemberRights())
                    {
                        objucMember.IsEnabledEdit = true;
                    }

                    if (this.IsCardAttachmentRights())
                    {
                        objucAttachment.EnabledControl = true;
                        objucMemberAttachment.EnabledControl = true;
                    }

                    objucButtonControl.EnableDisableActions("Acceptsearch");
                }
                else if (objdbmlWorkFlow1 != null && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                {
                    objucModificationType.IsEnabledControl = false;
                    objucMember.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;
                    objucButtonControl.EnableDisableActions("holdchangestatus");
                }
                else
                {
                    objucModificationType.IsEnabledControl = false;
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

            // Runs after the button state is chosen: when the button control is not in edit mode,
            // all editing is turned off, including anything granted by the open-status branch
            // above.
            if (!objucButtonControl.IsBaseEdit)
            {
                objucModificationType.IsEnabledControl = false;
                objucMember.IsEnabledEdit = false;
                objucAttachment.EnabledControl = false;
                objucMemberAttachment.EnabledControl = false;
            }
        }

      
    }
}
