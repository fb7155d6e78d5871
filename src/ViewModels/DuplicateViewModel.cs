/*
 * Drives a Prism-navigated WPF screen that creates duplicate ration card applications and moves
 * them through a staged workflow. A user first finds an active card, either by manual or old card
 * number or by double-clicking a grid, and that card seeds a new application saved through the FIC
 * agent. Applications already in progress are loaded from the application search or from a DocId
 * passed on navigation. After a load, the first cached workflow activity row decides which buttons
 * work. Accept, release, submit and change status build new activity rows, and the service
 * callbacks then refresh rights, buttons and the workflow display.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Commands;
using DevExpress.Xpf.Grid;
#region UsingStatement
using Common;
using Common.SmartePDSService;
using Loding;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;

using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Data.Services.Client;
using FICModule.ChildWindow;
using Common.CustomControls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using Common.WCFDataServiceRefrence;
using FICModule.Services;

#endregion
namespace FICModule.ViewModels
{
    public class DuplicateViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Const. Variable Declaration
        /// <summary>
        /// Raised by ConfirmNavigationRequest only when ConfirmNavigation is true; the Confirmed
        /// value of the returned Confirmation is handed back to Prism's continuation callback.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// The child window and control fields below stay null until their capture commands run;
        /// each keeps the first instance delivered, and many handlers dereference them directly, so
        /// they expect the view to have loaded those controls first.
        /// </summary>
        private cwActiveRationCardSearchView objcwActiveRationCardSearchView;
        private cwRationCardSearchView objcwRationCardSearchView;
        private ucSubmitWindow objucSubmitWindow;
        private ucChangeStatusWindow objucChangeStatusWindow;
        private ucButtonControl objucButtonControl;
        private ucWorkFlow objucWorkFlow;
        private ucRationCardDetail objucRationCardDetail;
        private ucAttachment objucAttachment;
        private ucTrack objucTrack;
        /// <summary>
        /// Agent serves workflow, rights, server date and SMS calls; AgentFIC serves ration card
        /// reads and writes; AgentCommon writes workflow activity rows. Some calls return their
        /// result at once, others take a callback that runs when the reply arrives.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();
        FICWCFagent AgentFIC = new FICWCFagent();
        CommonWCFAgent AgentCommon = new CommonWCFAgent();
        Utility objUtility = new Utility();
        /// <summary>
        /// The last card package accepted from the service. In add mode it is the active card the
        /// duplicate is made from, and SetValueRationCard links to its RationCardId. Otherwise it
        /// is the loaded application, which oncmdCancel and the attachments tab read back.
        /// </summary>
        returndbmlRationCardComponent objreturndbmlRationCardComponent;
        /// <summary>
        /// Holds the navigation DocId. GetRCDaetilForDashBoard passes it as a ration card id and
        /// then sets it back to 0 so the card opens once; while it is nonzero the active card
        /// search does not open on page load.
        /// </summary>
        int intNavAckNo = 0;
        ucReportViewerView objucReportViewerView;
        /// <summary>
        /// Sequence of the current activity's workflow. oncmdSubmit sets it just before ActionId,
        /// so BindWorkFlow can select the next stage (sequence + 1), earlier stages (lower
        /// sequence) or the same stage.
        /// </summary>
        int intWFSequence;
        /// <summary>
        /// PropertyId of the current activity's workflow. oncmdSubmit, CheckSubmitDocValidate and
        /// SendSMSSubmitDoc each look it up again from objdbmlWorkFlow before using it.
        /// </summary>
        int intWFTypeId = 0;
        /// <summary>
        /// Mode flags read by oncmdSave, oncmdCancel, SetValueRCHeader and SetValueRationCard.
        /// DisableControl clears both, so code that enters a mode calls DisableControl first and
        /// sets its flag after it.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        /// <summary>
        /// One-shot flag: the first card shown, whether searched or added, calls
        /// LoadPreRequiredData, and the flag then stays false for the life of this instance.
        /// </summary>
        bool IsLoadPreData = true;
        int intBusinessProcessId;
        /// <summary>
        /// Set to submit, changestatus, release or accept just before an activity call.
        /// WorkFlowActivityInsertCompleted switches on it to choose which window to close, the
        /// button state and the message; accept replies go to WorkFlowActivityEditCompleted
        /// instead.
        /// </summary>
        string strSubmitOperation = string.Empty;
        /// <summary>
        /// SMSTitle of the current business process, filled in OnNavigatedTo and inserted into
        /// every SMS text SMSInsert builds.
        /// </summary>
        private string strSMSTitle;
        /// <summary>
        /// Reply of the SMS log lookup, kept so SMSInsert can read the template entry and send its
        /// log row back inside the same object.
        /// </summary>
        returndbmlSMS objreturndbmlSMS;
        returndbmlEmployee objreturndbmlEmployee;
        #endregion

        #region Property
        private bool _isBusy;
        /// <summary>
        /// Busy indicator for the view: set before service calls and cleared by the callbacks,
        /// mostly in finally blocks so that a failed reply also clears it.
        /// </summary>
        public bool isBusy
        {
            get
            {
                return _isBusy;
            }
            set
            {
                _isBusy = value;
                this.RaisePropertyChanged("isBusy");
            }
        }

        private string _ViewTitle = "";
        public string ViewTitle
        {
            get
            {
                return _ViewTitle;
            }
            set
            {
                _ViewTitle = value;
                this.RaisePropertyChanged("ViewTitle");
            }
        }

        private DateTime? _AppDate = null;
        /// <summary>
        /// Application date on screen: the server date for a new duplicate, the stored
        /// ApplicationDate for a loaded card, and null after ClearAll.
        /// </summary>
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set
            {
                _AppDate = value;
                this.RaisePropertyChanged("AppDate");
            }
        }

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

        private int? _AckNo = null;
        /// <summary>
        /// Acknowledgement number of the shown card: 0 while a duplicate is being added and null
        /// after ClearAll; the track tab loads only when it is above 0.
        /// </summary>
        public int? AckNo
        {
            get { return _AckNo; }
            set
            {
                _AckNo = value;
                this.RaisePropertyChanged("AckNo");
            }
        }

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

        // Variable for Sent Document
        private int? _ActionId = null;
        private int? _WorkFlowId = null;
        private string _Remark = string.Empty;
        private bool _EnabledWF = false;

        /// <summary>
        /// Action chosen in the submit window. The setter runs BindWorkFlow before raising its own
        /// notification, so the target list and WorkFlowId are already updated by the time the
        /// ActionId change is seen.
        /// </summary>
        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                _ActionId = value;
                BindWorkFlow();
                this.RaisePropertyChanged("ActionId");
            }
        }

        /// <summary>
        /// Target workflow for a submit. BindWorkFlow fills it for forward, approve and reject and
        /// leaves it null for revert until the user picks one; oncmdSubmitDoc refuses a revert
        /// without it.
        /// </summary>
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set
            {
                _WorkFlowId = value;
                this.RaisePropertyChanged("WorkFlowId");
            }
        }

        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged("Remark");
            }
        }

        /// <summary>
        /// True only after BindWorkFlow handled revert, the one action where the user chooses the
        /// target workflow.
        /// </summary>
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                this.RaisePropertyChanged("EnabledWF");
            }
        }

        // Variable for Change Status
        private int? _HoldActionId = null;
        /// <summary>
        /// Status picked in the change-status window. oncmdChangeStatus preselects the first hold
        /// status, and oncmdDocStatusChange keeps the row's existing status when this is null or 0.
        /// </summary>
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                _HoldActionId = value;
                this.RaisePropertyChanged("HoldActionId");
            }
        }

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

        private ObservableCollection<dbmlMemberDetailView> _objdbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        public ObservableCollection<dbmlMemberDetailView> objdbmlMainMemberDetail
        {
            get { return _objdbmlMainMemberDetail; }
            set
            {
                _objdbmlMainMemberDetail = value;
                this.RaisePropertyChanged("objdbmlMainMemberDetail");
            }
        }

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

        private ObservableCollection<dbmlMemberDetailView> _objdbmlCard3MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        public ObservableCollection<dbmlMemberDetailView> objdbmlCard3MemberDetail
        {
            get { return _objdbmlCard3MemberDetail; }
            set
            {
                _objdbmlCard3MemberDetail = value;
                this.RaisePropertyChanged("objdbmlCard3MemberDetail");
            }
        }

        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// Element rights for the workflow of the current activity, replaced after each card load
        /// and activity reply; the Is...Rights helpers search it for element ids. Its setter raises
        /// no change notification.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }

        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// Element rights of the lowest-sequence workflow, set in WorkFlowGetByBPIdCompleted.
        /// Loading a card at a later stage does not replace them, and they decide whether Add may
        /// open the active card search.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }

        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// All workflows of this business process, cached by WorkFlowGetByBPIdCompleted. Lookups by
        /// WorkFlowId and by the lowest and highest Sequence run over it, so submit, search and
        /// rights code expect it to be loaded before a card is shown.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }

        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Target workflows offered in the submit window, rebuilt by BindWorkFlow each time
        /// ActionId changes.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                _dbmlLstWorkFlow = value;
                this.RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }

        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        /// <summary>
        /// Actions offered in the submit or change-status window. Whoever opens the window chooses
        /// the list by workflow type and preselects its first entry.
        /// </summary>
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                this.RaisePropertyChanged("lstActivityStatus");
            }
        }

        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        /// <summary>
        /// Activity rows of the shown card from the last load or activity reply. Only the first row
        /// is read, and its WorkFlowId, StatusPropertyId and UserId drive buttons, rights and the
        /// next workflow step.
        /// </summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }

        ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        /// <summary>
        /// Header list sent with a save; SetValueRCHeader rebuilds it with the detail control's
        /// header row as its single entry.
        /// </summary>
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; }
        }

        bool _confirmNavigation;

        #endregion

        #region CommandsProperty
        /// <summary>
        /// Assigned in InitializeCommands, so these are null until the first navigation to this
        /// view model.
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
        #endregion

        #region ActiveRCSerach Command

        /// <summary>
        /// Receives the active card search window when it loads; oncmdActiveRCSearch keeps the
        /// first one.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }
        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }

        #endregion

        #region HOF
        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        #endregion

        #region Submit
        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        public ICommand cmdSubmitDoc { get; private set; }
        #endregion

        #region ChangeStatus
        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }
        #endregion

        #region ButtonControl
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        #endregion

        #region WorkFlow
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        #endregion

        #region RC Details
        public RelayCommand<object> cmducAttachment { get; private set; }
        public RelayCommand<object> cmducTrack { get; private set; }
        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }
        public RelayCommand<object> ucRationCardDetail { get; private set; }
        #endregion

        // for Print Acknowledgement
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad { get; private set; }
        public ICommand cmdPrintAcknowledgement { get; private set; }

        // for PrintCard
        public ICommand cmdPrintRationCard { get; private set; }

        /// <summary>
        /// Printing the acknowledgement is enabled after a saved card loads and disabled while
        /// adding or editing. Printing the card is enabled only for a card-instruction workflow at
        /// submit status.
        /// </summary>
        private bool _IsEnablebtnPrintACK = false;
        private bool _IsEnablebtnPrintRC = false;

        public bool IsEnablebtnPrintACK
        {
            get { return _IsEnablebtnPrintACK; }
            set
            {
                _IsEnablebtnPrintACK = value;
                this.RaisePropertyChanged("IsEnablebtnPrintACK");
            }
        }

        public bool IsEnablebtnPrintRC
        {
            get { return _IsEnablebtnPrintRC; }
            set
            {
                _IsEnablebtnPrintRC = value;
                this.RaisePropertyChanged("IsEnablebtnPrintRC");
            }
        }

        #region Constructor
        /// <summary>
        /// Only the navigation confirmation request is built here. The service agents come from
        /// field initializers, and the commands come from InitializeCommands during navigation.
        /// </summary>
        public DuplicateViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Human Resource

        #region onCommands
        /// <summary>
        /// Starts a new duplicate. Only when the add rights contain the fee collection element does
        /// it clear both print buttons and open the active card search; picking a card there
        /// continues in RationCardGetbyManualRCNo or RationCardGetbyOldRCNo.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    IsEnablebtnPrintACK = false;
                    IsEnablebtnPrintRC = false;
                    ShowActiveRCSearchWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Puts the shown card into edit mode. DisableControl runs first because it clears both
        /// mode flags, and IsEditHeader is set after it. Fee fields unlock only with fee rights,
        /// and the button control switches to its edit state.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                DisableControl();
                IsEditHeader = true;
                IsEnablebtnPrintACK = false;

                if (IsCardFeeDetailRights())
                {
                    objucRationCardDetail.EnabledControlFeeDetail = true;
                }

                objucButtonControl.EnableDisableActions("edit");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Deletes the shown application by business process id and acknowledgement number after
        /// the user confirms, and does nothing when no header row is shown. The reply lands in
        /// RationCardDeleteCompleted, which clears isBusy.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (objucRationCardDetail != null && objucRationCardDetail.rowRCHeader != null)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true;
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCardDetail.rowRCHeader.AcknowledgementNo, RationCardDeleteCompleted);
                    }

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Builds one returndbmlRationCard package and saves it through a call that returns its
        /// result directly. In add mode the package carries the new ration card row, the member
        /// list and the header. In edit mode it carries the header plus a new edit activity row. On
        /// success the saved card is reloaded by its key through
        /// RationCardComponentGetByRationCardIdCompleted.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
                ObservableCollection<dbmlRationCardSelfView> ListRationCardSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                ObservableCollection<dbmlRCHeader> ListRCHeader = new ObservableCollection<dbmlRCHeader>();
                ObservableCollection<dbmlMemberDetailView> ListMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                ObservableCollection<dbmlWorkFlowActivityView> ListWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                // The header is prepared in both modes. Add mode also fills the ration card row
                // with the open status before that row goes into the package.
                SetValueRCHeader();

                if (IsAddHeader)
                {
                    SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());
                    ListRationCardSelfView.Add(objucRationCardDetail.rowRationCard);
                    objreturndbmlRationCard.objdbmlRationCardSelfView = ListRationCardSelfView;

                    ListMemberDetailView = objucRationCardDetail.listMemberDetailView;
                    objreturndbmlRationCard.objdbmlMemberDetailView = ListMemberDetailView;
                }
                // The same header collection goes into the package in both modes.
                objreturndbmlRationCard.objdbmlRCHeader = objdbmlRCHeader;

                if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                {
                    if (IsAddHeader)
                    {
                        isBusy = true;
                        // The reply is available on the next line; isBusy stays true until the
                        // reload callback clears it.
                        returndbmlRationCard objret = AgentFIC.DuplicateRationCardInsert(objreturndbmlRationCard);
                        if (objret != null && objret.objdbmlStatus.StatusId == 1)
                        {
                            // The new record's PKTableId is used as the ration card id to reload
                            // the card, and the reload resets rights and buttons through
                            // SetSearchRationCard.
                            int intPKTableId = objret.objdbmlPKTable.PKTableId;
                            objucButtonControl.EnableDisableActions("save");
                            AgentFIC.RationCardComponentGetByRationCardId(intPKTableId, RationCardComponentGetByRationCardIdCompleted);
                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                        }
                    }
                    else if (IsEditHeader)
                    {
                        // A copy of the first row of objdbmlWorkFlowActivityView is changed
                        // below, so the cached current activity stays as loaded whether the save
                        // succeeds or not.
                        var rowEdit = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                        ListWorkFlowActivityView.Add(rowEdit);
                        // Zeroing WorkFlowActivityId and AuditId makes the copied row go in as a
                        // new activity. It keeps the copy's WorkFlowId and status but records the
                        // edit activity, the office and the user.
                        ListWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                        ListWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                        ListWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                        ListWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                        ListWorkFlowActivityView.FirstOrDefault().Active = true;
                        ListWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                        objreturndbmlRationCard.objdbmlWorkFlowActivityView = ListWorkFlowActivityView;

                        isBusy = true;
                        returndbmlRationCard objret = AgentFIC.DuplicateRationCardEdit(objreturndbmlRationCard);
                        if (objret != null && objret.objdbmlStatus.StatusId == 1)
                        {
                            int intPKTableId = objret.objdbmlPKTable.PKTableId;
                            objucButtonControl.EnableDisableActions("save");
                            AgentFIC.RationCardComponentGetByRationCardId(intPKTableId, RationCardComponentGetByRationCardIdCompleted);
                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the search for existing applications. BPId is set first so the window searches
        /// under this business process, and a double-click there continues in
        /// oncmdMouseDoubleClickHOF.
        /// </summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                objcwRationCardSearchView.BPId = intBusinessProcessId;
                ShowHOFSearchWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Cancelling an add clears the form. Cancelling an edit discards the changes by reloading
        /// the card from the server by the Set1RCId of the cached header. Both paths reset the mode
        /// flags through DisableControl.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                if (IsAddHeader)
                {
                    ClearAll();
                    IsEnablebtnPrintACK = false;
                    DisableControl();
                    objucButtonControl.EnableDisableActions("addcancel");
                }
                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    DisableControl();
                    IsEnablebtnPrintACK = true;
                    // The reload goes through RationCardComponentGetByRationCardIdCompleted, which
                    // reapplies the card's own buttons and rights after the editcancel state set
                    // above.
                    int intRationCardId = Convert.ToInt32(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().Set1RCId);
                    AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Handles two states of the current activity. A pending or revert-pending row with UserId
        /// 0 is claimed: the copy keeps its WorkFlowActivityId, becomes open, is owned by this user
        /// and goes through WorkFlowActivityEdit. An open row owned by this user is released: an
        /// inactive closing row and a new active pending row with UserId 0 are inserted. In any
        /// other state nothing happens.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> ListWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView obj1 = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView obj2 = new dbmlWorkFlowActivityView();
                    // Two separate copies are made so the cached row stays as loaded until the
                    // reply replaces it. Release uses both copies; accept uses only obj1.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), obj1);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), obj2);

                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";

                            obj1.OfficeId = SecurityInfoClient.OfficeId;
                            obj1.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            obj1.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            obj1.Active = true;
                            obj1.UserId = SecurityInfoClient.UserId;
                            ListWorkFlowActivityView.Add(obj1);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(ListWorkFlowActivityView, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            //Close Activity
                            obj1.WorkFlowActivityId = 0;
                            obj1.AuditId = 0;
                            obj1.OfficeId = SecurityInfoClient.OfficeId;
                            obj1.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            obj1.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            obj1.Active = false;
                            obj1.UserId = SecurityInfoClient.UserId;

                            //Insert Pending Activity
                            obj2.WorkFlowActivityId = 0;
                            obj2.AuditId = 0;
                            obj2.OfficeId = SecurityInfoClient.OfficeId;
                            obj2.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            obj2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            obj2.Active = true;
                            obj2.UserId = 0;

                            ListWorkFlowActivityView.Add(obj1);
                            ListWorkFlowActivityView.Add(obj2);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(ListWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the change-status window with the hold status list, an empty remark and the first
        /// hold status preselected.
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Prepares and opens the submit window. The current workflow's Sequence and PropertyId are
        /// read first, because the status list depends on the type and BindWorkFlow depends on the
        /// sequence. Create-type workflows may refuse to open when an attachment is needed; approve
        /// and final types get the approve list; every other type gets the general list.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        //For Attachment check.
                        if (SecurityInfoClient.PortLoginTypePropId == 106)
                        {
                            if (objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 1 ||
                                 objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 2)
                            {
                                // The submit stops only when the attachment list exists and is
                                // empty; a missing control or a null list lets the window open.
                                if (objucAttachment != null && objucAttachment.objdbmlAttachedDocumentList != null)
                                {
                                    if (objucAttachment.objdbmlAttachedDocumentList.Count == 0)
                                    {
                                        commonStatic.MessageBoxInformation("Please Attach Document");
                                        return;
                                    }
                                }
                            }
                        }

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

                    // WorkFlowId and Remark are cleared before ActionId is set, because the
                    // ActionId setter runs BindWorkFlow, which may fill WorkFlowId; the reverse
                    // order would wipe that value.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only the button control's close state changes; the loaded data and mode flags stay as
        /// they are.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region HOF
        /// <summary>
        /// Keeps the first search window that reports loading; later events are ignored, so the
        /// reference never changes.
        /// </summary>
        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwRationCardSearchView == null)
                objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the application search window. If the window was never captured, the
        /// resulting exception is caught and shown through the common handler.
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Opens the double-clicked application. Int32.MinValue from GetRowHandleByMouseEventArgs
        /// counts as a click outside any row, and negative focused handles are skipped. In
        /// data-service mode the focused row is a DevExpress thread-safe proxy whose OriginalRow
        /// holds the entity; otherwise the grid returns the row itself. In both cases Set1RCId is
        /// loaded through RationCardComponentGetByRationCardIdCompleted.
        /// </summary>
        private void oncmdMouseDoubleClickHOF(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs arg = obj as MouseButtonEventArgs;
                    TableView view = arg.Source as TableView;
                    var pointClicked = view.GetRowHandleByMouseEventArgs(arg);
                    if (pointClicked != System.Int32.MinValue)
                    {
                        if (!(view.FocusedRowHandle < 0))
                        {
                            if (objcwRationCardSearchView.blnDataService)
                            {
                                object obj1 = view.FocusedRow;
                                Common.WCFDataServiceRefrence.edmxRCHeaderSearchView objedmxRCHeaderSearchView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)obj1).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderSearchView;
                                int intRationCardId = objedmxRCHeaderSearchView.Set1RCId.Value;
                                AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                ShowHOFSearchWindow(false);
                            }
                            else
                            {

                                dbmlRCHeaderSearchView objdbmlRCHeaderSearchView = new dbmlRCHeaderSearchView();
                                objdbmlRCHeaderSearchView = (dbmlRCHeaderSearchView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();
                                if (objdbmlRCHeaderSearchView != null)
                                {
                                    isBusy = true;
                                    int intRationCardId = objdbmlRCHeaderSearchView.Set1RCId.Value;
                                    AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                    ShowHOFSearchWindow(false);
                                }
                                else
                                {
                                    // With no focused row, the window stays open so the user can
                                    // pick again.
                                    ShowHOFSearchWindow(true);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Any failure closes the search window before the error is reported.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Submit
        /// <summary>
        /// Keeps the first submit window that reports loading; ShowSubmitWindow depends on it.
        /// </summary>
        private void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucSubmitWindow == null)
                objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
        }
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Turns the chosen action into activity rows. Moving produces two rows: an inactive submit
        /// row closing the current activity and an active pending row in the target workflow.
        /// Staying produces one active submit row. Example with stages at sequence 1, 2 and 3: with
        /// the activity at stage 2, forward gives two rows, the pending one at stage 3; approve at
        /// stage 3 gives one row.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    if (CheckSubmitDocValidate())
                    {
                        // Revert is the one action where BindWorkFlow leaves WorkFlowId empty, so
                        // a revert without a chosen target stops here.
                        if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                        {
                            commonStatic.MessageBoxInformation("Select WorkFlow");
                        }
                        else
                        {
                            ObservableCollection<dbmlWorkFlowActivityView> ListWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                            dbmlWorkFlowActivityView obj1 = new dbmlWorkFlowActivityView();
                            dbmlWorkFlowActivityView obj2 = new dbmlWorkFlowActivityView();

                            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), obj1);
                            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), obj2);

                            // Revert always moves to its chosen workflow and reject never moves.
                            // Any other action moves when the current workflow is not
                            // card-instruction type and is not the highest-sequence stage.
                            bool blnSendToNextWorkFlow = ActionId == CommonHardCodeFunctions.GetRevertStatus();
                            if (ActionId != CommonHardCodeFunctions.GetRejectStatus())
                            {
                                if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                                {
                                    // The highest Sequence in objdbmlWorkFlow marks the last
                                    // stage; only activities in an earlier stage move on.
                                    if (objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                                    {
                                        blnSendToNextWorkFlow = true;
                                    }
                                }
                            }

                            if (blnSendToNextWorkFlow)
                            {
                                //Close Activity
                                obj1.WorkFlowActivityId = 0;
                                obj1.AuditId = 0;
                                obj1.OfficeId = SecurityInfoClient.OfficeId;
                                obj1.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                // StatusWorkflowId records the target workflow on both rows. The
                                // pending row also takes it as its WorkFlowId and gets the
                                // submitter as PriorUserId and UserId 0, which is the state
                                // oncmdAccept can claim.
                                obj1.StatusWorkflowId = WorkFlowId;
                                obj1.StatusPropertyId = ActionId.Value;
                                obj1.Active = false;
                                obj1.UserId = SecurityInfoClient.UserId;
                                obj1.Remark = Remark;

                                //Insert Pending Activity
                                obj2.WorkFlowActivityId = 0;
                                obj2.AuditId = 0;
                                obj2.OfficeId = SecurityInfoClient.OfficeId;
                                obj2.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                                obj2.WorkFlowId = WorkFlowId.Value;
                                obj2.StatusWorkflowId = WorkFlowId;
                                // Revert gives the new row the revert-pending status; every other
                                // move gives it the plain pending status. oncmdAccept accepts
                                // both.
                                if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                                {
                                    obj2.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                                }
                                else
                                {
                                    obj2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                                }
                                obj2.Active = true;
                                obj2.PriorUserId = SecurityInfoClient.UserId;
                                obj2.UserId = 0;
                                obj2.Remark = Remark;

                                ListWorkFlowActivityView.Add(obj1);
                                ListWorkFlowActivityView.Add(obj2);
                            }
                            else
                            {
                                //Close Activity
                                obj1.WorkFlowActivityId = 0;
                                obj1.AuditId = 0;
                                obj1.OfficeId = SecurityInfoClient.OfficeId;
                                obj1.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                obj1.StatusPropertyId = ActionId.Value;
                                obj1.Active = true;
                                obj1.UserId = SecurityInfoClient.UserId;
                                obj1.Remark = Remark;

                                ListWorkFlowActivityView.Add(obj1);
                            }
                            // SendSMSSubmitDoc reads ActionId and the current workflow now, while
                            // the cached activity still describes the stage being left. Its lookup
                            // reply arrives on a separate callback.
                            SendSMSSubmitDoc();
                            strSubmitOperation = "submit";
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(ListWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region ChangeStatus
        /// <summary>
        /// Keeps the first change-status window that reports loading; ShowChangeStatusWindow
        /// depends on it.
        /// </summary>
        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucChangeStatusWindow == null)
                objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
        }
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Records a status change, such as hold, and requires a remark that is not blank. The
        /// first activity row gets zero ids and goes in as a new change-status activity by this
        /// user and office. When HoldActionId is null or 0, the status field keeps its current
        /// value.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> ListWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                    ListWorkFlowActivityView = objdbmlWorkFlowActivityView;

                    ListWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    ListWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                    ListWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    ListWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                        ListWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    ListWorkFlowActivityView.FirstOrDefault().Active = true;
                    ListWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    ListWorkFlowActivityView.FirstOrDefault().Remark = HoldRemark;

                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(ListWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region ButtonControl
        /// <summary>
        /// Almost every action uses the button control to switch button states by keyword, such as
        /// add, save or submitsearch; what each keyword enables is decided inside that control.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null && objucButtonControl == null)
            {
                objucButtonControl = (ucButtonControl)obj.OriginalSource;
            }
        }

        private void oncmdLostFocus(RoutedEventArgs obj)
        {

        }
        #endregion

        #region WorkFlow
        /// <summary>
        /// On first capture the workflow control is pointed at this business process with no
        /// document. The add path and a successful delete apply the same reset.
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

        #region RC Details
        /// <summary>
        /// On first capture the attachment control receives the business process id and loads its
        /// documents; the documents of a particular card come later through
        /// GetDocumentsByBPIdDocId.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj != null && objucAttachment == null)
            {
                objucAttachment = (ucAttachment)obj;
                objucAttachment.BpId = intBusinessProcessId;
                objucAttachment.LoadDocuments(intBusinessProcessId);
            }
        }

        /// <summary>
        /// Capturing the track control starts the page load. WorkFlowGetByBPId fetches the
        /// workflows, and its callback sets rights, may open the active card search and opens a
        /// card passed by navigation; this runs once, with the first capture.
        /// </summary>
        private void oncmducTrack(object obj)
        {
            if (obj != null && objucTrack == null)
            {
                objucTrack = (ucTrack)obj;
                Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
            }
        }

        /// <summary>
        /// Reloads tab content when the selection changes. The attachments tab fetches documents
        /// for the RationCardId of the cached card package. The track tab loads only when AckNo is
        /// above 0, so a duplicate still being added (AckNo 0) shows no track.
        /// </summary>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DXTabItem objTabItem = (DXTabItem)obj.NewSelectedItem;
                if (objTabItem.Name == "dxTabItmAttachments")
                {
                    if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                        objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId);
                }
                if (objTabItem.Name == "dxTabItmTrack" && AckNo != null && AckNo > 0)
                {
                    objucTrack.LoadData(AckNo.Value);
                }
            }
        }

        private void onucRationCardDetail(object obj)
        {
            if (obj != null && objucRationCardDetail == null)
            {
                objucRationCardDetail = (ucRationCardDetail)obj;
                // The fee detail area's visibility is set only when this view model runs the
                // duplicate card business process.
                if (intBusinessProcessId == CommonHardCodeFunctions.GetDuplicateRCBPId())
                {
                    objucRationCardDetail.VisibilityFessDetail(intBusinessProcessId);
                }
            }
        }
        #endregion

        #region Reporting
        /// <summary>
        /// Opens the acknowledgement report for the shown card, keyed by its RationCardId and this
        /// business process. Nothing happens while RationCardId is 0, which is the case after
        /// ClearAll.
        /// </summary>
        private void oncmdPrintAcknowledgement(object obj)
        {
            try
            {
                if (objucRationCardDetail.rowRCComponentView != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    objucReportViewerView.ReportSettingGetByHeaderIdBPId("rptFICAcknowledgement", objucRationCardDetail.rowRCComponentView.RationCardId, intBusinessProcessId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null && objucReportViewerView == null)
            {
                objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
            }
        }

        /// <summary>
        /// Works like acknowledgement printing but opens the card print report, keyed by
        /// RationCardId alone.
        /// </summary>
        private void oncmdPrintRationCard(object obj)
        {
            try
            {
                if (objucRationCardDetail.rowRCComponentView != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICPrintRationCard", objucRationCardDetail.rowRCComponentView.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Function
        /// <summary>
        /// Empties the form by giving the detail control new empty rows and member list and
        /// clearing the date and acknowledgement number. The mode flags and cached service results
        /// are left unchanged.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                objucRationCardDetail.rowRCComponentView = new dbmlRationCardComponentView();
                objucRationCardDetail.rowRCHeader = new dbmlRCHeader();
                objucRationCardDetail.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Lets the detail control load its own data. Callers run it once, guarded by
        /// IsLoadPreData.
        /// </summary>
        private void LoadPreRequiredData()
        {
            objucRationCardDetail.LoadData();
        }

        //Enable-Disable Controls
        private void DisableControl()
        {
            // Resets both mode flags and locks the detail and fee fields. Callers that enter add
            // or edit mode set their flag after this call.
            IsAddHeader = false;
            IsEditHeader = false;

            objucRationCardDetail.EnabledControl = false;
            objucRationCardDetail.EnabledControlFeeDetail = false;
        }

        /// <summary>
        /// Fills dbmlLstWorkFlow and WorkFlowId for the chosen action. Forward or approve at the
        /// last stage keeps the current workflow; elsewhere they target Sequence intWFSequence + 1.
        /// Revert lists every earlier stage and leaves the choice to the user; reject lists the
        /// current stage. Example with stages 1, 2 and 3 and intWFSequence 2: forward picks stage
        /// 3, revert lists stage 1 with nothing chosen, reject picks stage 2. EnabledWF turns false
        /// even when nothing else is rebuilt.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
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

        /// <summary>
        /// Creates every command as a new instance. Button actions use
        /// DelegateCommand&lt;object&gt;; commands that receive a control or event arguments use
        /// RelayCommand or DelegateCommand with that argument type.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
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

                //for Reporting
                cmdPrintAcknowledgement = new DelegateCommand<object>(oncmdPrintAcknowledgement);
                cmdPrintRationCard = new DelegateCommand<object>(oncmdPrintRationCard);


                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);

                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);

                //ActiveRC Search
                cmdActiveRCSearch = new RelayCommand<RoutedEventArgs>(oncmdActiveRCSearch);
                cmdMouseDoubleClickActiveRC = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickActiveRC);
                cmdActiveRationCardGetData = new DelegateCommand<object>(oncmdActiveRationCardGetData);
                cmdActiveRCGetbyOldRc = new DelegateCommand<object>(oncmdActiveRCGetbyOldRc);

                cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadHOFSearch);
                cmdMouseDoubleClickHOF = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickHOF);
                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);

                cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
                cmducTrack = new RelayCommand<object>(oncmducTrack);
                ucRationCardDetail = new RelayCommand<object>(onucRationCardDetail);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// True when the add-time rights list holds the duplicate fee collection element. oncmdAdd
        /// and the page load use it to decide whether the active card search may open.
        /// </summary>
        private bool IsCardRightsForAdd()
        {
            bool blnResult = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => (itm.ElementId == CommonHardCodeFunctions.GetDuplicateFeeCollectionTabId())).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// Tests for the same element in the current workflow's rights and decides whether fee
        /// fields unlock when a card is shown or edited.
        /// </summary>
        private bool IsCardFeeDetailRights()
        {
            bool blnResult = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => (itm.ElementId == CommonHardCodeFunctions.GetDuplicateFeeCollectionTabId())).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// Attachment editing requires both the duplicate business process and the attachment
        /// element in the current rights.
        /// </summary>
        private bool IsCardAttachmentRights()
        {
            bool blnResult = false;
            if (intBusinessProcessId == CommonHardCodeFunctions.GetDuplicateRCBPId() && objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => (itm.ElementId == CommonHardCodeFunctions.GetDuplicateAttacmentTabId())).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// Reloads element rights and button rights for the workflow of the first cached activity.
        /// It runs after activity replies, so rights follow the stage the application moved to. A
        /// failed status shows its error and keeps the old element rights.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else if (objreturndbmlBPWFElementLinkView != null)
            {
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
            }
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// Shows the active card picked for a new duplicate. Its view row, header and members are
        /// copied into the detail control and its attachments are loaded. Fee fields unlock when
        /// the rights allow it. Nothing is copied when the package has no view row.
        /// </summary>
        private void SetActiveRationCard()
        {
            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                int intDocId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;

                //Core View
                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetail.rowRCComponentView);
                objucRationCardDetail.rowRCComponentView = objucRationCardDetail.rowRCComponentView;

                //RC Header
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucRationCardDetail.rowRCHeader);
                objucRationCardDetail.rowRCHeader = objucRationCardDetail.rowRCHeader;

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetail.listMemberDetailView);

                //Attachment
                objucAttachment.DocId = intDocId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocId);

                if (IsCardFeeDetailRights())
                {
                    objucRationCardDetail.EnabledControlFeeDetail = true;
                }

                // AppDate comes from the server, and AckNo 0 marks that the new duplicate has no
                // acknowledgement yet.
                AppDate = Agent.GetServerDate();
                AckNo = 0;

                // Track
                objucTrack.DSQueryTrack = null;
            }
        }

        /// <summary>
        /// Shows a loaded application and decides what the user may do with it. The form is cleared
        /// and locked first; then the cached package is copied into the controls and the workflow
        /// display. Card printing unlocks only for a card-instruction workflow at submit status.
        /// Buttons follow the first activity row's owner and status.
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();
            DisableControl();
            IsEnablebtnPrintACK = true;
            IsEnablebtnPrintRC = false;

            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }

            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                int intDocId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;

                //Core View    
                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetail.rowRCComponentView);
                objucRationCardDetail.rowRCComponentView = objucRationCardDetail.rowRCComponentView;

                //RC Header
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucRationCardDetail.rowRCHeader);
                objucRationCardDetail.rowRCHeader = objucRationCardDetail.rowRCHeader;

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetail.listMemberDetailView);

                //Attachment
                objucAttachment.DocId = intDocId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocId);

                //Workflow
                objdbmlWorkFlowActivityView = objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView;
                // The workflow control receives the card id and the workflow, status and owner
                // from the activity rows just cached, which accept, submit and change status later
                // copy from.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intDocId,
                  objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                //Track
                objucTrack.DSQueryTrack = null;

                // AppDate and AckNo come from the stored application, so the track tab can load by
                // acknowledgement number.
                AppDate = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo;

                // The workflow's PropertyId is its type; together with the activity status it
                // decides whether card printing unlocks.
                int? wfId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId;
                if (wfId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintRC = true;
                }

                // Ownership comes from the first row's UserId. This user gives Acceptsearch when
                // open, holdchangestatus when on hold and submitsearch otherwise; 0 gives
                // Pendingsearch; any other user gives Othersearch.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights())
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
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
        }

        /// <summary>
        /// Reapplies print and button state after an activity reply, using the same owner and
        /// status rules as SetSearchRationCard without reloading the card. Exceptions are rethrown
        /// to the calling callback, whose handler reports them.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {

            try
            {
                var obj = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                if (obj.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintRC = true;
                }

                DisableControl();

                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights())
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
        /// Prepares the header row from the detail control for saving. Add mode zeroes
        /// AcknowledgementNo and Set1RCId for a new header and stamps business process, office and
        /// creator. Both modes stamp the updater and the time. The row object itself becomes the
        /// single entry of objdbmlRCHeader.
        /// </summary>
        private void SetValueRCHeader()
        {
            objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();

            if (IsAddHeader)
            {
                objucRationCardDetail.rowRCHeader.AcknowledgementNo = 0;
                objucRationCardDetail.rowRCHeader.BPId = intBusinessProcessId;
                objucRationCardDetail.rowRCHeader.OfficeId = SecurityInfoClient.OfficeId;
                objucRationCardDetail.rowRCHeader.Set1RCId = 0;

                objucRationCardDetail.rowRCHeader.CreateId = SecurityInfoClient.UserId;
                objucRationCardDetail.rowRCHeader.CreateDate = DateTime.Now;
            }

            objucRationCardDetail.rowRCHeader.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetail.rowRCHeader.UpdateDate = DateTime.Now;
            objdbmlRCHeader.Add(objucRationCardDetail.rowRCHeader);
        }

        /// <summary>
        /// Prepares the ration card row. In add mode it gets id 0, SetRCId 1, an empty smart card
        /// number and a LinkId pointing at the active card the duplicate comes from. Both modes set
        /// the given status, the office and the updater.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            if (IsAddHeader)
            {
                objucRationCardDetail.rowRationCard.RationCardId = 0;
                objucRationCardDetail.rowRationCard.SetRCId = 1;
                objucRationCardDetail.rowRationCard.SmartCardNo = string.Empty;
                objucRationCardDetail.rowRationCard.BPId = intBusinessProcessId;
                objucRationCardDetail.rowRationCard.LinkId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                objucRationCardDetail.rowRationCard.SurrenderFrom = "New";

                objucRationCardDetail.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCardDetail.rowRationCard.CreateDate = DateTime.Now;
            }
            objucRationCardDetail.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCardDetail.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;
            objucRationCardDetail.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetail.rowRationCard.UpdateDate = DateTime.Now;
        }

        /// <summary>
        /// Checks fee data before a submit in a card-instruction workflow, except for reject and
        /// revert. Each missing field adds a line to one message; for example, no payment mode and
        /// an amount of 0 give two lines in a single box, and the result is false. Any exception
        /// also returns false. The method refreshes intWFTypeId as it runs.
        /// </summary>
        private bool CheckSubmitDocValidate()
        {
            bool blnResult = true;
            string strErrorMessage = string.Empty;
            try
            {
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                if (ActionId != null)
                {
                    if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && ActionId != CommonHardCodeFunctions.GetRejectStatus() && ActionId != CommonHardCodeFunctions.GetRevertStatus())
                    {
                        if (objucRationCardDetail.rowRCHeader.PaymentModeId == null || objucRationCardDetail.rowRCHeader.PaymentModeId == 0)
                        {
                            strErrorMessage = strErrorMessage + "Select Payment Mode \n";
                        }

                        if (objucRationCardDetail.rowRCHeader.ReceiptDate == null || commonStatic.IsDateNull(objucRationCardDetail.rowRCHeader.ReceiptDate))
                        {
                            strErrorMessage = strErrorMessage + "Select Receipt Date.\n";
                        }

                        if (objucRationCardDetail.rowRCHeader.ReceiptNo == null || objucRationCardDetail.rowRCHeader.ReceiptNo == string.Empty)
                        {
                            strErrorMessage = strErrorMessage + "Select Receipt No. \n";
                        }

                        if (objucRationCardDetail.rowRCHeader.Amount == null || objucRationCardDetail.rowRCHeader.Amount == 0)
                        {
                            strErrorMessage = strErrorMessage + "Select Amount. \n";
                        }
                    }

                    if (strErrorMessage != null && strErrorMessage != "")
                    {
                        blnResult = false;
                        commonStatic.MessageBoxInformation(strErrorMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                blnResult = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }

            return blnResult;
        }

        /// <summary>
        /// Opens the card whose id came as the navigation DocId, then resets intNavAckNo so neither
        /// caller opens it a second time.
        /// </summary>
        private void GetRCDaetilForDashBoard()
        {
            AgentFIC.RationCardComponentGetByRationCardId(intNavAckNo, RationCardComponentGetByRationCardIdCompleted);
            intNavAckNo = 0;
        }
        #endregion

        #region CallBack
        /// <summary>
        /// Reply for submit, change-status and release inserts. On success the returned rows become
        /// the cached activity, rights are reloaded for their workflow and the mode flags reset.
        /// strSubmitOperation then picks the follow-up: submit closes its window and refreshes the
        /// workflow display, change status closes its window and picks hold or active buttons, and
        /// release refreshes the workflow display. The finally block clears isBusy.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objret = e.Result;
                if (objret != null && objret.objdbmlStatus.StatusId == 1)
                {
                    // From here on every decision reads the server's rows, not the copies built
                    // before the call.
                    objdbmlWorkFlowActivityView = objret.objdbmlWorkFlowActivity;

                    RefreshWorkFlowElementLink();

                    DisableControl();
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                ShowSubmitWindow(false);
                                objucButtonControl.EnableDisableActions("submit");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                SetRightsAfterChangeStatus();

                                break;

                            case "changestatus":
                                ShowChangeStatusWindow(false);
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
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                SetRightsAfterChangeStatus();
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Released Successfully!");
                                break;
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Reply for accept. The returned row, now owned by this user, becomes the cached activity.
        /// The accept button state is applied first; rights and the workflow display are refreshed
        /// next, and SetRightsAfterChangeStatus sets the final buttons.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objret = e.Result;
                if (objret != null && objret.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objret.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                        SetRightsAfterChangeStatus();
                    }
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");

                }
                else
                {
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Page load, started when the track control is captured. The workflows are cached, and the
        /// one with the lowest Sequence is the entry stage for page-load buttons and element
        /// rights; those rights also become the add rights. The active card search opens when the
        /// user's rights include an entry with PropertyId 21, add rights exist and no DocId came by
        /// navigation.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                int intMinWFSeqNo;
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Picks the first workflow whose Sequence equals the minimum; for stages
                        // 1, 2 and 3 this is the WorkFlowId of stage 1.
                        intMinWFSeqNo = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intMinWFSeqNo);

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intMinWFSeqNo);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            if (objucButtonControl.objreturndbmlUserRightsView.objdbmlUserRightsView.Where(Item => Item.PropertyId == 21).Count() != 0)
                            {
                                if (IsCardRightsForAdd())
                                {
                                    if (intNavAckNo == 0)
                                    {
                                        ShowActiveRCSearchWindow(true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }
                    isBusy = false;
                    // A navigation DocId is opened only after the workflows and rights are in
                    // place, because the card load reads objdbmlWorkFlow.
                    if (intNavAckNo > 0)
                    {
                        GetRCDaetilForDashBoard();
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Central load path for a saved card, used by search, save, cancel and navigation. The
        /// package is cached, and button and element rights are set for its current activity's
        /// workflow. SetSearchRationCard then fills the screen. A failed rights call shows its
        /// error, but the card is still displayed.
        /// </summary>
        private void RationCardComponentGetByRationCardIdCompleted(object sender, RationCardComponentGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCardComponent objret = e.Result;
                if (objret != null && objret.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlRationCardComponent = objret;
                    if (objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView != null)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }
                    SetSearchRationCard();
                    isBusy = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// After a successful delete the form is cleared and the workflow display is reset to the
        /// business process with no document; the finally block clears isBusy.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objret = e.Result;
                if (objret.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        #endregion
        #endregion #HumanResource#
        #region IConfirmNavigationRequest Members

        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }

        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                base.RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before leaving the view. When ConfirmNavigation is true, a confirmation
        /// is raised and navigation continues only if the user confirms; otherwise it continues at
        /// once.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (this.ConfirmNavigation)
            {
                this.navigationInteractionRequest.Raise(
                    new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    c => { continuationCallback(c.Confirmed); });
            }
            else
            {
                continuationCallback(true);
            }
        }
        #endregion

        #region INavigationAware Members

        /// <summary>
        /// Prism reuses this instance only when the requested BusinessProcessId equals
        /// CurrentItem's. Before the first navigation CurrentItem is null and the result is false.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool result = false;
            var id = navigationContext.Parameters["BusinessProcessId"];

            if (this.CurrentItem != null)
            {
                if (CurrentItem.BusinessProcessId == Convert.ToInt32(id))
                {
                    result = true;
                }
            }
            return result;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Sets up the view model for the business process in the navigation parameters. A
        /// BusinessProcessId that fails TryParse leaves 0. The title is ViewTitleHindi + " / " +
        /// ViewTitle when both exist; otherwise it is whichever one exists, or BusinessProcessName
        /// when neither does.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var id = navigationContext.Parameters["BusinessProcessId"];
            if (!String.IsNullOrEmpty(id))
            {
                int result;
                int.TryParse(id, out result);

                intBusinessProcessId = result;
                // A missing or empty DocId gives 0, which means no card is opened from navigation.
                intNavAckNo = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);

                this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                this.strSMSTitle = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id)).SMSTitle;

                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi)) ? Convert.ToString(CurrentItem.ViewTitleHindi) :
                        (!string.IsNullOrEmpty(CurrentItem.ViewTitle)) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }
                this.RaisePropertyChanged("CurrentItem");

                // Commands are created here rather than in the constructor, and again on every
                // navigation to this view model; the notification after it refreshes earlier bindings.
                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands
                // Once the track control has been captured, its page-load call does not run again,
                // so on a later navigation the DocId card opens here; on the first visit
                // WorkFlowGetByBPIdCompleted opens it.
                if (objucTrack != null && intNavAckNo > 0)
                {
                    GetRCDaetilForDashBoard();
                }
            }
        }
        #endregion
        #region SMS

        /// <summary>
        /// Chooses which applicant SMS a submit logs. Forward or approve from a create-type
        /// workflow uses the acknowledgement SMS, and from a card-instruction workflow the approval
        /// SMS. Reject from a card-instruction workflow uses the rejection SMS. Other combinations,
        /// or no saved card on screen, log nothing. Errors are shown and do not stop the submit.
        /// </summary>
        public void SendSMSSubmitDoc()
        {
            try
            {
                if (objucRationCardDetail.rowRCComponentView != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0 && objucRationCardDetail.rowRCHeader != null)
                {
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    if (ActionId != null)
                    {
                        if (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus())
                        {
                            // Applicant SMS
                            if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                            {
                                Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCardDetail.rowRCComponentView.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                            }

                            if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                            {
                                Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCardDetail.rowRCComponentView.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForArroveApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                            }
                        }
                        else
                        {
                            if (ActionId == CommonHardCodeFunctions.GetRejectStatus())
                            {
                                if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                                {
                                    Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCardDetail.rowRCComponentView.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForRejectApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                                }
                            }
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
        /// Builds a log row from the first SMS entry of the lookup reply when its SMSNo is not 0.
        /// SMSNo selects the message text. A row is stored only for a mobile number of exactly 10
        /// characters, converted to decimal.
        /// </summary>
        private void SMSInsert()
        {
            try
            {
                if (objreturndbmlSMS.objdbmlSMS.Count > 0)
                {
                    DateTime srvDateTime = Agent.GetServerDate();
                    ObservableCollection<dbmlSMSLog> lstSMSLog = new ObservableCollection<dbmlSMSLog>();
                    dbmlSMSLog objdbmlSmsLog = new dbmlSMSLog();
                    ObservableCollection<dbmlSMS> dbmlLst = new ObservableCollection<dbmlSMS>();

                    int SmsNoOut = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;

                    if (objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo != 0)
                    {
                        objdbmlSmsLog.SMSLogId = 0;
                        objdbmlSmsLog.BPId = intBusinessProcessId;
                        objdbmlSmsLog.DocId = objucRationCardDetail.rowRCComponentView.RationCardId;
                        objdbmlSmsLog.DocDetailId = objucRationCardDetail.rowRCComponentView.RationCardId;
                        objdbmlSmsLog.SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;
                        objdbmlSmsLog.SMSNatureId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNatureId;
                        objdbmlSmsLog.SMSPriorityId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSPriorityId;
                        // ApplicationDate is written as dd/MM/yyyy in the acknowledgement text.
                        DateTime appDate = Convert.ToDateTime(objucRationCardDetail.rowRCComponentView.ApplicationDate);

                        objdbmlSmsLog.OutSend = "Out";
                        objdbmlSmsLog.Flag = "SMS";
                        // Both timestamps use the server date read above, not the local clock.
                        objdbmlSmsLog.SendDateTime = srvDateTime;
                        objdbmlSmsLog.OutDateTime = srvDateTime;

                        if (objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate())
                        {
                            objdbmlSmsLog.SMSMSG = " Dear, "
                                                                + objucRationCardDetail.rowRCComponentView.ApplicantName
                                                                + " We have received your application on " + appDate.ToString("dd/MM/yyyy")
                                                                + " for " + strSMSTitle + ". Your Acknowledgement No. is " + objucRationCardDetail.rowRCHeader.AcknowledgementNo;
                            if (objucRationCardDetail.rowRCComponentView.MobileNo != null && objucRationCardDetail.rowRCComponentView.MobileNo.Length == 10)
                            {
                                objdbmlSmsLog.MobileNo = Convert.ToDecimal(objucRationCardDetail.rowRCComponentView.MobileNo);
                                objdbmlSmsLog.Email = objucRationCardDetail.rowRCComponentView.EmailId;
                                lstSMSLog.Add(objdbmlSmsLog);
                                objreturndbmlSMS.objdbmlSMSLog = lstSMSLog;
                                // Before the insert the template list is replaced by an empty one,
                                // which makes the later Count > 0 checks false, so each call
                                // inserts at most one row.
                                objreturndbmlSMS.objdbmlSMS = dbmlLst;
                                dbmlStatus objdbmlSMSStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlSMSStatus != null && objdbmlSMSStatus.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlSMSStatus.Status);
                                }
                            }
                        }

                        // After a row has been sent above, this test fails because objdbmlSMS is
                        // now the empty list.
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForArroveApp())
                        {
                            objdbmlSmsLog.SMSMSG = " Dear " + objucRationCardDetail.rowRCComponentView.ApplicantName
                                                                          + " Your request for " + strSMSTitle
                                                                          + " has been approved. Please visit our office to update your card. ";
                            if (objucRationCardDetail.rowRCComponentView.MobileNo != null && objucRationCardDetail.rowRCComponentView.MobileNo.Length == 10)
                            {
                                objdbmlSmsLog.MobileNo = Convert.ToDecimal(objucRationCardDetail.rowRCComponentView.MobileNo);
                                objdbmlSmsLog.Email = objucRationCardDetail.rowRCComponentView.EmailId;
                                lstSMSLog.Add(objdbmlSmsLog);
                                objreturndbmlSMS.objdbmlSMSLog = lstSMSLog;
                                objreturndbmlSMS.objdbmlSMS = dbmlLst;
                                dbmlStatus objdbmlSMSStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlSMSStatus != null && objdbmlSMSStatus.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlSMSStatus.Status);
                                }
                            }
                        }

                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForRejectApp())
                        {
                            objdbmlSmsLog.SMSMSG = " Dear ,"
                                                                          + objucRationCardDetail.rowRCComponentView.ApplicantName
                                                                          + " Your request for " + strSMSTitle
                                                                          + " has been Rejected.";
                            if (objucRationCardDetail.rowRCComponentView.MobileNo != null && objucRationCardDetail.rowRCComponentView.MobileNo.Length == 10)
                            {
                                objdbmlSmsLog.MobileNo = Convert.ToDecimal(objucRationCardDetail.rowRCComponentView.MobileNo);
                                objdbmlSmsLog.Email = objucRationCardDetail.rowRCComponentView.EmailId;
                                lstSMSLog.Add(objdbmlSmsLog);
                                objreturndbmlSMS.objdbmlSMSLog = lstSMSLog;
                                objreturndbmlSMS.objdbmlSMS = dbmlLst;
                                dbmlStatus objdbmlSMSStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlSMSStatus != null && objdbmlSMSStatus.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlSMSStatus.Status);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the SMS lookup reply and builds the log row from it; a failed lookup shows its
        /// status and logs nothing.
        /// </summary>
        private void SMSLogGetByBPIdDocIdSMSNoCompleted(object sender, SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs e)
        {
            try
            {
                returndbmlSMS objret = e.Result;
                if (objret != null && objret.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlSMS = objret;
                    SMSInsert();
                }
                else
                {
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region ActiveRCSerach Command Area

        /// <summary>
        /// Card number and old card number searches, typed into the active card window.
        /// </summary>
        public ICommand cmdActiveRationCardGetData { get; private set; }
        public ICommand cmdActiveRCGetbyOldRc { get; private set; }

        #region EventHandler( Death Changes )
        /// <summary>
        /// On first capture the active card window receives the business process id it searches
        /// under.
        /// </summary>
        private void oncmdActiveRCSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwActiveRationCardSearchView == null)
            {
                objcwActiveRationCardSearchView = (cwActiveRationCardSearchView)obj.OriginalSource;
                objcwActiveRationCardSearchView.intBusinessProcessId = intBusinessProcessId;
            }
        }

        private void ShowActiveRCSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwActiveRationCardSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwActiveRationCardSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Picks an active card by double-click. The proxied grid row is unwrapped as in the
        /// application search, the window closes and the card is fetched by its ManualRCNo. That
        /// fetch completes before the finally block clears isBusy.
        /// </summary>
        private void oncmdMouseDoubleClickActiveRC(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    returndbmlStatus objreturndbmlStatus = new returndbmlStatus();

                    MouseButtonEventArgs arg = obj as MouseButtonEventArgs;
                    TableView view = arg.Source as TableView;
                    var pointClicked = view.GetRowHandleByMouseEventArgs(arg);
                    if (pointClicked != System.Int32.MinValue)
                    {
                        if (!(view.FocusedRowHandle < 0))
                        {
                            object obj1 = view.FocusedRow;

                            Common.WCFDataServiceRefrence.edmxActiveRationCardView objedmxActiveRationCardView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)obj1).OriginalRow as Common.WCFDataServiceRefrence.edmxActiveRationCardView;
                            ShowActiveRCSearchWindow(false);
                            isBusy = true;
                            RationCardGetbyManualRCNo(objedmxActiveRationCardView.ManualRCNo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Search by typed card number. The text 0 lists every active card in the window, and a
        /// 12-character entry is fetched after trimming. Any other length shows the wrong-number
        /// message; for example, an 11-character entry gives that message.
        /// </summary>
        private void oncmdActiveRationCardGetData(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Ration card no.");
                        return;
                    }
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                    }
                    else
                    {
                        if (objcwActiveRationCardSearchView.txtRationCardNo.Text.Length == 12)
                        {
                            isBusy = true;
                            RationCardGetbyManualRCNo(objcwActiveRationCardSearchView.txtRationCardNo.Text.Trim());
                        }
                        else
                        {
                            isBusy = true;
                            commonStatic.MessageBoxInformation("Ration card No. is Wrong");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Same flow for the old card number but without a length rule: empty text asks for input,
        /// 0 lists all cards, and anything else is looked up after trimming.
        /// </summary>
        private void oncmdActiveRCGetbyOldRc(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == null || objcwActiveRationCardSearchView.txtOldRationCardNo.Text == string.Empty)
                    {
                        commonStatic.MessageBoxInformation("Please enter Old Ration card no.");
                        return;
                    }
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                    }
                    else
                    {
                        RationCardGetbyOldRCNo(objcwActiveRationCardSearchView.txtOldRationCardNo.Text.Trim());
                    }
                }
            }
            catch (Exception ex)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Fetches an active card through a call that returns directly and, when a view row exists,
        /// enters add mode. The package replaces the cached field, IsAddHeader is set after
        /// DisableControl, the workflow display is reset and SetActiveRationCard copies the card
        /// into the form. Status 5 is shown as information and other failures as errors. The
        /// MvvmLight default Messenger then sends "ADD" with the UserViewFocus token.
        /// </summary>
        private void RationCardGetbyManualRCNo(string strManualRCNo)
        {
            returndbmlStatus objret = new returndbmlStatus();
            // This local package shadows the field; only a package with at least one view row is
            // stored into the field through this.
            returndbmlRationCardComponent objreturndbmlRationCardComponent = new returndbmlRationCardComponent();
            ClearAll();
            objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetByManualRCNo(strManualRCNo);
            if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponent;
                    DisableControl();
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    IsAddHeader = true;
                    IsEditHeader = false;

                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    SetActiveRationCard();
                    ShowActiveRCSearchWindow(false);
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("ADD", "UserViewFocus");
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 5)
            {
                commonStatic.MessageBoxInformation(objreturndbmlRationCardComponent.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlRationCardComponent.objdbmlStatus.Status);
            }
        }

        /// <summary>
        /// Works like RationCardGetbyManualRCNo, with the lookup done by old card number.
        /// </summary>
        private void RationCardGetbyOldRCNo(string strOldRCNo)
        {
            returndbmlStatus objret = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponent = new returndbmlRationCardComponent();
            ClearAll();
            objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetByOldRCNo(strOldRCNo);
            if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponent;
                    DisableControl();
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    IsAddHeader = true;
                    IsEditHeader = false;

                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    SetActiveRationCard();
                    ShowActiveRCSearchWindow(false);
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<string>("ADD", "UserViewFocus");
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else if (objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 5)
            {
                commonStatic.MessageBoxInformation(objreturndbmlRationCardComponent.objdbmlStatus.Status);
            }
            else
            {
                commonStatic.MessageBoxError(objreturndbmlRationCardComponent.objdbmlStatus.Status);
            }
        }
        #endregion
        #endregion
    }
}
