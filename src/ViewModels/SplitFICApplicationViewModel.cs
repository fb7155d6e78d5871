/*
 * Holds the state behind a split form that shows two member lists side by side, with tabs for card
 * details, addresses, members, attachments, inspection and tracking, and a workflow action and
 * remark that are submitted with the record. Service agents, helper objects and references to the
 * hosted user controls and child windows are fields that the class's methods share. Most public
 * properties store their value and raise a change notification so the bound view refreshes.
 * Choosing a workflow action rebinds the workflow list, and the add command checks rights before
 * it clears the member photo and opens the active card search window.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Core;
using FICModule.ChildWindow;
using FICModule.Services;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using Microsoft.Win32;
using Common.SmartePDSService;
using System.Reflection;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using System.Windows.Ink;
using DevExpress.Xpf.Grid;
using System.Security;
using LodingWindow;
using System.Windows.Forms;
using Common.ServiceAgent.CommonWCFAgent;
using System.ServiceModel;
using System.Data.Services.Client;

namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
         #region Class variables

        /// <summary>
        /// Each view model instance creates its own master, FIC and common service agents through
        /// field initializers, so every method of this instance goes through the same three agent
        /// objects.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();
        FICWCFagent AgentFIC = new FICWCFagent();
        CommonWCFAgent AgentCommon = new CommonWCFAgent();

        /// <summary>
        /// Helper objects are created once per instance and shared by every method that needs them.
        /// </summary>
        Utility objUtility = new Utility();
        MemberDetailBAL objBAL = new MemberDetailBAL();
        /// <summary>
        /// These flags track whether a header is being added or edited, whether preloaded data
        /// should be used, and which workflow path applies. IsLoadPreData starts true and the other
        /// flags start false.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        bool IsLoadPreData = true;
        string strSubmitOperation = string.Empty;
        bool IsInspectionWF = false;
        bool IsMarkWF = false;

        /// <summary>
        /// Starts at zero and stays zero until some method assigns an acknowledgement number.
        /// </summary>
        int intNavAckNo = 0;

        /// <summary>
        /// Workflow type and card identifiers, plus temporary status and card results held between
        /// calls. They are unassigned until a method sets them, so ints read as zero and objects as
        /// null.
        /// </summary>
        int intWFTypeId;
        int intRCId;
        returndbmlStatus objreturndbmlStatusTemp;
        returndbmlRationCard objreturndbmlRationCard1Temp;

        // Backing fields of the command properties in
        // SplitFICApplicationViewModel.SubmitDocAndControls and .ControlsAndMemberMoves.
        private RelayCommand<RoutedEventArgs> _cmducButtonControl, _cmdLostFocus, _cmducWorkFlow;
        /// <summary>
        /// Backing fields for the user control commands that take an object parameter. The names
        /// pair with the user control fields declared below.
        /// </summary>
        private RelayCommand<object> _cmducRationCardDetail, _cmducRationCard2, _cmducMember2, _cmducPresentAddress2, _cmducPermanentAddress2, _cmducOldAddress2, _cmducAttachment2, _cmducFICInspection2, _cmducMemberAttachment, _cmducTrack;
        private RelayCommand<TabControlSelectionChangedEventArgs> _cmdRCTabItemChanged;
        private ICommand _cmdCheckedPresentToPermanent3, _cmdCheckedPresentToPrevious3, _cmdCheckedPermanenetToPrevious3, _cmdMouseDoubleClickMainMember, _cmdMouseDoubleClickSplitMember;

        #endregion Class variables
        #region Interactive Member
        /// <summary>
        /// Readonly, so it can only be assigned in the constructor. If that assignment throws, it
        /// stays null for the life of the instance.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Created by its field initializer, so it is ready before the constructor body runs.
        /// </summary>
        private readonly InteractionRequest<Notification> notificationInteractionRequest = new InteractionRequest<Notification>();

        /// <summary>Shows a notification to the user through the notification request.</summary>
        private void NotificationRequestRaise(Notification notification)
        {
            // The callback is empty, so nothing runs after the user dismisses the notification;
            // callers that need a follow-up must do it themselves.
            notificationInteractionRequest.Raise(notification, n => { });
        }
        #endregion Interactive Member

        #region ChildWindow
        /// <summary>
        /// References to the modal windows used for card search, submission and status change; each
        /// is null until something creates and assigns it.
        /// </summary>
        private FICModule.ChildWindow.cwActiveRationCardSearchView objcwActiveRationCardSearchView;
        private FICModule.ChildWindow.cwRationCardSearchView objcwRationCardSearchView;
        private Common.CustomControls.ucSubmitWindow objucSubmitWindow;
        private Common.CustomControls.ucChangeStatusWindow objucChangeStatusWindow;
        #endregion ChildWindow

        #region User Control

        /// <summary>
        /// References to the user controls hosted by the view. The old address control reuses the
        /// ucPermanentAddress type, so both address sections share one control class.
        /// </summary>
        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        ucRationCardDetail objucRationCardDetail;
        ucRationCard objucRationCard2;
        ucMember objucMember2;
        ucPresentAddress objucPresentAddress2;
        ucPermanentAddress objucPermanentAddress2;
        ucPermanentAddress objucOldAddress2;
        ucAttachment objucAttachment2;
        ucMemberAttachment objucMemberAttachment;
        ucFICInspection objucFICInspection2;
        ucTrack objucTrack;
        Common.CustomControls.ucReportViewerView objucReportViewerView;
        #endregion User Control

        /// <summary>
        /// Card component and card results plus workflow sequence, business process and SMS title
        /// values that are shared between methods.
        /// </summary>
        returndbmlRationCardComponent objreturndbmlRationCardComponent;
        returndbmlRationCard objreturndbmlRationCard;
        int intWFSequence, intBusinessProcessId;
        string strSMSTitle;

        #region BPWFELEMENTLINKVIEW
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// Plain property without change notification: assigning a new collection does not tell
        /// bindings to refresh.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }


        #endregion BPWFELEMENTLINKVIEW
        #region objdbmlBPWFElementLinkViewForAdd
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// Separate link-view collection kept for the add path; like the one above, its setter
        /// raises no notification.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }


        #endregion objdbmlBPWFElementLinkViewForAdd

        #region WorkFlow
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// Workflow rows held apart from dbmlLstWorkFlow, which is the notifying list used for
        /// selection.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }

        #endregion WorkFlow
        #region WorkFlowActivityView

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }

        #endregion WorkFlowActivityView

        #region objdbmlRCHeader
        /// <summary>
        /// Header rows; replacing the collection does not notify the view.
        /// </summary>
        private ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; }
        }


        #endregion objdbmlRCHeader

        #region objdbmlCard1MemberDetail
        /// <summary>
        /// Starts as an empty collection, never null, so bindings and loops work before any data
        /// loads. Replacing it raises a notification, and adding or removing items is reported by
        /// ObservableCollection itself.
        /// </summary>
        private ObservableCollection<dbmlMemberDetailView> _objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        public ObservableCollection<dbmlMemberDetailView> objdbmlCard1MemberDetail
        {
            get { return _objdbmlCard1MemberDetail; }
            set
            {
                _objdbmlCard1MemberDetail = value;
                this.RaisePropertyChanged("objdbmlCard1MemberDetail");
            }
        }

        #endregion objdbmlCard1MemberDetail

        #region objdbmlCard2MemberDetail
        /// <summary>
        /// Second member list, kept separate from the first so members can be held under two cards
        /// at once. It also starts empty.
        /// </summary>
        private ObservableCollection<dbmlMemberDetailView> _objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        public ObservableCollection<dbmlMemberDetailView> objdbmlCard2MemberDetail
        {
            get { return _objdbmlCard2MemberDetail; }
            set
            {
                _objdbmlCard2MemberDetail = value;
                this.RaisePropertyChanged("objdbmlCard2MemberDetail");
            }
        }

        #endregion objdbmlCard2MemberDetail

        #region dbmlworkflowcomboboxitem
        /// <summary>
        /// Starts empty and raises a notification when replaced, so a bound workflow selector
        /// refreshes when a new list is assigned.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                this._dbmlLstWorkFlow = value;
                this.RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }

        #endregion dbmlworkflowcomboboxitem

        #region ActivityStatus
        /// <summary>
        /// A List rather than an observable collection: the view only refreshes when the whole list
        /// is replaced, not when items are added to it.
        /// </summary>
        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                this._lstActivityStatus = value;
                this.RaisePropertyChanged("lstActivityStatus");
            }
        }
        #endregion ActivityStatus

        #region TabIndex

        /// <summary>
        /// Index of the selected tab, starting at zero. The add command resets it to zero so a new
        /// entry opens on the first tab.
        /// </summary>
        private int _intTabIndex = 0;
        public int intTabIndex
        {
            get { return _intTabIndex; }
            set
            {
                _intTabIndex = value;
                this.RaisePropertyChanged("intTabIndex");
            }
        }

        #endregion TabIndex

        #region isBusy
        /// <summary>
        /// Busy indicator flag bound by the view; setting it raises a notification at once.
        /// </summary>
        private bool _isBusy;
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                this.RaisePropertyChanged("isBusy");
            }
        }
        #endregion isBusy

        #region ViewTitle
        private string _ViewTitle = "";
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                this.RaisePropertyChanged("ViewTitle");
            }
        }

        #endregion ViewTitle

        #region Application Time
        /// <summary>
        /// Null until an application date is set; the nullable type lets the view show an empty
        /// date.
        /// </summary>
        private DateTime? _AppDate = null;
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set
            {
                this._AppDate = value;
                this.RaisePropertyChanged("AppDate");
            }
        }
        #endregion Application Time

        #region Date format
        /// <summary>
        /// Copies SecurityInfoClient.DateFormat once, when the instance is created, so a later
        /// change to that value does not reach this view model unless dateFormat is set again.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                this.RaisePropertyChanged("dateFormat");
            }
        }
        #endregion Date format

        #region AckNo
        /// <summary>
        /// Null means no acknowledgement number has been assigned yet.
        /// </summary>
        private int? _AckNo = null;
        public int? AckNo
        {
            get { return _AckNo; }
            set
            {
                _AckNo = value;
                this.RaisePropertyChanged("AckNo");
            }
        }

        #endregion AckNo

        #region RC Tab Enbaled True
        /// <summary>
        /// The tab enable flags all start true, so every tab is usable until code turns one off.
        /// </summary>
        private bool _IsEnabledRCTab = true;
        public bool IsEnabledRCTab
        {
            get { return _IsEnabledRCTab; }
            set
            {
                _IsEnabledRCTab = value;
                this.RaisePropertyChanged("IsEnabledRCTab");
            }
        }

        #endregion RC Tab Enabled True

        #region Address Tab Enabled True
        private bool _IsEnabledAddressTab = true;
        public bool IsEnabledAddressTab
        {
            get { return _IsEnabledAddressTab; }
            set
            {
                _IsEnabledAddressTab = value;
                this.RaisePropertyChanged("IsEnabledAddressTab");
            }
        }

        #endregion Address Tab Eanbled True

        #region Member Tab Enabled True
        private bool _IsEnabledMemberTab = true;
        public bool IsEnabledMemberTab
        {
            get { return _IsEnabledMemberTab; }
            set
            {
                _IsEnabledMemberTab = value;
                this.RaisePropertyChanged("IsEnabledMemberTab");
            }
        }

        #endregion Member Tab Eanbled True

        #region Attachment Tab Enbaled True
        private bool _IsEnabledAttachmentTab = true;
        public bool IsEnabledAttachmentTab
        {
            get { return _IsEnabledAttachmentTab; }
            set
            {
                _IsEnabledAttachmentTab = value;
                this.RaisePropertyChanged("IsEnabledAttachmentTab");
            }
        }

        #endregion Attachment Tab Enbaled True

        #region Inspection Tab Enabled True
        private bool _IsEnabledInspectionTab = true;
        public bool IsEnabledInspectionTab
        {
            get { return _IsEnabledInspectionTab; }
            set
            {
                _IsEnabledInspectionTab = value;
                this.RaisePropertyChanged("IsEnabledInspectionTab");
            }
        }

        #endregion Inspection Tab Enabled True

        #region Track Tab Enabled True
        private bool _IsEnabledTrackTab = true;
        public bool IsEnabledTrackTab
        {
            get { return _IsEnabledTrackTab; }
            set
            {
                _IsEnabledTrackTab = value;
                this.RaisePropertyChanged("IsEnabledTrackTab");
            }
        }

        #endregion TrackTab Enabled True

        #region Enabled Main Member Grid
        /// <summary>
        /// Both member grids start disabled and stay read-only until code sets these flags to true.
        /// </summary>
        private bool _IsEnabledMainMemberGrid = false;
        public bool IsEnabledMainMemberGrid       
        {
            get { return _IsEnabledMainMemberGrid; }
            set
            {
                _IsEnabledMainMemberGrid = value;
                this.RaisePropertyChanged("IsEnabledMainMemberGrid");
            }
        }

        #endregion Enabled Main Member Grid

        #region Enabled Split Member Grid
        private bool _IsEnabledSplitMemberGrid = false;
        public bool IsEnabledSplitMemberGrid
        {
            get { return _IsEnabledSplitMemberGrid; }
            set
            {
                _IsEnabledSplitMemberGrid = value;
                this.RaisePropertyChanged("IsEnabledSplitMemberGrid");
            }
        }

        #endregion Enabled Split Member Grid

        #region CopyAddress2
        /// <summary>
        /// Checkbox states for the three address copy options; all start unchecked.
        /// </summary>
        private bool _CopyAddess2Checked = false;
        public bool CopyAddess2Checked
        {
            get { return _CopyAddess2Checked; }
            set
            {
                _CopyAddess2Checked = value;
                this.RaisePropertyChanged("CopyAddess2Checked");
            }
        }


        #endregion CopyAddress2
        #region Copy Permanent
        private bool _CopyAddess2Checked2 = false;
        public bool CopyAddess2Checked2
        {
            get { return _CopyAddess2Checked2; }
            set
            {
                _CopyAddess2Checked2 = value;
                this.RaisePropertyChanged("CopyAddess2Checked2");
            }
        }


 #endregion Copy Permanent
        #region Copy Old Address
        private bool _CopyAddess2Checked3 = false;
        public bool CopyAddess2Checked3
        {
            get { return _CopyAddess2Checked3; }
            set
            {
                _CopyAddess2Checked3 = value;
                this.RaisePropertyChanged("CopyAddess2Checked3");
            }
        }


        #endregion Copy Old Address

        #region Check/UnCheck Copy Adress2 Present Address with Permanent Address Part4

        /// <summary>
        /// Starts false, so the copy address checkboxes are disabled until enabled in code.
        /// </summary>
        private bool _IsEnabledCopyAddressess2 = false;
        public bool IsEnabledCopyAddressess2
        {
            get { return _IsEnabledCopyAddressess2; }
            set
            {
                _IsEnabledCopyAddressess2 = value;
                this.RaisePropertyChanged("IsEnabledCopyAddressess2");
            }
        }

        #endregion

        #region ActionId
        /// <summary>
        /// Null means no action has been chosen.
        /// </summary>
        private int? _ActionId;
        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                // The field is stored before BindWorkFlow runs, so anything that reads ActionId
                // during the rebind already sees the new value. The notification is raised only
                // after BindWorkFlow returns.
                this._ActionId = value;
                // Runs on every assignment, even when the new value equals the old one.
                BindWorkFlow();
                this.RaisePropertyChanged("ActionId");
            }
        }

        #endregion ActionId

        #region WorkFlowId
        /// <summary>
        /// Unlike ActionId, setting this triggers no rebinding; it only notifies.
        /// </summary>
        private int? _WorkFlowId;
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set
            {
                this._WorkFlowId = value;
                this.RaisePropertyChanged("WorkFlowId");
            }
        }

        #endregion WorkFlowId

        #region Remark
        /// <summary>
        /// Starts as an empty string rather than null, so string operations on it don't need a null
        /// check.
        /// </summary>
        private string _Remark = string.Empty;
        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }


        #endregion Remark

        #region Enabled WF
        /// <summary>
        /// Workflow controls start disabled.
        /// </summary>
        private bool _EnabledWF = false;
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                this.RaisePropertyChanged("EnabledWF");
            }
        }

        #endregion EnabledWF

        #region HoldActionId
        /// <summary>
        /// Hold action and remark are kept apart from ActionId and Remark; setting HoldActionId
        /// does not call BindWorkFlow.
        /// </summary>
        private int? _HoldActionId;
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                this._HoldActionId = value;
                this.RaisePropertyChanged("HoldActionId");
            }
        }

        #endregion HoldActionId

        #region HoldRemark
        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set
            {
                _HoldRemark = value;
                this.RaisePropertyChanged("HoldRemark");
            }
        }
        #endregion HoldRemark

        #region confirmNavigation
        /// <summary>
        /// Plain field with no property wrapper, so changes to it raise no notification.
        /// </summary>
        private bool _confirmNavigation;




        #endregion confirmNavigation

        /// <summary>
        /// SMS and employee results shared between methods.
        /// </summary>
        returndbmlSMS objreturndbmlSMS;
        returndbmlEmployee objreturndbmlEmployee;

        /// <summary>
        /// Backing fields for the print button flags; both start false, so printing the
        /// acknowledgement or card is off at first.
        /// </summary>
        private bool _IsEnablebtnPrintACK = false;
        private bool _IsEnablebtnPrintRC = false;

        #region Button Command
        /// <summary>
        /// Setters are private, so the commands can only be assigned from inside this class, and
        /// each one is null until assigned.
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
        public ICommand CloseCommand { get; private set; }

        /// <summary>
        /// Each window-opening command is paired with a double-click command that takes the row
        /// picked in that window.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }
        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }

        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        public ICommand cmdSubmitDoc { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }

        #endregion Button Command

        #region Constructor

        /// <summary>
        /// The data service, event aggregator and region manager parameters are not stored here.
        /// The constructor only creates the navigation confirmation request.
        /// </summary>
        public SplitFICApplicationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
            }
            catch (Exception ex) { ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString()); }
        }
        #endregion Constructor

        #region Command Methods

        /// <summary>
        /// Handler for the add command; the parameter is not used.
        /// </summary>
        void oncmdAdd(object obj)
        {

            try
            {
               
          // Nothing else happens when the rights check fails, so the form and tab stay as they
          // were.
          if (IsCardRightsForAdd())
                {
                    // Printing the acknowledgement is turned off because the new entry has no
                    // acknowledgement yet.
                    IsEnablebtnPrintACK = false;
                    // objucMember2 must already be assigned here; while it is null this line
                    // throws, the catch below reports it, and the search window is not opened.
                    objucMember2.ClearMemberPhoto();
                    // Called with true; the remaining steps of the add flow start from the search
                    // window.
                    ShowActiveRCSearchWindow(true);
                    // Set last, after the search window has been asked to open, so the form
                    // returns to the first tab.
                    intTabIndex = 0;
                }

            }
            catch (Exception ex)
            {
                // Same reporting pattern as the constructor: the error is shown in a message box
                // and the command returns normally.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion Command Methods
    }
}
