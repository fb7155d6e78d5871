/*
 * Holds the state and server-reply handlers for a screen that saves, edits and deletes a ration
 * card record and moves its application through workflow steps. Replies from the FIC agent arrive
 * in the Completed handlers, which treat StatusId 1 as success, store the returned data in shared
 * fields, switch child user controls on or off, and show a message. Screen-element rights come
 * from the master agent, whose call returns its result directly inside these handlers. Loading the
 * workflow list can start a ration card fetch for an id passed in by navigation, so the two
 * handlers run one after the other. The handlers share the stored ration card result, the current
 * activity rows, the business process id and the isBusy flag.
 */
#region Namespaces
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using FICModule.ChildWindow;

#endregion Namespaces

namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Decalarations

        #region ChildWindow
        /// <summary>
        /// Set once by oncmdActiveSurrenderLoad from the Loaded event source. It stays null until
        /// that event fires, and after that later Loaded events do not replace it.
        /// </summary>
        cwActiveSurrenderSearchView objcwActiveSurrenderSearchView;
        #endregion ChildWindow

        #region UserControl

        #region ButtonControl
        /// <summary>
        /// Button panel that follows the workflow. After a server call succeeds,
        /// EnableDisableActions is given an action key ("save", "delete", "submit",
        /// "holdchangestatus", "activechangestatus", "release" or "accept").
        /// EnableDisableActionsPageLoad is given the business process id and a workflow id.
        /// </summary>
        private ucButtonControl objucButtonControl;

        #endregion ButtonControl

        #region WorkFlow
        /// <summary>
        /// Workflow display. It is reloaded through
        /// SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId after submit, release and accept, but
        /// not after a status change.
        /// </summary>
        private ucWorkFlow objucWorkFlow;

        #endregion WorkFlow

        #region RationCard
        /// <summary>
        /// Ration card section. In correction mode and after submit it is locked through
        /// EnabledControl; when an active card is loaded as the source it is locked through
        /// IsEnabled.
        /// </summary>
        private ucRationCard objucRationCard;

        #endregion RationCard

        #region Member
        /// <summary>
        /// Member grid. Handlers set its search flag and business process id before asking it to
        /// fetch members, and the edit handler writes the head-of-family name into its rows.
        /// </summary>
        private ucMember objucMember;

        #endregion Member

        #region PresentAddress
        /// <summary>
        /// Present address section. When an active card is loaded it receives a copied address with
        /// its house-level fields cleared.
        /// </summary>
        private ucPresentAddress objucPresentAddress;

        #endregion PresentAddress

        #region PermanentAddress
        /// <summary>
        /// Permanent address section. When an active card is loaded it receives a copy of the
        /// returned permanent address unchanged.
        /// </summary>
        private ucPermanentAddress objucPermanentAddress;

        #endregion PermanentAddress

        #region OldAddress
        /// <summary>
        /// Uses the same control type as the permanent address but is a separate instance. It is
        /// filled from the old-address row and locked together with the other address sections.
        /// </summary>
        private ucPermanentAddress objucOldAddress;

        #endregion OldAddress

        #region Attachment
        /// <summary>
        /// Card-level attachments. The active-card load disables it through EnabledControl, while a
        /// successful submit disables it through IsEnabled.
        /// </summary>
        private ucAttachment objucAttachment;

        #endregion Attachment

        #region MemberAttachment
        /// <summary>
        /// Member attachments. Only the active-card load disables this control.
        /// </summary>
        private ucMemberAttachment objucMemberAttachment;

        #endregion MemberAttachment

        #region FICInspection
        /// <summary>
        /// Inspection panel. Submit and the active-card load clear both IsEnabledEdit and
        /// IsEnabledSMSEdit. A correction-mode edit only turns off EnabledControlInspectBy.
        /// </summary>
        private ucFICInspection objucFICInspection;

        #endregion FICInspection

        #region Track
        /// <summary>
        /// Tracking panel. Its DSQueryTrack is set to null when an active card is loaded, so the
        /// tracking data of the source card is not kept.
        /// </summary>
        private ucTrack objucTrack;

        #endregion Track

        #endregion UserControl

        /// <summary>
        /// Last successful ration card result. The insert, edit, get and active-get handlers
        /// overwrite it, and later steps read the first RationCardSelfView row from it.
        /// </summary>
        private returndbmlRationCard objreturndbmlRationCard;
        /// <summary>
        /// Business process id. Comparing it with GetRCCorrectionBPId chooses the correction-mode
        /// branches. It is also passed to the rights lookups, the button panel, the member grid and
        /// the search child window.
        /// </summary>
        private int intBusinessProcessId;

        #region IceCommand

        // Load
        public RelayCommand<RoutedEventArgs> cmdActiveSurrenderLoad { get; private set; }

        // mouse double clcik
        public ICommand cmdMouseDoubleClickActiveSurrender { get; private set; }
        #endregion IceCommand

        #region ObservableCollection
        /// <summary>
        /// Element rights for the current workflow step. Every lookup replaces the whole
        /// collection. Because this is an auto-property, its setter raises no PropertyChanged.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView { get; set; }
        /// <summary>
        /// Workflows for the business process, set only by WorkFlowGetByBPIdCompleted when the
        /// reply succeeds.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow { get; set; }
        /// <summary>
        /// Activity rows returned by the activity insert or edit. The first row supplies DocId,
        /// WorkFlowId, StatusPropertyId and UserId for the workflow refresh and the rights refresh.
        /// </summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get; set; }
        /// <summary>
        /// Header rows of the loaded card. The active-card load copies into this existing
        /// collection instead of swapping in a new one.
        /// </summary>
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader { get; set; }
        private dbmlRCHeader _objdbmlRCHeaderrow;
        /// <summary>
        /// Current header row. The setter raises PropertyChanged, so assigning the same object
        /// again tells bindings to refresh after its fields were changed in place.
        /// </summary>
        public dbmlRCHeader objdbmlRCHeaderrow
        {
            get { return _objdbmlRCHeaderrow; }
            set { _objdbmlRCHeaderrow = value; this.RaisePropertyChanged("objdbmlRCHeaderrow"); }
        }
        /// <summary>
        /// Set only when the workflow list loads, to the same collection object as
        /// objdbmlBPWFElementLinkView. It keeps those first rights after later refreshes replace
        /// the other property.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd { get; set; }
        #endregion ObservableCollection

        private Boolean _EnabledControl;
        /// <summary>
        /// Enables or disables the view's own inputs. It is cleared in correction mode after a get
        /// or an edit.
        /// </summary>
        public Boolean EnabledControl
        {
            get { return _EnabledControl; }
            set { _EnabledControl = value; this.RaisePropertyChanged("EnabledControl"); }
        }

        private Visibility _Visibilitylkpbtn;
        /// <summary>
        /// Visibility of the lookup button, set to Collapsed after a successful correction-mode
        /// edit.
        /// </summary>
        public Visibility Visibilitylkpbtn
        {
            get { return _Visibilitylkpbtn; }
            set { _Visibilitylkpbtn = value; this.RaisePropertyChanged("Visibilitylkpbtn"); }
        }

        /// <summary>
        /// Busy flag that the handlers clear. As an auto-property it raises no change notification.
        /// It is set true here before the navigation fetch is started.
        /// </summary>
        public Boolean isBusy { get; set; }

        private Int32? _WorkFlowId;
        public Int32? WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; this.RaisePropertyChanged("WorkFlowId"); }
        }

        #region WCF Agent
        /// <summary>
        /// Master agent. ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId returns its result
        /// directly, so rights are ready on the next line of each handler.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();
        /// <summary>
        /// FIC agent. Its calls take a completion callback, as RationCardGetByRationCardId does in
        /// WorkFlowGetByBPIdCompleted.
        /// </summary>
        FICWCFagent AgentFIC = new FICWCFagent();
        #endregion WCF Agent

        /// <summary>
        /// Ration card id given by navigation, where 0 means none. WorkFlowGetByBPIdCompleted uses
        /// it once and resets it to 0, so a later reload of the workflow list does not fetch the
        /// card again.
        /// </summary>
        int intNavRationCardId = 0;

        //New Add Performing
        Boolean IsAddHeader = false;
        /// <summary>
        /// These flags, together with IsAddHeader above, mark whether a header is being added or
        /// edited. A successful submit clears both.
        /// </summary>
        Boolean IsEditHeader = false;
        /// <summary>
        /// Operation key that WorkFlowActivityInsertCompleted reads in lower case. "submit",
        /// "changestatus" and "release" each have a case, and any other value passes through the
        /// switch with no message. A null value throws at ToLower, and the catch block reports it.
        /// </summary>
        string strSubmitOperation;

        #endregion Decalarations

        #region Common Functions

        /// <summary>
        /// Reads the workflow id from the first activity row, fetches the rights for that step and
        /// replaces objdbmlBPWFElementLinkView when the reply succeeds. The activity rows must be
        /// non-empty, because on an empty collection FirstOrDefault returns null and reading
        /// WorkFlowId throws.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            Int32 intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkEditView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

            // A non-success reply shows its status text and a null reply is skipped; in both cases
            // the current rights are kept.
            if (objreturndbmlBPWFElementLinkEditView != null && objreturndbmlBPWFElementLinkEditView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkEditView.objdbmlBPWFElementLinkView;
            }
            else if (objreturndbmlBPWFElementLinkEditView != null)
            {
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkEditView.objdbmlStatus.Status);
            }

            // Runs whatever the rights lookup returned, so the buttons always match the workflow
            // id read from the first activity row.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }
        #endregion Common Functions

        #region RationCard
        /// <summary>
        /// Handles the reply to the ration card insert. On success it sets the "save" buttons,
        /// stores the result, reloads members for the saved card and applies the saved card. On
        /// failure it shows the returned status.
        /// </summary>
        void RationCardInsertCompleted(object sender, RationCardInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;

                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");

                    // Stored in the field so that the edit handler and later steps work on the
                    // card that was just saved.
                    this.objreturndbmlRationCard = objreturndbmlRationCard;
                    if (this.objreturndbmlRationCard.objdbmlRationCardSelfView != null)
                    {
                        // The search flag is set before the member fetch starts, and the fetch
                        // uses the RationCardId of the first self-view row.
                        objucMember.blnIsSearchedMember = true;
                        objucMember.MemberDetailGetByRationCardId(this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId);
                    }

                    // Set RationCardId
                    SetSavedRationCard();
                                    
                    // Cleared before the success message is shown. The finally block clears it
                    // again, which also covers the failure and exception paths.
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Handles the reply to the ration card edit. In correction mode the saved card is shown
        /// read-only: search flags are set, the address and card sections are disabled and the
        /// lookup button is hidden. Otherwise the head-of-family name in the member grid is updated
        /// and the saved card is applied.
        /// </summary>
        void RationCardEditCompleted(object sender, RationCardEditCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;

                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");

                    if (this.objreturndbmlRationCard.objdbmlRationCardSelfView != null)
                    {
                        this.objreturndbmlRationCard = objreturndbmlRationCard;

                        // Correction mode is chosen by comparing the stored business process id
                        // with the correction id.
                        if (intBusinessProcessId == CommonHardCodeFunctions.GetRCCorrectionBPId())
                        {
                            //New Change Status
                            objucButtonControl.EnableEditbuttonTemp();

                            // Inspect by Enabled false
                            objucFICInspection.EnabledControlInspectBy = false;

                            // Lookup Invisible
                            objucRationCard.VisibilityLookupBtn(false);

                            // Marks the card, members and present address as coming from a search
                            // before the sections are locked.
                            objucRationCard.blnIsSearchedRC = true;
                            objucMember.blnIsSearchedMember = true;
                            objucPresentAddress.blnIsSearchedAddress = true;

                            objucRationCard.EnabledControl = false;
                            objucPresentAddress.EnabledControl = false;
                            objucPermanentAddress.EnabledControl = false;
                            objucOldAddress.EnabledControl = false;
                            EnabledControl = false;
                            Visibilitylkpbtn = Visibility.Collapsed;
                        }
                        else
                        {
                            this.objreturndbmlRationCard = objreturndbmlRationCard;

                            // HoF Name in MM Grid
                            objucMember.objdbmlMemberDetail.Where(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).FirstOrDefault().NameEnglish = this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                            objucMember.objdbmlMemberDetail.Where(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).FirstOrDefault().NameHindi = this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;

                            // Set RationCardId
                            SetSavedRationCard();
                        }
                    }
                    
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Handles the reply to the delete. On success it sets the "delete" buttons, clears the
        /// form and the member photo, and confirms. On failure it shows the returned status.
        /// </summary>
        void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatus = e.Result;

                // Reads the status straight from e.Result with no null check on the result.
                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    
                    // The form is cleared first, and the member photo is cleared after it.
                    ClearAll();
                    objucMember.ClearMemberPhoto();

                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Handles the reply to the card fetch started from the workflow load. In correction mode
        /// it applies the card as active and locks every section, including the edit flags.
        /// Otherwise it loads button actions and rights for the card's own workflow and then
        /// applies the card as a search result.
        /// </summary>
        void RationCardGetByRationCardIdCompleted(object sender, RationCardGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;

                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlRationCard = objreturndbmlRationCard;

                    // A correction-mode fetch does not look up rights here, so the rights loaded
                    // with the workflow list stay in effect.
                    if (intBusinessProcessId == CommonHardCodeFunctions.GetRCCorrectionBPId())
                    {
                        SetActiveRationCard();

                        //New Change Status
                        objucButtonControl.EnableEditbuttonTemp();

                        EnabledControl = false;
                        objucRationCard.EnabledControl = false;
                        objucRationCard.blnIsEdit = false;
                        objucPresentAddress.EnabledControl = false;
                        objucPermanentAddress.EnabledControl = false;
                        objucOldAddress.EnabledControl = false;

                        objucPresentAddress.blnIsEdit = false;
                    }
                    else
                    {
                        // Rights
                        if (this.objreturndbmlRationCard.objdbmlWorkFlowActivityView != null && this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.Count > 0)
                        {
                            // Uses the workflow id of the card's first activity row, not the one
                            // chosen when the page loaded, so the buttons and rights follow the
                            // card's current step.
                            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                            
                            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkEditView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                            if (objreturndbmlBPWFElementLinkEditView != null && objreturndbmlBPWFElementLinkEditView.objdbmlStatus.StatusId == 1)
                            {
                                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkEditView.objdbmlBPWFElementLinkView;
                            }
                            else
                            {
                                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkEditView.objdbmlStatus.Status);
                            }
                        }

                        SetSearchRationCard();
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Handles the reply for an existing active card used as the source. It copies the card,
        /// header and addresses into the section controls, starts a member transfer fetch and locks
        /// the editing controls.
        /// </summary>
        void ActiveRationCardGetByRationCardIdCompleted(object sender, RationCardGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlActiveRationCard = e.Result;

                if (objreturndbmlActiveRationCard != null && objreturndbmlActiveRationCard.objdbmlStatus.StatusId == 1)
                {                    
                    this.objreturndbmlRationCard = objreturndbmlActiveRationCard;
                    // The source card id is read before any copying, from the first self-view row,
                    // and is later passed to the member transfer fetch.
                    Int32 intRationCardId = this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                    
                    // Copies the fields into the control's existing row. The row is then assigned
                    // to itself so its setter runs again.
                    GeneralColl<dbmlRationCardSelfView>.CopyObject(this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                    objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                    // Last Inspection
                    GeneralColl<dbmlRCHeader>.CopyCollection(this.objreturndbmlRationCard.objdbmlRCHeader, objdbmlRCHeader);
                    objdbmlRCHeader = objdbmlRCHeader;

                    // Copies the first header row into the current row object, then assigns it to
                    // itself to raise PropertyChanged for objdbmlRCHeaderrow.
                    GeneralColl<dbmlRCHeader>.CopyObject(this.objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault(), objdbmlRCHeaderrow);
                    objdbmlRCHeaderrow = objdbmlRCHeaderrow;

                    // The reference number is taken from the first header row's AcknowledgementNo
                    // and converted to a string.
                    objdbmlRCHeaderrow.SurrenderRefNo = Convert.ToString(this.objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo);

                    // Tehsils are refreshed for the district before villages are refreshed for the
                    // tehsil. The casts expect DistrictId and TehsilId to have values; a null
                    // throws, and the catch block reports it.
                    RefreshTehsilByDistrictId((Int32)this.objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().DistrictId);
                    RefreshVillageByTehsilId((Int32)this.objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().TehsilId);

                    // Present Address
                    dbmlAddress dbmlPA = new dbmlAddress();
                    // The present-address row is copied into a new object. Its house number,
                    // locality, ward and pincode fields are then set to null, while the other
                    // copied fields stay.
                    GeneralColl<dbmlAddress>.CopyObject(this.objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), dbmlPA);

                    objucPresentAddress.objdbmlAddressRow = dbmlPA;
                    objucPresentAddress.objdbmlAddressRow.HouseNo = null;
                    objucPresentAddress.objdbmlAddressRow.HouseNoHindi = null;
                    objucPresentAddress.objdbmlAddressRow.Locality = null;
                    objucPresentAddress.objdbmlAddressRow.LocalityHindi = null;
                    objucPresentAddress.objdbmlAddressRow.WardNo = null;
                    objucPresentAddress.objdbmlAddressRow.Pincode = null;

                    // Permanent Address
                    dbmlAddress dbmlPT = new dbmlAddress();
                    // The permanent address is copied into a new object and passed to the section
                    // unchanged.
                    GeneralColl<dbmlAddress>.CopyObject(this.objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), dbmlPT);
                    
                    objucPermanentAddress.objdbmlAddressRow = dbmlPT;

                    // Old Address
                    dbmlAddress dbmlOA = new dbmlAddress();
                    // The old-address row is copied the same way, into its own new object.
                    GeneralColl<dbmlAddress>.CopyObject(this.objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), dbmlOA);

                    objucOldAddress.objdbmlAddressRow = dbmlOA;

                    // Member
                    objucMember.intBusinessProcessId = intBusinessProcessId;
                    // The member grid gets the business process id before the transfer fetch
                    // starts. The lines that follow clear the track query and lock the card,
                    // members, attachments and inspection.
                    objucMember.TransferMemberDetailGetByRationCardId(intRationCardId);

                    // Track
                    objucTrack.DSQueryTrack = null;

                    // Disable Edit Rationcard
                    objucRationCard.IsEnabled=false;

                    // Member Disable
                    objucMember.IsEnabledEdit = false;

                    // RC Attachment
                    objucAttachment.EnabledControl = false;

                    // Member Attachment
                    objucMemberAttachment.EnabledControl = false;

                    // FIC Inspect
                    objucFICInspection.IsEnabledEdit = false;

                    // FIC SMS
                    objucFICInspection.IsEnabledSMSEdit = false;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlActiveRationCard.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        #endregion RationCard

        #region WorkFlowActivity
        /// <summary>
        /// Handles the reply to a new workflow activity. It stores the returned rows, refreshes the
        /// rights, then acts on strSubmitOperation. Submit closes the submit window and locks the
        /// form, change status closes its window, and release only reloads the buttons and the
        /// workflow.
        /// </summary>
        void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    RefreshWorkFlowElementLink();

                    if (objdbmlWorkFlowActivityView != null)
                    {
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                // The submit window is closed first. Then the add and edit flags
                                // are cleared, every section is locked and the workflow display is
                                // reloaded with the first activity row's ids.
                                ShowSubmitWindow(false);
                                // Enable Disable Actions
                                objucButtonControl.EnableDisableActions("submit");

                                IsAddHeader = false;
                                IsEditHeader = false;

                                objucRationCard.EnabledControl = false;
                                objucPresentAddress.EnabledControl = false;
                                objucPermanentAddress.EnabledControl = false;
                                objucOldAddress.EnabledControl = false;
                                objucMember.IsEnabledEdit = false;
                                objucMember.EnabledMemberHOFControl = false;
                                objucAttachment.IsEnabled = false;
                                objucFICInspection.IsEnabledEdit = false;

                                // FIC SMS
                                objucFICInspection.IsEnabledSMSEdit = false;

                                // Create WorkFlow
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(Convert.ToInt32(intBusinessProcessId),
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                                // Runs after the workflow display has been reloaded, as in the
                                // release case.
                                SetRightsAfterChangeStatus();

                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");

                                break;

                            case "changestatus":
                                ShowChangeStatusWindow(false);

                                // The status of the first activity row decides the button key. For
                                // example, if StatusPropertyId equals the hold status,
                                // "holdchangestatus" is used; any other status uses
                                // "activechangestatus".
                                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                                {
                                    objucButtonControl.EnableDisableActions("holdchangestatus");
                                }
                                else
                                {
                                    objucButtonControl.EnableDisableActions("activechangestatus");
                                }

                                SetRightsAfterChangeStatus();

                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Status Changed Successfully!");

                                break;

                            // Release does not close a window or lock any section; it only changes
                            // the buttons, the workflow display and the rights.
                            case "release":
                                // Enable Disable Actions
                                objucButtonControl.EnableDisableActions("release");

                                // Create WorkFlow
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(Convert.ToInt32(intBusinessProcessId),
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                                SetRightsAfterChangeStatus();

                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Released Successfully!");

                                break;
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Handles the reply to an activity edit, which the message reports as an acceptance. The
        /// "accept" buttons are set before the null check, and the success message is shown even
        /// when no activity rows came back.
        /// </summary>
        void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    
                    objucButtonControl.EnableDisableActions("accept");

                    if (objdbmlWorkFlowActivityView != null)
                    {
                        // Rights and the workflow display are refreshed only when activity rows
                        // exist, because both read the first row.
                        RefreshWorkFlowElementLink();

                        // Create WorkFlow
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(Convert.ToInt32(intBusinessProcessId),
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                        SetRightsAfterChangeStatus();
                    }

                    isBusy = false;
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        
        #endregion WorkFlowActivity

        #region WorkFlow
        /// <summary>
        /// Handles the reply to the workflow list. It picks the pending workflow for the current
        /// user and office, loads the buttons and the rights for it, then starts the card fetch
        /// passed in by navigation, if there is one.
        /// </summary>
        void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;

                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Takes the first workflow row that matches the user id, the office id and
                        // the pending status. If no row matches, FirstOrDefault returns null and
                        // reading WorkFlowId throws. The catch block then clears isBusy and
                        // reports the error.
                        Int32 intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(itm => itm.UserId == commonStatic.UserId && itm.StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() && itm.OfficeId == commonStatic.OfficeId).FirstOrDefault().WorkFlowId;

                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkEditView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkEditView != null && objreturndbmlBPWFElementLinkEditView.objdbmlStatus.StatusId == 1)
                        {
                            // Both properties point to the same rights collection here. Later
                            // refreshes replace only the first one.
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkEditView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkEditView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkEditView.objdbmlStatus.Status);
                        }
                    }

                    // This handler clears isBusy in its branches and catch block, and its finally
                    // block is empty. That lets the true value set below last until the finally
                    // block of RationCardGetByRationCardIdCompleted clears it.
                    isBusy = false;

                    // For example, with intNavRationCardId = 42, isBusy is set true, card 42 is
                    // requested and the field is reset to 0. A later reply for the workflow list
                    // then skips the fetch.
                    if (intNavRationCardId > 0)
                    {
                        isBusy = true;
                        AgentFIC.RationCardGetByRationCardId(intNavRationCardId, RationCardGetByRationCardIdCompleted);

                        intNavRationCardId = 0;
                    }
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
            }
        }
        #endregion WorkFlow

        #region ActiveSurrender

        #region ChildWindow
        // Load
        private void oncmdActiveSurrenderLoad(RoutedEventArgs obj)
        {
            // Keeps only the first child window. The cast expects the Loaded event to come from
            // the search child window itself.
            if (obj != null && objcwActiveSurrenderSearchView == null)
            {
                this.objcwActiveSurrenderSearchView = (cwActiveSurrenderSearchView)obj.OriginalSource;

                // Gives the child window the same business process id that this view model uses
                // for rights and correction checks.
                objcwActiveSurrenderSearchView.intBusinessProcessId = intBusinessProcessId;
            }
        }
        #endregion ChildWindow

        #endregion ActiveSurrender
    }
}
