/*
 * Runs the ration card application screen: it starts a new card, shows a card that was found, and
 * edits, saves, deletes and batches cards, locking or unlocking the child controls at each step.
 * The command handlers share the card row, address rows, header row and member list held by the
 * child controls (objucRationCard, objucPresentAddress, objucPermanentAddress, objucOldAddress,
 * objucMember), so those controls must be handed in before a command runs. A usual path is Add or
 * Search, then Edit, then Save. oncmdSave packs the rows into one returndbmlRationCard and sends
 * it to AgentFIC as an insert or an edit, chosen by IsAddHeader and IsEditHeader. Most service
 * replies come back to completion handlers, and isBusy is raised before each call;
 * intBusinessProcessId decides the branches taken by Edit, Search, Add's focus and the surrender
 * header.
 */
#region Using Directives
using System;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Common;
using System.Collections.ObjectModel;
using Common.ServiceAgent.MasterWCFAgent;
using System.Windows.Controls;
using System.Windows;
using Common.SmartePDSService;
using Common.ServiceAgent.FICWCFAgent;
using FICModule.ChildWindow;
using System.Windows.Resources;
using Common.CustomControls;
using System.Collections.Generic;
using System.Data.Services.Client;
using FICModule.Services;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
#endregion
namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Declarations
        #region Constructor
        /// <summary>
        /// Only the navigation confirmation request is created here, as in the sibling view
        /// models, and the header collection that a loaded card's headers are copied into.
        /// Commands come from InitializeCommands in OnNavigatedTo, and the child controls
        /// hand themselves in through their capture commands when they load. The injected services
        /// are not used.
        /// </summary>
        public NewApplicationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            // A failure while building these two objects is shown through ExceptionHandleClass and
            // is not rethrown, so the view model is still created and the field that failed stays
            // null.
            try
            {
                // The field is readonly, so the constructor is the only place that can assign it.
                this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
                // The collection is created once here and later filled in place by Header and
                // oncmdSave, so bindings to objdbmlRCHeader keep pointing at the same collection.
                objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Navigation
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        private bool _confirmNavigation;
        #endregion

        #region Child windows and agents
        /// <summary>
        /// Held as fields so the same window instances are reused on each search; oncmdSearch sets
        /// BPId on objcwRationCardSearchView to the current process before showing it.
        /// </summary>
        private FICModule.ChildWindow.cwRationCardSearchView objcwRationCardSearchView;
        private FICModule.ChildWindow.cwActiveRationCardSearchView objcwActiveRationCardSearchView;
        private Common.CustomControls.ucSubmitWindow objucSubmitWindow;
        private Common.CustomControls.ucChangeStatusWindow objucChangeStatusWindow;
        private Common.CustomControls.ucReportViewerView objucReportViewerView;
        /// <summary>
        /// Created with the view model, so it exists before any command runs.
        /// </summary>
        private Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        private Common.SmartePDSService.returndbmlSMS objreturndbmlSMS;
        #endregion

        #region Local variables
        private int intWFSequence;
        private int intWFTypeId = 0;
        private string strSMSTitle;
        /// <summary>
        /// Lookup data for the controls is loaded on the first Add or load, then never again for
        /// this instance.
        /// </summary>
        private bool IsLoadPreData = true;
        private bool IsInspectionWF = false;
        /// <summary>
        /// Set when the card was opened from a search, so the SMS goes to the card's own mobile
        /// number first.
        /// </summary>
        private bool IsHOFMobileSearch = false;
        /// <summary>
        /// Ids and types of the permanent and previous addresses of the loaded card. The copy
        /// address check boxes put them back after copying another address over them.
        /// </summary>
        private int intPermanentAddressId = 0;
        private int intPermanentTypePropId = 0;
        private int intPretoPreAddressId = 0;
        private int intPretoPreAddressTypePropId = 0;
        /// <summary>
        /// Backing values for IsEnablebtnPrintACK and IsEnablebtnPrintRC; Add turns both off, and
        /// Edit turns off the acknowledgement one.
        /// </summary>
        private bool _IsEnablebtnPrintACK = false;
        private bool _IsEnablebtnPrintRC = false;
        // Backing fields of the command properties in NewApplicationViewModel.SubmitDocAndControls.
        private RelayCommand<RoutedEventArgs> _cmducButtonControl, _cmdLostFocus, _cmducWorkFlow, _cmdReportViewerLoad;
        private RelayCommand<object> _cmducRationCard, _cmducMember, _cmducPresentAddress, _cmducPermanentAddress, _cmducOldAddress, _cmducAttachment, _cmducMemberAttachment, _cmducFICInspection, _cmducTrack;
        private RelayCommand<DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs> _cmdRCTabItemChanged;
        private ICommand _cmdCheckedPresentToPermanent, _cmdCheckedPresentToPrevious, _cmdCheckedPermanenetToPrevious, _cmdPrintAcknowledgement, _cmdPrintRationCard, _cmdPrintPreview;
        #endregion

        #region Properties
        private string _ViewTitle = "";
        /// <summary>
        /// Each setter stores the value and then raises the change by name, and that string must
        /// match the property name exactly or bindings will not refresh; the properties below
        /// follow the same pattern unless noted.
        /// </summary>
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; this.RaisePropertyChanged("ViewTitle"); }
        }

        private DateTime? _AppDate = null;
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set { _AppDate = value; this.RaisePropertyChanged("AppDate"); }
        }

        private int? _AckNo = null;
        public int? AckNo
        {
            get { return _AckNo; }
            set { _AckNo = value; this.RaisePropertyChanged("AckNo"); }
        }

        private int _intTabIndex;
        /// <summary>
        /// Selects the visible tab: Add and AddSetting move it to 0, and Edit moves it to 4 for a
        /// mark workflow.
        /// </summary>
        public int intTabIndex
        {
            get { return _intTabIndex; }
            set { _intTabIndex = value; this.RaisePropertyChanged("intTabIndex"); }
        }

        private bool _CopyAddessChecked = false;
        /// <summary>
        /// The three copy address check boxes are set back to false when the outside-state entry is
        /// reset, so no copy is left checked on an empty form.
        /// </summary>
        public bool CopyAddessChecked
        {
            get { return _CopyAddessChecked; }
            set { _CopyAddessChecked = value; this.RaisePropertyChanged("CopyAddessChecked"); }
        }

        private bool _CopyAddessChecked2 = false;
        public bool CopyAddessChecked2
        {
            get { return _CopyAddessChecked2; }
            set { _CopyAddessChecked2 = value; this.RaisePropertyChanged("CopyAddessChecked2"); }
        }

        private bool _CopyAddessChecked3 = false;
        public bool CopyAddessChecked3
        {
            get { return _CopyAddessChecked3; }
            set { _CopyAddessChecked3 = value; this.RaisePropertyChanged("CopyAddessChecked3"); }
        }

        private bool _IsEnabledCopyAddressess = false;
        /// <summary>
        /// True after Add, after the outside-state reset, and in Edit for a user with address
        /// rights; AddSetting sets it false for a card that was found.
        /// </summary>
        public bool IsEnabledCopyAddressess
        {
            get { return _IsEnabledCopyAddressess; }
            set { _IsEnabledCopyAddressess = value; this.RaisePropertyChanged("IsEnabledCopyAddressess"); }
        }

        private bool _EnabledControlRefNo = false;
        /// <summary>
        /// The reference number is editable only inside Edit for a user with card or address
        /// rights, and AddSetting locks it again.
        /// </summary>
        public bool EnabledControlRefNo
        {
            get { return _EnabledControlRefNo; }
            set { _EnabledControlRefNo = value; this.RaisePropertyChanged("EnabledControlRefNo"); }
        }

        private bool _IsEnableCreateBatch = false;
        /// <summary>
        /// Add turns batch creation off until there is a saved card; AddSetting turns it on for a
        /// card opened by its number.
        /// </summary>
        public bool IsEnableCreateBatch
        {
            get { return _IsEnableCreateBatch; }
            set { _IsEnableCreateBatch = value; this.RaisePropertyChanged("IsEnableCreateBatch"); }
        }

        /// <summary>
        /// The surrender panel and the print panel start collapsed; BPWiseVisibleSurrenderPanel
        /// shows them for the processes that use them.
        /// </summary>
        private Visibility _IsVisibleSurrenderPanel = Visibility.Collapsed;
        public Visibility IsVisibleSurrenderPanel
        {
            get { return _IsVisibleSurrenderPanel; }
            set { _IsVisibleSurrenderPanel = value; this.RaisePropertyChanged("IsVisibleSurrenderPanel"); }
        }

        private Visibility _IsvisiblePrintRC = Visibility.Collapsed;
        /// <summary>
        /// Starts collapsed like the surrender panel, so printing is hidden until some code shows
        /// it.
        /// </summary>
        public Visibility IsvisiblePrintRC
        {
            get { return _IsvisiblePrintRC; }
            set { _IsvisiblePrintRC = value; this.RaisePropertyChanged("IsvisiblePrintRC"); }
        }

        /// <summary>
        /// The two Ralritor visibilities start opposite, this one Visible and the outside one
        /// Collapsed.
        /// </summary>
        private Visibility _IsvisibleRalritor = Visibility.Visible;
        public Visibility IsvisibleRalritor
        {
            get { return _IsvisibleRalritor; }
            set { _IsvisibleRalritor = value; this.RaisePropertyChanged("IsvisibleRalritor"); }
        }

        private Visibility _IsvisibleOutsideRalritor = Visibility.Collapsed;
        public Visibility IsvisibleOutsideRalritor
        {
            get { return _IsvisibleOutsideRalritor; }
            set { _IsvisibleOutsideRalritor = value; this.RaisePropertyChanged("IsvisibleOutsideRalritor"); }
        }

        /// <summary>
        /// Data service context and queries of the state, district, tehsil and village lookups of
        /// the surrender header.
        /// </summary>
        private DataServiceContext _DSClient;
        /// <summary>
        /// Raising the change also on these service objects lets a lookup bound to them pick up a
        /// newly set query.
        /// </summary>
        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; this.RaisePropertyChanged("DSClient"); }
        }

        private DataServiceQuery _DSQueryState;
        public DataServiceQuery DSQueryState
        {
            get { return _DSQueryState; }
            set { _DSQueryState = value; this.RaisePropertyChanged("DSQueryState"); }
        }

        private DataServiceQuery _DSQueryDistrict;
        public DataServiceQuery DSQueryDistrict
        {
            get { return _DSQueryDistrict; }
            set { _DSQueryDistrict = value; this.RaisePropertyChanged("DSQueryDistrict"); }
        }

        private DataServiceQuery _DSQueryTehsil;
        public DataServiceQuery DSQueryTehsil
        {
            get { return _DSQueryTehsil; }
            set { _DSQueryTehsil = value; this.RaisePropertyChanged("DSQueryTehsil"); }
        }

        private DataServiceQuery _DSQueryVillage;
        public DataServiceQuery DSQueryVillage
        {
            get { return _DSQueryVillage; }
            set { _DSQueryVillage = value; this.RaisePropertyChanged("DSQueryVillage"); }
        }

        /// <summary>
        /// Assigned with private set, so only this class can swap the command that the view binds
        /// to.
        /// </summary>
        public ICommand cmdCreateBatch { get; private set; }
        #endregion

        #region WorkFlow
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Starts as an empty collection and not null, so a binding shows an empty list before any
        /// workflow is loaded.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set { _dbmlLstWorkFlow = value; this.RaisePropertyChanged("dbmlLstWorkFlow"); }
        }

        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        /// <summary>
        /// Also starts empty, for the same reason as dbmlLstWorkFlow.
        /// </summary>
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set { _lstActivityStatus = value; this.RaisePropertyChanged("lstActivityStatus"); }
        }

        private int? _ActionId;
        /// <summary>
        /// Every assignment reruns BindWorkFlow, which offers the workflow steps that fit the
        /// chosen action, before the change is raised.
        /// </summary>
        public int? ActionId
        {
            get { return _ActionId; }
            set { _ActionId = value; BindWorkFlow(); this.RaisePropertyChanged("ActionId"); }
        }

        private string _Remark = string.Empty;
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; this.RaisePropertyChanged("Remark"); }
        }

        private bool _EnabledWF = false;
        /// <summary>
        /// Starts false, so the workflow inputs stay disabled until code enables them.
        /// </summary>
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set { _EnabledWF = value; this.RaisePropertyChanged("EnabledWF"); }
        }

        private int? _HoldActionId;
        /// <summary>
        /// Kept apart from ActionId and Remark; assigning it does not run BindWorkFlow.
        /// </summary>
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set { _HoldActionId = value; this.RaisePropertyChanged("HoldActionId"); }
        }

        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set { _HoldRemark = value; this.RaisePropertyChanged("HoldRemark"); }
        }
        #endregion

        #region Card opened by its number (RationCardGetbyManualRCNo / RationCardGetbyOldRCNo)
        /// <summary>
        /// Readies the screen for a card found by its number: the lookup data is loaded once,
        /// the first tab is shown and the form is locked, the same as the correction process does
        /// around SetActiveRationCard. The searched flags stay raised, so the copies that follow
        /// are not taken for user edits.
        /// </summary>
        private void AddSetting()
        {
            // The same guard appears in oncmdAdd and AddSettingForOutSideAndman, so whichever of
            // the three runs first loads the lookup data and the other two skip it.
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }
            // Batching is allowed here because the card already exists, unlike after Add, which
            // turns it off.
            IsEnableCreateBatch = true;
            intTabIndex = 0;
            // Both header flags false means oncmdSave will neither insert nor edit until Edit sets
            // IsEditHeader.
            IsAddHeader = false;
            IsEditHeader = false;
            objucRationCard.blnIsSearchedRC = true;
            objucMember.blnIsSearchedMember = true;
            objucPresentAddress.blnIsSearchedAddress = true;
            IsVisibleSurrenderPanel = Visibility.Collapsed;
            EnabledControlRefNo = false;
            EnabledControl = false;
            Visibilitylkpbtn = Visibility.Collapsed;
            // The card lookup button is hidden in two ways, through the control and through
            // Visibilitylkpbtn, and both must stay in step so it cannot be clicked.
            objucRationCard.VisibilityLookupBtn(false);
            objucRationCard.EnabledControl = false;
            objucRationCard.blnIsEdit = false;
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;
            objucPresentAddress.blnIsEdit = false;
            IsEnabledCopyAddressess = false;
            objucMember.IsEnabledEdit = false;
            objucAttachment.EnabledControl = false;
            objucMemberAttachment.EnabledControl = false;
            objucFICInspection.IsEnabledEdit = false;
            objucFICInspection.IsEnabledSMSEdit = false;
            // Sets the action buttons for a card just found; Edit and Add each pass their own
            // action name.
            objucButtonControl.EnableDisableActions("pendingsearch");
        }

        /// <summary>
        /// Copies the card held in objreturndbmlRationCard into the card, address and member
        /// controls, as SetActiveRationCard does. Each address type goes into a new row, and the
        /// ids of the permanent and previous addresses are kept for the copy address check boxes.
        /// </summary>
        private void DataSet()
        {
            // Nothing is copied when there is no result or no card row, so the controls keep
            // whatever they held before.
            if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
            {
                // Only the first card row is used, even if the result holds several.
                dbmlRationCardSelfView rowRationCard = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault();
                int Id = rowRationCard.RationCardId;
                // The found row's values are copied into the row already held by the control,
                // which is then assigned to itself so its property setter runs again.
                GeneralColl<dbmlRationCardSelfView>.CopyObject(rowRationCard, objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                // With no address list the address controls keep their current rows, but members,
                // AppDate and AckNo below are still loaded.
                if (objreturndbmlRationCard.objdbmlAddress != null)
                {
                    dbmlAddress objdbmlAddress = new dbmlAddress();
                    // Each address is picked by AddressTypePropId from the shared list, taking the
                    // first of each type, so the three controls never share one row object.
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objdbmlAddress);
                    objucPresentAddress.objdbmlAddressRow = objdbmlAddress;

                    dbmlAddress objpermanentdbmlAddress = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objpermanentdbmlAddress);
                    objucPermanentAddress.objdbmlAddressRow = objpermanentdbmlAddress;
                    // The ids are read after the copy, so they are those of the loaded card, and
                    // the copy address check boxes use them to put the ids back after copying
                    // another address over it.
                    intPermanentAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                    intPermanentTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;

                    dbmlAddress objolddbmlAddress = new dbmlAddress();
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objolddbmlAddress);
                    objucOldAddress.objdbmlAddressRow = objolddbmlAddress;
                    intPretoPreAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                    intPretoPreAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                }

                // The process id is given to the member control before the members of card Id are
                // loaded.
                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.MemberDetailGetByRationCardId(Id);
                // AppDate and AckNo take the card's stored values, not the server date that Add
                // uses.
                AppDate = rowRationCard.ApplicationDate;
                AckNo = rowRationCard.AcknowledgementId;
            }
        }

        /// <summary>
        /// Puts the card's header rows on the screen: the collection into objdbmlRCHeader and the
        /// first row into objdbmlRCHeaderrow, as SetActiveRationCard does. For the against
        /// surrender process the in-state or outside-state panel is shown and the district, tehsil
        /// and village lists follow the header.
        /// </summary>
        private void Header(ObservableCollection<dbmlRCHeader> objdbmlRCHeaderList)
        {
            // A null or empty list returns at once, so the header already on screen and the
            // inspection user stay as they were.
            if (objdbmlRCHeaderList == null || objdbmlRCHeaderList.Count == 0)
            {
                return;
            }
            // The rows are copied into the existing objdbmlRCHeader rather than replacing it, and
            // the self-assignment that follows runs the property setter again.
            GeneralColl<dbmlRCHeader>.CopyCollection(objdbmlRCHeaderList, objdbmlRCHeader);
            objdbmlRCHeader = objdbmlRCHeader;
            // The inspection control gets InspectById from the first header row, the same row
            // copied into objdbmlRCHeaderrow next.
            objucFICInspection.intInspectby = objdbmlRCHeaderList.FirstOrDefault().InspectById;
            GeneralColl<dbmlRCHeader>.CopyObject(objdbmlRCHeaderList.FirstOrDefault(), objdbmlRCHeaderrow);
            objdbmlRCHeaderrow = objdbmlRCHeaderrow;
            // Only the against surrender process shows the surrender location panels; other
            // processes stop after the header is copied.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId() && objdbmlRCHeaderrow != null)
            {
                // A header in the home state shows the in-state panel, and any other state shows
                // the outside-state panel, so only one of the two is visible.
                if (objdbmlRCHeaderrow.StateId == CommonHardCodeFunctions.GetStateId())
                {
                    IsvisibleOutsideRalritor = Visibility.Collapsed;
                    IsvisibleRalritor = Visibility.Visible;
                }
                else
                {
                    IsvisibleOutsideRalritor = Visibility.Visible;
                    IsvisibleRalritor = Visibility.Collapsed;
                }
                // The lists are refreshed from state down to village, each only when its id is
                // above zero; with a null id the comparison is false, so for StateId 5, DistrictId
                // 12 and TehsilId null, only districts and tehsils are refreshed and the village
                // list is left alone.
                if (objdbmlRCHeaderrow.StateId > 0)
                {
                    RefreshDistrictByStateId(Convert.ToInt32(objdbmlRCHeaderrow.StateId));
                }
                if (objdbmlRCHeaderrow.DistrictId > 0)
                {
                    RefreshTehsilByDistrictId(Convert.ToInt32(objdbmlRCHeaderrow.DistrictId));
                }
                if (objdbmlRCHeaderrow.TehsilId > 0)
                {
                    RefreshVillageByTehsilId(Convert.ToInt32(objdbmlRCHeaderrow.TehsilId));
                }
            }
        }

        /// <summary>
        /// Called for a closed header that the workflow lets this user edit: the Edit button is
        /// offered, as the correction process does after SetActiveRationCard ("New Change
        /// Status"). Edit (oncmdEdit) then unlocks the controls.
        /// </summary>
        private void EnableControlForAddHeader()
        {
            objucButtonControl.EnableEditbuttonTemp();
        }

        /// <summary>
        /// A state outside the home state was chosen on the surrender header: the form is reset
        /// for an outside-state entry, keeping the chosen state (AddSettingForOutSideAndman).
        /// </summary>
        private void AddSettingForOutSideRalritor()
        {
            AddSettingForOutSideAndman();
        }
        #endregion
        #endregion

        #region Batch Create
        /// <summary>
        /// Links the shown card to a batch of the create card process, using a service call that
        /// returns its status directly instead of through a completion handler.
        /// </summary>
        private void oncmdCreateBatch(object obj)
        {
            try
            {
                // With no card row nothing is sent and no message is shown.
                if (objucRationCard.rowRationCard != null)
                {
                    isBusy = true;
                    // Convert.ToInt32 on the nullable AcknowledgementId gives 0 when it is null,
                    // so a card without an acknowledgement is sent with 0.
                    returndbmlStatus r = AgentFIC.BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(objucRationCard.rowRationCard.RationCardId, CommonHardCodeFunctions.GetCreateBatchRCBPId(), Convert.ToInt32(objucRationCard.rowRationCard.AcknowledgementId), objucRationCard.rowRationCard.CreateId);
                    if (r.objdbmlStatus != null)
                    {
                        // Status 9 shows "Already Created.", 1 shows the success message, and any
                        // other status shows the text the service returned in Status.
                        if (r.objdbmlStatus.StatusId == 9)
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Already Created.");
                        }
                        else if (r.objdbmlStatus.StatusId == 1)
                        {
                            isBusy = false;
                            // After a successful link the card is read again, with the result
                            // going to RationCardGetByRationCardIdCompleted, so the screen shows
                            // the card as stored after batching.
                            AgentFIC.RationCardGetByRationCardId(objucRationCard.rowRationCard.RationCardId,new EventHandler<RationCardGetByRationCardIdCompletedEventArgs>(RationCardGetByRationCardIdCompleted));
                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation(r.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region Batch Update
        /// <summary>
        /// Same steps as oncmdCreateBatch but for the card update process, and on success the card
        /// is not read again.
        /// </summary>
        private void oncmdUpdateBatch(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null)
                {
                    isBusy = true;
                    // Only the process id differs from the create call, so the same card can be
                    // linked once for each process.
                    returndbmlStatus r = AgentFIC.BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(objucRationCard.rowRationCard.RationCardId, CommonHardCodeFunctions.GetRCUpdateBPId(), Convert.ToInt32(objucRationCard.rowRationCard.AcknowledgementId), objucRationCard.rowRationCard.CreateId);
                    if (r.objdbmlStatus != null)
                    {
                        if (r.objdbmlStatus.StatusId == 9)
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Already Created.");
                        }
                        else if (r.objdbmlStatus.StatusId == 1)
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation(r.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #region Properties
        public ICommand cmdUpdateBatch { get; private set; }
       
        #endregion
        #endregion
        #region initialize
        #region Properties
        /// <summary>
        /// These commands are built in InitializeCommands, which runs in OnNavigatedTo, so they
        /// stay null until the view has been navigated to.
        /// </summary>
        public ICommand cmdAdd { get; private set; }
        public ICommand cmdEdit { get; private set; }
        public ICommand cmdDelete { get; private set; }
        public ICommand cmdSave { get; private set; }
        public ICommand cmdSearch { get; private set; }
        public ICommand cmdCancel { get; private set; }
        public ICommand cmdAccept { get; private set; }
        public ICommand cmdChangeStatus { get; private set; }
        public ICommand cmdSubmit { get; private set; }
        public ICommand cmdClose { get; private set; }
        #endregion
        #endregion
        /// <summary>
        /// Clears the surrender header's location, reference and date fields and every card,
        /// address, member and inspection row, then opens the card and address controls for a new
        /// entry. StateId is not cleared, so the state just chosen stays on the header.
        /// </summary>
        private void AddSettingForOutSideAndman()
        {
            // The acknowledgement number is set back to 0 while the other header fields become
            // null, the same value oncmdAdd uses for a new card.
            objdbmlRCHeaderrow.AcknowledgementNo = 0;
            objdbmlRCHeaderrow.SurrenderRefNo = null;
            objdbmlRCHeaderrow.DistrictId = null;
            objdbmlRCHeaderrow.District = null;
            objdbmlRCHeaderrow.Tehsil = null;
            objdbmlRCHeaderrow.TehsilId = null;
            objdbmlRCHeaderrow.VillageTown = null;
            objdbmlRCHeaderrow.VillageTownId = null;
            objdbmlRCHeaderrow.SurrenderDate = null;
            // A new empty card row replaces the old one, so nothing from a card shown before is
            // carried into the new entry.
            objucRationCard.rowRationCard = new dbmlRationCardSelfView
            {
            };
            CopyAddessChecked = false;
            CopyAddessChecked2 = false;
            CopyAddessChecked3 = false;
            objucRationCard.objdbmlAddressRow = new dbmlAddress();
            objucMember.rowMemberDetail = new dbmlMemberDetailView();
            objucMember.objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
            objucPresentAddress.objdbmlAddressRow = new dbmlAddress();
            objucPermanentAddress.objdbmlAddressRow = new dbmlAddress();
            objucOldAddress.objdbmlAddressRow = new dbmlAddress();
            objucFICInspection.objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
            EnabledControl = true;
            objucPresentAddress.EnabledControl = true;
            objucPermanentAddress.EnabledControl = true;
            objucOldAddress.EnabledControl = true;
            // Members and attachments stay locked while the card and addresses open, as in
            // oncmdAdd.
            objucMember.IsEnabledEdit = false;
            objucAttachment.EnabledControl = false;
            objucMemberAttachment.EnabledControl = false;
            // Dropping the loaded result means DataSet finds nothing to copy until a new card is
            // loaded.
            objreturndbmlRationCard = null;
            objucRationCard.blnIsEdit = true;
            objucPresentAddress.blnIsEdit = true;
            // The three controls get -1, the same value oncmdAdd and oncmdEdit set.
            objucRationCard.intPersistId = -1;
            objucPresentAddress.intPersistId = -1;
            objucMember.intPersistId = -1;
            // The new present address row is filled with the state, district and tehsil held in
            // SecurityInfoClient, in English and Hindi, the same as in oncmdAdd.
            objucPresentAddress.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
            objucPresentAddress.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
            objucPresentAddress.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;
            objucPresentAddress.objdbmlAddressRow.DistrictId = SecurityInfoClient.DistrictId;
            objucPresentAddress.objdbmlAddressRow.District = SecurityInfoClient.DistrictEnglish;
            objucPresentAddress.objdbmlAddressRow.DistrictHindi = SecurityInfoClient.DistrictHindi;
            objucPresentAddress.objdbmlAddressRow.TehsilId = SecurityInfoClient.TehsilId;
            objucPresentAddress.objdbmlAddressRow.Tehsil = SecurityInfoClient.TehsilEnglish;
            objucPresentAddress.objdbmlAddressRow.TehsilHindi = SecurityInfoClient.TehsilHindi;
            IsEnabledCopyAddressess = true;
            objucPresentAddress.blnIsSearchedAddress = false;
            // Lookup data is loaded after the reset, and only if no earlier step has loaded it.
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }
        }
        #region oncmdAdd
        /// <summary>
        /// Starts a new card for the current process; without add rights nothing changes.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    IsEnableCreateBatch = false;
                    // The member photo is cleared before ClearAll, and the tab and acknowledgement
                    // number are then reset for the new card.
                    objucMember.ClearMemberPhoto();
                    ClearAll();
                    intTabIndex = 0;
                    objdbmlRCHeaderrow.AcknowledgementNo = 0;
                    
                    IsEnablebtnPrintACK = false;
                    IsEnablebtnPrintRC = false;
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                    objucRationCard.VisibilityLookupBtn(true);
                    // The action buttons are switched to their add state before the controls are
                    // unlocked below.
                    objucButtonControl.EnableDisableActions("add");
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    // IsAddHeader true and IsEditHeader false make oncmdSave insert the card
                    // rather than edit it.
                    EnabledControl = true;
                    IsAddHeader = true;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = true;
                    Visibilitylkpbtn = Visibility.Visible;
                    objucPresentAddress.EnabledControl = true;
                    objucPermanentAddress.EnabledControl = true;
                    objucOldAddress.EnabledControl = true;
                    objucMember.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;
                    objucFICInspection.IsEnabledEdit = false;
                    objucFICInspection.IsEnabledSMSEdit = false;
                    // The previous search result is dropped, so nothing from it can be copied into
                    // the new card.
                    objreturndbmlRationCard = null;

                    // The workflow control is set up for this process before the date is read and
                    // focus is moved.
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    // The application date comes from Agent.GetServerDate, not from the local
                    // clock.
                    AppDate = Agent.GetServerDate();
                    Messenger.Default.Send("ADD", "UserViewFocus");
                    // For the fresh card process focus goes to the card control; every other
                    // process sends focus to the state lookup.
                    if (intBusinessProcessId != CommonHardCodeFunctions.GetFreshRCBPId())
                    {
                        Messenger.Default.Send("lkpState", "UserViewFocus");
                    }
                    else
                    {
                        objucRationCard.Focused();
                    }
                    // Hidden rather than collapsed, so the member panel keeps its place in the
                    // layout while it is not shown.
                    objucRationCard.IsVisibleMemberPanel = Visibility.Hidden;
                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.blnIsEdit = true;
                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;
                    objucMember.intPersistId = -1;
                    // The same prefill of state, district and tehsil from SecurityInfoClient as in
                    // AddSettingForOutSideAndman.
                    objucPresentAddress.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
                    objucPresentAddress.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
                    objucPresentAddress.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;
                    objucPresentAddress.objdbmlAddressRow.DistrictId = SecurityInfoClient.DistrictId;
                    objucPresentAddress.objdbmlAddressRow.District = SecurityInfoClient.DistrictEnglish;
                    objucPresentAddress.objdbmlAddressRow.DistrictHindi = SecurityInfoClient.DistrictHindi;
                    objucPresentAddress.objdbmlAddressRow.TehsilId = SecurityInfoClient.TehsilId;
                    objucPresentAddress.objdbmlAddressRow.Tehsil = SecurityInfoClient.TehsilEnglish;
                    objucPresentAddress.objdbmlAddressRow.TehsilHindi = SecurityInfoClient.TehsilHindi;
                    IsEnabledCopyAddressess = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region oncmdEdit
        /// <summary>
        /// Opens the shown card for editing in two steps: the correction process first unlocks card
        /// and address controls, then users with card or address rights get the full edit setup.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            int WorkFlowTypeId;
            try
            {

                /*Only for Correction in RC FOR Approval Review Rule*/
                if (intBusinessProcessId == CommonHardCodeFunctions.GetRCCorrectionBPId())
                {
                    // The correction process uses the Temp variant of the button setup, the
                    // counterpart of EnableEditbuttonTemp called in EnableControlForAddHeader.
                    objucButtonControl.EnableDisableActionsTemp("edit");
                    EnabledControl = true;
                    objucRationCard.EnabledControl = true;
                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.EnabledControl = true;
                    objucPermanentAddress.EnabledControl = true;
                    objucOldAddress.EnabledControl = true;
                    objucPresentAddress.blnIsEdit = true;
                }
            
            // A user with either right enters this branch, even after the correction branch above
            // has already run.
            if (IsCardRCRights() || IsCardAddressRights())
            {
                EnabledControlRefNo = true;
                EnabledControl = true;
                Visibilitylkpbtn = Visibility.Visible;
                objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                IsEnablebtnPrintACK = false;
                    // IsEditHeader true with IsAddHeader false makes oncmdSave call
                    // RationCardEdit.
                    IsAddHeader = false;
                IsEditHeader = true;
                objucRationCard.VisibilityLookupBtn(true);
                // Card and address rights are checked apart, so a user with only address rights
                // gets the addresses but not the card fields unlocked.
                if (IsCardRCRights())
                {
                    objucRationCard.EnabledControl = true;
                    objucRationCard.blnIsEdit = true;
                }
                if (IsCardAddressRights())
                {
                    objucPresentAddress.EnabledControl = true;
                    objucPermanentAddress.EnabledControl = true;
                    objucOldAddress.EnabledControl = true;
                    objucPresentAddress.blnIsEdit = true;
                    IsEnabledCopyAddressess = true;
                }

                // The inspect-by field follows only the inspection right and is switched off again
                // when the user lacks it.
                if (IsCardInspectionRights())
                {
                    objucFICInspection.EnabledControlInspectBy = true;
                }
                else
                {
                    objucFICInspection.EnabledControlInspectBy = false;
                }
                objucButtonControl.EnableDisableActions("edit");
                Messenger.Default.Send("ADD", "UserViewFocus");
                objucRationCard.Focused();
                // The three controls get -1 here as in oncmdAdd.
                objucRationCard.intPersistId = -1;
                objucPresentAddress.intPersistId = -1;
                objucMember.intPersistId = -1;
                    // The workflow type is found by taking the first activity's WorkFlowId,
                    // finding that workflow in objdbmlWorkFlow and reading its PropertyId; if it
                    // equals the mark type, tab 4 is shown, otherwise the tab stays as it was.
                    if (objdbmlWorkFlow != null && objdbmlWorkFlow.Count >0 && objdbmlWorkFlowActivityView!=null && objdbmlWorkFlowActivityView.Count>0)
                    {
                        WorkFlowTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                        if (WorkFlowTypeId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                        {
                            intTabIndex = 4;
                        }
                    }
            }
        }
            catch(Exception ex)
        {
            ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
        }
        }
        #endregion
        #region oncmdDelete
        /// <summary>
        /// Deletes the shown card by process id and acknowledgement id once the user confirms; with
        /// no card nothing happens.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (objucRationCard != null && objucRationCard.rowRationCard != null)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true;
                        // AcknowledgementId is read with .Value, so a card without one throws
                        // here, and the catch below clears isBusy and shows the error.
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard.rowRationCard.AcknowledgementId.Value, new EventHandler<RationCardDeleteCompletedEventArgs>(RationCardDeleteCompleted));
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region oncmdSave
        /// <summary>
        /// Saves the shown card only when a card row and a present address row exist and
        /// CheckValidate passes; failing any of these shows no save prompt.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null)
                {
                    if (objucPresentAddress.objdbmlAddressRow != null)
                    {
                        if (CheckValidate())
                        {
                            // This local returndbmlRationCard is a new object for the request and
                            // is separate from the class field of the same name.
                            returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
                            ObservableCollection<dbmlRationCardSelfView> objdbmlRCSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                            ObservableCollection<dbmlAddress> objdbmlAddress = new ObservableCollection<dbmlAddress>();
                            ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViews = new ObservableCollection<dbmlWorkFlowActivityView>();
                            // The header and card values are filled before the rows are packed,
                            // and the card gets the open status.
                            SetValueRCHeader();
                            SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());
                            // The card takes its district, tehsil and village from the present
                            // address, so these fields always match that address when saved.
                            objucRationCard.rowRationCard.DistrictId = objucPresentAddress.objdbmlAddressRow.DistrictId;
                            objucRationCard.rowRationCard.TehsilId = objucPresentAddress.objdbmlAddressRow.TehsilId;
                            objucRationCard.rowRationCard.VillageTownId = objucPresentAddress.objdbmlAddressRow.VillageTownId;
                            objdbmlRCSelfView.Add(objucRationCard.rowRationCard);
                            // Addresses go in a fixed order: present, permanent, then previous.
                            objdbmlAddress.Add(objucPresentAddress.objdbmlAddressRow);
                            objdbmlAddress.Add(objucPermanentAddress.objdbmlAddressRow);
                            objdbmlAddress.Add(objucOldAddress.objdbmlAddressRow);
                            objreturndbmlRationCard.objdbmlRationCardSelfView = objdbmlRCSelfView;
                            objreturndbmlRationCard.objdbmlAddress = objdbmlAddress;

                            // The header row is appended to objdbmlRCHeader, which belongs to the
                            // class and is cleared here first, so it holds only this header.
                            objdbmlRCHeader.Clear();
                            objdbmlRCHeader.Add(objdbmlRCHeaderrow);
                            objreturndbmlRationCard.objdbmlRCHeader = objdbmlRCHeader;
                            if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                            {
                                // When neither IsAddHeader nor IsEditHeader is set, the confirmed
                                // save sends nothing; for example, after AddSetting both are
                                // false.
                                if (IsAddHeader)
                                {
                                    isBusy = true;
                                    AgentFIC.RationCardInsert(objreturndbmlRationCard, new EventHandler<RationCardInsertCompletedEventArgs>(RationCardInsertCompleted));
                                }
                                else if (IsEditHeader)
                                {
                                    isBusy = true;
                                    if(intBusinessProcessId== CommonHardCodeFunctions.GetRCCorrectionBPId())
                                    {
                                        // The correction process sends an empty activity list
                                        // instead of an edit activity.
                                        objreturndbmlRationCard.objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                                    }
                                    else
                                    {
                                        // This takes a copy of the screen's first activity row,
                                        // so the edits below leave what the screen holds as it
                                        // was.
                                        var rowEdit = new dbmlWorkFlowActivityView();
                                        // The copy becomes a new edit activity: ids 0, this office
                                        // and user, the edit activity type and active.
                                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                                        objdbmlWorkFlowActivityViews.Add(rowEdit);
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().WorkFlowActivityId = 0;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().AuditId = 0;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().Active = true;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                                        objreturndbmlRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViews;
                                    }
                                    // Both branches reach this one edit call; the reply goes to
                                    // RationCardEditCompleted.
                                    AgentFIC.RationCardEdit(objreturndbmlRationCard, new EventHandler<RationCardEditCompletedEventArgs>(RationCardEditCompleted));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region oncmdSearch
        /// <summary>
        /// Chooses the search window by process: the correction process searches active cards, and
        /// every other process uses the head of family search with its process id.
        /// </summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                  /*Only for Correction in RC FOR Approval Review Rule*/
                  if(intBusinessProcessId== CommonHardCodeFunctions.GetRCCorrectionBPId())
                    {
                    ShowActiveSearchWindow(true);
                    }
                else
                {
                    // BPId is set before the window opens, so the search runs for the current
                    // process.
                    objcwRationCardSearchView.BPId = intBusinessProcessId;
                    ShowHOFSearchWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region CloseCommand
        /// <summary>
        /// Set with private set like the other commands, so the view can only bind to them.
        /// </summary>
        public ICommand CloseCommand { get; private set; }
        #endregion       
        #region cmdGDLoadHOFSearch
        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        #endregion
        #region cmdMouseDoubleClickHOF
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        #endregion
        #region cmducSubmitWindow
        /// <summary>
        /// Carries RoutedEventArgs, as the other load commands do, so the submit window control can
        /// be captured when it loads.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        #endregion
        #region cmdSubmitDoc
        public ICommand cmdSubmitDoc { get; private set; }
        #endregion
        #region cmducChangeStatusWindow
        /// <summary>
        /// Same pattern as cmducSubmitWindow, for the change status window control.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        #endregion       
        #region cmdDocStatusChange
        public ICommand cmdDocStatusChange { get; private set; }
        #endregion
    }
}
