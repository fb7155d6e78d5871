/*
 * Validates, resets and fills the controls of a split ration-card application form, and sets which
 * parts can be edited. Two checks collect every missing field into one message box and return
 * false if any field is missing. Before saving, the setter methods stamp the new card, its
 * addresses and the header row with IDs, the current user, the office and timestamps. A loaded
 * record is copied into controls that are first locked. Editing is then turned back on from the
 * first workflow activity row, the current user's rights and the workflow type.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.Data.Services.Client;

using Microsoft.Practices.Prism.Regions;
using GalaSoft.MvvmLight.Command;

using Common;
using Common.SmartePDSService;
using Common.CustomControls;

using FICModule.ChildWindow;

namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase,IConfirmNavigationRequest,INavigationAware
    {
        #region Validation
        /// <summary>
        /// Checks the second card's header and its present address. Every failure adds one line
        /// ending in a newline to the same message, so the user sees all problems in one box
        /// instead of one problem per attempt.
        /// </summary>
        private bool CheckValidate()
        {
            bool resultMessage = true;
            string message = string.Empty;

            // A null value and a value made only of whitespace are both treated as missing,
            // because of the Trim before the empty-string comparison.
            if (objucRationCard2.rowRationCard.ApplicantName == null || objucRationCard2.rowRationCard.ApplicantName.Trim() == "")
            {
                message = message + "New Card Header -> Applicant Name Required \n";
            }
            if (objucRationCard2.rowRationCard.ApplicantNameHindi == null || objucRationCard2.rowRationCard.ApplicantNameHindi.Trim() == "")
            {
                message = message + "New Card Header -> Applicant Name Hindi Required \n";
            }
            // Only zero counts as no selection here, while the checks below also treat null as
            // missing.
            if (objucRationCard2.rowRationCard.RCTypeMCId == 0)
            {
                message = message + "New Card Header -> Select Ration Card Type \n";
            }
            if (objucRationCard2.rowRationCard.ResidentialTypeMCId == 0 || objucRationCard2.rowRationCard.ResidentialTypeMCId == null)
            {
                message = message + "New Card Header -> Select Residential Type \n";
            }
            if (objucRationCard2.rowRationCard.CastMCId == 0 || objucRationCard2.rowRationCard.CastMCId == null)
            {
                message = message + "New Card Header -> Select Cast \n";
            }
            if (objucRationCard2.rowRationCard.CategoryMCId == 0 || objucRationCard2.rowRationCard.CategoryMCId == null)
            {
                message = message + "New Card Header -> Select Category \n";
            }
            // A null shop number or the string "0" means no FPS code was chosen, and the
            // availability lookup is skipped. For example, "0" takes this branch and adds only the
            // select message.
            if (objucRationCard2.rowRationCard.ZZShopNo == null || objucRationCard2.rowRationCard.ZZShopNo == "0")
            {
                message = message + "Ration Card Header -> Select FPS Code \n";
            }
            else
            {
                // Only a shop number that is present reaches this lookup. A true result from
                // IsCheckedValidShopNo adds an error that quotes the shop number.
                if (objucRationCard2.IsCheckedValidShopNo(objucRationCard2.rowRationCard.ZZShopNo))
                {
                    message = message + "Ration Card Header ->FPS Code " + objucRationCard2.rowRationCard.ZZShopNo + " not Avaible.\n";
                }
            }  
            // The address checks read the present-address control only; the permanent and old
            // addresses are not validated here.
            if (objucPresentAddress2.objdbmlAddressRow.Locality == null || objucPresentAddress2.objdbmlAddressRow.Locality.Trim() == "")
            {
                message = message + "New Card Address  -> Locality Required \n";
            }
            if (objucPresentAddress2.objdbmlAddressRow.LocalityHindi == null || objucPresentAddress2.objdbmlAddressRow.LocalityHindi.Trim() == "")
            {
                message = message + "New Card Address  -> Locality Hindi Required \n";
            }
            if (objucPresentAddress2.objdbmlAddressRow.DistrictId == 0 || objucPresentAddress2.objdbmlAddressRow.DistrictId == null)
            {
                message = message + "New Card Address  -> Select District \n";
            }
            if (objucPresentAddress2.objdbmlAddressRow.TehsilId == 0 || objucPresentAddress2.objdbmlAddressRow.TehsilId == null)
            {
                message = message + "New Card Address  -> Select Tehsil \n";
            }
            if (objucPresentAddress2.objdbmlAddressRow.VillageTownId == 0 || objucPresentAddress2.objdbmlAddressRow.VillageTownId == null)
            {
                message = message + "New Card Address  -> Select Village \n";
            }
            if (objucPresentAddress2.objdbmlAddressRow.StateId == 0 || objucPresentAddress2.objdbmlAddressRow.StateId == null)
            {
                message = message + "New Card Address  -> Select State \n";
            }
            // Any accumulated text makes the check fail and shows the whole list in a single
            // information box. An empty message returns true and shows nothing.
            if (message != null && message != "")
            {
                resultMessage = false;
                commonStatic.MessageBoxInformation(message);
            }

            return resultMessage;
        }

        /// <summary>
        /// Requires the first header row to carry an inspector ID that is neither null nor zero. In
        /// the non-add case, SetValueRCHeader copies that ID from the inspection control, so it has
        /// to run before this check to reflect the current selection.
        /// </summary>
        private bool CheckSubmitValidateforMark()
        {
            bool resultMessage = true;
            string message = string.Empty;
            // A null header collection is reported as a missing inspector instead of being
            // dereferenced.
            if (objdbmlRCHeader == null || objdbmlRCHeader.FirstOrDefault().InspectById == null || objdbmlRCHeader.FirstOrDefault().InspectById == 0)
            {
                message += "Inspection -> Select Assign Inspector\n";
            }
            if (message != null && message != "")
            {
                resultMessage = false;
                commonStatic.MessageBoxInformation(message);
            }
            return resultMessage;
        }
        #endregion

        #region function

        /// <summary>
        /// Puts the form back to an empty state. It assigns new empty row objects and collections
        /// to the child controls instead of clearing the existing ones, and resets the workflow
        /// flags and the three copy-address check boxes.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                this.AppDate = null;
                this.AckNo = null;
                this.AppDate = null;
                this.AckNo = null;
                this.IsInspectionWF = false;
                this.IsMarkWF = false;
                this.objucRationCard2.rowRationCard = new dbmlRationCardSelfView();
                this.objucMember2.rowMemberDetail = new dbmlMemberDetailView();
                this.objucMember2.objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                this.objucPresentAddress2.objdbmlAddressRow = new dbmlAddress();
                this.objucPermanentAddress2.objdbmlAddressRow = new dbmlAddress();
                this.objucOldAddress2.objdbmlAddressRow = new dbmlAddress();
                this.objucFICInspection2.objdbmlInspectionView = new dbmlInspectionView();
                this.objucFICInspection2.objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                this.objucFICInspection2.HOFNameEng = null;
                this.objucFICInspection2.HOFNameHin = null;
                this.objucFICInspection2.HOFMobileNo = null;
                this.objucFICInspection2.intInspectby = null;

                // The attachment, card-detail and member-attachment controls clear themselves
                // through their own methods, and the tracking data source is set to null.
                this.objucAttachment2.ClearDocuments();
                this.objucRationCardDetail.ClearDocument();
                this.objucMemberAttachment.ClearDocuments();
                this.objucTrack.DSQueryTrack = null;

                this.CopyAddess2Checked = false;
                this.CopyAddess2Checked2 = false;
                this.CopyAddess2Checked3 = false;
                // The ration-card control keeps its own address row, separate from the three
                // address controls, so it is reset as well.
                this.objucRationCard2.objdbmlAddressRow = new dbmlAddress();

            }
            catch (Exception ex)
            {
                // Any exception is reported with the assembly name, class name, method name and
                // message, and is not passed on to the caller.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                                                      System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                                      System.Reflection.MethodBase.GetCurrentMethod().Name,
                                                      ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asks each of the five form controls to load its own data, in a fixed order: card,
        /// present address, permanent address, old address, members.
        /// </summary>
        private void LoadPreRequiredData()
        {

            this.objucRationCard2.LoadData();
            this.objucPresentAddress2.LoadData();
            this.objucPermanentAddress2.LoadData();
            this.objucOldAddress2.LoadData();
            this.objucMember2.LoadData();

        }

        /// <summary>
        /// Fills the system fields of the new card row before saving, using the status ID passed
        /// in.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            

            // When a new header is being added, the new card is linked to the first loaded card
            // and takes over that card's category, caste and religion IDs. The three address rows
            // get DocId -2, AddressId 0 and their own address-type ID.
            if (this.IsAddHeader == true)
            {
                // Together with DocId -2 on the address rows below, this uses the same -2 value
                // for the new card and its addresses.
                objucRationCard2.rowRationCard.RationCardId = -2;
                //Set 3
                objucRationCard2.rowRationCard.SetRCId = 3;
                objucRationCard2.rowRationCard.BPId = this.intBusinessProcessId;
                // This reads the first loaded card, so in the add case objreturndbmlRationCard
                // must already hold a card.
                objucRationCard2.rowRationCard.LinkId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                objucRationCard2.rowRationCard.SurrenderFrom = "New";             

                objucRationCard2.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCard2.rowRationCard.CreateDate = System.DateTime.Now;

                objucRationCard2.rowRationCard.CategoryMCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().CategoryMCId;
                objucRationCard2.rowRationCard.CastMCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().CastMCId;
                objucRationCard2.rowRationCard.ReligionMCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ReligionMCId;

               
                
                objucPresentAddress2.objdbmlAddressRow.DocId = -2;
                objucPresentAddress2.objdbmlAddressRow.BPId = this.intBusinessProcessId;
                objucPresentAddress2.objdbmlAddressRow.AddressId = 0;
                objucPresentAddress2.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId();

                objucPermanentAddress2.objdbmlAddressRow.DocId = -2;
                objucPermanentAddress2.objdbmlAddressRow.BPId = this.intBusinessProcessId;
                objucPermanentAddress2.objdbmlAddressRow.AddressId = 0;
                objucPermanentAddress2.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPermanentAddressTypeId();

                objucOldAddress2.objdbmlAddressRow.DocId = -2;
                objucOldAddress2.objdbmlAddressRow.BPId = this.intBusinessProcessId;
                objucOldAddress2.objdbmlAddressRow.AddressId = 0;
                objucOldAddress2.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetOldAddressTypeId();
            }

            // This runs in both the add and the edit case. The card's district, tehsil and village
            // are copied from the present address, so the address control must be filled before
            // this call.
            objucRationCard2.rowRationCard.DistrictId = this.objucPresentAddress2.objdbmlAddressRow.DistrictId;
            objucRationCard2.rowRationCard.TehsilId = this.objucPresentAddress2.objdbmlAddressRow.TehsilId;
            objucRationCard2.rowRationCard.VillageTownId = this.objucPresentAddress2.objdbmlAddressRow.VillageTownId;



            // The status comes from the caller, while the office and the update stamps always come
            // from the signed-in user and the current time.
            objucRationCard2.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCard2.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;


            objucRationCard2.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCard2.rowRationCard.UpdateDate = System.DateTime.Now;

           
            
        }

        /// <summary>
        /// In the add case, builds a new header collection holding a single row. Set1RCId points at
        /// the loaded card, and Set2RCId, Set3RCId and AcknowledgementNo start at zero.
        /// </summary>
        private void SetValueRCHeader()
        {
            if (this.IsAddHeader == true)
            {
                objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                dbmlRCHeader rowdbmlRCHeader = new dbmlRCHeader();
                rowdbmlRCHeader.AcknowledgementNo = 0;
                rowdbmlRCHeader.BPId = this.intBusinessProcessId;
                rowdbmlRCHeader.OfficeId = SecurityInfoClient.OfficeId;
                rowdbmlRCHeader.Set1RCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                rowdbmlRCHeader.Set2RCId = 0;
                rowdbmlRCHeader.Set3RCId = 0;

                rowdbmlRCHeader.CreateId = SecurityInfoClient.UserId;
                rowdbmlRCHeader.CreateDate = System.DateTime.Now;
                rowdbmlRCHeader.UpdateId = SecurityInfoClient.UserId;
                rowdbmlRCHeader.UpdateDate = System.DateTime.Now;

                objdbmlRCHeader.Add(rowdbmlRCHeader);
            }
            else
            {
                // Outside the add case, only the inspector on the existing first header row is
                // updated, from the inspection control's selection.
                objdbmlRCHeader.FirstOrDefault().InspectById = this.objucFICInspection2.intInspectby;
            }
        }

        /// <summary>
        /// Shows the loaded card's component and fee details as read-only. The detail control is
        /// disabled first, so it stays locked even when there are no component rows.
        /// </summary>
        private void SetRationCardComponent()
        {
            objucRationCardDetail.EnabledControl = false;
            objucRationCardDetail.EnabledControlFeeDetail = false;

            // The control is filled only when at least one component row exists. It then takes the
            // first component row, the full member list and the first card row.
            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                objucRationCardDetail.rowRCComponentView = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault();
                objucRationCardDetail.listMemberDetailView = objreturndbmlRationCardComponent.objdbmlMemberDetailView;
                objucRationCardDetail.rowRationCard = objreturndbmlRationCardComponent.objdbmlRationCardSelfView.FirstOrDefault();
            }
        }

        /// <summary>
        /// Shows a card found by search. Every control is locked first, and later only the parts
        /// the current user may change in an open workflow step are unlocked again.
        /// </summary>
        private void SetSearchRationCard()
        {
            this.objucRationCard2.EnabledControl = false;
            this.objucRationCard2.VisibilityLookupBtn(false);
            this.objucPresentAddress2.EnabledControl = false;
            this.objucPermanentAddress2.EnabledControl = false;
            this.objucOldAddress2.EnabledControl = false;

            this.objucRationCard2.blnIsSearchedRC = true;
            this.objucMember2.blnIsSearchedMember = true;
            this.objucPresentAddress2.blnIsSearchedAddress = true;
            this.IsEnabledMainMemberGrid = false;
            this.IsEnabledSplitMemberGrid = false;
            this.IsEnablebtnPrintACK = true;
            this.IsEnablebtnPrintRC = false;

            // The inspector selection and its control are cleared and disabled before the loaded
            // values are applied, so a record without header data does not keep an earlier
            // selection.
            this.objucFICInspection2.intInspectby = null;
            this.objucFICInspection2.EnabledControlInspectBy = false;
            // The record is copied into the controls only when both the card list and the address
            // list were returned.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null
                && objreturndbmlRationCard.objdbmlAddress != null)
            {               
                // The first card's RationCardId is used as the document ID for both attachment
                // lookups and for loading the inspection data.
                int intDocId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                // CopyObject copies into the control's existing row. The property is then assigned
                // to the same object, which runs its setter again.
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard2.rowRationCard);
                objucRationCard2.rowRationCard = objucRationCard2.rowRationCard;

                // Each address control receives the first returned address whose AddressTypePropId
                // matches its type: present, permanent or old.
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress2.objdbmlAddressRow);
                objucPresentAddress2.objdbmlAddressRow = objucPresentAddress2.objdbmlAddressRow;

                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress2.objdbmlAddressRow);
                objucPermanentAddress2.objdbmlAddressRow = objucPermanentAddress2.objdbmlAddressRow;

                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress2.objdbmlAddressRow);
                objucOldAddress2.objdbmlAddressRow = objucOldAddress2.objdbmlAddressRow;       

                objucMember2.intBusinessProcessId = this.intBusinessProcessId;               
                // Members come from objdbmlCard2MemberDetail rather than from the returned record.
                // If any members were copied, the member whose relation is head-of-family self
                // gets the focus.
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlCard2MemberDetail, objucMember2.objdbmlMemberDetail);
                if (objucMember2 != null && objucMember2.objdbmlMemberDetail.Count > 0)
                {
                    this.objucMember2.objFocusedMemberDetail = objucMember2.objdbmlMemberDetail.FirstOrDefault(a => a.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId());                                        
                }                
                objucAttachment2.DocId = intDocId;
                objucAttachment2.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocId);
                objucMemberAttachment.BusinessProcessId = this.intBusinessProcessId;
                // Member attachments are loaded with the same business process and document ID as
                // the card attachments, plus a fixed -6 argument.
                objucMemberAttachment.LoadDocuments(this.intBusinessProcessId, intDocId, -6);

                objdbmlRCHeader = objreturndbmlRationCard.objdbmlRCHeader;
                this.objucFICInspection2.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                this.objucFICInspection2.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                this.objucFICInspection2.HOFMobileNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ZZMobileNo;
                // The inspector shown is taken from the first header row of the returned record,
                // replacing the null set above.
                this.objucFICInspection2.intInspectby = objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().InspectById;

                this.objucMember2.IsEnabledEdit = false;
                this.objucMember2.BPAddTypePropertyLinkViewGetByBPId(this.intBusinessProcessId);
                this.objucAttachment2.EnabledControl = false;
                this.objucMemberAttachment.EnabledControl = false;

                this.objucFICInspection2.IsEnabledEdit = false;
                // The acknowledgement ID is read with .Value, so this line expects the loaded card
                // to have one.
                this.objucFICInspection2.LoadInspectionData(intDocId, this.intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);

                this.AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                this.AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;

                this.objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
              
            }
            
            // This block runs whenever activity rows are present, even when the copy above was
            // skipped, and it always uses the first activity row.
            if (objdbmlWorkFlowActivityView != null)
            {
                this.objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(this.intBusinessProcessId,
                                                                                     objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                     objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                     objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                     objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                this.objucTrack.DSQueryTrack = null;
                // The first activity's WorkFlowId is looked up in objdbmlWorkFlow. Only the
                // card-instruction workflow type with submit status turns on card printing;
                // nothing here turns it off again.
                if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintRC = true;
                }
                // The workflow type decides the flags: inspection type sets IsInspectionWF, and
                // mark type sets IsMarkWF and moves to tab 3. Any other type clears both flags and
                // goes to tab 0.
                if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                {
                    IsInspectionWF = true;
                }
                else
                {
                    IsInspectionWF = false;
                }
                if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                {
                    IsMarkWF = true;
                    this.intTabIndex = 3;
                }
                else
                {
                    IsMarkWF = false;
                    this.intTabIndex = 0;
                }

                // Button sets are picked by who holds the activity. The current user gets open,
                // hold or other buttons based on the status. An activity UserId of 0 gives the
                // pending set whatever its status, and any other user gives the read-only
                // "Othersearch" set.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    // Only an open activity held by the current user unlocks editing, and each
                    // part is unlocked only when the matching rights check passes.
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {

                       

                        if(IsCard2MemberRights())
                        {
                            objucMember2.IsEnabledEdit = true;
                        }

                        if (IsCard2AttachmentRights())
                        {
                            this.objucAttachment2.EnabledControl = true;
                            this.objucMemberAttachment.EnabledControl = true;
                        }
                        if (IsSplitMembersRights())
                        {
                            this.IsEnabledMainMemberGrid = true;
                            this.IsEnabledSplitMemberGrid = true;
                        }

                        // Inspection editing and inspection SMS editing need both an
                        // inspection-type workflow and their own right. For example, a user with
                        // inspection rights in a mark workflow stays read-only here.
                        if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId()
                         && IsCard2InspectionRights())
                        {
                            this.objucFICInspection2.IsEnabledEdit = true;
                        }
                        if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId()
                        && IsSMSRights())
                        {
                            this.objucFICInspection2.IsEnabledSMSEdit = true; 
                        }
                        
                        // The button labels passed to EnableDisableActions, such as "Acceptsearch"
                        // here, must match the action sets that control knows about.
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        // Any other status, such as submitted, gives the submitted-search buttons
                        // with no editing.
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
                  
            }
              
        }

        #endregion
    }
}
