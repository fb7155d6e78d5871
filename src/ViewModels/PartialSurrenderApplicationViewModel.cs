/*
 * Holds the state, commands, workflow logic and rights checks of a screen that records a partial
 * surrender: some members of a ration card are moved from the card's member list into a surrender
 * list, and the application then moves through workflow stages. Navigation calls
 * InitializeCommands. Master data then arrives from the agents: the stage list, the current
 * activity, the element rights and the state, district, tehsil and village lookup queries.
 * Choosing an action in ActionId calls BindWorkFlow, which offers target stages counted from
 * intWFSequence. After each status change, SetRightsAfterChangeStatus runs DisableControl and then
 * re-enables editors and buttons by owner, status and element rights. Each rights check is a
 * lookup in the element link lists, so the lists must be loaded before any check can pass.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Data.Services.Client;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Reflection;

using DevExpress.Xpf.Grid;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using System.Windows.Threading;
using System.Windows.Controls.Primitives;
using GalaSoft.MvvmLight.Command;

using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using FICModule.ChildWindow;
using FICModule.Services;
using FICModule.Views;
using Loding;
using System.Windows.Forms;
namespace FICModule.ViewModels
{
    public partial class PartialSurrenderApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware // For View Work Flow
    {
        #region SmartePDSDBAgents

        #region WCFAgents
        /// <summary>
        /// One agent instance per view model. In this part, Agent serves the lookup queries and the
        /// element rights, and AgentFIC loads a ration card component asynchronously through a
        /// completion callback.
        /// </summary>
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        Common.ServiceAgent.FICWCFAgent.FICWCFagent AgentFIC = new Common.ServiceAgent.FICWCFAgent.FICWCFagent();
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        #endregion
       

        #endregion

        #region FieldSection
        /// <summary>
        /// Stays null until the card detail control hands itself over, which is why DisableControl
        /// tests for null before touching it.
        /// </summary>
        private ucRationCardDetail objucRationCardDetail = null;
        /// <summary>
        /// Created once in the constructor and never replaced, because it is readonly.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Id of the card to load next. GetRCDeatilByAckId passes it to the agent and sets it back
        /// to 0, so the same card is not loaded twice.
        /// </summary>
        int intNavAckNo = 0;
        int intWFTypeId = 0;
        cwActiveRationCardSearchView objcwActiveRationCardSearchView = null;
        cwRationCardSearchView objcwRationCardSearchView = null;
        ucSubmitWindow objucSubmitWindow = null;
        ucChangeStatusWindow objucChangeStatusWindow = null;
        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow = null;
        ucAttachment objucAttachment = null;
        ucTrack objucTrack = null;
        ucReportViewerView objucReportViewerView = null;
        Common.SmartePDSService.returndbmlRationCardComponent objreturndbmlRationCardComponent = null;
        /// <summary>
        /// Sequence of the current stage. BindWorkFlow counts targets from it: with 2, Forward or
        /// Approve offer Sequence 3, Revert offers every Sequence below 2, and Reject offers
        /// Sequence 2.
        /// </summary>
        int intWFSequence = 0;
        /// <summary>
        /// Passed both to the element rights lookup and to the page-load button rights, so the two
        /// always refer to the same business process.
        /// </summary>
        int intBusinessProcessId = 0;
        string strSMSTitle = string.Empty;
        Utility objUtility = new Utility();

        /// <summary>
        /// Add and edit mode flags. DisableControl clears both, so a caller entering a mode must
        /// set its flag after that call.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        bool IsLoadPreData = true;

        //Controll Flag
        bool IsEditSurrenderMember = false;
        /// <summary>
        /// Holds the submit operation chosen before the submit window runs. It starts empty.
        /// </summary>
        string strSubmitOperation = string.Empty;
        /// <summary>
        /// Each member list has two collections: the one the grid binds to, and a Global copy. The
        /// Global setters raise no change notification, so replacing a Global collection does not
        /// refresh any binding.
        /// </summary>
        ObservableCollection<dbmlMemberDetailView> _objdbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        ObservableCollection<dbmlMemberDetailView> _objGlobaldbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();

        /// <summary>
        /// The surrender grid's collection. Members moved out of the main list go here, and the
        /// same pairing with a Global copy applies.
        /// </summary>
        ObservableCollection<dbmlMemberDetailView> _objdbmlSurrenderMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        ObservableCollection<dbmlMemberDetailView> _objGlobaldbmlSurrenderMemberDetail = new ObservableCollection<dbmlMemberDetailView>();


        /// <summary>
        /// Property list for the surrender. Its setter raises change notification, so assigning a
        /// new collection refreshes the bound control.
        /// </summary>
        ObservableCollection<dbmlProperties> _objdbmlProertiesSurrenderList = new ObservableCollection<dbmlProperties>();
        ObservableCollection<dbmlMastersCollection> _objdbmlMastersCollectionRelation = new ObservableCollection<dbmlMastersCollection>();
        /// <summary>
        /// Element rights: the first list is for the current stage and the ForAdd list for the
        /// first stage. Both start null, and every rights check returns false while its list is
        /// null.
        /// </summary>
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView = null;
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd = null;
        /// <summary>
        /// All stages of the business process. BindWorkFlow does nothing while this is null or
        /// empty.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow = null;
        /// <summary>
        /// Target stages offered in the submit window. BindWorkFlow always assigns a new
        /// collection, so the setter's notification is what refreshes the list.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Current activity of the application. Every reader takes FirstOrDefault as the current
        /// row, so the list must hold at least one row before those methods run.
        /// </summary>
        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView = null;
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();        

        /// <summary>
        /// Backing fields of the workflow choice in the submit and change-status windows. Remark
        /// and HoldRemark start empty rather than null.
        /// </summary>
        private int? _ActionId;
        private int? _WorkFlowId;
        private int? _HoldActionId;
        private string _Remark = string.Empty;
        private bool _EnabledWF = false;
        private string _HoldRemark = string.Empty;
        private bool _IsEnablebtnPrintACK = false;
        private bool _IsEnablebtnPrintSurrCertificate = false;
        #endregion

        #region PropertySection

        /// <summary>
        /// These four properties raise no change notification. Code that replaces a collection must
        /// not expect the view to notice it.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView { get { return _objdbmlBPWFElementLinkView; } set { _objdbmlBPWFElementLinkView = value; } }
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd { get { return _objdbmlBPWFElementLinkViewForAdd; } set { _objdbmlBPWFElementLinkViewForAdd = value; } }
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow { get { return _objdbmlWorkFlow; } set { _objdbmlWorkFlow = value; } }
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get { return _objdbmlWorkFlowActivityView; } set { _objdbmlWorkFlowActivityView = value; } }
        
        /// <summary>
        /// The header collection raises no change notification either, unlike rowRCHeader below.
        /// </summary>
        ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set
            {
                _objdbmlRCHeader = value;
            }
        }

        dbmlRCHeader _objdbmlRCHeaderrow = null;
        /// <summary>
        /// The single header row in use. Its setter notifies, so header-bound editors refresh when
        /// a different row is assigned.
        /// </summary>
        public dbmlRCHeader rowRCHeader
        {
            get { return _objdbmlRCHeaderrow; }
            set
            {
                _objdbmlRCHeaderrow = value;
                this.RaisePropertyChanged("rowRCHeader");
            }
        }

        /// <summary>
        /// Assigning a new collection here notifies the main member grid. Adding to or removing
        /// from the existing collection notifies through ObservableCollection itself.
        /// </summary>
        public ObservableCollection<dbmlMemberDetailView> objdbmlMainMemberDetail
        {
            get
            {
                return _objdbmlMainMemberDetail;
            }
            set
            {
                _objdbmlMainMemberDetail = value;
                this.RaisePropertyChanged("objdbmlMainMemberDetail");
            }
        }

        public ObservableCollection<dbmlMemberDetailView> objGlobaldbmlMainMemberDetail
        {
            get
            {
                return _objGlobaldbmlMainMemberDetail;
            }
            set
            {
                _objGlobaldbmlMainMemberDetail = value;
            }
        }

        public ObservableCollection<dbmlMemberDetailView> objdbmlSurrenderMemberDetail
        {
            get
            {
                return _objdbmlSurrenderMemberDetail;
            }
            set
            {
                _objdbmlSurrenderMemberDetail = value;
                this.RaisePropertyChanged("objdbmlSurrenderMemberDetail");
            }
        }

        public ObservableCollection<dbmlMemberDetailView> objGlobaldbmlSurrenderMemberDetail
        {
            get
            {
                return _objGlobaldbmlSurrenderMemberDetail;
            }
            set
            {
                _objGlobaldbmlSurrenderMemberDetail = value;
            }
        }

        public ObservableCollection<dbmlProperties> objdbmlProertiesSurrenderList
        {
            get
            {
                return _objdbmlProertiesSurrenderList;
            }
            set
            {
                _objdbmlProertiesSurrenderList = value;
				this.RaisePropertyChanged("objdbmlProertiesSurrenderList");
            }
        }

        /// <summary>
        /// Relation type lookup for the member grids. It starts as an empty collection, not null.
        /// </summary>
        public ObservableCollection<dbmlMastersCollection> objMastersCollectionRelationType
        {
            get
            {
                return _objdbmlMastersCollectionRelation;
            }
            set
            {
                _objdbmlMastersCollectionRelation = value;
                this.RaisePropertyChanged("objMastersCollectionRelationType");
            }
        }

        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get
            {
                return _dbmlLstWorkFlow;
            }
            set
            {
                _dbmlLstWorkFlow = value;
                this.RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }
        /// <summary>
        /// Activity statuses shown in the track view. Replacing the list notifies the view, but
        /// changes inside a List do not.
        /// </summary>
        public List<ActivityStatus> lstActivityStatus
        {
            get
            {
                return _lstActivityStatus;
            }
            set
            {
                _lstActivityStatus = value;
                this.RaisePropertyChanged("lstActivityStatus");
            }
        }

        private bool _isBusy;
        /// <summary>
        /// Busy flag for the loading indicator. Every assignment notifies, even when the value is
        /// unchanged.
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


        private string _SurrenderTabTitle = "";
        public string SurrenderTabTitle
        {
            get
            {
                return _SurrenderTabTitle;
            }
            set
            {
                _SurrenderTabTitle = value;
                this.RaisePropertyChanged("SurrenderTabTitle");
            }
        }

        private string _SurrenderMemberTabTitle = "";
        public string SurrenderMemberTabTitle
        {
            get
            {
                return _SurrenderMemberTabTitle;
            }
            set
            {
                _SurrenderMemberTabTitle = value;
                this.RaisePropertyChanged("SurrenderMemberTabTitle");
            }
        }
        private DateTime? _AppDate = null;
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set
            {
                _AppDate = value;
                this.RaisePropertyChanged("AppDate");
            }
        }

        /// <summary>
        /// Read from the logged-in session once, when the view model is constructed. A later change
        /// in SecurityInfoClient is not picked up unless this property is set again.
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

        /// <summary>
        /// Acknowledgement number of the application. It stays null until one is assigned.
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

        /// <summary>
        /// All four tab flags start true, so every tab can be selected until code turns one off.
        /// </summary>
        private bool _IsEnabledTransferMemberTab = true;
        public bool IsEnabledTransferMemberTab
        {
            get
            {
                return _IsEnabledTransferMemberTab;
            }
            set
            {
                _IsEnabledTransferMemberTab = value;
                this.RaisePropertyChanged("IsEnabledTransferMemberTab");
            }
        }

        private bool _IsEnabledSurrenderTab = true;
        public bool IsEnabledSurrenderTab
        {
            get
            {
                return _IsEnabledSurrenderTab;
            }
            set
            {
                _IsEnabledSurrenderTab = value;
                this.RaisePropertyChanged("IsEnabledSurrenderTab");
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

        private bool _EnabledControl;
        /// <summary>
        /// Besides notifying, the setter drives Visibilitylkpbtn. For example, DisableControl sets
        /// this to false, so the lookup buttons become Hidden; because Hidden keeps the layout
        /// space, the form does not shift.
        /// </summary>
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
                if(EnabledControl)
                {
                    Visibilitylkpbtn = Visibility.Visible;
                }
                else
                {
                    Visibilitylkpbtn = Visibility.Hidden;
                }
            }
        }

        private bool _EnabledControlSurrenderType = false;
        /// <summary>
        /// Surrender type editor. It starts locked, and DisableControl locks it again.
        /// </summary>
        public bool EnabledControlSurrenderType
        {
            get
            {
                return _EnabledControlSurrenderType;
            }
            set
            {
                _EnabledControlSurrenderType = value;
                this.RaisePropertyChanged("EnabledControlSurrenderType");
            }
        }

        private bool _AllowEditing = false;
        /// <summary>
        /// Grid editing switch. It starts false, and DisableControl resets it.
        /// </summary>
        public bool AllowEditing
        {
            get
            {
                return _AllowEditing;
            }
            set
            {
                _AllowEditing = value;
                this.RaisePropertyChanged("AllowEditing");
            }
        }

        private Visibility _Visibilitylkpbtn = Visibility.Hidden;
        /// <summary>
        /// Set only through the EnabledControl setter in this part. Assigning it directly gets out
        /// of step with EnabledControl.
        /// </summary>
        public Visibility Visibilitylkpbtn
        {
            get
            {
                return _Visibilitylkpbtn;
            }
            set
            {
                _Visibilitylkpbtn = value;
                this.RaisePropertyChanged("Visibilitylkpbtn");
            }
        }

        /// <summary>
        /// The setter runs BindWorkFlow before raising ActionId. The target list and WorkFlowId are
        /// therefore already refreshed when the view hears of the change, and assigning the same
        /// value again rebinds the stages.
        /// </summary>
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
        /// Target stage of the submit. BindWorkFlow sets it for Forward, Approve and Reject, and
        /// clears it to null for Revert.
        /// </summary>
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
        /// Enables the target stage picker. BindWorkFlow sets it to false first on every call, and
        /// only the Revert branch turns it back on.
        /// </summary>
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
        /// Action for a hold. Unlike ActionId, setting it does not call BindWorkFlow.
        /// </summary>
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
        /// The context LoadPreRequiredData takes from the agent, and the four lookup queries. All
        /// start empty and are filled by the Refresh methods below.
        /// </summary>
        private DataServiceContext _DSClient = default(DataServiceContext);
        private DataServiceQuery _DSQueryState = null;
        private DataServiceQuery _DSQueryDistrict = null;
        private DataServiceQuery _DSQueryTehsil = null;
        private DataServiceQuery _DSQueryVillage = null;

        bool _confirmNavigation;
        Common.SmartePDSService.returndbmlSMS objreturndbmlSMS = null;
        Common.SmartePDSService.returndbmlEmployee objreturndbmlEmployee = null;

        /// <summary>
        /// Command properties with private setters. They stay null until InitializeCommands runs,
        /// so a binding read before navigation finds no command.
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
        /// These commands are typed on RoutedEventArgs, so the view must pass the routed event
        /// arguments as the parameter.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }
        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }
        
        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        public ICommand cmdSubmitDoc { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Only the navigation interaction request is created here. Commands and data are set up
        /// later from OnNavigatedTo.
        /// </summary>
        public PartialSurrenderApplicationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                navigationInteractionRequest = new InteractionRequest<Confirmation>();

            }
            catch (Exception ex)
            {
                // A failure is reported in a message box with the assembly, class and method names
                // taken by reflection, and is not rethrown, so construction of the view model
                // still completes.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }

        #endregion

        #region Backing Fields Of The Command Properties
        /// <summary>
        /// Backing fields of the command properties declared in the other parts of this class
        /// (cmducButtonControl, cmdLostFocus, cmducWorkFlow, cmducAttachment, cmducTrack,
        /// cmdMouseDoubleClickMainMember, cmdMouseDoubleClickSurrenderMember, cmdRCTabItemChanged,
        /// four of the EditValueChanged commands and ucRationCardDetail). They stay null until
        /// InitializeCommands runs from OnNavigatedTo.
        /// </summary>
        private RelayCommand<RoutedEventArgs> _cmducButtonControl;
        private RelayCommand<RoutedEventArgs> _cmdLostFocus;
        private RelayCommand<RoutedEventArgs> _cmducWorkFlow;
        private RelayCommand<object> _cmducAttachment;
        private RelayCommand<object> _cmducTrack;
        private ICommand _cmdMouseDoubleClickMainMember;
        private ICommand _cmdMouseDoubleClickSurrenderMember;
        private RelayCommand<DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs> _cmdRCTabItemChanged;

        private RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> _cmdEditValueChangedDistrict;
        private RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> _cmdEditValueChangedTehsil;
        private RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> _cmdEditValueChangedVillageTown;
        private RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> _cmdEditValueChangedSurrenderMember;
        private RelayCommand<object> _ucRationCardDetail;
        #endregion

        #region Search By (Active FIC Search)
        /// <summary>
        /// The choice made in the search-by window: 1 means "search by smart card" with the number
        /// in strSearchBy. SearchFICBySmartCard reads both right after ShowSearchByWindow returns.
        /// </summary>
        private int _SearchByIndex = 0;
        /// <summary>
        /// Notifies on every set. ShowSearchByWindow resets it to 0 before each search.
        /// </summary>
        public int SearchByIndex
        {
            get { return _SearchByIndex; }
            set
            {
                _SearchByIndex = value;
                this.RaisePropertyChanged("SearchByIndex");
            }
        }

        private string _strSearchBy = string.Empty;
        /// <summary>
        /// Text of the search-by choice. It starts empty and is cleared again before each search.
        /// </summary>
        public string strSearchBy
        {
            get { return _strSearchBy; }
            set
            {
                _strSearchBy = value;
                this.RaisePropertyChanged("strSearchBy");
            }
        }

        /// <summary>
        /// Whether the user may start a new surrender: the same add rights that oncmdAdd checks.
        /// </summary>
        public bool IsAllowOperation
        {
            // Computed on each read from the ForAdd rights list; there is no backing field. The
            // result is false until that list is loaded.
            get { return IsCardRightsForAdd(); }
        }

        /// <summary>
        /// Opens the active ration card search window, the only search-by window of this screen.
        /// ShowHandlerDialog blocks until the window is hidden. The window's own buttons load the
        /// chosen card through cmdActiveRationCardGetData, cmdActiveRCGetbyOldRc and
        /// cmdActiveRCReadSmartCardData, so the choice is cleared first: a value left over from an
        /// earlier search does not start a second lookup.
        /// </summary>
        private void ShowSearchByWindow()
        {
            SearchByIndex = 0;
            strSearchBy = string.Empty;
            // Passing true shows the window. The call returns only after the window is hidden
            // again.
            ShowActiveRCSearchWindow(true);
        }

        /// <summary>
        /// Runs after a refused add: the active card search window, opened only to add, is closed
        /// if it is showing.
        /// </summary>
        private void PopulateFur()
        {
            // The window field is null when the search was never opened, so the null test comes
            // before the visibility test.
            if (objcwActiveRationCardSearchView != null && objcwActiveRationCardSearchView.Visibility == Visibility.Visible)
            {
                ShowActiveRCSearchWindow(false);
            }
        }
        #endregion

        #region Transfer Detail Visibility
        /// <summary>
        /// The home state (GetStateId) shows the district, tehsil and village lookups; any other
        /// state shows the outside-state fields. They start opposite, this one Visible and the
        /// outside one Collapsed.
        /// </summary>
        private Visibility _IsvisibleAndman = Visibility.Visible;
        public Visibility IsvisibleAndman
        {
            get
            {
                return _IsvisibleAndman;
            }
            set
            {
                _IsvisibleAndman = value;
                this.RaisePropertyChanged("IsvisibleAndman");
            }
        }

        private Visibility _IsvisibleOutsideAndman = Visibility.Collapsed;
        public Visibility IsvisibleOutsideAndman
        {
            get
            {
                return _IsvisibleOutsideAndman;
            }
            set
            {
                _IsvisibleOutsideAndman = value;
                this.RaisePropertyChanged("IsvisibleOutsideAndman");
            }
        }
        #endregion

        #region Data Service (State, District, Tehsil, VillageTown)
        /// <summary>
        /// The data service context that LoadPreRequiredData takes from the agent, and the queries
        /// that feed the state, district, tehsil and village lookups of the transfer detail.
        /// </summary>
        public DataServiceContext DSClient
        {
            // Setting the context notifies the view, which can then run the lookup queries against
            // it.
            get { return _DSClient; }
            set
            {
                _DSClient = value;
                this.RaisePropertyChanged("DSClient");
            }
        }

        public DataServiceQuery DSQueryState
        {
            get { return _DSQueryState; }
            set
            {
                _DSQueryState = value;
                this.RaisePropertyChanged("DSQueryState");
            }
        }

        public DataServiceQuery DSQueryDistrict
        {
            get { return _DSQueryDistrict; }
            set
            {
                _DSQueryDistrict = value;
                this.RaisePropertyChanged("DSQueryDistrict");
            }
        }

        public DataServiceQuery DSQueryTehsil
        {
            get { return _DSQueryTehsil; }
            set
            {
                _DSQueryTehsil = value;
                this.RaisePropertyChanged("DSQueryTehsil");
            }
        }

        public DataServiceQuery DSQueryVillage
        {
            get { return _DSQueryVillage; }
            set
            {
                _DSQueryVillage = value;
                this.RaisePropertyChanged("DSQueryVillage");
            }
        }

        /// <summary>
        /// The as cast yields null instead of throwing when the agent returns something other than
        /// a DataServiceQuery, so the bound lookup is simply left empty.
        /// </summary>
        private void RefreshState()
        {
            DSQueryState = Agent.DSStateGetAll() as System.Data.Services.Client.DataServiceQuery;
        }

        private void RefreshDistrict()
        {
            DSQueryDistrict = Agent.DSDistrictGetAll() as System.Data.Services.Client.DataServiceQuery;
        }

        /// <summary>
        /// Each Refresh replaces only its own query. For example, after a new state, the district
        /// query changes, while the tehsil and village queries keep their old results until their
        /// own Refresh runs.
        /// </summary>
        private void RefreshDistrictByStateId(int StateId)
        {
            DSQueryDistrict = Agent.DSDistrictGetByStateId(StateId) as System.Data.Services.Client.DataServiceQuery;
        }

        /// <summary>
        /// Called with the chosen district id, so the tehsil lookup only lists tehsils of that
        /// district.
        /// </summary>
        private void RefreshTehsilByDistrictId(int DistrictId)
        {
            DSQueryTehsil = Agent.DSTehsilGetByDistrictId(DistrictId) as System.Data.Services.Client.DataServiceQuery;
        }

        /// <summary>
        /// Called with the chosen tehsil id, so the village lookup only lists villages of that
        /// tehsil.
        /// </summary>
        private void RefreshVillageByTehsilId(int TehsilId)
        {
            DSQueryVillage = Agent.DSVillageTownGetByTehsilId(TehsilId) as System.Data.Services.Client.DataServiceQuery;
        }
        #endregion

        #region Commands
        /// <summary>
        /// Creates the commands; called from OnNavigatedTo. CloseCommand has no handler and stays
        /// unassigned.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                #region Button Control
                // The DevExpress DelegateCommand with an object parameter accepts whatever
                // CommandParameter the button control passes.
                cmdAdd = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdAdd);
                cmdEdit = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdEdit);
                cmdDelete = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdDelete);
                cmdSave = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdSave);
                cmdSearch = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdSearch);
                cmdCancel = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdCancel);
                cmdAccept = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdAccept);
                cmdChangeStatus = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdChangeStatus);
                cmdSubmit = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdSubmit);
                cmdClose = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdClose);
                #endregion

                #region Reporting
                // These report commands are properties declared in the other parts of this class
                // and are assigned here with the rest.
                cmdPrintAcknowledgement = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdPrintAcknowledgement);
                cmdPrintPreview = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdPrintPreview);
                cmdPrintSurrenderCertificate = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdPrintSurrenderCertificate);
                cmdPrintRationCard = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdPrintRationCard);
                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);
                #endregion

                #region User Controls
                // Each user control passes itself in through these commands, through routed event
                // arguments or as an object.
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmdLostFocus = new RelayCommand<RoutedEventArgs>(oncmdLostFocus);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmducTrack = new RelayCommand<object>(oncmducTrack);
                ucRationCardDetail = new RelayCommand<object>(onucRationCardDetail);
                #endregion

                #region Active Ration Card Search
                cmdActiveRCSearch = new RelayCommand<RoutedEventArgs>(oncmdActiveRCSearch);
                // Double-click handlers receive MouseButtonEventArgs, so the view must forward the
                // mouse event itself.
                cmdMouseDoubleClickActiveRC = new DevExpress.Xpf.Core.Commands.DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickActiveRC);
                cmdActiveRationCardGetData = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdActiveRationCardGetData);
                cmdActiveRCGetbyOldRc = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdActiveRCGetbyOldRc);
                cmdActiveRCReadSmartCardData = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdActiveRCReadSmartCardData);
                #endregion

                #region HOF Search
                cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadHOFSearch);
                cmdMouseDoubleClickHOF = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdMouseDoubleClickHOF);
                #endregion

                #region Submit And Change Status Windows
                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdSubmitDoc);
                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdDocStatusChange);
                #endregion

                #region Member Grids
                cmdMouseDoubleClickMainMember = new DevExpress.Xpf.Core.Commands.DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickMainMember);
                cmdMouseDoubleClickSurrenderMember = new DevExpress.Xpf.Core.Commands.DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickSurrenderMember);
                cmdEditValueChangedSurrenderMember = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedSurrenderMember);
                #endregion

                #region Transfer Detail Lookups
                cmdEditValueChangedState = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedState);
                cmdEditValueChangedDistrict = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedDistrict);
                cmdEditValueChangedTehsil = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedTehsil);
                cmdEditValueChangedVillageTown = new RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs>(oncmdEditValueChangedVillageTown);
                #endregion

                // Fires when the card tab control changes selection, with the DevExpress
                // selection-changed arguments.
                cmdRCTabItemChanged = new RelayCommand<DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
            }
            catch (Exception ex)
            {
                // When an assignment throws, the commands assigned before it stay set and every
                // later one stays null. The error is only shown, not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Work Flow
        /// <summary>
        /// Fills the target stage list for the chosen action, from _ActionId and intWFSequence,
        /// which oncmdSubmit sets first. Forward or Approve on the stage with the highest Sequence
        /// keeps the current stage; elsewhere they offer the stage with Sequence intWFSequence + 1.
        /// Revert offers every earlier stage and makes the user pick. Reject offers the current
        /// stage.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            // When there is no action, or the stages are not loaded yet, dbmlLstWorkFlow keeps its
            // previous list. This also happens for an action outside the four handled ones, such
            // as Hold, because none of the branches below matches it.
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // The last-stage test compares the current activity's stage with the stage of the
                // highest Sequence. For example, with Sequences 1, 2 and 3 and the activity at 3,
                // Forward leaves the application at that stage instead of offering a Sequence 4
                // that does not exist.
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
                        // With intWFSequence 1, the next stage is Sequence 2. When no stage has
                        // that Sequence, the list is empty and WorkFlowId keeps whatever value it
                        // held before.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }

                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // With intWFSequence 3, Sequences 1 and 2 are offered; at the first stage
                        // the list is empty.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        // Only Revert lets the user choose the target stage; WorkFlowId is cleared
                        // so that oncmdSubmitDoc insists on a pick.
                        EnabledWF = true;
                        WorkFlowId = null;
                    }

                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // Reject keeps the same Sequence, so the target is the current stage
                        // itself.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the element rights for the stage of the current activity, synchronously. On
        /// failure the rights already held stay in place. The page-load button rights are applied
        /// either way.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            // Needs at least one activity row, because the stage id is read from the first row.
            int intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            // The call returns its result directly rather than through a callback. A StatusId of 1
            // is the only status that replaces the rights; a null result changes nothing and shows
            // no message.
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else if (objreturndbmlBPWFElementLinkView != null)
            {
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
            }
            // Runs whatever the lookup returned, so the buttons follow the stage even when the
            // rights list was kept.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        /// <summary>
        /// Recomputes print and edit state and the buttons after a workflow change, with the same
        /// owner and status rules as SetSearchRationCard; change both together. Exceptions go to
        /// the completion callback that called this.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                // The current stage is found by matching the activity's WorkFlowId against the
                // stage list.
                var objdbmlWorkFlowCurrent = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                // The certificate print is enabled only when the stage is of the card instruction
                // workflow type and the status is Submit. Nothing here sets it back to false.
                if (objdbmlWorkFlowCurrent.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintSurrCertificate = true;
                }

                // Everything is locked first, and then only what the owner and status below allow
                // is enabled again. Moving this call after the branches would undo them.
                DisableControl();
                objucAttachment.EnabledControl = false;

                // Only the user the activity is assigned to can edit. Open status opens member
                // moves and attachments when the rights allow it; Hold offers the status change;
                // any other status gets the submitted button set.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardMemberSurrenderAfterSearchRights())
                        {
                            IsEditSurrenderMember = true;
                        }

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
                // Using throw without an argument keeps the original stack trace for the calling
                // completion callback.
                throw;
            }
        }

        /// <summary>
        /// Loads the card whose id is in intNavAckNo (the DocId of the navigation, or the Set1RCId
        /// picked in the HOF search); RationCardComponentGetByRationCardIdCompleted shows it.
        /// intNavAckNo is reset, so the card is loaded only once.
        /// </summary>
        private void GetRCDeatilByAckId()
        {
            // The load is asynchronous. The id is already passed as an argument, so clearing the
            // field right after the call does not affect the callback.
            AgentFIC.RationCardComponentGetByRationCardId(intNavAckNo, RationCardComponentGetByRationCardIdCompleted);
            intNavAckNo = 0;
        }
        #endregion

        #region Enable-Disable Controls
        /// <summary>
        /// Resets both mode flags and locks every editor of the screen. Callers that enter add or
        /// edit mode set the flags again after this call.
        /// </summary>
        private void DisableControl()
        {
            // The flags are cleared before EnabledControl is set, so when the lookup buttons hide,
            // the screen is already out of add and edit mode.
            IsAddHeader = false;
            IsEditHeader = false;
            IsEditSurrenderMember = false;
            EnabledControl = false;
            EnabledControlSurrenderType = false;
            AllowEditing = false;

            // Null until the card detail control is loaded. Its general editors and its fee
            // editors are locked separately.
            if (objucRationCardDetail != null)
            {
                objucRationCardDetail.EnabledControl = false;
                objucRationCardDetail.EnabledControlFeeDetail = false;
            }
        }
        #endregion

        #region Rights
        /// <summary>
        /// Each check is true when the element link list holds the element. Add rights come from the
        /// list kept for the first ("New") stage; the others from the current stage. There is no
        /// element id of the partial surrender's own tabs in CommonHardCodeFunctions: the card tab
        /// is the ration card detail (GetRCDetailTabId), the attachment tab the ration card
        /// attachment detail (GetRCAttachmentDetailTabId). The transfer detail and transfer member
        /// tabs have no element id of their own; their edits are written into the card detail's
        /// header and members (SetValueRCHeader, oncmdSave), so they are checked against the card
        /// detail element.
        /// </summary>
        private bool IsCardRightsForAdd()
        {
            bool blnResult = false;
            // Returns false while the ForAdd list is null or lacks the card detail element. For
            // example, a list holding only the attachment element gives false.
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCDetailTabId()).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        private bool IsCardSurrenderDetailRights()
        {
            bool blnResult = false;
            // Checks the current stage's list, not the ForAdd one, so the result can differ from
            // IsCardRightsForAdd at the same moment.
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCDetailTabId()).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        private bool IsCardSurrenderMemberRights()
        {
            bool blnResult = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCDetailTabId()).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// Moving members between the grids of a searched (saved) surrender, at its current stage.
        /// </summary>
        private bool IsCardMemberSurrenderAfterSearchRights()
        {
            bool blnResult = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCDetailTabId()).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }

        /// <summary>
        /// The only check that uses the attachment element. SetRightsAfterChangeStatus uses it to
        /// re-enable the attachment control for the owner at Open status.
        /// </summary>
        private bool IsCardAttachmentRights()
        {
            bool blnResult = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCAttachmentDetailTabId()).ToList().Count > 0)
            {
                blnResult = true;
            }
            return blnResult;
        }
        #endregion

      
    }
}
