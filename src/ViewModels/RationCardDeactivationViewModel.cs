/*
 * Drives a screen that builds ration-card deactivation requests, or reactivation requests for one
 * business process, and moves them through a staged workflow. Navigation supplies a business
 * process id, and the loaded event of the button control starts a chain that fetches the workflow
 * stages, the user's element rights and, optionally, a record opened from the dashboard. Card rows
 * are added, edited and deleted in ListRCDeactivationDetailView: only in memory while the header
 * is new, and through immediate service calls once it is saved. Submit, accept, release and
 * change-status build workflow activity rows and send them to the service. The completion
 * callbacks store the returned activity and recompute button and edit rights. Mode flags, the
 * current activity and strSubmitOperation are shared between handlers, so the order of calls
 * matters.
 */
using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Core.Commands;
using DevExpress.Xpf.Grid;
using FICModule.ChildWindow;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Events;
using FICModule.Services;


namespace FICModule.ViewModels
{
    /// <summary>
    /// Implements the Prism navigation interfaces. The region manager reuses this instance only for
    /// the business process it was opened with, and asks it before navigating away.
    /// </summary>
    public class RationCardDeactivationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {

        #region Constructior
        /// <summary>
        /// The injected services are not kept, and only the navigation interaction request is
        /// created here. Commands are built in InitializeCommands, which runs on every
        /// OnNavigatedTo, so command properties stay null until the first navigation.
        /// </summary>
        public RationCardDeactivationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                navigationInteractionRequest = new InteractionRequest<Confirmation>();

            }
            catch (System.Exception ex)
            {
                // Every handler in this class ends in the same catch, which passes the assembly,
                // class and method names with the exception message to the shared handler, so the
                // message box shows where the failure happened. The handler does not rethrow, so
                // the UI keeps running in whatever state the method reached.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

           #region Declaration

        /// <summary>
        /// Agent serves masters: server date, workflow stages, element rights, reason lists and SMS
        /// logs. AgentFIC serves the deactivation records and their detail rows, and AgentCommon
        /// inserts and edits workflow activity rows. Some calls return their result at once, and
        /// others take a completion callback that later runs the follow-up work.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();
        FICWCFagent AgentFIC = new FICWCFagent();
        CommonWCFAgent AgentCommon = new CommonWCFAgent();
        Utility objUtility = new Utility();
        /// <summary>
        /// Copied into the ZZReason display field of every detail row built by
        /// oncmdbtnAddRationCard. Nothing in this class assigns it, so its value comes from
        /// whatever writes this public field.
        /// </summary>
        public string ZZReasonName = string.Empty;
        /// <summary>
        /// DocId passed in by dashboard navigation and used as a deactivation id. When it is
        /// greater than zero, the record is loaded once the workflow stages are known, and
        /// GetRCDaetilForDashBoard then resets it to zero so the record is not loaded again.
        /// </summary>
        private int intNavAckNo = 0;
        /// <summary>
        /// These child windows and controls are captured from the OriginalSource of their
        /// loaded-event commands, and each is set only the first time. Until then they are null, so
        /// showing a window before its control has loaded throws, and the caller's catch handles
        /// it.
        /// </summary>
        private cwActiveRationCardSearchView objcwActiveRationCardSearchView;
        private cwDeactivationHistorySearchView objcwDeactivationHistorySearchView;
        private cwRationCardDeactivationSearch objcwRationCardDeactivationSearch;
        /// <summary>
        /// Workflow type of the current stage, read from the PropertyId of the matching
        /// objdbmlWorkFlow entry. oncmdSubmit, CheckSubmitDocValidate and SendSMSSubmitDoc each
        /// recompute it before use.
        /// </summary>
        int intWFTypeId = 0;
        private ucSubmitWindow objucSubmitWindow;
        private ucChangeStatusWindow objucChangeStatusWindow;
        private ucButtonControl objucButtonControl;
        private ucWorkFlow objucWorkFlow;
        /// <summary>
        /// Holds the last record returned by RCDeactivationGetByDeativationIdCompleted.
        /// SetSearchRationCard, cancel and the SMS code read it. Local variables with the same name
        /// in oncmdSave, oncmdbtnRationCardNo and oncmdbtnAddRationCard hide this field, so those
        /// methods do not change it.
        /// </summary>
        private returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation;
        /// <summary>
        /// Sequence number of the current stage, set in oncmdSubmit before ActionId is assigned,
        /// because the BindWorkFlow call inside the ActionId setter uses it to choose the next,
        /// earlier or same stage.
        /// </summary>
        int intWFSequence = 0;
        /// <summary>
        /// Parsed from the BusinessProcessId navigation parameter, and 0 when parsing fails. Every
        /// service call for workflow, rights and records on this screen is keyed by it.
        /// </summary>
        int intBusinessProcessId = 0;
        /// <summary>
        /// The process's SMSTitle from the business process list, inserted into the text of every
        /// SMS built in SMSInsert.
        /// </summary>
        private string strSMSTitle = string.Empty;
        /// <summary>
        /// True from oncmdAdd until DisableControl runs on save, cancel or load. While it is true,
        /// card rows stay in memory and oncmdSave inserts a new header.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        /// <summary>
        /// Set by oncmdEditRationCard when an existing row is loaded into the entry fields. It
        /// makes oncmdbtnAddRationCard replace that row instead of treating it as a duplicate, and
        /// it is cleared after the replace or when a grid row is picked while btnEditEnable is set.
        /// </summary>
        bool blnEdit = false;
        /// <summary>
        /// One-shot guard so LoadPreRequiredData runs only on the first SetSearchRationCard of this
        /// instance.
        /// </summary>
        bool IsLoadPreData = true;
        /// <summary>
        /// Stored before each asynchronous workflow insert, because WorkFlowActivityInsertCompleted
        /// is shared and switches on it (lower-cased) to pick the follow-up for submit, change
        /// status or release. Accept goes through WorkFlowActivityEditCompleted instead.
        /// </summary>
        string strSubmitOperation = string.Empty;
        private bool _isBusy;
        #endregion

        #region Properties

        /// <summary>
        /// Bound to the busy indicator. Handlers set it before service calls, and callbacks clear
        /// it again in their finally blocks, so a failed call does not leave the screen marked as
        /// busy.
        /// </summary>
        public bool isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; this.RaisePropertyChanged("isBusy"); }
        }

        private string _ViewTitle = "";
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

        /// <summary>
        /// Taken from SecurityInfoClient once, when the instance is created, so later changes there
        /// are not picked up.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; this.RaisePropertyChanged("dateFormat"); }
        }

        private int? _AckNo = null;
        public int? AckNo
        {
            get { return _AckNo; }
            set { _AckNo = value; this.RaisePropertyChanged("AckNo"); }
        }

        private bool _IsEnabledRCTab = true;
        public bool IsEnabledRCTab
        {
            get
            {
                return _IsEnabledRCTab;
            }
            set
            {
                _IsEnabledRCTab = value;
                this.RaisePropertyChanged("IsEnabledRCTab");
            }
        }

        private bool _IsEnabledAddressTab = true;
        public bool IsEnabledAddressTab
        {
            get
            {
                return _IsEnabledAddressTab;
            }
            set
            {
                _IsEnabledAddressTab = value;
                this.RaisePropertyChanged("IsEnabledAddressTab");
            }
        }
        private bool _IsEnabledAttachmentTab = true;
        public bool IsEnabledAttachmentTab
        {
            get
            {
                return _IsEnabledAttachmentTab;
            }
            set
            {
                _IsEnabledAttachmentTab = value;
                this.RaisePropertyChanged("IsEnabledAttachmentTab");
            }
        }
        private bool _IsEnabledTrackTab = true;
        public bool IsEnabledTrackTab
        {
            get
            {
                return _IsEnabledTrackTab;
            }
            set
            {
                _IsEnabledTrackTab = value;
                this.RaisePropertyChanged("IsEnabledTrackTab");
            }
        }

        /// <summary>
        /// Enables the reason and remark inputs of the entry row. It turns on after a card lookup
        /// succeeds or an existing row is picked for editing, and off once the row is added.
        /// </summary>
        private bool _EnabledControl = false;
        public bool EnabledControl
        {
            get
            {
                return _EnabledControl;
            }
            set
            {
                _EnabledControl = value;
                this.RaisePropertyChanged("EnabledControl");
            }
        }

        /// <summary>
        /// When true, selecting a grid row resets the entry row (see the
        /// RCDeactivationDetailViewROW setter). It is set after a row is added in add mode, or for
        /// the owner of an open record who has create rights.
        /// </summary>
        private bool _btnEditEnable = false;
        public bool btnEditEnable
        {
            get
            {
                return _btnEditEnable;
            }
            set
            {
                _btnEditEnable = value;
                this.RaisePropertyChanged("btnEditEnable");
            }
        }

        /// <summary>
        /// Enables the ration card number input. It is locked while an existing row is being
        /// edited, so the card identity used to find the row cannot change.
        /// </summary>
        private bool _EnabledControlRC = false;
        public bool EnabledControlRC
        {
            get
            {
                return _EnabledControlRC;
            }
            set
            {
                _EnabledControlRC = value;
                this.RaisePropertyChanged("EnabledControlRC");
            }
        }

        /// <summary>
        /// Caption of the row button: "Save" while an existing row is being edited and "Add"
        /// otherwise. The same command handles both cases, because it checks blnEdit.
        /// </summary>
        private string _btnCaption = "Add";
        public string btnCaption
        {
            get
            {
                return _btnCaption;
            }
            set
            {
                _btnCaption = value;
                this.RaisePropertyChanged("btnCaption");
            }
        }
        /// <summary>
        /// BPWiseVisibility collapses these for the reactivation process, and no code in this class
        /// makes them visible again.
        /// </summary>
        private Visibility _IsVisibleBtnRefresh = Visibility.Visible;
        public Visibility IsVisibleBtnRefresh
        {
            get { return _IsVisibleBtnRefresh; }
            set { _IsVisibleBtnRefresh = value; this.RaisePropertyChanged("IsVisibleBtnRefresh"); }


        }

        private Visibility _IsVisibleBtnAdd = Visibility.Visible;
        public Visibility IsVisibleBtnAdd
        {
            get { return _IsVisibleBtnAdd; }
            set { _IsVisibleBtnAdd = value; this.RaisePropertyChanged("IsVisibleBtnAdd"); }


        }
        private Visibility _IsvisibleGrdRationCard = Visibility.Visible;
        public Visibility IsvisibleGrdRationCard
        {
            get { return _IsvisibleGrdRationCard; }
            set { _IsvisibleGrdRationCard = value; this.RaisePropertyChanged("IsvisibleGrdRationCard"); }


        }
        private string _strCaptionName = "निष्क्रिय कारण / Deactivation Reason";
        public string strCaptionName
        {
            get { return _strCaptionName; }
            set { _strCaptionName = value; this.RaisePropertyChanged("strCaptionName"); }
        }


        /// <summary>
        /// The setter runs BindWorkFlow before raising the change, so the target stage list and
        /// WorkFlowId already match the new action when the submit dialog sees the update.
        /// oncmdSubmit assigns it last, after intWFSequence is known.
        /// </summary>
        private int? _ActionId = null;
        public int? ActionId
        {
            get
            {
                return _ActionId;
            }
            set
            {
                _ActionId = value;
                BindWorkFlow();
                this.RaisePropertyChanged("ActionId");
            }
        }

        /// <summary>
        /// Target stage sent as StatusWorkflowId on submit. BindWorkFlow fills it for forward,
        /// approve and reject. It is cleared for revert, where the user must choose one, and
        /// oncmdSubmitDoc refuses a revert without it.
        /// </summary>
        private int? _WorkFlowId = null;
        public int? WorkFlowId
        {
            get
            {
                return _WorkFlowId;
            }
            set
            {
                _WorkFlowId = value;
                this.RaisePropertyChanged("WorkFlowId");
            }
        }

        private string _Remark = string.Empty;
        public string Remark
        {
            get
            {
                return _Remark;
            }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }

        /// <summary>
        /// Lets the user choose a target stage. BindWorkFlow resets it to false and turns it on
        /// only for revert, where several earlier stages can be chosen.
        /// </summary>
        private bool _EnabledWF = false;
        public bool EnabledWF
        {
            get
            {
                return _EnabledWF;
            }
            set
            {
                _EnabledWF = value;
                this.RaisePropertyChanged("EnabledWF");
            }
        }
        /// <summary>
        /// Status chosen in the change-status window. oncmdChangeStatus preselects the first hold
        /// status, and when it is null or 0 oncmdDocStatusChange keeps the activity's existing
        /// status.
        /// </summary>
        private int? _HoldActionId = null;
        public int? HoldActionId
        {
            get
            {
                return _HoldActionId;
            }
            set
            {
                _HoldActionId = value;
                this.RaisePropertyChanged("HoldActionId");
            }
        }

        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get
            {
                return _HoldRemark;
            }
            set
            {
                _HoldRemark = value;
                this.RaisePropertyChanged("HoldRemark");
            }
        }



        /// <summary>
        /// Element rights of the current user for the stage on screen. The record load and activity
        /// callbacks replace it, IsCardCreateRights reads it, and its setter raises no change
        /// notification.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        public System.Collections.ObjectModel.ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get
            {
                return _objdbmlBPWFElementLinkView;
            }
            set
            {
                _objdbmlBPWFElementLinkView = value;
            }
        }

        /// <summary>
        /// Element rights captured once, for the first workflow stage, when the page loads. Loading
        /// a record at a later stage does not replace them, so IsCardRightsForAdd judges Add
        /// against the starting stage.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        public System.Collections.ObjectModel.ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get
            {
                return _objdbmlBPWFElementLinkViewForAdd;
            }
            set
            {
                _objdbmlBPWFElementLinkViewForAdd = value;
            }
        }

        /// <summary>
        /// All stages of the business process, each with a Sequence and a type in PropertyId. They
        /// are loaded once by WorkFlowGetByBPIdCompleted, and stage lookups fail until then.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        public System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get
            {
                return _objdbmlWorkFlow;
            }
            set
            {
                _objdbmlWorkFlow = value;
            }
        }

        /// <summary>
        /// Current workflow activity of the open record. Every reader uses only its first element,
        /// for WorkFlowId, StatusPropertyId, UserId and DocId. A UserId of 0 marks an activity that
        /// no user has taken yet.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        public System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get
            {
                return _objdbmlWorkFlowActivityView;
            }
            set
            {
                _objdbmlWorkFlowActivityView = value;
            }
        }

        /// <summary>
        /// Stages offered in the submit dialog, rebuilt by BindWorkFlow each time ActionId changes.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow>();
        public System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set { _dbmlLstWorkFlow = value; this.RaisePropertyChanged("dbmlLstWorkFlow"); }
        }


        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set { _lstActivityStatus = value; this.RaisePropertyChanged("lstActivityStatus"); }
        }

        /// <summary>
        /// Card rows shown in the grid. Rows with DeactivationId 0 have not been saved yet, and
        /// delete and edit use that to choose between in-memory and service operations.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView> _objdbmlRCDeactivationDetailView = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView>();
        public System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView> ListRCDeactivationDetailView
        {
            get
            {
                return _objdbmlRCDeactivationDetailView;
            }
            set
            {
                _objdbmlRCDeactivationDetailView = value;
                this.RaisePropertyChanged("ListRCDeactivationDetailView");
            }
        }

        /// <summary>
        /// Entry row bound to the input fields. oncmdbtnAddRationCard copies it into a new object,
        /// so later edits here do not change rows already in the grid.
        /// </summary>
        private dbmlRCDeactivationDetailView _rowdbmlRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
        public dbmlRCDeactivationDetailView rowRCDeactivationDetailView
        {
            get { return _rowdbmlRCDeactivationDetailView; }
            set { _rowdbmlRCDeactivationDetailView = value; this.RaisePropertyChanged("rowRCDeactivationDetailView"); }
        }

        /// <summary>
        /// Row selected in the grid. The setter raises no change notification. When btnEditEnable
        /// is set, picking a row discards any half-entered row, ends edit mode and unlocks the card
        /// number input, so changing the selection cancels an edit in progress.
        /// </summary>
        private dbmlRCDeactivationDetailView _rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
        public dbmlRCDeactivationDetailView RCDeactivationDetailViewROW
        {
            get { return _rowRCDeactivationDetailView; }
            set { 
                _rowRCDeactivationDetailView = value;
                if (RCDeactivationDetailViewROW != null)
                {
                    if (btnEditEnable)
                    {
                        blnEdit = false;
                        rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                        EnabledControl = false;
                        EnabledControlRC = true;
                        btnCaption = "Add";
                    }
                }
            }
        }


        /// <summary>
        /// Header of the record on screen. SetValueRationCard fills it in place and puts this same
        /// instance into objdbmlRCDeactivation.
        /// </summary>
        private dbmlRCDeactivation _rowdbmlRCDeactivation = new dbmlRCDeactivation();
        public dbmlRCDeactivation rowRCDeactivation
        {
            get { return _rowdbmlRCDeactivation; }
            set { _rowdbmlRCDeactivation = value; }
        }


        /// <summary>
        /// Collection of headers sent to the service on save. SetValueRationCard rebuilds it with
        /// exactly one header.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivation> _objdbmlRCDeactivation = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivation>();
        public System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivation> objdbmlRCDeactivation
        {
            get
            {
                return _objdbmlRCDeactivation;
            }
            set
            {
                _objdbmlRCDeactivation = value;
            }
        }
        #endregion

        #region Command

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
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }
        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdGDLoadRCDeactivationSearch { get; private set; }
        public ICommand cmdMouseDoubleClickRCDeactivationSearch { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        public ICommand cmdSubmitDoc { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }

        /// <summary>
        /// Clears the form and resets the mode flags before IsAddHeader is set to true, because
        /// DisableControl would clear that flag again. AppDate is set last, because ClearAll nulls
        /// it. The workflow control is pointed back at the process with no document.
        /// </summary>
        void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    ClearAll();
                    DisableControl();
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    EnabledControlRC = true;
                    IsAddHeader = true;
                    AppDate = Agent.GetServerDate();
                }

            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        void oncmdEdit(object obj)
        {
            try
            {

            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        void oncmdDelete(object obj)
        {
            try
            {

            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// An empty card list aborts the save, and the form is reset to a fresh, dated entry.
        /// </summary>
        void oncmdSave(object obj)
        {
            try
            {
                if (ListRCDeactivationDetailView == null || ListRCDeactivationDetailView.Count == 0)
                {
                    commonStatic.MessageBoxInformation("No card selected .");
                    ClearAll();
                    AppDate = Agent.GetServerDate();
                    return;
                }

                returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation = new returndbmlRationCardDeactivation();
                System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView> objdbmlRCDeactivationDetailView = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView>();
                System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationView> objdbmlRCDeactivationView = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationView>();
                System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewForInsert = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView>();


                // Builds the header with the open status before the confirmation prompt, so the
                // header is prepared even when the user then declines.
                SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());
                objreturndbmlRationCardDeactivation.objdbmlRCDeactivation = objdbmlRCDeactivation;
                objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView = ListRCDeactivationDetailView;

                if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                {
                    if (IsAddHeader)
                    {
                        isBusy = true;

                        // Insert
                        returndbmlRationCardDeactivation objreturn = AgentFIC.RCDeactivationInsert(objreturndbmlRationCardDeactivation);
                        if (objreturn != null && objreturn.objdbmlStatus.StatusId == 1)
                        {
                            int DeactivationId = objreturn.objdbmlPKTable.PKTableId;
                            objucButtonControl.EnableDisableActions("save");
                            AgentFIC.RCDeactivationGetByDeativationId(DeactivationId, RCDeactivationGetByDeativationIdCompleted);

                            isBusy = false;
                            commonStatic.MessageBoxInformation("Data Saved Successfully!");

                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                        }
                    }
                    else if (IsEditHeader)
                    {
                        var rowEdit = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                        objdbmlWorkFlowActivityViewForInsert.Add(rowEdit);
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().WorkFlowActivityId = 0;
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().AuditId = 0;
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().Active = true;
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                        objreturndbmlRationCardDeactivation.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViewForInsert;
                    }
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// The business process id is given to the search window before it opens, so the search
        /// runs for this process.
        /// </summary>
        void oncmdSearch(object obj)
        {
            try
            {
                objcwRationCardDeactivationSearch.intBusinessProcessId = intBusinessProcessId;
                ShowRCDeactivationSearchWindow(true);
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Cancelling a new header throws away its in-memory rows and puts the buttons back to
        /// their state before Add.
        /// </summary>
        void oncmdCancel(object obj)
        {
            try
            {
                if (IsAddHeader)
                {
                    ClearAll();
                    DisableControl();
                    objucButtonControl.EnableDisableActions("addcancel");

                }
                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    DisableControl();

                    // Search
                    int DeactivationId = Convert.ToInt32(objreturndbmlRationCardDeactivation.objdbmlRCDeactivation.FirstOrDefault().DeactivationId);
                    AgentFIC.RCDeactivationGetByDeativationId(DeactivationId, RCDeactivationGetByDeativationIdCompleted);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Acts only on the current activity, and both copies start as exact copies of it. An
        /// unassigned pending or revert-pending activity is claimed: the copy keeps its
        /// WorkFlowActivityId and is sent as an edit, with the open status and the current user. An
        /// open activity owned by the current user is released. Any other state does nothing.
        /// </summary>
        void oncmdAccept(object obj)
        {
            try
            {
                System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewForInsert = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {

                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForInsertPending = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForInsertOpen = new dbmlWorkFlowActivityView();

                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForInsertPending);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForInsertOpen);
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus()
                        || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";
                            objdbmlWorkFlowActivityViewForInsertPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForInsertPending.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityViewForInsertPending.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityViewForInsertPending.Active = true;
                            objdbmlWorkFlowActivityViewForInsertPending.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForInsertPending);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityViewForInsert, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            // A release inserts two new rows, with their ids and audit ids zeroed:
                            // an inactive row that records the release, and an active pending row
                            // with UserId 0. The pending row puts the document back where any user
                            // can accept it.
                            strSubmitOperation = "release";
                            objdbmlWorkFlowActivityViewForInsertPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForInsertPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewForInsertPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForInsertPending.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityViewForInsertPending.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityViewForInsertPending.Active = false;
                            objdbmlWorkFlowActivityViewForInsertPending.UserId = SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityViewForInsertOpen.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewForInsertOpen.AuditId = 0;
                            objdbmlWorkFlowActivityViewForInsertOpen.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewForInsertOpen.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewForInsertOpen.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewForInsertOpen.Active = true;
                            objdbmlWorkFlowActivityViewForInsertOpen.UserId = 0;

                            objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForInsertPending);
                            objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForInsertOpen);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewForInsert, WorkFlowActivityInsertCompleted);
                        }
                    }




                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Loads the hold status list, preselects its first entry and clears the remark before the
        /// window opens, so stale input from an earlier use does not appear.
        /// </summary>
        void oncmdChangeStatus(object obj)
        {
            try
            {
                lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldRemark = null;
                HoldActionId = lstActivityStatus.FirstOrDefault().StatusId;
                ShowChangeStatusWindow(true);
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Finds the current stage in objdbmlWorkFlow to get its sequence and type, and the type
        /// picks which action list is offered. WorkFlowId and Remark are cleared, and ActionId is
        /// set last so that BindWorkFlow uses the new sequence. Example: the current stage has
        /// sequence 2 and the first action is forward, so stages with sequence 3 are offered and
        /// the first one is preselected.
        /// </summary>
        void oncmdSubmit(object obj)
        {
            try
            {

                if (objdbmlWorkFlowActivityView != null)
                {
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (intWFTypeId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intWFTypeId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();

                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }


                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// Keeps the search window that raised the loaded event, and only the first one.
        /// </summary>
        void oncmdGDLoadRCDeactivationSearch(RoutedEventArgs obj)
        {
            if (obj != null)
                if (objcwRationCardDeactivationSearch == null) objcwRationCardDeactivationSearch = (cwRationCardDeactivationSearch)obj.OriginalSource;


        }

        void ShowRCDeactivationSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwRationCardDeactivationSearch.ShowHandlerDialog();
                }
                else
                {
                    objcwRationCardDeactivationSearch.HideHandlerDialog();

                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// The row handle check ignores clicks that do not land on a data row. The grid delivers
        /// rows through a thread-safe proxy, so OriginalRow is read to get the data service entity
        /// and its DeactivationId. The record is loaded asynchronously and the window closes at
        /// once. A failure also closes the window.
        /// </summary>
        void oncmdMouseDoubleClickRCDeactivationSearch(MouseButtonEventArgs obj)
        {
            int RowHandle;
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj as MouseButtonEventArgs;
                    TableView view = e.Source as TableView;
                    RowHandle = view.GetRowHandleByMouseEventArgs(e);
                    if (RowHandle != GridControl.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {

                            object row = view.FocusedRow;
                            Common.WCFDataServiceRefrence.edmxRCDeactivationView DataRow = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row).OriginalRow as Common.WCFDataServiceRefrence.edmxRCDeactivationView;
                            int DeactivationId = DataRow.DeactivationId;
                            AgentFIC.RCDeactivationGetByDeativationId(DeactivationId, RCDeactivationGetByDeativationIdCompleted);

                            ShowRCDeactivationSearchWindow(false);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ShowRCDeactivationSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null)
                if (objucSubmitWindow == null) objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;


        }

        void ShowSubmitWindow(bool blnShow)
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
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// An action is required, and a revert also needs a target stage. CheckSubmitDocValidate
        /// can still stop the submit with a message.
        /// </summary>
        void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    if (CheckSubmitDocValidate())
                    {
                        if ((ActionId == CommonHardCodeFunctions.GetRevertStatus()) && (WorkFlowId == null || WorkFlowId == 0))
                        {
                            commonStatic.MessageBoxInformation("Select WorkFlow");
                        }
                        else
                        {

                            System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewForInsert = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView>();
                            dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForInsertSubmit = new dbmlWorkFlowActivityView();
                            dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewForInsertPending = new dbmlWorkFlowActivityView();
                            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForInsertSubmit);
                            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewForInsertPending);

                            // Two rows are written when the action is revert, or when it is not
                            // reject, the current stage is not of the card-instruction type and
                            // the current stage is not the one with the highest sequence.
                            // Otherwise only one row is written. Example: with stages 1 to 3,
                            // forwarding from stage 2 writes two rows, and forwarding from stage 3
                            // writes one.
                            if ((ActionId != CommonHardCodeFunctions.GetRejectStatus()
                                    && objdbmlWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()
                                    && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                                || (ActionId == CommonHardCodeFunctions.GetRevertStatus()))
                            {
                                // The inactive submit row closes the current step, recording the
                                // chosen action as its status and the target stage as
                                // StatusWorkflowId.
                                objdbmlWorkFlowActivityViewForInsertSubmit.WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityViewForInsertSubmit.AuditId = 0;
                                objdbmlWorkFlowActivityViewForInsertSubmit.OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityViewForInsertSubmit.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                objdbmlWorkFlowActivityViewForInsertSubmit.StatusWorkflowId = WorkFlowId;
                                objdbmlWorkFlowActivityViewForInsertSubmit.StatusPropertyId = ActionId.Value;
                                objdbmlWorkFlowActivityViewForInsertSubmit.Active = false;
                                objdbmlWorkFlowActivityViewForInsertSubmit.UserId = SecurityInfoClient.UserId;
                                objdbmlWorkFlowActivityViewForInsertSubmit.Remark = Remark;

                                // The active pending row opens the step at the target stage, with
                                // UserId 0 so that any user there can accept it and PriorUserId
                                // recording who sent it. A revert gets the revert-pending status,
                                // which oncmdAccept also treats as claimable.
                                objdbmlWorkFlowActivityViewForInsertPending.WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityViewForInsertPending.AuditId = 0;
                                objdbmlWorkFlowActivityViewForInsertPending.OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityViewForInsertPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                                objdbmlWorkFlowActivityViewForInsertPending.WorkFlowId = WorkFlowId.Value;
                                objdbmlWorkFlowActivityViewForInsertPending.StatusWorkflowId = WorkFlowId;
                                if ((ActionId == CommonHardCodeFunctions.GetRevertStatus()))
                                {
                                    objdbmlWorkFlowActivityViewForInsertPending.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                                }
                                else
                                {
                                    objdbmlWorkFlowActivityViewForInsertPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                                }
                                objdbmlWorkFlowActivityViewForInsertPending.Active = true;
                                objdbmlWorkFlowActivityViewForInsertPending.PriorUserId = SecurityInfoClient.UserId;
                                objdbmlWorkFlowActivityViewForInsertPending.UserId = 0;
                                objdbmlWorkFlowActivityViewForInsertPending.Remark = Remark;

                                objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForInsertSubmit);
                                objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForInsertPending);
                            }
                            else
                            {
                                // Reject, the last stage and card-instruction stages write a
                                // single active row whose status is the action, and no target
                                // stage is set.
                                objdbmlWorkFlowActivityViewForInsertSubmit.WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityViewForInsertSubmit.AuditId = 0;
                                objdbmlWorkFlowActivityViewForInsertSubmit.OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityViewForInsertSubmit.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                objdbmlWorkFlowActivityViewForInsertSubmit.StatusPropertyId = ActionId.Value;
                                objdbmlWorkFlowActivityViewForInsertSubmit.Active = true;
                                objdbmlWorkFlowActivityViewForInsertSubmit.UserId = SecurityInfoClient.UserId;
                                objdbmlWorkFlowActivityViewForInsertSubmit.Remark = Remark;


                                objdbmlWorkFlowActivityViewForInsert.Add(objdbmlWorkFlowActivityViewForInsertSubmit);
                            }
                            // Runs before the insert is sent, so the SMS choice is made from the
                            // current activity's stage, not the updated one.
                            SendSMSSubmitDoc();
                            strSubmitOperation = "submit";
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewForInsert, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null)
                if (objucChangeStatusWindow == null) objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;


        }

        void ShowChangeStatusWindow(bool blnShow)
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
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// A remark is required, and whitespace alone is rejected.
        /// </summary>
        void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewForInsert = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlowActivityView>();
                    // The current activity collection itself is changed here, not a copy, so
                    // objdbmlWorkFlowActivityView already shows the new values before the service
                    // answers. Its id and audit id are zeroed so the row is inserted as a new
                    // activity.
                    objdbmlWorkFlowActivityViewForInsert = objdbmlWorkFlowActivityView;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityViewForInsert.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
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
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        /// <summary>
        /// The first load of the button control starts the page-load chain: the workflow stages are
        /// fetched, and their callback then fetches the rights and opens any dashboard record.
        /// Anything that needs objdbmlWorkFlow has to wait for this control to load.
        /// </summary>
        void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucButtonControl == null)
                {
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                    Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                }
            }
        }
        void oncmdLostFocus(RoutedEventArgs obj)
        {

        }

        /// <summary>
        /// On its first load the workflow control shows the process's workflow without a document.
        /// </summary>
        void oncmducWorkFlow(RoutedEventArgs obj)
        {

            if (obj != null)
                if (objucWorkFlow == null)
                {
                    objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                }
        }

        /// <summary>
        /// Resets only the header and card data. Mode flags, workflow data and button states are
        /// left alone, so callers pair it with DisableControl when they need those reset as well.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                ListRCDeactivationDetailView = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView>();
                rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                rowRCDeactivation = new dbmlRCDeactivation();
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }
        private void LoadPreRequiredData()
        {


        }
        /// <summary>
        /// Resets the add mode and every entry-enable flag. Callers that need add mode set
        /// IsAddHeader again after calling this.
        /// </summary>
        private void DisableControl()
        {
            IsAddHeader = false;
            IsEditHeader = false;
            EnabledControl = false;
            EnabledControlRC = false;
            btnEditEnable = false;
        }
        /// <summary>
        /// Fills the target stage list for the action just chosen, and allows the user to choose
        /// only on revert. Example with stages 1 to 4 and the current stage at 2: forward or
        /// approve offers stage 3, revert offers stages 1 and has WorkFlowId cleared, and reject
        /// offers stage 2. At stage 4, forward or approve offers stage 4 itself. For other actions
        /// the list is left unchanged.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId ==
                            objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    // At Max WorkFlow
                    dbmlLstWorkFlow = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow>(
                        objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus()) || (_ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                    {
                        int intNextSequence = (intWFSequence + 1);
                        dbmlLstWorkFlow = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow>(
                        objdbmlWorkFlow.Where(itm => itm.Sequence == (intWFSequence + 1)));

                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        dbmlLstWorkFlow = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow>(
                    objdbmlWorkFlow.Where(itm => (itm.Sequence < intWFSequence)));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        dbmlLstWorkFlow = new System.Collections.ObjectModel.ObservableCollection<dbmlWorkFlow>(
                       objdbmlWorkFlow.Where(itm => (itm.Sequence == intWFSequence)));

                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }

        #endregion Command

        #region Method

        /// <summary>
        /// Replaces every command object on each navigation. The delegate commands handle button
        /// actions, and the RoutedEventArgs relay commands capture child controls when they load.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdRefresh = new RelayCommand<object>(oncmdRefresh);
                cmdbtnAddRationCard = new DelegateCommand<object>(oncmdbtnAddRationCard);
                cmdEditRationCard = new DelegateCommand<object>(oncmdEditRationCard);
                cmdDeleteRationCard = new DelegateCommand<object>(oncmdDeleteRationCard);
                cmdViewHistory = new DelegateCommand<object>(oncmdViewHistory);
                cmdbtnRationCardNo = new DelegateCommand<object>(oncmdbtnRationCardNo);
                cwDeactivationHistoryLoadSearchView = new RelayCommand<RoutedEventArgs>(oncwDeactivationHistoryLoadSearchView);
                cmdAdd = new DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DelegateCommand<object>(oncmdDelete);
                cmdSave = new DelegateCommand<object>(oncmdSave);
                cmdSearch = new DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DelegateCommand<object>(oncmdAccept);
                cmdChangeStatus = new DelegateCommand<object>(oncmdChangeStatus);
                cmdSubmit = new DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DelegateCommand<object>(oncmdClose);
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmdGDLoadRCDeactivationSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadRCDeactivationSearch);
                cmdMouseDoubleClickRCDeactivationSearch = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickRCDeactivationSearch);
                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// True when the rights captured at page load include either the bogus-deactivation tab
        /// element or the suspension-deactivation tab element. oncmdAdd does nothing otherwise.
        /// </summary>
        private bool IsCardRightsForAdd()
        {
            bool IsAllAdd = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkViewForAdd.Where(itm =>
                    itm.ElementId == CommonHardCodeFunctions.GetBogusDeactivationTabId()).ToList().Count > 0)
            {
                IsAllAdd = true;
            }

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkViewForAdd.Where(itm =>
                    itm.ElementId == CommonHardCodeFunctions.GetSuspentionDeactivationTabId()).ToList().Count > 0)
            {
                IsAllAdd = true;
            }
            return IsAllAdd;
        }

        /// <summary>
        /// Same test as IsCardRightsForAdd, but against the rights for the stage of the loaded
        /// record. It decides whether the owner of an open record may change its card rows.
        /// </summary>
        private bool IsCardCreateRights()
        {
            bool isAllEdit = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm =>
                    itm.ElementId == CommonHardCodeFunctions.GetBogusDeactivationTabId()).ToList().Count > 0)
            {
                isAllEdit = true;
            }

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm =>
                    itm.ElementId == CommonHardCodeFunctions.GetSuspentionDeactivationTabId()).ToList().Count > 0)
            {
                isAllEdit = true;
            }
            return isAllEdit;
        }

        /// <summary>
        /// After the activity has changed, fetches the rights for its current stage synchronously
        /// and recomputes the buttons for that stage. objdbmlWorkFlowActivityView must already hold
        /// the new activity.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView Returndbml = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, WorkFlowId);
            if (Returndbml != null && Returndbml.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = Returndbml.objdbmlBPWFElementLinkView;
            }
            else if (Returndbml != null)
            {
                commonStatic.MessageBoxError(Returndbml.objdbmlStatus.Status);
            }
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }
        /// <summary>
        /// Rebuilds the screen from the record loaded into the objreturndbmlRationCardDeactivation
        /// field. A record without detail rows leaves the form cleared and disabled.
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();

            DisableControl();
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }
            if (objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView != null && objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.Count > 0)
            {
                int DeactivationId = objreturndbmlRationCardDeactivation.objdbmlRCDeactivation.FirstOrDefault().DeactivationId;
                rowRCDeactivation = objreturndbmlRationCardDeactivation.objdbmlRCDeactivation.FirstOrDefault();
                ListRCDeactivationDetailView = objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView;
                objdbmlWorkFlowActivityView = objreturndbmlRationCardDeactivation.objdbmlWorkFlowActivityView;
                // Shows the workflow control for this document at its current stage, status and
                // owner.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, DeactivationId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                AppDate = objreturndbmlRationCardDeactivation.objdbmlRCDeactivation.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCardDeactivation.objdbmlRCDeactivation.FirstOrDefault().AcknowledgementId;
                dbmlWorkFlow objdbmlWorkFlowActitivity = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // The button state follows ownership and status. The owner of an open record gets
                // the accept-state buttons, and can edit rows with create rights. The owner of a
                // held record gets the hold buttons, and the owner in any other status gets the
                // submit buttons. An unassigned record gets the pending buttons, and a record
                // owned by someone else gets the buttons for other users.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardCreateRights())
                        {
                            EnabledControlRC = true;
                            btnEditEnable = true;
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
            }
        }
        /// <summary>
        /// Use after change status completed or change status for hold
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {

            try
            {
                dbmlWorkFlow objdbmlWorkFlowActitivity = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                DisableControl();
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardCreateRights())
                        {
                            EnabledControlRC = true;
                            btnEditEnable = true;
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
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Assining Values to Variables
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            objdbmlRCDeactivation = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivation>();
            if (IsAddHeader)
            {
                rowRCDeactivation.DeactivationId = 0;
                rowRCDeactivation.AcknowledgementId = 0;
                rowRCDeactivation.BPId = intBusinessProcessId;
                rowRCDeactivation.OfficeId = SecurityInfoClient.OfficeId;
                rowRCDeactivation.CreateId = SecurityInfoClient.UserId;
                rowRCDeactivation.CreateDate = DateTime.Now;
            }
            // For Change status different Status
            rowRCDeactivation.StatusPropertyId = intStatusPropertyId;
            rowRCDeactivation.ApplicationDate = Convert.ToDateTime(AppDate);
            rowRCDeactivation.UpdateId = SecurityInfoClient.UserId;
            rowRCDeactivation.UpdateDate = DateTime.Now;
            objdbmlRCDeactivation.Add(rowRCDeactivation);
        }

        /// <summary>
        /// On Submit validate 
        /// </summary>
        bool CheckSubmitDocValidate()
        {
            bool res = true;
            string strMsg = string.Empty;
            try
            {
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                if (ActionId != null)
                {
                    // Card Instruction Create
                    if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                    {
                        if ((ActionId != CommonHardCodeFunctions.GetRejectStatus()) && (ActionId != CommonHardCodeFunctions.GetRevertStatus()))
                        {

                        }
                    }

                    if (strMsg != null && strMsg != "")
                    {
                        res = false;
                        commonStatic.MessageBoxInformation(strMsg);
                    }
                }

            }
            catch (Exception ex)
            {
                res = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return res;
        }
        /// <summary>
        /// Set Rights according to Bp Action pg levels
        /// </summary>
        /// 
        private void BPWiseVisibility()
        {
            if (intBusinessProcessId == CommonHardCodeFunctions.GetReactivateRCBPId())
            {
                IsvisibleGrdRationCard = Visibility.Collapsed;
                IsVisibleBtnAdd = Visibility.Collapsed;
                strCaptionName = "पुन: सक्रिय कारण / Reactivation Reason";

            }
        }
        /// <summary>
        /// Loads the dashboard record through the same callback as search, and then clears
        /// intNavAckNo so that later calls do not load it again.
        /// </summary>
        private void GetRCDaetilForDashBoard()
        {
            AgentFIC.RCDeactivationGetByDeativationId(intNavAckNo, RCDeactivationGetByDeativationIdCompleted);
            intNavAckNo = 0;
        }

        private void ShowDeactivationHistorySearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwDeactivationHistorySearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwDeactivationHistorySearchView.HideHandlerDialog();
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<RoutedEventArgs> cwDeactivationHistoryLoadSearchView { get; private set; }
        private void oncwDeactivationHistoryLoadSearchView(RoutedEventArgs obj)
        {

            if (obj != null)
                if (objcwDeactivationHistorySearchView == null) objcwDeactivationHistorySearchView = (cwDeactivationHistorySearchView)obj.OriginalSource;


        }
        
        #region Event

        public ICommand cmdbtnRationCardNo { get; private set; }
        /// <summary>
        /// Looks up a card only when the entered number has 12 characters, and the lookup returns
        /// at once. The first returned row replaces the entry row and enables reason entry. An
        /// empty result clears the entry row and keeps reason entry locked. The outer finally
        /// clears the busy flag on every path.
        /// </summary>
        private void oncmdbtnRationCardNo(object obj)
        {
            try
            {
                try
                {
                    if (obj != null)
                    {
                        if (rowRCDeactivationDetailView != null && rowRCDeactivationDetailView.ManualRCNo.ToString().Length == 12)
                        {
                           
                            isBusy = true;
                            returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation = AgentFIC.GetRationCardToDeactivateGetByManualRCNo(rowRCDeactivationDetailView.ManualRCNo);
                            if (objreturndbmlRationCardDeactivation != null && objreturndbmlRationCardDeactivation.objdbmlStatus.StatusId == 1)
                            {
                                if (objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.Count > 0)
                                {
                                    rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                                    rowRCDeactivationDetailView = objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault();
                                    btnCaption = "Add";
                                    EnabledControl = true;
                                }
                                else
                                {
                                    commonStatic.MessageBoxInformation("Ration Card No. " + rowRCDeactivationDetailView.ManualRCNo + "  not available.");
                                    EnabledControl = false;
                                    rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                                }

                            }
                            else
                            {
                                commonStatic.MessageBoxError(objreturndbmlRationCardDeactivation.objdbmlStatus.Status);
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Ration Card No. " + rowRCDeactivationDetailView.ManualRCNo + " not available !");
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }

            }
            finally
            {
                isBusy = false;
            }
        }
        public ICommand cmdbtnAddRationCard { get; private set; }
        /// <summary>
        /// The reason must be non-zero and the remark non-empty. A card number already in the grid
        /// is refused unless blnEdit shows that this row is being edited.
        /// </summary>
        private void oncmdbtnAddRationCard(object obj)
        {
            try
            {
                int intData = rowRCDeactivationDetailView.DeactivationReasonId;
               
                if (rowRCDeactivationDetailView.DeactivationReasonId == 0)
                {
                    commonStatic.MessageBoxInformation("Select Deactivation Reason");
                    return;
                }
                if (rowRCDeactivationDetailView.Remark == null || rowRCDeactivationDetailView.Remark == string.Empty)
                {
                    commonStatic.MessageBoxInformation("Select Remark");
                    return;
                }
                int RowExist = 0;
                if (ListRCDeactivationDetailView == null)
                {
                    ListRCDeactivationDetailView = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView>();
                }
                if (ListRCDeactivationDetailView != null && ListRCDeactivationDetailView.Count > 0)
                {
                    // Convert.ToInt32 turns the bool into 1 or 0, so RowExist is 1 when any grid
                    // row has the same ManualRCNo.
                    RowExist = Convert.ToInt32(ListRCDeactivationDetailView.Where(itm =>
                        itm.ManualRCNo == rowRCDeactivationDetailView.ManualRCNo).Count() > 0);
                }
                if (RowExist == 1 && !blnEdit)
                {
                    commonStatic.MessageBoxInformation("Ration Card No. " + rowRCDeactivationDetailView.ManualRCNo + "  alrady added!");
                    return;
                }

                returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation = new returndbmlRationCardDeactivation();
                System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView> objdbmlRCDeactivationDetailView = new System.Collections.ObjectModel.ObservableCollection<dbmlRCDeactivationDetailView>();
                dbmlRCDeactivationDetailView objdbmlRCDeactivationDetailView_S = new dbmlRCDeactivationDetailView();

                // Copies the entry fields into a new object, so the grid row does not share an
                // instance with the entry row.
                objdbmlRCDeactivationDetailView_S.RationCardId = rowRCDeactivationDetailView.RationCardId;
                objdbmlRCDeactivationDetailView_S.RCId = rowRCDeactivationDetailView.RCId;
                objdbmlRCDeactivationDetailView_S.ManualRCNo = rowRCDeactivationDetailView.ManualRCNo;
                objdbmlRCDeactivationDetailView_S.HOFName = rowRCDeactivationDetailView.HOFName;
                objdbmlRCDeactivationDetailView_S.RCTypeId = rowRCDeactivationDetailView.RCTypeId;
                objdbmlRCDeactivationDetailView_S.SmartCardNo = rowRCDeactivationDetailView.SmartCardNo;
                objdbmlRCDeactivationDetailView_S.DeactivationReasonId = rowRCDeactivationDetailView.DeactivationReasonId;
                objdbmlRCDeactivationDetailView_S.Remark = rowRCDeactivationDetailView.Remark;
                objdbmlRCDeactivationDetailView_S.ZZReason = ZZReasonName;
                objdbmlRCDeactivationDetailView_S.ZZRCType = rowRCDeactivationDetailView.ZZRCType;
                // While the header is new, nothing is sent. If an unsaved row with the same card
                // number exists (possible only in edit mode, since duplicates were refused above),
                // it is removed first and the new copy takes its place with zero ids. The entry
                // row is then reset.
                if (IsAddHeader)
                {

                    if (ListRCDeactivationDetailView != null && ListRCDeactivationDetailView.Count > 0)
                    {
                        int iExist = 0;
                        iExist = Convert.ToInt32(ListRCDeactivationDetailView.Where(a =>
                            a.DeactivationId == 0 && a.ManualRCNo == rowRCDeactivationDetailView.ManualRCNo).Count() > 0);

                        if (iExist > 0)
                        {
                            dbmlRCDeactivationDetailView objdbmlRCDeactivationDetailViewForRemove =
                            ListRCDeactivationDetailView.Where(a => a.ManualRCNo == rowRCDeactivationDetailView.ManualRCNo).FirstOrDefault();
                            ListRCDeactivationDetailView.Remove(objdbmlRCDeactivationDetailViewForRemove);
                            blnEdit = false;
                        }
                    }
                    objdbmlRCDeactivationDetailView_S.DeactivationId = 0;
                    objdbmlRCDeactivationDetailView_S.DeactivationDetailId = 0;
                    ListRCDeactivationDetailView.Add(objdbmlRCDeactivationDetailView_S);
                    rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                    EnabledControl = false;
                    btnCaption = "Add";
                    btnEditEnable = true;
                }
                else
                {
                    // For a saved header, a new row is inserted at once under the header's
                    // DeactivationId, and the row the server returns is what goes into the grid.
                    if (!blnEdit)
                    {
                        objdbmlRCDeactivationDetailView_S.DeactivationId = rowRCDeactivation.DeactivationId;
                        objdbmlRCDeactivationDetailView_S.DeactivationDetailId = 0;
                        objdbmlRCDeactivationDetailView.Add(objdbmlRCDeactivationDetailView_S);
                        objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView = objdbmlRCDeactivationDetailView;

                        objreturndbmlRationCardDeactivation = AgentFIC.RCDeactivationDetailInsert(objreturndbmlRationCardDeactivation);
                        if (objreturndbmlRationCardDeactivation != null && objreturndbmlRationCardDeactivation.objdbmlStatus.StatusId == 1)
                        {
                            dbmlRCDeactivationDetailView objdbmlRCDeactivationDetailViewForInsert = new dbmlRCDeactivationDetailView();
                            objdbmlRCDeactivationDetailViewForInsert = objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault();
                            ListRCDeactivationDetailView.Add(objdbmlRCDeactivationDetailViewForInsert);
                            rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                            EnabledControl = false;
                        }

                    }
                    else
                    {

                        // Editing a saved row sends it with its existing detail id. On success,
                        // the grid row matching the selected row's RCId and detail id is swapped
                        // for the server's copy and edit mode ends.
                        objdbmlRCDeactivationDetailView_S.DeactivationId = rowRCDeactivation.DeactivationId;
                        objdbmlRCDeactivationDetailView_S.DeactivationDetailId = rowRCDeactivationDetailView.DeactivationDetailId;
                        objdbmlRCDeactivationDetailView.Add(objdbmlRCDeactivationDetailView_S);
                        objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView = objdbmlRCDeactivationDetailView;
                        objreturndbmlRationCardDeactivation = AgentFIC.RCDeactivationDetailEdit(objreturndbmlRationCardDeactivation);
                        if (objreturndbmlRationCardDeactivation != null && objreturndbmlRationCardDeactivation.objdbmlStatus.StatusId == 1)
                        {

                            dbmlRCDeactivationDetailView objdbmlRCDeactivationDetailViewForRemove =
                                ListRCDeactivationDetailView.Where(a => a.RCId == RCDeactivationDetailViewROW.RCId
                                    && a.DeactivationDetailId == RCDeactivationDetailViewROW.DeactivationDetailId).FirstOrDefault();
                            ListRCDeactivationDetailView.Remove(objdbmlRCDeactivationDetailViewForRemove);
                            blnEdit = false;

                            dbmlRCDeactivationDetailView objdbmlRCDeactivationDetailViewForInsert = new dbmlRCDeactivationDetailView();
                            objdbmlRCDeactivationDetailViewForInsert = objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault();
                            ListRCDeactivationDetailView.Add(objdbmlRCDeactivationDetailViewForInsert);
                            rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                            EnabledControl = false;
                        }

                    }

                }
            }
            catch (System.Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdViewHistory { get; private set; }
        private void oncmdViewHistory(object obj)
        {

            try
            {
                try
                {
                    ShowDeactivationHistorySearchWindow(true);

                }
                catch (System.Exception ex)
                {
                    ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
            finally
            {
                isBusy = false;
            }
        }

        public ICommand cmdEditRationCard { get; private set; }
        /// <summary>
        /// Clears the entry row and sets the button to "Save". The row in the list matching the
        /// selected row's detail id and RCId is then copied into the entry row, and the card number
        /// input is locked. Both branches do the same. For unsaved rows the detail id is 0, so the
        /// match depends on RCId.
        /// </summary>
        private void oncmdEditRationCard(object obj)
        {

            try
            {
                rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                if (ListRCDeactivationDetailView != null && ListRCDeactivationDetailView.Count > 0)
                {
                    btnCaption = "";
                    btnCaption = "Save";
                    dbmlRCDeactivationDetailView dbmlRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                    int iExist = 0;
                    iExist = Convert.ToInt32(ListRCDeactivationDetailView.Where(a =>
                        a.DeactivationId == 0 && a.DeactivationDetailId == 0).Count() > 0);
                    if (iExist > 0)
                    {
                        if (RCDeactivationDetailViewROW != null)
                        {
                            blnEdit = true;
                            dbmlRCDeactivationDetailView = ListRCDeactivationDetailView.Where(a =>
                                a.DeactivationDetailId == RCDeactivationDetailViewROW.DeactivationDetailId
                                    && a.RCId == RCDeactivationDetailViewROW.RCId).FirstOrDefault();
                            GeneralColl<dbmlRCDeactivationDetailView>.CopyObject(dbmlRCDeactivationDetailView, rowRCDeactivationDetailView);
                            EnabledControl = true;
                            EnabledControlRC = false;
                        }
                    }
                    else
                    {
                        if (RCDeactivationDetailViewROW != null)
                        {
                            blnEdit = true;
                            dbmlRCDeactivationDetailView = ListRCDeactivationDetailView.Where(a => a.DeactivationDetailId ==
                                        RCDeactivationDetailViewROW.DeactivationDetailId && a.RCId == RCDeactivationDetailViewROW.RCId).FirstOrDefault(); ;

                            GeneralColl<dbmlRCDeactivationDetailView>.CopyObject(dbmlRCDeactivationDetailView, rowRCDeactivationDetailView);
                            EnabledControl = true;
                            EnabledControlRC = false;
                        }
                    }
                }

            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        public ICommand cmdDeleteRationCard { get; private set; }
        /// <summary>
        /// When any row has zero ids, the list is treated as unsaved and the selected row is
        /// removed only in memory. Emptying it resets the form to a fresh, dated add.
        /// </summary>
        private void oncmdDeleteRationCard(object obj)
        {

            try
            {
                if (ListRCDeactivationDetailView != null && ListRCDeactivationDetailView.Count > 0)
                {
                    dbmlRCDeactivationDetailView dbmlRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                    int iExist = 0;
                    iExist = Convert.ToInt32(ListRCDeactivationDetailView.Where(a =>
                        a.DeactivationId == 0 && a.DeactivationDetailId == 0).Count() > 0);
                    if (iExist > 0)
                    {
                        if (RCDeactivationDetailViewROW != null)
                        {
                            if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                            {
                                dbmlRCDeactivationDetailView = ListRCDeactivationDetailView.Where(a => a.DeactivationDetailId ==
                                          RCDeactivationDetailViewROW.DeactivationDetailId && a.RCId == RCDeactivationDetailViewROW.RCId).FirstOrDefault(); ;
                                ListRCDeactivationDetailView.Remove(dbmlRCDeactivationDetailView);
                                rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                                if (ListRCDeactivationDetailView == null || ListRCDeactivationDetailView.Count == 0)
                                {
                                    ClearAll();
                                    DisableControl();
                                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                    EnabledControlRC = true;
                                    IsAddHeader = true;
                                    AppDate = Agent.GetServerDate();
                                    btnCaption = "Add";
                                }

                            }
                        }
                    }
                    else
                    {
                        // Otherwise the selected row is deleted on the server by its detail id,
                        // and removed from the grid only after success. Deleting the last row
                        // clears the form and resets the workflow display.
                        if (RCDeactivationDetailViewROW != null)
                        {
                            if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                            {
                                int iDeactDetailId = 0;
                                dbmlRCDeactivationDetailView = ListRCDeactivationDetailView.Where(a => a.DeactivationDetailId ==
                                            RCDeactivationDetailViewROW.DeactivationDetailId && a.RCId == RCDeactivationDetailViewROW.RCId).FirstOrDefault(); ;
                                iDeactDetailId = dbmlRCDeactivationDetailView.DeactivationDetailId;

                                dbmlStatus objdbmlStatus = AgentFIC.RCDeactivationDetailDelete(iDeactDetailId);
                                if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                                {
                                    if (ListRCDeactivationDetailView.Count == 1)
                                    {
                                        ListRCDeactivationDetailView.Remove(dbmlRCDeactivationDetailView);
                                        rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                                        objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                                        ClearAll();
                                        DisableControl();
                                    }
                                    else
                                    {
                                        ListRCDeactivationDetailView.Remove(dbmlRCDeactivationDetailView);
                                        rowRCDeactivationDetailView = new dbmlRCDeactivationDetailView();
                                    }
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatus.Status);
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Data service query behind the reason lookup. Replacing the query refreshes the bound
        /// list, and oncmdRefresh does that by building a new query.
        /// </summary>
        private System.Data.Services.Client.DataServiceQuery _DSQueryRationCardDeActivationReason;
        public System.Data.Services.Client.DataServiceQuery DSQueryRationCardDeActivationReason
        {
            get
            {
                return _DSQueryRationCardDeActivationReason;
            }
            set
            {
                _DSQueryRationCardDeActivationReason = value;
                this.RaisePropertyChanged("DSQueryRationCardDeActivationReason");
            }
        }
        private void RationCardDeActivationReason()
        {
            DSQueryRationCardDeActivationReason = Agent.DSMasterCollectionGetByBusinessProcessId(CommonHardCodeFunctions.GetRationCardDeActivationReasonBPId()) as DataServiceQuery;
        }

        public ICommand cmdRefresh { get; private set; }
        private void oncmdRefresh(object obj)
        {

            try
            {
                RationCardDeActivationReason();
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        /// <summary>
        /// SMS template returned by the SMS lookup. SMSLogGetByBPIdDocIdSMSNoCompleted stores it
        /// here just before SMSInsert reads it.
        /// </summary>
        private returndbmlSMS objreturndbmlSMS;
        private returndbmlEmployee objreturndbmlEmployee;

        #endregion Event

        #region CallBack
        /// <summary>
        /// Insert Completed
        /// </summary>
        void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    // The returned activity replaces the current one before the rights are
                    // refreshed, because RefreshWorkFlowElementLink reads its stage.
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    RefreshWorkFlowElementLink();
                    DisableControl();
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        // The lower-cased operation picks the follow-up: submit closes the submit
                        // window, change status closes its window, and release updates the
                        // workflow display. Each one then recomputes the rights. Any other value
                        // does nothing further.
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                ShowSubmitWindow(false);
                                objucButtonControl.EnableDisableActions("submit");

                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;

                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                SetRightsAfterChangeStatus();
                                break;

                            case "changestatus":
                                ShowChangeStatusWindow(false);
                                // The button state after a status change depends on whether the
                                // activity now holds the hold status or another one.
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
                            case "release":
                                objucButtonControl.EnableDisableActions("release");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                        objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                        objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                SetRightsAfterChangeStatus();
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Released Successfully!");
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
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Edit Completed
        /// </summary>
        /// 
        void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    // Completes an accept: the edited activity, now owned by the current user,
                    // becomes current, and the rights, the workflow display and the buttons are
                    // rebuilt from it.
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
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
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }



        /// <summary>
        /// WorkFlow by bpId completed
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
                        int WorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence ==
                            objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, WorkFlowId);
                        returndbmlBPWFElementLinkView Returndbml = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, WorkFlowId);
                        if (Returndbml != null && Returndbml.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = Returndbml.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = Returndbml.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(Returndbml.objdbmlStatus.Status);
                        }
                    }
                    isBusy = false;
                    if (intNavAckNo > 0)
                    {
                        GetRCDaetilForDashBoard();
                    }
                }
                else
                {
                    // Error
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (System.Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Get By ID Complete in Search
        /// </summary>
        void RCDeactivationGetByDeativationIdCompleted(object sender, RCDeactivationGetByDeativationIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation = e.Result;
                if (objreturndbmlRationCardDeactivation != null && objreturndbmlRationCardDeactivation.objdbmlStatus.StatusId == 1)
                {
                    // Stored in the field before SetSearchRationCard runs, because that method and
                    // later cancel and SMS code read the field.
                    this.objreturndbmlRationCardDeactivation = objreturndbmlRationCardDeactivation;
                    if (objreturndbmlRationCardDeactivation.objdbmlWorkFlowActivityView != null)
                    {
                        // When the record has an activity, the buttons and rights are set up for
                        // that activity's stage before the screen is rebuilt.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId,
                            objreturndbmlRationCardDeactivation.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        returndbmlBPWFElementLinkView Returndbml = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId,
                            objreturndbmlRationCardDeactivation.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (Returndbml != null && Returndbml.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = Returndbml.objdbmlBPWFElementLinkView;

                        }
                        else
                        {
                            commonStatic.MessageBoxError(Returndbml.objdbmlStatus.Status);
                        }
                    }
                    SetSearchRationCard();
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCardDeactivation.objdbmlStatus.Status);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Delete Completed
        /// </summary>
        void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatus = e.Result;
                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        /// <summary>
        /// The first detail row's RationCardId is used as the document id of the SMS lookup. On
        /// forward or approve, a create-type stage sends the acknowledgement SMS, and an
        /// approve-type stage sends two: one to the applicant and one to the shop owner. Each
        /// lookup answers through its callback, which runs SMSInsert.
        /// </summary>
        public void SendSMSSubmitDoc()
        {
            try
            {
                if (objreturndbmlRationCardDeactivation != null && (objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.Count > 0))
                {
                    dbmlWorkFlow objdbmlWorkFlowActitivity = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                    intWFTypeId = objdbmlWorkFlowActitivity.PropertyId.Value;

                    if (ActionId != null &&
                        (ActionId == CommonHardCodeFunctions.GetForwardStatus()) || (ActionId == CommonHardCodeFunctions.GetApproveStatus()))
                    {
                        if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().RationCardId,
                            CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                        if (intWFTypeId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().RationCardId,
                            CommonHardCodeFunctions.GetSMSToApplicantForArroveApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().RationCardId,
                            CommonHardCodeFunctions.GetSMSToFPSownerDeactivetFIC(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                commonStatic.MessageBoxInformation(ex.Message);
            }
        }
        /// <summary>
        /// A template whose first SMSNo is 0 sends nothing. The log entry uses the server time and
        /// the applicant or shop phone number from the first detail row, and the message text is
        /// chosen by the template's SMS number.
        /// </summary>
        void SMSInsert()
        {
            try
            {
                if (objreturndbmlSMS.objdbmlSMS.Count > 0)
                {
                    DateTime ServerDate = Agent.GetServerDate();
                    System.Collections.ObjectModel.ObservableCollection<dbmlSMSLog> objdbmlSMSLog = new System.Collections.ObjectModel.ObservableCollection<dbmlSMSLog>();
                    dbmlSMSLog objdbmlSMSLog_s = new dbmlSMSLog();

                    System.Collections.ObjectModel.ObservableCollection<dbmlSMS> objdbmlSMSForLog = new System.Collections.ObjectModel.ObservableCollection<dbmlSMS>();
                    int SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;

                    if (objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo != 0)
                    {
                        objdbmlSMSLog_s.SMSLogId = 0;

                        objdbmlSMSLog_s.BPId = intBusinessProcessId;
                        objdbmlSMSLog_s.DocId = objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().RationCardId;
                        objdbmlSMSLog_s.DocDetailId = objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().RationCardId;

                        objdbmlSMSLog_s.SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;
                        objdbmlSMSLog_s.SMSNatureId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNatureId;
                        objdbmlSMSLog_s.SMSPriorityId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSPriorityId;
                        DateTime appDate = Convert.ToDateTime(AppDate);
                        objdbmlSMSLog_s.OutSend = "Out";
                        objdbmlSMSLog_s.Flag = "SMS";

                        objdbmlSMSLog_s.SendDateTime = ServerDate;
                        objdbmlSMSLog_s.OutDateTime = ServerDate;


                        if (objreturndbmlSMS.objdbmlSMS.Count > 0)
                        {

                            if (objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate())
                            {

                                objdbmlSMSLog_s.SMSMSG = " Dear, " + objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().HOFName +
                                            " We have received your application on " + appDate.ToString("dd/MM/yyyy") +
                                            " for " + strSMSTitle + ". Your Acknowledgement No. is " + AckNo;

                                objdbmlSMSLog_s.MobileNo = Convert.ToDecimal(objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().ZZApplicantPhoneNo);
                                objdbmlSMSLog.Add(objdbmlSMSLog_s);

                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                // objdbmlSMS is replaced with an empty collection before the log
                                // is inserted, so the later Count checks in this call fail. At
                                // most one message is logged for each lookup.
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMSForLog;
                                dbmlStatus objdbmlStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                                {

                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatus.Status);
                                }
                            }

                            if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForArroveApp())
                            {
                                objdbmlSMSLog_s.SMSMSG = " Dear, " + objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().HOFName + ". your Ration card No. " +
                                    objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().RCId + " is De- activated on account of " + strSMSTitle + " Please submit it to the Office.";

                                objdbmlSMSLog_s.MobileNo = Convert.ToDecimal(objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().ZZApplicantPhoneNo);
                                objdbmlSMSLog.Add(objdbmlSMSLog_s);

                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMSForLog;
                                dbmlStatus objdbmlStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                                {

                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatus.Status);
                                }
                            }

                            if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToFPSownerDeactivetFIC())
                            {
                                objdbmlSMSLog_s.SMSMSG = " Dear, " + objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().ZZShopOwnerName + ". your Ration card No. " +
                                    objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().RCId + " is De- activated on account of " + strSMSTitle +
                                    " Please take suitable action.";

                                objdbmlSMSLog_s.MobileNo = Convert.ToDecimal(objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView.FirstOrDefault().ZZShopPhonNo);
                                objdbmlSMSLog.Add(objdbmlSMSLog_s);

                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMSForLog;
                                dbmlStatus objdbmlStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlStatus != null && objdbmlStatus.StatusId == 1)
                                {

                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatus.Status);
                                }
                            }

                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        void SMSLogGetByBPIdDocIdSMSNoCompleted(object sender, SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs e)
        {
            try
            {
                // The result is stored in the field before SMSInsert runs, because SMSInsert reads
                // the template from there.
                returndbmlSMS objreturndbmlSMS = e.Result;
                if (objreturndbmlSMS != null && objreturndbmlSMS.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlSMS = objreturndbmlSMS;
                    SMSInsert();
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlSMS.objdbmlStatus.Status);
                }
            }
            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        #endregion CallBack
        #endregion Method

   #region Navigation

        // Required for Navigate
        #region Declaration
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// False unless something sets it, so ConfirmNavigationRequest lets navigation proceed
        /// without asking.
        /// </summary>
        private bool _confirmNavigation;
        
        #endregion Declaration

        #region Properties
        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return this.navigationInteractionRequest;
            }
        }

        public bool ConfirmNavigation
        {
            get
            {
                return this._confirmNavigation;
            }
            set
            {
                this._confirmNavigation = value;
                this.RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        #endregion Properties

        #region Interface Members

        /// <summary>
        /// When confirmation is on, the interaction request shows a prompt, and the user's answer
        /// is passed to the continuation callback.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback(true);
                return;
            }

            this.navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" }, (c) => { continuationCallback(c.Confirmed); });
        }

        /// <summary>
        /// This instance is reused only when the BusinessProcessId parameter equals that of
        /// CurrentItem. For any other process it returns false, so the screen state is not shared
        /// between processes.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {

            bool IsTarget = false;
            string id = (string)navigationContext.Parameters["BusinessProcessId"];
            if (this.CurrentItem != null && this.CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                IsTarget = true;
            }

            return IsTarget;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }



        /// <summary>
        /// Sets up the screen for the business process in the parameters. A DocId from the
        /// dashboard is kept for loading later.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
              #region Navigate
            try
            {
                string id = (string)navigationContext.Parameters["BusinessProcessId"];
                if (!string.IsNullOrEmpty(id))
                {

                    int aa;
                    Int32.TryParse(id, out aa);
                    intBusinessProcessId = aa;
                    //Get Ack No for Navigation from Dashboard
                    intNavAckNo = string.IsNullOrEmpty((string)navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                    CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                    strSMSTitle = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id)).SMSTitle;
                    // The title is "Hindi / English" when both are present, otherwise whichever
                    // one is non-empty, and otherwise the business process name.
                    if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                    {
                        ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                    }
                    else
                    {
                        ViewTitle = !(string.IsNullOrEmpty(CurrentItem.ViewTitleHindi)) ? Convert.ToString(CurrentItem.ViewTitleHindi) : !(string.IsNullOrEmpty(CurrentItem.ViewTitle)) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                    }
                    this.RaisePropertyChanged("CurrentItem");
                    InitializeCommands();
                    RaisePropertyChanged(string.Empty); // bindings made before this read the new commands
                    BPWiseVisibility();
                    RationCardDeActivationReason();
                    // When the button control is already loaded (on re-navigation), the dashboard
                    // record is loaded now. On a first visit, WorkFlowGetByBPIdCompleted loads it
                    // after the stages arrive.
                    if (objucButtonControl != null)
                    {
                        if (intNavAckNo > 0)
                        {
                            GetRCDaetilForDashBoard();
                        }
                    }
                }
            }

            catch (System.Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            #endregion Navigate
        }

    #endregion

        #endregion Navigation
 
    }
}
