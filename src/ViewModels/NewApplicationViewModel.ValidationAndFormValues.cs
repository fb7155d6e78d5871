/*
 * Validates and fills the ration card application form held by this view model, and resets or
 * reloads it. CheckValidate checks the header, card and present address before a save, and
 * CheckSubmitDocValidate checks workflow actions before a forward or approval. SetValueRationCard
 * and SetValueRCHeader stamp the shared rows with ids, user, office and dates, and take different
 * paths for a new header and an existing one (IsAddHeader). SetSavedRationCard loads a returned
 * card set into the child controls and locks them for editing. ClearAll swaps every shared row for
 * an empty one, and LoadPreRequiredData has the child controls load their data.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using System.Data.Services.Client;
using System.Windows;
using DevExpress.Xpf.Grid;

using Common;
using Common.CustomControls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;

using FICModule.ChildWindow;


namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Validations

        /// <summary>
        /// Gathers every failed rule into one string and shows it in a single information box,
        /// returning false if any rule failed. The one exception is a failed DRDA ID lookup, which
        /// shows an error box and returns false at once. Any messages gathered before that point
        /// are then never shown.
        /// </summary>
        private bool CheckValidate()
        {
            bool blnReturn = true;
            string strValidation = string.Empty;
            dbmlStatus objdbmlStatus = null;
            returndbmlStatus objreturndbmlStatus = null;

            // Surrender applications also need the surrender header filled in. When the header
            // state equals the configured state, only a district is required. For any other state,
            // tehsil and village or town are required too.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId())
            {
                if (objdbmlRCHeaderrow.StateId != null && objdbmlRCHeaderrow.StateId == CommonHardCodeFunctions.GetStateId())
                {
                    if (objdbmlRCHeaderrow.DistrictId == null || objdbmlRCHeaderrow.DistrictId == 0)
                    {
                        strValidation += "Ration Card Header -> Select District \n";
                    }
                }
                else
                {
                    if (objdbmlRCHeaderrow.DistrictId == null || objdbmlRCHeaderrow.DistrictId == 0)
                    {
                        strValidation += "Ration Card Header -> Select District \n";
                    }

                    if (string.IsNullOrEmpty(objdbmlRCHeaderrow.Tehsil))
                    {
                        strValidation += "Ration Card Header -> Select Tehsil \n";
                    }

                    if (string.IsNullOrEmpty(objdbmlRCHeaderrow.VillageTown))
                    {
                        strValidation += "Ration Card Header -> Select Village / Town \n";
                    }
                }

                // A null or empty reference number is reported, but the duplicate check below
                // still runs with that value whenever a district is set.
                if (objdbmlRCHeaderrow.SurrenderRefNo == null || objdbmlRCHeaderrow.SurrenderRefNo == string.Empty)
                {
                    strValidation += "Ration Card Header -> Select Reference No. \n";
                }

                if (objdbmlRCHeaderrow.SurrenderDate == null)
                {
                    strValidation += "Ration Card Header -> Select Reference Date \n";
                }

                // Runs only when a district is set, so the server lookup needs no separate guard.
                // A reply with StatusId 1 means the reference number passed. A null reply or any
                // other status is reported as a duplicate.
                if (objdbmlRCHeaderrow.DistrictId.HasValue)
                {
                    objdbmlStatus = AgentFIC.CeckDuplicateSurrenderRefNo(objdbmlRCHeaderrow.AcknowledgementNo, objdbmlRCHeaderrow.SurrenderRefNo, objdbmlRCHeaderrow.DistrictId.Value);
                    if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                    {

                    }
                    else
                    {
                        strValidation += "Ration Card Header -> Duplicate Reference No. not Allowed \n";
                    }
                }
            }

            // A name made only of whitespace counts as missing, since the value is trimmed before
            // comparing.
            if (objucRationCard.rowRationCard.ApplicantName == null || objucRationCard.rowRationCard.ApplicantName.Trim() == "")
            {
                strValidation += "Ration Card Header -> Applicant Name Required \n";
            }

            if (objucRationCard.rowRationCard.ApplicantNameHindi == null || objucRationCard.rowRationCard.ApplicantNameHindi.Trim() == "")
            {
                strValidation += "Ration Card Header -> Applicant Name Hindi Required \n";
            }

            // A type id of 0 means no card type was chosen.
            int intRCTypeMCId = objucRationCard.rowRationCard.RCTypeMCId;
            if (objucRationCard.rowRationCard.RCTypeMCId == 0)
            {
                strValidation += "Ration Card Header -> Select Ration Card Type \n";
            }

            // For the BPL card type, validation also turns on the BPL controls, so this check
            // changes the form as well as reading it.
            if (objucRationCard.rowRationCard.RCTypeMCId == CommonHardCodeFunctions.GetFICTypeBPLId())
            {
                objucRationCard.EnabledControlBPL = true;
                // A null RCId is set to 0 so that RCId.Value in the lookup below cannot throw, for
                // example on a card not yet saved.
                if (objucRationCard.rowRationCard.RCId == null)
                {
                    objucRationCard.rowRationCard.RCId = 0;
                }
                if (string.IsNullOrWhiteSpace(objucRationCard.rowRationCard.BPLSurveyNo))
                {
                    strValidation += "Ration Card Header -> Please enter DRDA ID No. \n";
                }
                else if (intBusinessProcessId != CommonHardCodeFunctions.GetRCCorrectionBPId())
                {

                    // A survey number that is not a whole number is reported as a validation error
                    // and the lookup is skipped.
                    int intBPLSurveyNo;
                    if (!int.TryParse(objucRationCard.rowRationCard.BPLSurveyNo, out intBPLSurveyNo))
                    {
                        strValidation += "Ration Card Header -> Please enter valid DRDA ID No. \n";
                    }
                    else
                    {
                        objreturndbmlStatus = AgentFIC.RationCardGetByRCIdBPLSurveyNo(objucRationCard.rowRationCard.RCId.Value, intBPLSurveyNo);
                        // The lookup passes only when the reply's inner status has StatusId 1. For
                        // any other status, that status text is shown as the error.
                        if (objreturndbmlStatus != null && objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                        {
                        }
                        else
                        {
                            // A missing reply is shown with a general message, since it has no status.
                            commonStatic.MessageBoxError(objreturndbmlStatus != null ? objreturndbmlStatus.objdbmlStatus.Status : "Ration Card Header -> DRDA ID No. could not be verified");
                            return false;
                        }
                    }
                }
            }

            // The residential status, caste and category ids are each treated as unselected when
            // they are null or 0.
            if (objucRationCard.rowRationCard.ResidentialTypeMCId != null && objucRationCard.rowRationCard.ResidentialTypeMCId != 0)
            {
                
            }
            else
            {
                strValidation += "Ration Card Header -> Select Residential Status \n";
            }
            if (objucRationCard.rowRationCard.CastMCId != null && objucRationCard.rowRationCard.CastMCId != 0)
            {
                
            }
            else
            {
                strValidation += "Ration Card Header -> Select Caste \n";
            }
            if (objucRationCard.rowRationCard.CategoryMCId != null && objucRationCard.rowRationCard.CategoryMCId != 0)
            {
               
            }
            else
            {
                strValidation += "Ration Card Header -> Select Category \n";
            }

            // A shop number of "0" counts as no FPS code chosen.
            if ((objucRationCard.rowRationCard.ZZShopNo == null) || (objucRationCard.rowRationCard.ZZShopNo == "0"))
            {
                strValidation += "Ration Card Header -> Select FPS Code \n";
            }
            else
            {
                // If IsCheckedValidShopNo returns true for the chosen code, the code is reported
                // as not available.
                if (objucRationCard.IsCheckedValidShopNo(objucRationCard.rowRationCard.ZZShopNo))
                {
                    strValidation += "Ration Card Header ->FPS Code " + objucRationCard.rowRationCard.ZZShopNo + " not Avaible.\n";
                }
            }

            // The present address needs locality text in both languages plus district, tehsil and
            // village ids. Each id counts as unselected when it is null or 0. The permanent and
            // old addresses are not checked here.
            if (objucPresentAddress.objdbmlAddressRow.Locality == null || objucPresentAddress.objdbmlAddressRow.Locality.Trim() == "")
            {
                strValidation += "Address -> Locality Required \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.LocalityHindi == null || objucPresentAddress.objdbmlAddressRow.LocalityHindi.Trim() == "")
            {
                strValidation += "Address -> Locality Hindi Required \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.DistrictId != null && objucPresentAddress.objdbmlAddressRow.DistrictId != 0)
            {
            }
            else
            {
                strValidation += "Address -> Select District \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.TehsilId != null && objucPresentAddress.objdbmlAddressRow.TehsilId != 0)
            {
            }
            else
            {
                strValidation += "Address -> Select Tehsil \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.VillageTownId != null && objucPresentAddress.objdbmlAddressRow.VillageTownId != 0)
            {
            }
            else
            {
                strValidation += "Address -> Select Village \n";
            }

            // The box is shown only when at least one rule failed, so a valid form saves without
            // any prompt.
            if (strValidation != null && strValidation != "")
            {
                blnReturn = false;
                commonStatic.MessageBoxInformation(strValidation);
            }
            return blnReturn;
        }

        /// <summary>
        /// Checks run only for the forward and approve actions, so other actions pass. An exception
        /// is shown as a message and makes the method return false.
        /// </summary>
        private bool CheckSubmitDocValidate()
        {
            bool blnReturn = true;
            string strValidation = string.Empty;

            try
            {
                
                // The workflow type comes from the workflow whose id matches the first activity's
                // WorkFlowId. If there are no activities, no matching workflow, or a null
                // PropertyId, this line throws, and the catch block below turns that into a false
                // result.
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                if (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus())
                {
                    // For the mark workflow type, an inspector must be assigned on the header
                    // before the application can move on. A null header is reported the same way
                    // as a missing inspector.
                    if (intWFTypeId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                    {
                        if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.InspectById != null && objdbmlRCHeaderrow.InspectById != 0)
                        {
                        }
                        else
                        {
                            strValidation += "Inspection -> Assign Inspector Required \n";
                        }
                        if (strValidation != null && strValidation != "")
                        {
                            blnReturn = false;
                            commonStatic.MessageBoxInformation(strValidation);
                        }
                    }

                    // For the inspection workflow type, checking is left to the inspection
                    // control. This method only takes its true or false result and shows no
                    // message of its own.
                    if (intWFTypeId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                        if (objucFICInspection.CheckSubmitValidation() == false)
                        {
                            blnReturn = false;
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                blnReturn = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }

            return blnReturn;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces each shared row and collection with a new empty instance rather than clearing
        /// fields, and clears attachments and tracking. The copy address check flags and the
        /// inspection header values are reset as well. Any exception goes to the common handler
        /// along with the assembly, class and method names.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                IsInspectionWF = false;
                objdbmlRCHeaderrow = new dbmlRCHeader();
                objucRationCard.rowRationCard = new dbmlRationCardSelfView();
                objucFICInspection.intInspectby = null;
                CopyAddessChecked = false;
                CopyAddessChecked2 = false;
                CopyAddessChecked3 = false;
                objucRationCard.objdbmlAddressRow = new dbmlAddress();
                objucMember.rowMemberDetail = new dbmlMemberDetailView();
                objucMember.objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();

                objucPresentAddress.objdbmlAddressRow = new dbmlAddress();
                objucPermanentAddress.objdbmlAddressRow = new dbmlAddress();
                objucOldAddress.objdbmlAddressRow = new dbmlAddress();

                objucFICInspection.objdbmlInspectionView = new dbmlInspectionView();
                objucFICInspection.objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                objucFICInspection.HOFNameEng = null;
                objucFICInspection.HOFNameHin = null;
                objucFICInspection.HOFMobileNo = null;
                objucAttachment.ClearDocuments();
                objucMemberAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Each child control loads its own data first. Only the surrender process then creates a
        /// data service client. The client is assigned before the state and district refreshes are
        /// called.
        /// </summary>
        private void LoadPreRequiredData()
        {
            objucRationCard.LoadData();
            objucPresentAddress.LoadData();
            objucPermanentAddress.LoadData();
            objucOldAddress.LoadData();
            objucMember.LoadData();
            if (intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId())
            {
                DSClient = Agent.GetDataServiceClient();
                RefreshState();
                RefreshDistrict();
            }
        }

        /// <summary>
        /// For a new header, the card and its three addresses get zero ids and fresh create stamps.
        /// The status, office and update stamps below are set for new and existing cards alike.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            if (IsAddHeader)
            {
                objucRationCard.rowRationCard.LinkId = 0;
                objucRationCard.rowRationCard.RationCardId = 0;
                // A new card is marked with SetRCId 1, the current business process, and the
                // surrender source "New".
                objucRationCard.rowRationCard.SetRCId = 1;
                objucRationCard.rowRationCard.BPId = intBusinessProcessId;
                objucRationCard.rowRationCard.SurrenderFrom = "New";
                objucRationCard.rowRationCard.ApplicationDate = DateTime.Now;

                // The card links to the previously loaded card only when the header state is the
                // configured state and a card set was returned. The link is then the first
                // returned card's RationCardId.
                if (objdbmlRCHeaderrow != null && objdbmlRCHeaderrow.StateId == CommonHardCodeFunctions.GetStateId() && objreturndbmlRationCard != null)
                {
                    objucRationCard.rowRationCard.LinkId = Convert.ToInt32(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId);
                }

                objucRationCard.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCard.rowRationCard.CreateDate = DateTime.Now;

                objucPresentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                // RationCardId was set to 0 just above, so each address gets DocId 0 here. Each
                // address also gets its own type id, which SetSavedRationCard later uses to pick
                // it back out of the returned list.
                objucPresentAddress.objdbmlAddressRow.DocId = objucRationCard.rowRationCard.RationCardId;
                objucPresentAddress.objdbmlAddressRow.AddressId = 0;
                objucPresentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId();

                objucPermanentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPermanentAddress.objdbmlAddressRow.AddressId = 0;
                objucPermanentAddress.objdbmlAddressRow.DocId = objucRationCard.rowRationCard.RationCardId;
                objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPermanentAddressTypeId();

                objucOldAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucOldAddress.objdbmlAddressRow.AddressId = 0;
                objucOldAddress.objdbmlAddressRow.DocId = objucRationCard.rowRationCard.RationCardId;
                objucOldAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetOldAddressTypeId();
            }

            objucRationCard.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCard.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;
            objucRationCard.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCard.rowRationCard.UpdateDate = DateTime.Now;

            // The card's district, tehsil and village always follow the present address, so any
            // change to that address shows up on the card at save time.
            objucRationCard.rowRationCard.DistrictId = objucPresentAddress.objdbmlAddressRow.DistrictId;
            objucRationCard.rowRationCard.TehsilId = objucPresentAddress.objdbmlAddressRow.TehsilId;
            objucRationCard.rowRationCard.VillageTownId = objucPresentAddress.objdbmlAddressRow.VillageTownId;
        }
     
        /// <summary>
        /// A new header gets a new empty header collection and a zero Set1RCId. Its create and
        /// update stamps get the same user and nearly the same time. An existing header only gets
        /// new update stamps and the inspector chosen in the inspection control.
        /// </summary>
        private void SetValueRCHeader()
        {
            if (IsAddHeader)
            {
                objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                objdbmlRCHeaderrow.Set1RCId = 0;
                objdbmlRCHeaderrow.BPId = intBusinessProcessId;
                objdbmlRCHeaderrow.OfficeId = SecurityInfoClient.OfficeId;
                objdbmlRCHeaderrow.CreateId = SecurityInfoClient.UserId;
                objdbmlRCHeaderrow.CreateDate = DateTime.Now;
                objdbmlRCHeaderrow.UpdateId = SecurityInfoClient.UserId;
                objdbmlRCHeaderrow.UpdateDate = DateTime.Now;
            }
            else
            {
                objdbmlRCHeaderrow.UpdateId = SecurityInfoClient.UserId;
                objdbmlRCHeaderrow.UpdateDate = DateTime.Now;
                // The inspector is copied onto the header only on the update path, and
                // CheckSubmitDocValidate later reads it from there for mark workflows.
                int? intInspectby = objucFICInspection.intInspectby;
                objdbmlRCHeaderrow.InspectById = intInspectby;
            }
        }

        /// <summary>
        /// First locks the form for viewing, then reopens member editing and attachments when the
        /// user has those rights. After that it copies the returned data into the shared rows. The
        /// action buttons are set to the "accept" state even when no data was copied.
        /// </summary>
        private void SetSavedRationCard()
        {
            objucFICInspection.EnabledControlInspectBy = false;
            objucRationCard.VisibilityLookupBtn(false);
            objucRationCard.blnIsSearchedRC = true;
            objucMember.blnIsSearchedMember = true;
            objucPresentAddress.blnIsSearchedAddress = true;
            objucRationCard.EnabledControl = false;
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;
            EnabledControl = false;
            // Hides the lookup button in this view model, while VisibilityLookupBtn above hides
            // the one in the card control.
            Visibilitylkpbtn = System.Windows.Visibility.Collapsed;
            if (IsCardMemberRights())
            {
                objucMember.IsEnabledEdit = true;
            }
            if (IsCardAttachmentRights())
            {
                objucMemberAttachment.EnabledControl = true;
                objucAttachment.EnabledControl = true;
            }

            // The data is copied only when the card, address and workflow activity lists were all
            // returned. Each later step reads the first item of these lists.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                // The first card's RationCardId becomes the document id for the attachment
                // controls and the workflow control.
                int intDocId = Convert.ToInt32(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId);
                objucAttachment.DocId = intDocId;

                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocId);

                objucMemberAttachment.BusinessProcessId = intBusinessProcessId;
                objucMemberAttachment.LoadDocuments(intBusinessProcessId, intDocId, -6);

                objucRationCard.IsVisibleMemberPanel = System.Windows.Visibility.Visible;

                // Copies the first returned header and card row into the rows already held by this
                // view model and its card control. Each row is then assigned to itself.
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objdbmlRCHeaderrow);
                objdbmlRCHeaderrow = objdbmlRCHeaderrow;

                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.BPAddTypePropertyLinkViewGetByBPId(intBusinessProcessId);

                // Each address type is copied only when the returned list contains it, so a
                // missing type keeps its current row unchanged. For the permanent and old
                // addresses, the id and type id are also kept in fields of this view model.
                if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()) != null)
                {
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                }
                if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()) != null)
                {
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                    intPermanentAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                    intPermanentTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;
                }
                if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()) != null)
                {
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);
                    intPretoPreAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                    intPretoPreAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                }

                // The returned activity list is shared with CheckSubmitDocValidate, which reads
                // its first item to find the workflow type. The workflow control is set from that
                // same first activity's workflow, status and user.
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intDocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId
                    , objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                // The inspection control shows the first card's applicant names and mobile number
                // as head of family details, and gets its inspector from the first returned
                // header.
                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                objucFICInspection.HOFMobileNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ZZMobileNo;
                objucFICInspection.intInspectby = objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().InspectById;

                // The application date and acknowledgement id shown on the form come from the
                // first returned card.
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;
            }
            // Runs outside the null check above, so the buttons reach the accept state even when
            // the card set lacked a list.
            objucButtonControl.EnableDisableActions("accept");
        }

        #endregion
    }
}
