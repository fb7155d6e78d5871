/*
 * Validates, resets, loads and fills the ration card modification form, and shows a saved card
 * with its controls locked. The methods share the user controls (objucRationCard, the three
 * address controls, objucMember, objucModificationType, the attachment controls, objucWorkFlow,
 * objucButtonControl), plus intBusinessProcessId, IsAddHeader and objreturndbmlRationCard.
 * CheckValidate reads the controls' rows and reports every problem at once. SetValueRationCard and
 * SetValueRCHeader stamp those rows before a save. SetSavedRationCard copies a loaded
 * objreturndbmlRationCard back into the controls, so that object must be filled before it is
 * called, and in add mode SetValueRationCard reads it too.
 */
#region Reff
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Win32;
using System.ComponentModel;
using System.Data.Services.Client;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using Common.ServiceAgent.FICWCFAgent;
using FICModule.ChildWindow;
#endregion
namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Private Method
        /// <summary>
        /// Returns true only when no check adds a message. It also shows a message box, and for HOF
        /// modification it calls the service and enables the BPL input.
        /// </summary>
        bool CheckValidate()
        {
            bool blnReturn = true;
            string strMessage = string.Empty;
            returndbmlStatus objreturndbmlStatus;
            string strStatus;
            // No check returns early: each one appends a line to strMessage, so every problem is
            // listed together. A nullable ID counts as missing when it is null or 0, so a
            // DistrictId of null or 0 both add "Select District".
            if (objucRationCard.rowRationCard.DistrictId.HasValue && objucRationCard.rowRationCard.DistrictId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Ration Card Header -> Select District \n";

            }

            if (objucRationCard.rowRationCard.TehsilId.HasValue && objucRationCard.rowRationCard.TehsilId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Ration Card Header -> Select Tehsil \n";

            }
            if (objucRationCard.rowRationCard.VillageTownId.HasValue && objucRationCard.rowRationCard.VillageTownId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Ration Card Header -> Select Village / Town \n";

            }           

            // A name that is null, empty or only spaces counts as missing, since "  ".Trim() is
            // "".
            if (objucRationCard.rowRationCard.ApplicantName == null || objucRationCard.rowRationCard.ApplicantName.Trim() == "")
            {
                strMessage = strMessage + "Ration Card Header -> Applicant Name Required \n";
            }

            if (objucRationCard.rowRationCard.ApplicantNameHindi == null || objucRationCard.rowRationCard.ApplicantNameHindi.Trim() == "")
            {
                strMessage = strMessage + "Ration Card Header -> Applicant Name Hindi Required \n";
            }

            // RCTypeMCId is compared only with 0, so any non-zero type passes this check.
            if (objucRationCard.rowRationCard.RCTypeMCId == 0)
            {
                strMessage = strMessage + "Ration Card Header -> Select Ration Card Type \n";

            }           
           
            if (objucRationCard.rowRationCard.ResidentialTypeMCId.HasValue && objucRationCard.rowRationCard.ResidentialTypeMCId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Ration Card Header -> Select Residential Type \n";

            }

            if (objucRationCard.rowRationCard.CastMCId.HasValue && objucRationCard.rowRationCard.CastMCId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Ration Card Header -> Select Cast \n";

            }
            if (objucRationCard.rowRationCard.CategoryMCId.HasValue && objucRationCard.rowRationCard.CategoryMCId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Ration Card Header -> Select Category \n";

            }
            // Checks that depend on the business process. HOF modification checks the DRDA ID, but
            // only for BPL or AAY card types. RC modification requires a modification type. Any
            // other process skips both.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId())
            {
                if (objucRationCard.rowRationCard.RCTypeMCId == CommonHardCodeFunctions.GetFICTypeBPLId() || objucRationCard.rowRationCard.RCTypeMCId == CommonHardCodeFunctions.GetFICTypeAAYId())
                {
                    // Validation also switches on the BPL input, so after a failed check the user
                    // can correct the DRDA ID.
                    objucRationCard.EnabledControlBPL = true;
                    // A null, empty or whitespace DRDA ID adds this message. The later checks skip
                    // such values, so it is the only DRDA message in that case.
                    if (string.IsNullOrWhiteSpace(objucRationCard.rowRationCard.BPLSurveyNo))
                    {
                        strMessage = strMessage + "Ration Card Header -> Please enter DRDA ID No. \n";
                    }
                    // The literal "0" is treated as an invalid entry. For example, "0" adds this
                    // message, parses as an int, and still skips the lookup because of the check
                    // below.
                    if (objucRationCard.rowRationCard.BPLSurveyNo == 0.ToString())
                    {
                        strMessage = strMessage + "Ration Card Header -> Please enter Valid DRDA ID No. \n";
                    }
                    // The server lookup runs only when the DRDA ID is neither empty nor "0".
                    // A value that is not numeric, or too large for an int, is reported as not
                    // valid instead.
                    int intBPLSurveyNo;
                    if (!string.IsNullOrWhiteSpace(objucRationCard.rowRationCard.BPLSurveyNo) && !int.TryParse(objucRationCard.rowRationCard.BPLSurveyNo, out intBPLSurveyNo))
                    {
                        strMessage = strMessage + "Ration Card Header -> Please enter Valid DRDA ID No. \n";
                    }
                    if (objucRationCard.rowRationCard != null && objucRationCard.rowRationCard.BPLSurveyNo != null && objucRationCard.rowRationCard.BPLSurveyNo != "" && objucRationCard.rowRationCard.BPLSurveyNo != 0.ToString() && int.TryParse(objucRationCard.rowRationCard.BPLSurveyNo, out intBPLSurveyNo))
                    {
                        // RCId is cast to int and sent with the parsed DRDA number. The answer
                        // decides whether a message is added.
                        objreturndbmlStatus = AgentFIC.RationCardGetByRCIdBPLSurveyNo((int)objucRationCard.rowRationCard.RCId, intBPLSurveyNo);
                        // A status id equal to CommonHardCodeFunctions.GetStateId() counts as a
                        // pass and adds nothing. A null result adds nothing either.
                        if (objreturndbmlStatus != null && objreturndbmlStatus.objdbmlStatus.StatusId == CommonHardCodeFunctions.GetStateId())
                        {
                        }
                        else
                        {
                            // Status id 0 appends the service's own Status text, so it appears in
                            // the combined message.
                            if (objreturndbmlStatus != null && objreturndbmlStatus.objdbmlStatus.StatusId == 0)
                            {
                                strStatus = objreturndbmlStatus.objdbmlStatus.Status;
                                strMessage = strMessage + "Ration Card Header -> " + strStatus + " \n";
                            }
                            else if (objreturndbmlStatus != null)
                            {
                                // This branch is skipped when objreturndbmlStatus is null.
                                commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                            }
                        }
                    }
                }

            }
            else if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId())
            {
                // A modification type of 0 means none has been picked in objucModificationType.
                if (objucModificationType.intModificationId != 0)
                {

                }
                else
                {
                    strMessage = strMessage + "Ration Card Modification -> Please Select Modification Type. \n";
                }
            }

            // A null or "0" shop number means no FPS code was chosen. Any other value, including
            // "", goes to IsCheckedValidShopNo.
            if (objucRationCard.rowRationCard.ZZShopNo == null || objucRationCard.rowRationCard.ZZShopNo == "0")
            {
                strMessage = strMessage + "Ration Card Header -> Select FPS Code \n";
            }
            else
            {
                // A true result from IsCheckedValidShopNo adds the "not Avaible" message, which
                // includes the entered code.
                if (objucRationCard.IsCheckedValidShopNo(objucRationCard.rowRationCard.ZZShopNo))
                {

                    strMessage = strMessage + "Ration Card Header ->FPS Code " + objucRationCard.rowRationCard.ZZShopNo + " not Avaible.\n";
                }
            }
            // Only the present address is validated. The permanent and old address rows are not
            // checked here.
            if (objucPresentAddress.objdbmlAddressRow.Locality == null || objucPresentAddress.objdbmlAddressRow.Locality.Trim() == "")
            {
                strMessage = strMessage + "Address -> Locality Required \n";
            }

            if (objucPresentAddress.objdbmlAddressRow.LocalityHindi == null || objucPresentAddress.objdbmlAddressRow.LocalityHindi.Trim() == "")
            {
                strMessage = strMessage + "Address -> Locality Hindi Required \n";
            }

            if (objucPresentAddress.objdbmlAddressRow.DistrictId.HasValue && objucPresentAddress.objdbmlAddressRow.DistrictId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Address -> Select District \n";

            }

            if (objucPresentAddress.objdbmlAddressRow.TehsilId.HasValue && objucPresentAddress.objdbmlAddressRow.TehsilId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Address -> Select Tehsil \n";

            }
            if (objucPresentAddress.objdbmlAddressRow.VillageTownId.HasValue && objucPresentAddress.objdbmlAddressRow.VillageTownId != 0)
            {

            }
            else
            {
                strMessage = strMessage + "Address -> Select Village \n";

            }

            // State is checked last. For example, a form that lacks only StateId fails with the
            // single line "Address -> Select State".
            if (objucPresentAddress.objdbmlAddressRow.StateId.HasValue && objucPresentAddress.objdbmlAddressRow.StateId != 0)
            {
            }
            else
            {
                strMessage = strMessage + "Address -> Select State \n";

            }
            // Any text in strMessage fails the validation, and the full list is shown in one
            // information box.
            if (strMessage != null && strMessage != "")
            {
                blnReturn = false;
                commonStatic.MessageBoxInformation(strMessage);
            }
            return blnReturn;
        }
        /// <summary>
        /// Resets the form by replacing each control's rows and collections with new empty objects.
        /// It also clears the attachments and track data and sets the modification type back to 0.
        /// </summary>
        void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;

                // New instances replace the old ones rather than emptying them, so anything still
                // holding the old rows keeps their values.
                objucModificationType.objdbmlRCModiTypeLink = new ObservableCollection<dbmlRCModiTypeLink>();
                objucModificationType.objdbmlRowRCHeader = new dbmlRCHeader();
                objucRationCard.rowRationCard = new dbmlRationCardSelfView();
                objucMember.rowMemberDetail = new dbmlMemberDetailView();
                objucMember.objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                objucPresentAddress.objdbmlAddressRow = new dbmlAddress();
                objucPermanentAddress.objdbmlAddressRow = new dbmlAddress();
                objucOldAddress.objdbmlAddressRow = new dbmlAddress();
                objucAttachment.ClearDocuments();
                objucMemberAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
                objucModificationType.intModificationId = 0;
            }
            catch (Exception ex)
            {
                // Any exception during the reset is caught and reported with the assembly, class
                // and method names plus the message. The remaining steps after the failing one do
                // not run.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Calls LoadData on the card, the three address controls and the member control, in that
        /// order.
        /// </summary>
        void LoadPreRequiredData()
        {
            objucRationCard.LoadData();
            objucPresentAddress.LoadData();
            objucPermanentAddress.LoadData();
            objucOldAddress.LoadData();
            objucMember.LoadData();
        }
        /// <summary>
        /// Stamps the ration card row before a save. In add mode it first prepares the row and the
        /// three address rows as new records, then sets status, office and update stamps in both
        /// modes.
        /// </summary>
        void SetValueRationCard(int intStatusPropertyId)
        {
            if (IsAddHeader)
            {
                // In add mode the row is sent as a new card: RationCardId is 0, and LinkId points
                // at the card loaded in objreturndbmlRationCard.
                objucRationCard.rowRationCard.RationCardId = 0;
                objucRationCard.rowRationCard.SetRCId = 1;
                objucRationCard.rowRationCard.BPId = intBusinessProcessId;
                // FirstOrDefault takes the first loaded card view, so objreturndbmlRationCard must
                // hold at least one card in add mode.
                objucRationCard.rowRationCard.LinkId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                // SurrenderFrom is "New" for HOF modification and "Update" for every other
                // business process.
                if (intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId())
                {
                    objucRationCard.rowRationCard.SurrenderFrom = "New";
                }
                else
                {
                    objucRationCard.rowRationCard.SurrenderFrom = "Update";
                }
                objucRationCard.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCard.rowRationCard.CreateDate = DateTime.Now;
                objucPresentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPresentAddress.objdbmlAddressRow.AddressId = 0;
                // DocId copies RationCardId, which was set to 0 above, so each address DocId is 0
                // in add mode.
                objucPresentAddress.objdbmlAddressRow.DocId = objucRationCard.rowRationCard.RationCardId;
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
            // These stamps run in both add and edit mode. The status comes from the caller, and
            // the office and user come from SecurityInfoClient.
            objucRationCard.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCard.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;
            objucRationCard.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCard.rowRationCard.UpdateDate = DateTime.Now;
        }
        /// <summary>
        /// Rebuilds objdbmlRCHeader as a new collection that holds only the modification type
        /// control's header row.
        /// </summary>
        void SetValueRCHeader()
        {
            objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
            // Only in add mode are the acknowledgement number and Set1RCId set to 0 and the create
            // stamps filled.
            if (IsAddHeader)
            {
                objucModificationType.objdbmlRowRCHeader.AcknowledgementNo = 0;
                objucModificationType.objdbmlRowRCHeader.BPId = intBusinessProcessId;
                objucModificationType.objdbmlRowRCHeader.OfficeId = SecurityInfoClient.OfficeId;
                objucModificationType.objdbmlRowRCHeader.Set1RCId = 0;
                objucModificationType.objdbmlRowRCHeader.CreateId = SecurityInfoClient.UserId;
                objucModificationType.objdbmlRowRCHeader.CreateDate = DateTime.Now;
            }
            objucModificationType.objdbmlRowRCHeader.UpdateId = SecurityInfoClient.UserId;
            objucModificationType.objdbmlRowRCHeader.UpdateDate = DateTime.Now;
            // The row object itself is added, so later edits to objdbmlRowRCHeader show up in this
            // collection.
            objdbmlRCHeader.Add(objucModificationType.objdbmlRowRCHeader);
        }
        /// <summary>
        /// Shows a saved card. It locks the header, address and modification controls, then loads
        /// members, documents, header, card, addresses and workflow for the first loaded card, and
        /// picks the button set from the first workflow activity.
        /// </summary>
        void SetSavedRationCard()
        {
            #region Set Properties
            // The lock-down steps run even when the data check below returns early.
            objucRationCard.DesableShopNo();
            objucRationCard.blnIsSearchedRC = true;
            objucMember.blnIsSearchedMember = true;
            objucPresentAddress.blnIsSearchedAddress = true;
            objucModificationType.IsEnabledControl = false;
            objucRationCard.EnabledControl = false;
            objucRationCard.VisibilityLookupBtn(false);
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;
            objucMember.IsEnabledSurrenderPanel = false;
            // Member editing and attachments are switched on only when the rights checks pass.
            // Without the rights, these flags are left as they were.
            if (this.IsCardMemberRights())
            {
                objucMember.IsEnabledEdit = true;
            }
            if (this.IsCardAttachmentRights())
            {
                objucAttachment.EnabledControl = true;
                objucMemberAttachment.EnabledControl = true;
            }
            #endregion

            int intRCId;
            // The data is filled in only when the card, address and workflow lists are all
            // present. When any is missing, or the workflow list is empty, nothing below runs.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView == null || objreturndbmlRationCard.objdbmlAddress == null || objreturndbmlRationCard.objdbmlWorkFlowActivityView == null || !objreturndbmlRationCard.objdbmlWorkFlowActivityView.Any())
            {
                return;
            }
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                // Every lookup below uses the first card view's RationCardId as the document id.
                intRCId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                objucModificationType.RCModiTypeLinkGetByRationCardId(intRCId);
                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.BPAddTypePropertyLinkViewGetByBPId(intBusinessProcessId);
                objucMember.MemberDetailGetByRationCardId(intRCId);
                objucAttachment.DocId = intRCId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intRCId);
                objucMemberAttachment.BusinessProcessId = intBusinessProcessId;
                objucMemberAttachment.LoadDocuments(intBusinessProcessId, intRCId, -6);
                #region Actions
                // Passes the first loaded header and the modification control's row to CopyObject.
                // The same pattern is used for the card row and the addresses below.
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objucModificationType.objdbmlRowRCHeader);
                #endregion
                #region Ration Card
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                #endregion
                #region Address
                if (objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlAddress.Count > 0)
                {
                    // For each address type, the first address with that type id is passed to
                    // CopyObject. A type with no address leaves that control's row unchanged.
                    if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()) != null)
                    {
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                    }
                    if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()) != null)
                    {
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                        // The permanent address id and type are kept in fields of this view model
                        // for later use.
                        intPermanentAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                        intPermanentTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;
                    }
                    if (objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(a => a.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()) != null)
                    {
                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);
                        // The old address id and type are kept the same way in
                        // intPretoPreAddressId and intPretoPreAddressTypePropId.
                        intPretoPreAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intPretoPreAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                    }
                }
                #endregion
                #region Work Flow

                // The workflow list is stored on the view model. Its first entry drives both
                // objucWorkFlow and the button choice below.
                this.objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intRCId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);


                #endregion
                // The application date and acknowledgement id shown on the form come from the
                // first card view.
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;
            }
            dbmlWorkFlow objdbmlWorkFlow1 = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

            // The first workflow activity decides the buttons. If it belongs to the current user,
            // an Open status gives "Acceptsearch", with attachments re-enabled if the user has
            // rights. Hold gives "holdchangestatus", and any other status gives "submitsearch".
            if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
            {
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                {
                    if (this.IsCardAttachmentRights())
                    {
                        objucAttachment.EnabledControl = true;
                    }
                    objucButtonControl.EnableDisableActions("Acceptsearch");
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                {
                    objucButtonControl.EnableDisableActions("holdchangestatus");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("submitsearch");
                }
            }
            else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
            {
                // A workflow UserId of 0 means the activity has no user, and the "Pendingsearch"
                // action set is shown.
                objucButtonControl.EnableDisableActions("Pendingsearch");
            }
            else
            {
                // An activity held by another user gets the "Othersearch" action set.
                objucButtonControl.EnableDisableActions("Othersearch");
            }
        }
        #endregion
    }
}
