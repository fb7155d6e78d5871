using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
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
        /// Field initializers run before the constructor body. A failure while creating these
        /// agents, or objUtility and dateFormat below, is therefore not caught by the constructor's
        /// try/catch.
        /// </summary>
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        Common.ServiceAgent.FICWCFAgent.FICWCFagent AgentFIC = new Common.ServiceAgent.FICWCFAgent.FICWCFagent();
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        #endregion
       

        #endregion

        #region FieldSection
        private ucRationCardDetail objucRationCardDetail = null;
        /// <summary>
        /// Assigned in the constructor and never replaced, so any view binding to it keeps one
        /// instance.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Numeric workflow state starts at 0 rather than null.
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
        /// Starts at 0, the same as the other integer workflow ids.
        /// </summary>
        int intWFSequence = 0;
        int intBusinessProcessId = 0;
        string strSMSTitle = string.Empty;
        Utility objUtility = new Utility();

        bool IsAddHeader = false;
        bool IsEditHeader = false;
        /// <summary>
        /// This flag starts true, while the add and edit header flags start false.
        /// </summary>
        bool IsLoadPreData = true;

        //Controll Flag
        bool IsEditSurrenderMember = false;
        string strSubmitOperation = string.Empty;
        /// <summary>
        /// The displayed member list and its "Global" counterpart start as two separate empty
        /// collections, not as the same instance.
        /// </summary>
        ObservableCollection<dbmlMemberDetailView> _objdbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        ObservableCollection<dbmlMemberDetailView> _objGlobaldbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();

        /// <summary>
        /// Same pairing as the main member lists: two separate empty collections.
        /// </summary>
        ObservableCollection<dbmlMemberDetailView> _objdbmlSurrenderMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        ObservableCollection<dbmlMemberDetailView> _objGlobaldbmlSurrenderMemberDetail = new ObservableCollection<dbmlMemberDetailView>();


        ObservableCollection<dbmlProperties> _objdbmlProertiesSurrenderList = new ObservableCollection<dbmlProperties>();
        ObservableCollection<dbmlMastersCollection> _objdbmlMastersCollectionRelation = new ObservableCollection<dbmlMastersCollection>();
        /// <summary>
        /// These four collections start null, unlike the member and master lists, which start
        /// empty. Code that reads them before they are assigned must check for null.
        /// </summary>
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView = null;
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd = null;
        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow = null;
        /// <summary>
        /// Starts empty, unlike objdbmlWorkFlow above, which starts null.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView = null;
        /// <summary>
        /// Starts empty rather than null, so it can be bound or enumerated before it is loaded.
        /// </summary>
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();        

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
        /// These four properties raise no change notification. A binding reads the new collection
        /// only if it queries the property again, though changes inside an ObservableCollection
        /// still notify.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView { get { return _objdbmlBPWFElementLinkView; } set { _objdbmlBPWFElementLinkView = value; } }
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd { get { return _objdbmlBPWFElementLinkViewForAdd; } set { _objdbmlBPWFElementLinkViewForAdd = value; } }
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow { get { return _objdbmlWorkFlow; } set { _objdbmlWorkFlow = value; } }
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get { return _objdbmlWorkFlowActivityView; } set { _objdbmlWorkFlowActivityView = value; } }
        
        ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        /// <summary>
        /// The setter raises no change notification, while rowRCHeader below does. Replacing this
        /// collection after binding is not seen by the view.
        /// </summary>
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set
            {
                _objdbmlRCHeader = value;
            }
        }

        dbmlRCHeader _objdbmlRCHeaderrow = null;
        public dbmlRCHeader rowRCHeader
        {
            get { return _objdbmlRCHeaderrow; }
            set
            {
                _objdbmlRCHeaderrow = value;
                this.RaisePropertyChanged("rowRCHeader");
            }
        }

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

        /// <summary>
        /// No change notification is raised here. Replacing this collection is not seen by a
        /// binding, unlike objdbmlMainMemberDetail above.
        /// </summary>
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

        /// <summary>
        /// No change notification is raised here, unlike objdbmlSurrenderMemberDetail above.
        /// </summary>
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
        /// <summary>
        /// Stays null until a date is assigned. Bindings must handle an empty value.
        /// </summary>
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
        /// Copied once when the view model is built. A later change to
        /// SecurityInfoClient.DateFormat is not picked up unless this property is set again.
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
        /// Nullable, so "no acknowledgement number yet" is null and not 0.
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
        /// All four tabs start enabled.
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
                // Being enabled also shows the lookup button, and being disabled hides it. Hidden
                // rather than Collapsed keeps the button's layout space, so the row does not shift
                // when it toggles.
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

        /// <summary>
        /// Surrender type editing and grid editing both start disabled.
        /// </summary>
        private bool _EnabledControlSurrenderType = false;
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

        /// <summary>
        /// The two Ralritor visibilities start opposite, this one Visible and the outside one
        /// Collapsed.
        /// </summary>
        private Visibility _IsvisibleRalritor = Visibility.Visible;
        public Visibility IsvisibleRalritor
        {
            get
            {
                return _IsvisibleRalritor;
            }
            set
            {
                _IsvisibleRalritor = value;
                this.RaisePropertyChanged("IsvisibleRalritor");
            }
        }

        /// <summary>
        /// Collapsed takes no layout space, unlike Hidden used for the lookup button.
        /// </summary>
        private Visibility _IsvisibleOutsideRalritor = Visibility.Collapsed;
        public Visibility IsvisibleOutsideRalritor
        {
            get
            {
                return _IsvisibleOutsideRalritor;
            }
            set
            {
                _IsvisibleOutsideRalritor = value;
                this.RaisePropertyChanged("IsvisibleOutsideRalritor");
            }
        }
        /// <summary>
        /// Starts Hidden to match the false default of _EnabledControl. Setting this property
        /// directly can leave it out of step with EnabledControl, which is the only place shown
        /// that keeps the two together.
        /// </summary>
        private Visibility _Visibilitylkpbtn = Visibility.Hidden;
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

        public int? ActionId
        {
            get
            {
                return _ActionId;
            }
            set
            {
                // BindWorkFlow runs on every assignment, including null and a repeat of the same
                // value. It runs before the ActionId change is raised, so anything bound to
                // ActionId is notified only after it returns.
                _ActionId = value;
                BindWorkFlow();
                this.RaisePropertyChanged("ActionId");
            }
        }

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
        /// default(DataServiceContext) is null, so this context and the queries below are null
        /// until assigned.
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
        /// The setters are private, so only this class can assign the commands. Bindings read the
        /// instance current at binding time.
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
        /// The RoutedEventArgs type parameter lets the handler receive the event arguments raised
        /// by the view.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }
        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }
        
        /// <summary>
        /// Typed the same way as cmdActiveRCSearch, so the handler gets the view's RoutedEventArgs.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        public ICommand cmdSubmitDoc { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }
        #endregion

        #region Constructor
        public PartialSurrenderApplicationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                // A readonly field can only be assigned here or in its initializer. The
                // constructor body does nothing else, so the injected services are not kept by
                // this code.
                navigationInteractionRequest = new InteractionRequest<Confirmation>();

            }
            catch (Exception ex)
            {
                // The assembly, type and method names are read by reflection. For this constructor
                // the method name comes out as ".ctor".
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }

        #endregion

      
    }
}
