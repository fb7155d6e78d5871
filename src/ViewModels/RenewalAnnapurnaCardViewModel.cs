/*
 * Runs a screen that loads, adds, edits and deletes a card record with its present, permanent and
 * old addresses, and moves the record through a staged workflow with accept, release, submit and
 * change-status actions. Each child control hands itself over through a cmduc command when it
 * loads, and the view model then drives it through the stored reference. Loading the track control
 * fetches the stage list. That list must arrive before search, submit or stage lookups, and only
 * after it does is a card passed in by navigation loaded. Service replies land in the Completed
 * handlers, which store the result and then reset control enablement and button state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System.Windows.Input;
using GalaSoft.MvvmLight.Messaging;
using DevExpress.Xpf.Core.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using FICModule.ChildWindow;
using Common;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using FICModule.Services;
using DevExpress.Xpf.Editors;
using Common.CustomControls;
namespace FICModule.ViewModels
{
    /// <summary>
    /// Prism calls this view model to decide whether an existing instance can serve a navigation
    /// request and whether leaving needs confirmation. All screen state lives in its fields and in
    /// the child controls it has captured.
    /// </summary>
    public class RenewalAnnapurnaCardViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        /// <summary>
        /// Raised by ConfirmNavigationRequest only while ConfirmNavigation is true. The view
        /// answers it with a Confirmation whose Confirmed flag decides whether navigation goes on.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        #region Initialization
        /// <summary>
        /// Also called synchronously, for the server date in oncmdAdd and for the element rights
        /// lookups in the Completed handlers, so those calls block the caller until they return.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();
        FICWCFagent AgentFIC = new FICWCFagent();
        /// <summary>
        /// Carries the workflow activity calls: insert for submit, release and change status, and
        /// edit for accept.
        /// </summary>
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        /// <summary>
        /// Set once by oncmdGDLoadHOFSearch when the search dialog loads. oncmdSearch and
        /// oncmdMouseDoubleClickHOF assume it is already set.
        /// </summary>
        cwRationCardSearchView objcwRationCardSearchView;
        /// <summary>
        /// Each child control field below stays null until its cmduc handler runs. The handler's
        /// null check keeps the first instance, so a second load event never replaces a captured
        /// control.
        /// </summary>
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;
        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        ChildWindow.ucRationCard objucRationCard;
        ucFICInspection objucFICInspection;
        ucPresentAddress objucPresentAddress;
        ucPermanentAddress objucPermanentAddress;
        /// <summary>
        /// The old address uses the same control type as the permanent address. It is captured
        /// separately by oncmducOldAddress.
        /// </summary>
        ucPermanentAddress objucOldAddress;
        ucAttachment objucAttachment;
        ucTrack objucTrack;
        /// <summary>
        /// Comes from the BusinessProcessId navigation parameter. It is passed to every service
        /// call and to the child controls so they all work on the same business process.
        /// </summary>
        int intBusinessProcessId;
        /// <summary>
        /// A card id from the DocId navigation parameter that is waiting to be loaded. It is set
        /// back to 0 as soon as its fetch starts, so the card loads only once, whichever of the two
        /// load paths starts the fetch.
        /// </summary>
        int intNavRationCardId = 0;
        /// <summary>
        /// IsAddHeader and IsEditHeader are always set as a pair, so at most one is true. oncmdSave
        /// chooses insert or edit from them, and oncmdCancel chooses between clearing and
        /// restoring.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        /// <summary>
        /// Keeps the lookup data of the card and address controls from being loaded more than once.
        /// The first add or the first search loads it and then clears this flag.
        /// </summary>
        bool IsLoadPreData = true;
        /// <summary>
        /// Read by WorkFlowActivityInsertCompleted to decide which follow-up to run. It must be set
        /// before the insert call starts, because the shared callback has no other way to tell
        /// submit, release and change status apart.
        /// </summary>
        string strSubmitOperation = string.Empty;
        /// <summary>
        /// The last card result loaded or saved. oncmdCancel restores edits from it and the track
        /// tab reads the acknowledgement id from it. oncmdAdd sets it to null, and it is filled
        /// again only by a successful insert, edit or fetch.
        /// </summary>
        returndbmlRationCard objreturndbmlRationCard;
        /// <summary>
        /// True when the card's current stage is of the inspection type, as decided in
        /// SetSearchRationCard. In that case oncmdSubmit also requires the inspection control's
        /// submit validation to pass.
        /// </summary>
        bool IsInspectionWF = false;
        /// <summary>
        /// The sequence number of the card's current stage. oncmdSubmit sets it before assigning
        /// ActionId, because the ActionId setter runs BindWorkFlow, which picks the next or earlier
        /// stages relative to this value.
        /// </summary>
        int intWFSequence = 0;
        #endregion

        #region IConfirmNavigationRequest,INavigationAware
        /// <summary>
        /// Only the interaction request is built here. Commands are created later in OnNavigatedTo
        /// through InitializeCommands, so bindings see no commands until navigation has happened.
        /// </summary>
        public RenewalAnnapurnaCardViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
            this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Exposed as the interface so that view-side triggers can subscribe to the confirmation
        /// prompt.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }
        private bool _confirmNavigation;
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set { _confirmNavigation = value; this.RaisePropertyChanged(() => ConfirmNavigation); }
        }
        /// <summary>
        /// When ConfirmNavigation is false the callback runs at once with true, so navigation is
        /// never held up. Otherwise the callback waits for the user's answer and passes Confirmed
        /// through, so a cancelled prompt keeps the user on the screen.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
                continuationCallback(true);
            else
                this.navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" }, c =>
                {
                    continuationCallback(c.Confirmed);
                });
        }
        /// <summary>
        /// Prism reuses this instance only when the requested BusinessProcessId equals that of
        /// CurrentItem. On a fresh instance CurrentItem is null, so a new view is created.
        /// Convert.ToInt32 turns a missing parameter into 0, and 0 matches only an item whose id is
        /// 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            var isnavigationtarget = false;
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                isnavigationtarget = true;
            }
            return isnavigationtarget;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
        /// <summary>
        /// Sets up the screen for the business process named in the parameters. An empty
        /// BusinessProcessId leaves everything untouched.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            int bpId;
            var id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                // If parsing fails, bpId stays 0 and becomes the business process id.
                int.TryParse(id, out bpId);
                intBusinessProcessId = bpId;
                intNavRationCardId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                // Looks up the process in the shared static list. The title code below reads
                // CurrentItem, so the id must be present in that list.
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                // The title joins both names as "Hindi / English" when both are set. Otherwise it
                // uses whichever one is set, and if neither is set it falls back to
                // BusinessProcessName. For example, "A" and "B" give "A / B", and an empty Hindi
                // title with "B" gives "B".
                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi)) ? Convert.ToString(CurrentItem.ViewTitleHindi) : ((!string.IsNullOrEmpty(CurrentItem.ViewTitle)) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName);
                }
                this.RaisePropertyChanged("CurrentItem");
                // Runs on every navigation, so each visit gets fresh command objects. The child
                // controls captured earlier stay in place, because their fields are never cleared.
                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands
                // When the track control is already captured, this instance is being revisited and
                // its stage list is already loaded, so the card can be fetched at once. On a first
                // visit objucTrack is still null, and WorkFlowGetByBPIdCompleted fetches the card
                // after the stages arrive.
                if (objucTrack != null && intNavRationCardId > 0)
                {
                    isBusy = true;
                    AgentFIC.RationCardGetByRationCardId(intNavRationCardId, RationCardGetByRationCardIdCompleted);
                    intNavRationCardId = 0;
                }
            }

        }
        #endregion

        #region Declarations
        /// <summary>
        /// The stage choices shown in the submit window. BindWorkFlow rebuilds this list each time
        /// ActionId changes.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Element rights for the card's current stage, from the rights service. The IsCard rights
        /// checks read it, and an empty or null list denies every check.
        /// </summary>
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// All workflow stages of the business process, with their Sequence and PropertyId. They
        /// are loaded once, when the track control loads, and stage lookups in search, submit and
        /// BindWorkFlow depend on them.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// The card's workflow activity rows. Only the first row is ever read, and it holds the
        /// current stage, status and assigned user that every workflow action builds on.
        /// </summary>
        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        /// <summary>
        /// Rights for the first stage, kept separately so that oncmdAdd can restore them after a
        /// loaded card has replaced objdbmlBPWFElementLinkView with its own stage rights.
        /// </summary>
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// The action choices for the submit or change-status window. Each window preselects the
        /// first entry.
        /// </summary>
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        bool _isBusy;
        string _ViewTitle = "";
        DateTime? _AppDate = null;
        /// <summary>
        /// Taken from the client security info once, when the view model is created.
        /// </summary>
        string _dateFormat = SecurityInfoClient.DateFormat;
        int? _AckNo = null;
        bool _IsEnabledRCTab = true;
        bool _IsEnabledAddressTab = true;
        bool _IsEnabledMemberTab = true;
        bool _IsEnabledAttachmentTab = true;
        bool _IsEnabledInspectionTab = true;
        bool _IsEnabledTrackTab = true;
        /// <summary>
        /// The action chosen in the submit window. Its setter drives the stage list through
        /// BindWorkFlow.
        /// </summary>
        int? _ActionId = null;
        int? _WorkFlowId = null;
        /// <summary>
        /// CopyAddessChecked2 and CopyAddessChecked3 exclude each other through their setters.
        /// CopyAddessChecked has no such link.
        /// </summary>
        bool _CopyAddessChecked = false;
        bool _CopyAddessChecked2 = false;
        bool _CopyAddessChecked3 = false;
        bool _IsEnabledCopyAddressess = false;
        string _Remark = string.Empty;
        /// <summary>
        /// Set true by BindWorkFlow only for the revert action, so the user can pick an earlier
        /// stage. Every other action leaves the stage choice locked.
        /// </summary>
        bool _EnabledWF = false;
        /// <summary>
        /// HoldActionId and HoldRemark back the change-status window, separate from the submit
        /// window's ActionId and Remark.
        /// </summary>
        int? _HoldActionId = null;
        string _HoldRemark = string.Empty;
        #endregion

        #region Properties
        /// <summary>
        /// These five collection properties raise no change notification, so assigning them does
        /// not refresh any binding.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; }
        }
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set { _dbmlLstWorkFlow = value; this.RaisePropertyChanged("dbmlLstWorkFlow"); }
        }
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set { _lstActivityStatus = value; this.RaisePropertyChanged("lstActivityStatus"); }
        }
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value; this.RaisePropertyChanged("isBusy");
            }
        }
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; this.RaisePropertyChanged("ViewTitle"); }
        }
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set { _AppDate = value; this.RaisePropertyChanged("AppDate"); }
        }
        public string dateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; this.RaisePropertyChanged("dateFormat"); }
        }
        public int? AckNo
        {
            get { return _AckNo; }
            set { _AckNo = value; this.RaisePropertyChanged("AckNo"); }
        }
        public bool IsEnabledRCTab
        {
            get { return _IsEnabledRCTab; }
            set { _IsEnabledRCTab = value; this.RaisePropertyChanged("IsEnabledRCTab"); }
        }
        public bool IsEnabledAddressTab
        {
            get { return _IsEnabledAddressTab; }
            set { _IsEnabledAddressTab = value; this.RaisePropertyChanged("IsEnabledAddressTab"); }
        }
        public bool IsEnabledMemberTab
        {
            get { return _IsEnabledMemberTab; }
            set { _IsEnabledMemberTab = value; this.RaisePropertyChanged("IsEnabledMemberTab"); }
        }
        public bool IsEnabledAttachmentTab
        {
            get { return _IsEnabledAttachmentTab; }
            set { _IsEnabledAttachmentTab = value; this.RaisePropertyChanged("IsEnabledAttachmentTab"); }
        }
        public bool IsEnabledInspectionTab
        {
            get { return _IsEnabledInspectionTab; }
            set { _IsEnabledInspectionTab = value; this.RaisePropertyChanged("IsEnabledInspectionTab"); }
        }
        public bool IsEnabledTrackTab
        {
            get { return _IsEnabledTrackTab; }
            set { _IsEnabledTrackTab = value; this.RaisePropertyChanged("IsEnabledTrackTab"); }
        }
        public bool CopyAddessChecked
        {
            get { return _CopyAddessChecked; }
            set { _CopyAddessChecked = value; this.RaisePropertyChanged("CopyAddessChecked"); }
        }
        public bool CopyAddessChecked2
        {
            get { return _CopyAddessChecked2; }
            // Ticking this clears CopyAddessChecked3. The nested setter then sees false and stops,
            // so the two setters never loop. Trace: setting 2 to true sets 3 to false, and 3's
            // setter raises its change notification and does nothing more.
            set { _CopyAddessChecked2 = value; this.RaisePropertyChanged("CopyAddessChecked2"); if (_CopyAddessChecked2) { CopyAddessChecked3 = false; } }
        }
        public bool CopyAddessChecked3
        {
            get { return _CopyAddessChecked3; }
            // Mirrors CopyAddessChecked2: ticking this clears 2, and the nested call ends because
            // 2 is now false.
            set { _CopyAddessChecked3 = value; this.RaisePropertyChanged("CopyAddessChecked3"); if (_CopyAddessChecked3) { CopyAddessChecked2 = false; } }
        }
        public bool IsEnabledCopyAddressess
        {
            get { return _IsEnabledCopyAddressess; }
            set { _IsEnabledCopyAddressess = value; this.RaisePropertyChanged("IsEnabledCopyAddressess"); }
        }
        public int? ActionId
        {
            get { return _ActionId; }
            // The field is stored before BindWorkFlow runs, because BindWorkFlow reads _ActionId.
            // The notification comes last, so the stage list and WorkFlowId are already updated
            // when the view reads the new action.
            set { _ActionId = value; BindWorkFlow(); this.RaisePropertyChanged("ActionId"); }
        }
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; this.RaisePropertyChanged("WorkFlowId"); }
        }
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; this.RaisePropertyChanged("Remark"); }
        }
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set { _EnabledWF = value; this.RaisePropertyChanged("EnabledWF"); }
        }
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set { _HoldActionId = value; this.RaisePropertyChanged("HoldActionId"); }
        }
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set { _HoldRemark = value; this.RaisePropertyChanged("HoldRemark"); }
        }
        #endregion
        #region ICommand

        #region cmducButtonControl

        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        /// <summary>
        /// Keeps the button bar control that raised the event. Every command later calls
        /// EnableDisableActions on it to switch buttons per mode.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null && objucButtonControl == null)
                objucButtonControl = (ucButtonControl)obj.OriginalSource;
        }

        #endregion
        #region cmdLostFocus

        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        private void oncmdLostFocus(RoutedEventArgs obj)
        {

        }

        #endregion
        #region cmducWorkFlow

        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        /// <summary>
        /// Captures the workflow display and, at once, shows the stages of the current business
        /// process on it.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null && objucWorkFlow == null)
            {
                objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            }
        }

        #endregion
        #region cmducPresentAddress

        public RelayCommand<object> cmducPresentAddress { get; private set; }
        /// <summary>
        /// This handler and the other object-typed cmduc handlers receive the control itself as the
        /// parameter, not a RoutedEventArgs, so they cast the parameter directly.
        /// </summary>
        private void oncmducPresentAddress(object obj)
        {
            if (obj != null && objucPresentAddress == null)
                objucPresentAddress = (ucPresentAddress)obj;
        }


        #endregion
        #region CheckedCopyAddress
        /// <summary>
        /// Handlers for the three copy-address check boxes. Each one copies a source address over a
        /// target address, or blanks the target when the box is unticked.
        /// </summary>
        public ICommand cmdCheckedPresentToPermanent { get; private set; }
        public ICommand cmdCheckedPresentToPrevious { get; private set; }
        public ICommand cmdCheckedPermanenetToPrevious { get; private set; }
        /// <summary>
        /// Copies the present address over the permanent address when the box is ticked. The target
        /// keeps its own AddressId and AddressTypePropId, so it is still saved as the same record
        /// of the permanent type. Unticking replaces the target with a blank row that keeps the
        /// same AddressId and AddressTypePropId.
        /// </summary>
        private void oncmdCheckedPresentToPermanent(object obj)
        {

            try
            {
                if (obj != null)
                {
                    int intAddressId, intAddressTypePropId;

                    // The check box state after the click decides the direction: ticked copies,
                    // unticked blanks.
                    if (((CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        intAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;

                        // This assumes both address controls are captured and hold rows. Any
                        // exception, such as a null reference before capture, is dropped by the
                        // empty catch without a message.
                        GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucPermanentAddress.objdbmlAddressRow);

                        objucPermanentAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
                    }
                    else
                    {
                        intAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;
                        objucPermanentAddress.objdbmlAddressRow = new dbmlAddress();
                        objucPermanentAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Same steps as oncmdCheckedPresentToPermanent, but the target is the old address: the
        /// present address is copied over it while the old row keeps its own AddressId and
        /// AddressTypePropId, and unticking leaves a blank row with those two ids.
        /// </summary>
        private void oncmdCheckedPresentToPrevious(object obj)
        {

            try
            {
                if (obj != null)
                {
                    int intAddressId, intAddressTypePropId;

                    // As in the other copy handlers, the parameter must be the RoutedEventArgs of
                    // a CheckEdit. Any other parameter fails the cast, and the empty catch drops
                    // that failure.
                    if (((CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;

                        GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);

                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
                    }
                    else
                    {
                        intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        objucOldAddress.objdbmlAddressRow = new dbmlAddress();
                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Copies the permanent address over the old address, again keeping the old row's AddressId
        /// and AddressTypePropId. Unticking blanks the old row with those two ids kept.
        /// </summary>
        private void oncmdCheckedPermanenetToPrevious(object obj)
        {

            try
            {
                if (obj != null)
                {
                    int intAddressId, intAddressTypePropId;

                    if (((CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;

                        GeneralColl<dbmlAddress>.CopyObject(objucPermanentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);

                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
                    }
                    else
                    {
                        intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        objucOldAddress.objdbmlAddressRow = new dbmlAddress();
                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region cmducPermanentAddress

        public RelayCommand<object> cmducPermanentAddress { get; private set; }
        /// <summary>
        /// Captures the control that holds the permanent address row used by saving, copying and
        /// restoring.
        /// </summary>
        private void oncmducPermanentAddress(object obj)
        {
            if (obj != null && objucPermanentAddress == null)
                objucPermanentAddress = (ucPermanentAddress)obj;
        }


        #endregion
        #region cmducOldAddress

        public RelayCommand<object> cmducOldAddress { get; private set; }
        /// <summary>
        /// Captured as a ucPermanentAddress, which is also the type of the old address field.
        /// </summary>
        private void oncmducOldAddress(object obj)
        {
            if (obj != null && objucOldAddress == null)
                objucOldAddress = (ucPermanentAddress)obj;
        }


        #endregion
        #region cmducAttachment

        public RelayCommand<object> cmducAttachment { get; private set; }
        /// <summary>
        /// Captures the attachment control and loads its document list for the business process
        /// right away. Documents for a particular card are loaded later through
        /// GetDocumentsByBPIdDocId.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj != null && objucAttachment == null)
            {
                objucAttachment = (ucAttachment)obj;
                objucAttachment.LoadDocuments(intBusinessProcessId);
            }

        }


        #endregion
        #region cmducFICInspection

        public RelayCommand<object> cmducRationCard { get; private set; }
        /// <summary>
        /// Captures the card control. Add, edit, save, cancel and validation read its rowRationCard
        /// and objdbmlAddressRow.
        /// </summary>
        private void oncmducRationCard(object obj)
        {
            if (obj != null && objucRationCard == null)
            {
                objucRationCard = (ucRationCard)obj;
            }
        }
        public RelayCommand<object> cmducFICInspection { get; private set; }
        /// <summary>
        /// Captures the inspection control. Its IsEnabledEdit is switched by rights and by workflow
        /// state after each load or status change.
        /// </summary>
        private void oncmducFICInspection(object obj)
        {
            if (obj != null && objucFICInspection == null)
            {
                objucFICInspection = (ucFICInspection)obj;
            }
        }

        #endregion
        #region cmducTrack

        public RelayCommand<object> cmducTrack { get; private set; }
        /// <summary>
        /// The track control's load starts the data chain: it fetches the stage list, and
        /// WorkFlowGetByBPIdCompleted then sets rights and loads any card waiting from navigation.
        /// The fetch happens only on the first capture.
        /// </summary>
        private void oncmducTrack(object obj)
        {
            if (obj != null && objucTrack == null)
            {
                objucTrack = (ucTrack)obj;
                isBusy = true;
                Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
            }
        }


        #endregion
        #region cmdRCTabItemChanged
        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }
        /// <summary>
        /// Reacts by tab Name, so the tab names used in the view must match these strings.
        /// </summary>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DXTabItem itmSelected = (DXTabItem)obj.NewSelectedItem;
                if (itmSelected.Name == "dxTabItmTrack")
                {
                    // The track tab loads the history for the held card's acknowledgement id.
                    // Nothing happens when no card is held or when the held result has no card
                    // rows.
                    if (objreturndbmlRationCard != null)
                        if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                            objucTrack.LoadData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                }
                if (objucRationCard != null && itmSelected.Name == "dxTabItmRationCard")
                {
                    objucRationCard.Focused();
                }
                if (objucPresentAddress != null && itmSelected.Name == "dxTabItmAddress")
                {
                    // In add mode, if the card tab's address has a district and the present
                    // address has none, the card tab's address is copied into a new row for the
                    // present address. Example: district 5 on the card tab and present district 0
                    // or null copies it; a present district of 7 is kept. The flag is raised only
                    // while the row is assigned.
                    if (IsAddHeader && objucRationCard.objdbmlAddressRow.DistrictId != null && objucRationCard.objdbmlAddressRow.DistrictId > 0 && (objucPresentAddress.objdbmlAddressRow.DistrictId == null || objucPresentAddress.objdbmlAddressRow.DistrictId == 0))
                    {
                        objucPresentAddress.blnIsSearchedAddress = true;
                        dbmlAddress objdbmlAddressRow = new dbmlAddress();
                        GeneralColl<dbmlAddress>.CopyObject(objucRationCard.objdbmlAddressRow, objdbmlAddressRow);
                        objucPresentAddress.objdbmlAddressRow = objdbmlAddressRow;
                        objucPresentAddress.blnIsSearchedAddress = false;
                    }
                    objucPresentAddress.Focused();
                }
                if (objucFICInspection != null && itmSelected.Name == "dxTabItmInspection")
                {
                    objucFICInspection.Focused();
                }
            }
        }
        #endregion

        #region cmdAdd

        /// <summary>
        /// All command properties below have private setters and are assigned in
        /// InitializeCommands. The view picks them up through the
        /// RaisePropertyChanged(string.Empty) in OnNavigatedTo.
        /// </summary>
        public ICommand cmdAdd { get; private set; }

        #endregion
        #region cmdEdit

        public ICommand cmdEdit { get; private set; }

        #endregion

        #region cmdDelete

        public ICommand cmdDelete { get; private set; }

        #endregion

        #region cmdSave

        public ICommand cmdSave { get; private set; }

        #endregion

        #region cmdSearch

        public ICommand cmdSearch { get; private set; }

        #endregion

        #region cmdCancel

        public ICommand cmdCancel { get; private set; }
        #endregion

        #region cmdAccept

        public ICommand cmdAccept { get; private set; }
        #endregion

        #region cmdChangeStatus

        public ICommand cmdChangeStatus { get; private set; }
        #endregion

        #region cmdSubmit

        public ICommand cmdSubmit { get; private set; }
        #endregion

        #region cmdClose

        public ICommand cmdClose { get; private set; }

        #endregion

        #region CloseCommand

        public ICommand CloseCommand { get; private set; }

        #endregion

        #region cmdGDLoadSearch
        /// <summary>
        /// Captures the search dialog when it loads.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        #endregion

        #region cmdMouseDoubleClickHOF

        public ICommand cmdMouseDoubleClickHOF { get; private set; }

        #endregion

        #region cmducSubmitWindow

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        #endregion

        #region cmdSubmitDoc

        public ICommand cmdSubmitDoc { get; private set; }

        #endregion

        #region cmducChangeStatusWindow

        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        #endregion

        #region cmdDocStatusChange

        public ICommand cmdDocStatusChange { get; private set; }

        #endregion
        #endregion

        /// <summary>
        /// Starts a new record. It needs first-stage rights for both the card tab and the address
        /// tab, read from the add rights list. That list is copied into the current rights so that
        /// checks made later in add mode use first-stage rights even after a card was viewed.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkViewForAdd;
                    // Clears rows and child state before the lookup data loads and the defaults
                    // below are written, so the defaults land on the new blank rows.
                    ClearAll();
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                    objucButtonControl.EnableDisableActions("add");
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    IsAddHeader = true;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = true;
                    objucPresentAddress.EnabledControl = true;
                    objucPermanentAddress.EnabledControl = true;
                    objucOldAddress.EnabledControl = true;
                    objucFICInspection.IsEnabledEdit = false;
                    // Attachments stay off until the record is saved. SetSavedRationCard enables
                    // them when the attachment rights allow.
                    objucAttachment.EnabledControl = false;
                    // The held result is dropped, so no later action reads a previously loaded
                    // card while the new one is unsaved.
                    objreturndbmlRationCard = null;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    // A blocking call to the server for the application date, so the date does not
                    // depend on the client clock.
                    AppDate = Agent.GetServerDate();
                    Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    // The member panel stays hidden until a save or a cancel makes it visible
                    // again.
                    objucRationCard.IsVisibleMemberPanel = Visibility.Hidden;

                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.blnIsEdit = true;
                    // The persist id is set to -1 on add, edit and cancel alike.
                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;

                    // The state fields of both the present address and the card tab's address
                    // default to the user's state from the client security info.
                    objucPresentAddress.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
                    objucPresentAddress.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
                    objucPresentAddress.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;
                    objucRationCard.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
                    objucRationCard.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
                    objucRationCard.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;

                    objucRationCard.Focused();
                    // The copy-address boxes are usable only in add or edit mode, and cancel turns
                    // them off again.
                    IsEnabledCopyAddressess = true;
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Edits the loaded card with the rights of its current stage. Each right unlocks only its
        /// own part: the card right unlocks the card tab, and the address right unlocks all three
        /// addresses and the copy boxes. Current values stay in place, because nothing is cleared.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (IsCardRCRights() || IsCardAddressRights())
                {
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                    IsAddHeader = false;
                    IsEditHeader = true;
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

                    objucButtonControl.EnableDisableActions("edit");
                    Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    objucRationCard.Focused();

                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Deletes by the acknowledgement id of the card row on screen, after confirmation.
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
                        // If the call itself throws, the catch turns off the busy flag, because
                        // RationCardDeleteCompleted will never run to do it.
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard.rowRationCard.AcknowledgementId.Value, RationCardDeleteCompleted);
                    }
                }
            }
            catch (Exception ex)
            { isBusy = false; ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Builds one payload: a list with the card row, a list with the present, permanent and old
        /// addresses in that order, and the header list. It then inserts in add mode or edits in
        /// edit mode, after validation and a Yes answer.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null && objucPresentAddress.objdbmlAddressRow != null)
                {
                    if (CheckValidate())
                    {
                        // A local that hides the field of the same name. The field is replaced
                        // only in the completion handlers, from the server's reply.
                        returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
                        ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                        ObservableCollection<dbmlAddress> objdbmlAddress = new ObservableCollection<dbmlAddress>();
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                        // The header and ids are stamped before the Yes/No prompt, so answering No
                        // still leaves those values set on the bound rows. In edit mode the header
                        // list is left as it was.
                        SetValueRCHeader();
                        // Both add and edit save the card with the open status.
                        SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());

                        objdbmlRationCardSelfView.Add(objucRationCard.rowRationCard);
                        objdbmlAddress.Add(objucPresentAddress.objdbmlAddressRow);
                        objdbmlAddress.Add(objucPermanentAddress.objdbmlAddressRow);
                        objdbmlAddress.Add(objucOldAddress.objdbmlAddressRow);

                        objreturndbmlRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;
                        objreturndbmlRationCard.objdbmlAddress = objdbmlAddress;
                        objreturndbmlRationCard.objdbmlRCHeader = objdbmlRCHeader;

                        // Neither a No answer nor an unset mode makes a service call.
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                        {
                            if (IsAddHeader)
                            {
                                isBusy = true;
                                AgentFIC.RationCardInsert(objreturndbmlRationCard, RationCardInsertCompleted);
                            }
                            else if (IsEditHeader)
                            {
                                // A copy of the first row of the held activity collection is
                                // changed and sent as the edit activity. Ids set to 0 make it a new
                                // record.
                                var rowEdit = new dbmlWorkFlowActivityView();
                                GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                                objdbmlWorkFlowActivityView.Add(rowEdit);
                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                                objreturndbmlRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;
                                isBusy = true;
                                AgentFIC.RationCardEdit(objreturndbmlRationCard, RationCardEditCompleted);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        private void oncmdSearch(object obj)
        {
            try
            {

                // Tells the search dialog which business process to search before it opens.
                objcwRationCardSearchView.BPId = intBusinessProcessId;
                ShowHOFSearchWindow(true);

            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// In add mode, clears the form and locks it. In edit mode, locks the form and copies the
        /// held server result back into the existing row objects, picking each address by its type
        /// id, so unsaved edits are discarded. Both modes then reset the edit flags, the persist
        /// ids, the member panel and the copy boxes.
        /// </summary>
        private void oncmdCancel(object obj)
        {

            try
            {
                if (IsAddHeader)
                {
                    ClearAll();
                    objucButtonControl.EnableDisableActions("addcancel");
                    CopyAddessChecked = false;
                    CopyAddessChecked2 = false;
                    CopyAddessChecked3 = false;
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = false;
                    objucPresentAddress.EnabledControl = false;
                    objucPermanentAddress.EnabledControl = false;
                    objucOldAddress.EnabledControl = false;
                }
                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = false;
                    objucPresentAddress.EnabledControl = false;
                    objucPermanentAddress.EnabledControl = false;
                    objucOldAddress.EnabledControl = false;

                    objucRationCard.blnIsSearchedRC = true;
                    objucPresentAddress.blnIsSearchedAddress = true;
                    // Copies into the existing row objects instead of replacing them, with the
                    // searched flags raised beforehand.
                    GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);
                }
                objucRationCard.blnIsEdit = false;
                objucPresentAddress.blnIsEdit = false;
                objucRationCard.intPersistId = -1;
                objucPresentAddress.intPersistId = -1;
                objucRationCard.IsVisibleMemberPanel = Visibility.Visible;
                IsEnabledCopyAddressess = false;
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Works on the first current activity row. An unassigned pending or revert-pending row is
        /// accepted: the row is edited to open and assigned to this user. An open row owned by this
        /// user is released: two new rows are inserted, an inactive release row and a new
        /// unassigned pending row. Any other state does nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewForInsert = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForOpen = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForPending = new dbmlWorkFlowActivityView();
                    // Both copies are taken from the current row before either branch runs. The
                    // accept branch uses only the first copy.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForOpen);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForPending);
                    // UserId 0 marks a row that no user holds. Only such rows can be accepted.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus()
                         || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()
                        )
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";
                            // The activity id is kept, so WorkFlowActivityEdit updates the current
                            // row. Its reply goes to WorkFlowActivityEditCompleted, not to the
                            // insert handler.
                            objdbmlWorkFlowActivityViewForOpen.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForOpen.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityViewForOpen.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityViewForOpen.Active = true;
                            objdbmlWorkFlowActivityViewForOpen.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForOpen);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewForInsert, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            // Ids set to 0 make both rows new records for WorkFlowActivityInsert.
                            objdbmlWorkFlowActivityViewForOpen.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForOpen.AuditId = 0;
                            objdbmlWorkFlowActivityViewForOpen.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForOpen.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityViewForOpen.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityViewForOpen.Active = false;
                            objdbmlWorkFlowActivityViewForOpen.UserId = SecurityInfoClient.UserId;


                            objdbmlWorkFlowActivityViewForPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewForPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewForPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewForPending.Active = true;
                            // The new pending row has no user, so any user with access can accept
                            // it again.
                            objdbmlWorkFlowActivityViewForPending.UserId = 0;

                            objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForOpen);
                            objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForPending);

                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewForInsert, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Opens the change-status window with the hold status list. The remark is cleared so that
        /// oncmdDocStatusChange demands a fresh one, and the first status is preselected.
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
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Opens the submit window after the card control's submit checks pass, plus the inspection
        /// control's checks when the card sits at an inspection stage. The action list depends on
        /// the current stage's type: create stages get the create list, approve and final stages
        /// get the approve list, and all others get the general list.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            int intPropId;
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    if (!objucRationCard.CheckSubmitValidation())
                    {
                        return;
                    }
                    if (IsInspectionWF)
                    {
                        if (!objucFICInspection.CheckSubmitValidation())
                        {
                            return;
                        }
                    }
                    // The current stage is found by matching the activity's WorkFlowId in the
                    // stage list. Its Sequence must be stored here, before ActionId is assigned
                    // below, because the ActionId setter runs BindWorkFlow, which reads
                    // intWFSequence.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    intPropId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    if (intPropId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (intPropId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intPropId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }
                    // WorkFlowId is reset before the action is set, so BindWorkFlow starts from an
                    // empty stage choice.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        private void oncmdClose(object obj)
        {
            try
            {
                // Only switches the buttons to their closed state. Form data and child controls
                // are left as they are.
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwRationCardSearchView == null)
                objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
        }
        /// <summary>
        /// Shows or hides the search dialog. Errors are reported through the common exception
        /// handler.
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
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Loads the card behind the row double-clicked in the search dialog. It acts only when the
        /// click hits a row and the focused row handle is not negative, which skips group and
        /// special rows.
        /// </summary>
        private void oncmdMouseDoubleClickHOF(object obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj as MouseButtonEventArgs;
                    var grid = e.Source as TableView;
                    var rowHandle = grid.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != GridControl.InvalidRowHandle)
                    {
                        if (grid.FocusedRowHandle >= 0)
                        {
                            var row = grid.FocusedRow;
                            // A data-service search gives rows from another thread inside a
                            // read-only proxy whose OriginalRow holds the entity; a search by
                            // number gives plain rows. Set1RCId is the card id sent to the fetch.
                            int? intSet1RCId = objcwRationCardSearchView.blnDataService ? (((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderView).Set1RCId : ((dbmlRCHeaderSearchView)row).Set1RCId;
                            // The dialog is hidden before the fetch. The catch also hides it, so
                            // an error never leaves it open.
                            ShowHOFSearchWindow(false);
                            isBusy = true;
                            // RationCardGetByRationCardIdCompleted then loads the card and its
                            // stage rights.
                            AgentFIC.RationCardGetByRationCardId(intSet1RCId.Value, RationCardGetByRationCardIdCompleted);
                        }
                    }
                }
            }
            catch (Exception ex) { ShowHOFSearchWindow(false); ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        private void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucSubmitWindow == null)
                objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
        }
        /// <summary>
        /// Shows or hides the submit window. It is hidden again by WorkFlowActivityInsertCompleted
        /// after a successful submit.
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
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Sends the submit chosen in the submit window. An action is required, and a revert also
        /// requires a chosen stage. Usually two new rows are inserted: an inactive row closing the
        /// current step with the chosen status and target stage, and an active unassigned pending
        /// row on the target stage. A reject at a card-instruction stage inserts only one active
        /// row owned by this user.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    // Example: a revert with no stage picked shows "Select WorkFlow"; a forward
                    // with a stage id, or any non-revert action, goes on.
                    if (!(ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0)))
                    {
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForOpen = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForPending = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForOpen);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForPending);

                        // The reject check looks up the current stage's type through the held
                        // activity's WorkFlowId in the stage list.
                        if (!(ActionId == CommonHardCodeFunctions.GetRejectStatus() && (objdbmlWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())))
                        {
                            objdbmlWorkFlowActivityViewForOpen.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForOpen.AuditId = 0;
                            objdbmlWorkFlowActivityViewForOpen.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForOpen.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewForOpen.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityViewForOpen.StatusPropertyId = (int)ActionId;
                            objdbmlWorkFlowActivityViewForOpen.Active = false;
                            objdbmlWorkFlowActivityViewForOpen.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForOpen.Remark = Remark;

                            objdbmlWorkFlowActivityViewForPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewForPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            // The pending row moves to the chosen stage, and StatusWorkflowId on
                            // both rows records that target. For example, forwarding from stage 10
                            // to stage 11 writes 11 in WorkFlowId and StatusWorkflowId here.
                            objdbmlWorkFlowActivityViewForPending.WorkFlowId = (int)WorkFlowId;
                            objdbmlWorkFlowActivityViewForPending.StatusWorkflowId = WorkFlowId;
                            // A revert leaves the pending row in the revert-pending status.
                            // oncmdAccept accepts rows in that status as well as in the plain
                            // pending status.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objdbmlWorkFlowActivityViewForPending.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objdbmlWorkFlowActivityViewForPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objdbmlWorkFlowActivityViewForPending.Active = true;
                            // PriorUserId records who submitted, and UserId 0 leaves the new step
                            // unassigned.
                            objdbmlWorkFlowActivityViewForPending.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForPending.UserId = 0;
                            objdbmlWorkFlowActivityViewForPending.Remark = Remark;

                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewForOpen);
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewForPending);
                        }
                        else
                        {
                            objdbmlWorkFlowActivityViewForOpen.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForOpen.AuditId = 0;
                            objdbmlWorkFlowActivityViewForOpen.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForOpen.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewForOpen.StatusPropertyId = (int)ActionId;
                            objdbmlWorkFlowActivityViewForOpen.Active = true;
                            objdbmlWorkFlowActivityViewForOpen.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForOpen.Remark = Remark;
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewForOpen);
                        }

                        strSubmitOperation = "submit";
                        isBusy = true;
                        AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                    }
                    else
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Captures the change-status window.
        /// </summary>
        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucChangeStatusWindow == null)
                objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
        }
        /// <summary>
        /// Shows or hides the change-status window. WorkFlowActivityInsertCompleted hides it after
        /// a successful status change.
        /// </summary>
        private void ShowChangeStatusWindow(bool blnShow)
        {
            try
            {

                if (blnShow)
                {
                    objucChangeStatusWindow.ShowHandlerDialog();
                }
                else
                {
                    objucChangeStatusWindow.HideHandlerDialog();
                }

            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Needs a non-blank remark. The held activity collection is changed in place and sent: its
        /// first row gets ids of 0, this office and user, the change-status activity and the
        /// remark. When HoldActionId is null or 0, the row keeps its current status.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {

                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewForInsert = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // After this assignment the insert list is the held collection itself, so the
                    // edits below also change the screen's current activity row before the server
                    // answers.
                    objdbmlWorkFlowActivityViewForInsert = this.objdbmlWorkFlowActivityView;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().StatusPropertyId = (int)HoldActionId;
                    }
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().Remark = HoldRemark;
                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewForInsert, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }

        /// <summary>
        /// Gathers every missing card field and present-address field into one message, one line
        /// each with its section prefix, and shows it once. Example: a missing district and tehsil
        /// give two "Ration Card Header -&gt;" lines and a false result. Only the present address
        /// is checked here; the permanent and old addresses are not.
        /// </summary>
        private bool CheckValidate()
        {
            bool blnIsValidate = true;
            string strValidationMsg = string.Empty;

            #region Rationcard Header
            if (objucRationCard.rowRationCard.DistrictId == null || (objucRationCard.rowRationCard.DistrictId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select District" + " \n";
            }
            if (objucRationCard.rowRationCard.TehsilId == null || (objucRationCard.rowRationCard.TehsilId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select Tehsil" + " \n";
            }
            if (objucRationCard.rowRationCard.VillageTownId == null || (objucRationCard.rowRationCard.VillageTownId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select Village / Town" + " \n";
            }
            if (objucRationCard.rowRationCard.ApplicantName == null || objucRationCard.rowRationCard.ApplicantName.Trim() == "")
            {
                strValidationMsg += "Ration Card Header -> " + "Applicant Name Required" + " \n";
            }
            if (objucRationCard.rowRationCard.ApplicantNameHindi == null || objucRationCard.rowRationCard.ApplicantNameHindi.Trim() == "")
            {
                strValidationMsg += "Ration Card Header -> " + "Applicant Name Hindi Required" + " \n";
            }
            // This field is compared against 0 only, unlike the null-or-0 checks around it.
            if (objucRationCard.rowRationCard.RCTypeMCId == 0)
            {
                strValidationMsg += "Ration Card Header -> " + "Select Ration Card Type" + " \n";
            }
            if (objucRationCard.rowRationCard.ResidentialTypeMCId == null || (objucRationCard.rowRationCard.ResidentialTypeMCId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select Residential Type" + " \n";
            }
            if (objucRationCard.rowRationCard.ReligionMCId == null || (objucRationCard.rowRationCard.ReligionMCId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select Religion" + " \n";
            }
            if (objucRationCard.rowRationCard.CastMCId == null || (objucRationCard.rowRationCard.CastMCId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select Cast" + " \n";
            }
            if (objucRationCard.rowRationCard.CategoryMCId == null || (objucRationCard.rowRationCard.CategoryMCId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select Category" + " \n";
            }
            if (objucRationCard.rowRationCard.RequestedFPSId == null || (objucRationCard.rowRationCard.RequestedFPSId == 0))
            {
                strValidationMsg += "Ration Card Header -> " + "Select FPS" + " \n";
            }
            #endregion

            #region Address
            if (objucPresentAddress.objdbmlAddressRow.Locality == null || objucPresentAddress.objdbmlAddressRow.Locality.Trim() == "")
            {
                strValidationMsg += "Address -> " + "Locality Required" + " \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.LocalityHindi == null || objucPresentAddress.objdbmlAddressRow.LocalityHindi.Trim() == "")
            {
                strValidationMsg += "Address -> " + "Locality Hindi Required" + " \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.DistrictId == null || (objucPresentAddress.objdbmlAddressRow.DistrictId == 0))
            {
                strValidationMsg += "Address -> " + "Select District" + " \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.TehsilId == null || (objucPresentAddress.objdbmlAddressRow.TehsilId == 0))
            {
                strValidationMsg += "Address -> " + "Select Tehsil" + " \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.VillageTownId == null || (objucPresentAddress.objdbmlAddressRow.VillageTownId == 0))
            {
                strValidationMsg += "Address -> " + "Select Village" + " \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.StateId == null || (objucPresentAddress.objdbmlAddressRow.StateId == 0))
            {
                strValidationMsg += "Address -> " + "Select State" + " \n";
            }
            #endregion

            if (strValidationMsg != null && strValidationMsg != "")
            {
                blnIsValidate = false;
                commonStatic.MessageBoxInformation(strValidationMsg);
            }
            return blnIsValidate;
        }
        /// <summary>
        /// Gives every child control fresh empty rows and clears the attachment list, track data
        /// and inspection data. This dereferences every captured control, so a control that has not
        /// loaded yet raises an error that the catch reports.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                IsInspectionWF = false;
                objucRationCard.rowRationCard = new dbmlRationCardSelfView();
                CopyAddessChecked = false;
                CopyAddessChecked2 = false;
                CopyAddessChecked3 = false;
                objucRationCard.objdbmlAddressRow = new dbmlAddress();
                objucPresentAddress.objdbmlAddressRow = new dbmlAddress();
                objucPermanentAddress.objdbmlAddressRow = new dbmlAddress();
                objucOldAddress.objdbmlAddressRow = new dbmlAddress();
                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
                objucFICInspection.objdbmlInspectionView = new dbmlInspectionView();
                objucFICInspection.objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                objucFICInspection.HOFNameEng = null;
                objucFICInspection.HOFNameHin = null;


            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        /// <summary>
        /// Loads the lookup data of the card and address controls. Callers guard it with
        /// IsLoadPreData so it runs once per instance.
        /// </summary>
        private void LoadPreRequiredData()
        {
            objucRationCard.LoadData();
            objucPresentAddress.LoadData();
            objucPermanentAddress.LoadData();
            objucOldAddress.LoadData();
        }
        /// <summary>
        /// In add mode, zeroes the card and address ids so the server creates new records, and
        /// gives each address its type id. Cancel and the load handlers later find each address by
        /// that type id. In both modes, stamps the given status, office, updating user and time.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            if (IsAddHeader)
            {
                objucRationCard.rowRationCard.RationCardId = 0; objucRationCard.rowRationCard.SetRCId = 1;
                objucRationCard.rowRationCard.BPId = intBusinessProcessId;
                objucRationCard.rowRationCard.LinkId = 0;
                objucRationCard.rowRationCard.SurrenderFrom = "New";
                objucRationCard.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCard.rowRationCard.CreateDate = DateTime.Now;
                // Present Address
                objucPresentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPresentAddress.objdbmlAddressRow.AddressId = 0;
                objucPresentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId();

                // Permanent Address
                objucPermanentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPermanentAddress.objdbmlAddressRow.AddressId = 0;
                objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPermanentAddressTypeId();
                // Old Address
                objucOldAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucOldAddress.objdbmlAddressRow.AddressId = 0;
                objucOldAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetOldAddressTypeId();

            }
            objucRationCard.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCard.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;
            objucRationCard.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCard.rowRationCard.UpdateDate = DateTime.Now;
        }
        /// <summary>
        /// Only in add mode, builds a new header list holding one header with zero acknowledgement
        /// number and zero Set1RCId, stamped with this office and user. In edit mode the existing
        /// header list is left as it is.
        /// </summary>
        private void SetValueRCHeader()
        {
            if (IsAddHeader)
            {
                this.objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                dbmlRCHeader objdbmlRCHeader = new dbmlRCHeader();
                objdbmlRCHeader.AcknowledgementNo = 0;
                objdbmlRCHeader.BPId = intBusinessProcessId;
                objdbmlRCHeader.OfficeId = SecurityInfoClient.OfficeId;
                objdbmlRCHeader.Set1RCId = 0;
                objdbmlRCHeader.CreateId = SecurityInfoClient.UserId;
                objdbmlRCHeader.CreateDate = DateTime.Now;
                objdbmlRCHeader.UpdateId = SecurityInfoClient.UserId;
                objdbmlRCHeader.UpdateDate = DateTime.Now;
                this.objdbmlRCHeader.Add(objdbmlRCHeader);
            }
        }
        /// <summary>
        /// Shows a just-saved card: locks the card and address controls, enables attachments when
        /// the rights allow, and copies the server's rows back into the controls. The RationCardId
        /// serves as the attachment DocId and as the document id for the workflow display. The copy
        /// runs only when the result holds cards, addresses and activities.
        /// </summary>
        private void SetSavedRationCard()
        {
            objucRationCard.blnIsSearchedRC = true;
            objucPresentAddress.blnIsSearchedAddress = true;
            objucRationCard.EnabledControl = false;
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;
            if (IsCardAttachmentRights())
            {
                objucAttachment.EnabledControl = true;
            }
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                int intBPId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                objucAttachment.DocId = intBPId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intBPId);
                objucRationCard.IsVisibleMemberPanel = Visibility.Visible;
                // Copies the server's card row, with its new ids, into the control's existing row
                // object.
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                // Each address is picked from the reply by its type id and copied into the
                // matching control's row.
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intBPId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;
            }
            // The buttons switch to the accept state whether or not the copy above ran.
            objucButtonControl.EnableDisableActions("accept");
        }
        /// <summary>
        /// Shows a fetched card read-only, then sets buttons and edit rights from the current
        /// activity row. Rules: owner and open enables attachments and inspection as rights allow,
        /// with Acceptsearch buttons; owner on hold gives holdchangestatus; owner in any other
        /// status gives submitsearch; an unassigned row gives Pendingsearch; another user's row
        /// gives Othersearch.
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }
            IsAddHeader = false;
            IsEditHeader = false;
            objucRationCard.EnabledControl = false;
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;
            objucRationCard.blnIsSearchedRC = true;
            objucPresentAddress.blnIsSearchedAddress = true;
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                int intBPId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                // Each address goes into a newly built row that is then assigned, unlike cancel,
                // which copies into the existing row objects.
                dbmlAddress objdbmlAddressRow = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objdbmlAddressRow);
                objucPresentAddress.objdbmlAddressRow = objdbmlAddressRow;

                dbmlAddress objdbmlAddressRow2 = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objdbmlAddressRow2);
                objucPermanentAddress.objdbmlAddressRow = objdbmlAddressRow2;

                dbmlAddress objdbmlAddressRow3 = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objdbmlAddressRow3);
                objucOldAddress.objdbmlAddressRow = objdbmlAddressRow3;

                objucAttachment.DocId = intBPId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intBPId);
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intBPId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;
                objucAttachment.EnabledControl = false;
                objucFICInspection.IsEnabledEdit = false;
                // Inspection data is loaded for every fetched card. Its editing stays off unless
                // the rules below turn it on.
                objucFICInspection.LoadInspectionData(intBPId, intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                // Current WorkFlow
                dbmlWorkFlow objCurrentWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId ==
                                                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                if (objCurrentWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                {
                    IsInspectionWF = true;
                }
                else
                {
                    IsInspectionWF = false;
                }
                #region set Enables as per workflow and activity
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights())
                        {
                            objucAttachment.EnabledControl = true;
                        }
                        if (objCurrentWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                        {
                            if (IsCardInspectionRights())
                            {
                                objucFICInspection.IsEnabledEdit = true;
                            }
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
        /// Resets rights after accept, release or a status change, using the new first activity
        /// row. When the stage is of the inspection type, inspection data is reloaded first. For an
        /// open row owned by this user, only editing is enabled, because the caller has already set
        /// the buttons.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            dbmlWorkFlow objdbmlWorkFlow =
                this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

            if (objdbmlWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
            {
                objucFICInspection.LoadInspectionData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId,
                                                      intBusinessProcessId,
                                                      objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
            }
            #region set Enables as per workflow and activity
            if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
            {
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                {
                    if (IsCardAttachmentRights())
                    {
                        objucAttachment.EnabledControl = true;
                    }
                    if (objdbmlWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                        if (IsCardInspectionRights())
                        {
                            objucFICInspection.IsEnabledEdit = true;
                        }
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                {
                    objucFICInspection.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    objucButtonControl.EnableDisableActions("holdchangestatus");
                }
                else
                {
                    objucFICInspection.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    objucButtonControl.EnableDisableActions("submitsearch");
                }
            }
            else
            {
                objucFICInspection.IsEnabledEdit = false;
                objucAttachment.EnabledControl = false;
            }
            #endregion
        }

        /// <summary>
        /// Builds the stage choices for the chosen action and preselects a stage. Example with
        /// stages at sequences 1, 2 and 3 and the card at 2: forward or approve offers 3; revert
        /// offers 1 and leaves the pick to the user; reject offers 2. At sequence 3, forward or
        /// approve offers only the current stage. Other actions leave the list unchanged.
        /// </summary>
        private void BindWorkFlow()
        {
            // Cleared on every call, so only the revert branch below can enable the stage picker.
            EnabledWF = false;
            if (objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0 && _ActionId != null)
            {
                // The last stage is the one with the highest Sequence. When the card is already
                // there, forward and approve stay on the current stage.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        // When no stage has the next sequence, the list is empty and WorkFlowId
                        // stays as it was.
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }

        #region InitializeCommands
        /// <summary>
        /// Creates every command the view binds to. OnNavigatedTo calls it on each visit and then
        /// raises a change notification for all properties so the bindings pick up the new objects.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                #region ButtonControlCommands
                cmdAdd = new DelegateCommand<object>(this.oncmdAdd);
                cmdEdit = new DelegateCommand<object>(this.oncmdEdit);
                cmdDelete = new DelegateCommand<object>(this.oncmdDelete);
                cmdSave = new DelegateCommand<object>(this.oncmdSave);
                cmdSearch = new DelegateCommand<object>(this.oncmdSearch);

                cmdCancel = new DelegateCommand<object>(this.oncmdCancel);
                cmdAccept = new DelegateCommand<object>(this.oncmdAccept);
                cmdChangeStatus = new DelegateCommand<object>(this.oncmdChangeStatus);
                cmdSubmit = new DelegateCommand<object>(this.oncmdSubmit);
                cmdClose = new DelegateCommand<object>(this.oncmdClose);

                this.cmducButtonControl = new RelayCommand<RoutedEventArgs>(this.oncmducButtonControl);
                this.cmducWorkFlow = new RelayCommand<RoutedEventArgs>(this.oncmducWorkFlow);
                this.cmducPresentAddress = new RelayCommand<object>(this.oncmducPresentAddress);

                this.cmducPermanentAddress = new RelayCommand<object>(this.oncmducPermanentAddress);
                this.cmducOldAddress = new RelayCommand<object>(this.oncmducOldAddress);
                this.cmducAttachment = new RelayCommand<object>(this.oncmducAttachment);

                this.cmdMouseDoubleClickHOF = new DelegateCommand<object>(this.oncmdMouseDoubleClickHOF);
                this.cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(this.oncmdGDLoadHOFSearch);

                this.cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(this.oncmducSubmitWindow);
                this.cmdSubmitDoc = new DelegateCommand<object>(this.oncmdSubmitDoc);

                this.cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(this.oncmducChangeStatusWindow);
                this.cmdDocStatusChange = new DelegateCommand<object>(this.oncmdDocStatusChange);
                #endregion
                this.cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(this.oncmdRCTabItemChanged);

                cmdCheckedPresentToPermanent = new DelegateCommand<object>(this.oncmdCheckedPresentToPermanent);
                cmdCheckedPresentToPrevious = new DelegateCommand<object>(this.oncmdCheckedPresentToPrevious);
                cmdCheckedPermanenetToPrevious = new DelegateCommand<object>(this.oncmdCheckedPermanenetToPrevious);
                this.cmducTrack = new RelayCommand<object>(this.oncmducTrack);
                this.cmducRationCard = new RelayCommand<object>(this.oncmducRationCard);
                this.cmducFICInspection = new RelayCommand<object>(this.oncmducFICInspection);
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }

        }
        #endregion

        /// <summary>
        /// Allows add only when the first-stage rights hold both the card tab element and the
        /// address tab element. A null list denies.
        /// </summary>
        private bool IsCardRightsForAdd()
        {// User Interface Rights
            bool isRights = false;
            if (objdbmlBPWFElementLinkViewForAdd != null)
            {
                if (objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0 &&
                    objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)
                {
                    isRights = true;
                }
            }
            return isRights;
        }
        /// <summary>
        /// IsCardRCRights and the checks after it look up one element id in the current stage's
        /// rights. A null list means no right.
        /// </summary>
        private bool IsCardRCRights()
        {// User Interface Rights
            bool isRights = false;
            if (objdbmlBPWFElementLinkView != null)
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0)
                {
                    isRights = true;
                }
            }
            return isRights;
        }
        private bool IsCardAddressRights()
        {// User Interface Rights
            bool isRights = false;
            if (objdbmlBPWFElementLinkView != null)
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)
                {
                    isRights = true;
                }
            }
            return isRights;
        }
        private bool IsCardAttachmentRights()
        {// User Interface Rights
            bool isRights = false;
            if (objdbmlBPWFElementLinkView != null)
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAttachmentTabId()).ToList().Count > 0)
                {
                    isRights = true;
                }
            }
            return isRights;
        }
        private bool IsCardInspectionRights()
        {// User Interface Rights
            bool isRights = false;
            if (objdbmlBPWFElementLinkView != null)
            {
                if (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshInspectionTabId()).ToList().Count > 0)
                {
                    isRights = true;
                }
            }
            return isRights;
        }

        #region CompletedCommands
        /// <summary>
        /// A StatusId of 1 counts as success. The returned result is stored in the field before
        /// SetSavedRationCard runs, because SetSavedRationCard reads it.
        /// </summary>
        private void RationCardInsertCompleted(object sender, RationCardInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;
                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    this.objreturndbmlRationCard = objreturndbmlRationCard;
                    SetSavedRationCard();
                    // The busy flag is cleared here before the message box, and again in finally
                    // for the failure path.
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
            finally { isBusy = false; }
        }

        /// <summary>
        /// Like the insert handler, except that the held result is replaced only when the currently
        /// held result has a card list. SetSavedRationCard then copies from whichever result is
        /// held.
        /// </summary>
        private void RationCardEditCompleted(object sender, RationCardEditCompletedEventArgs e)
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
                    }
                    SetSavedRationCard();
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
            finally { isBusy = false; }
        }

        /// <summary>
        /// On success, switches the buttons to the delete state and clears every control. The held
        /// card result is kept.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatus = e.Result;
                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
            finally { isBusy = false; }
        }

        /// <summary>
        /// Stores the fetched card, asks the rights service synchronously for the rights of the
        /// card's current stage, and then shows the card through SetSearchRationCard. Only the
        /// current rights are replaced; the first-stage rights kept for add are left alone.
        /// </summary>
        private void RationCardGetByRationCardIdCompleted(object sender, RationCardGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;
                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlRationCard = objreturndbmlRationCard;
                    if (this.objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }
                    // Runs even when the card has no activity rows, in which case the rights and
                    // buttons keep their earlier values.
                    SetSearchRationCard();
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Replaces the held activity rows with the server's rows and finishes the operation
        /// recorded in strSubmitOperation. Accept never gets here, because it goes through
        /// WorkFlowActivityEditCompleted, and any unknown operation does nothing.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                {
                                    // After a submit, the window closes, add and edit modes end,
                                    // every control is locked, and the workflow display is
                                    // refreshed from the new current row.
                                    ShowSubmitWindow(false);
                                    objucButtonControl.EnableDisableActions("submit");
                                    IsAddHeader = false;
                                    IsEditHeader = false;
                                    objucRationCard.EnabledControl = false;
                                    objucPresentAddress.EnabledControl = false;
                                    objucPermanentAddress.EnabledControl = false;
                                    objucOldAddress.EnabledControl = false;
                                    objucAttachment.EnabledControl = false;
                                    objucFICInspection.IsEnabledEdit = false;
                                    objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                    isBusy = false;
                                    commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                }
                                break;
                            case "changestatus":
                                {
                                    ShowChangeStatusWindow(false);
                                    // The new status picks between the hold and active button
                                    // states. Either way the edit rights are then recomputed.
                                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                                    {
                                        objucButtonControl.EnableDisableActions("holdchangestatus");
                                        SetRightsAfterChangeStatus();
                                    }
                                    else
                                    {
                                        objucButtonControl.EnableDisableActions("activechangestatus");
                                        SetRightsAfterChangeStatus();
                                    }

                                    isBusy = false;
                                    commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                                }
                                break;
                            case "release":
                                {
                                    // After a release, the workflow display shows the row returned
                                    // by the server, and rights are recomputed from it.
                                    objucButtonControl.EnableDisableActions("release");
                                    objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                                                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                                                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                                                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                    SetRightsAfterChangeStatus();
                                    isBusy = false;
                                    commonStatic.MessageBoxInformation("Application Released Successfully!");
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
            finally { isBusy = false; }
        }

        /// <summary>
        /// Finishes an accept: stores the returned activity rows, switches to the accept buttons,
        /// and refreshes the workflow display and rights when rows came back.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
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
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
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
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
            finally { isBusy = false; }
        }

        /// <summary>
        /// Stores the business process's stage list and takes its lowest-sequence stage as the
        /// first stage. For sequences 1, 2 and 3, that is the stage at 1. The first stage's rights
        /// go into both rights lists, so the buttons and add rights start from it.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;
                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence ==
                            objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }
                    // Once the stages are in, a card waiting from navigation is fetched. Stage
                    // lookups in SetSearchRationCard need this list.
                    isBusy = false;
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
            catch (Exception ex) { isBusy = false; ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
            finally { }
        }
        #endregion
    }
}
