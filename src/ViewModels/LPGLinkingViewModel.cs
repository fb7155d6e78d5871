/*
 * Drives a Prism-navigated screen that loads a ration card, lets the user edit its members' gas
 * connection details, saves a linked copy and moves the document through workflow steps by writing
 * activity rows. OnNavigatedTo reads BusinessProcessId and DocId, builds the commands and starts
 * the gas lookups. The view then hands over its child controls through load commands, and
 * capturing the workflow control fetches the process steps. Card loads from search, save, cancel
 * and dashboard all end in RationCardComponentGetByRationCardIdCompleted. Workflow actions record
 * their kind in strSubmitOperation, which WorkFlowActivityInsertCompleted switches on.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using Common;
using Common.ServiceAgent.MasterWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.CommonWCFAgent;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Unity;
using System.Reflection;
using Common.SmartePDSService;
using FICModule.Services;

namespace FICModule.ViewModels
{
    public partial class LPGLinkingViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        //region Desclaration
        #region Agent
        MasterWCFagent Agent = new MasterWCFagent();
        /// <summary>
        /// Issues the card calls: load by card id or by manual number, delete, and the synchronous
        /// DuplicateRationCardInsert and DuplicateRationCardEdit saves. The master agent above
        /// serves workflow steps, element rights, gas lookups and the server date.
        /// </summary>
        FICWCFagent AgentFIC = new FICWCFagent();
        /// <summary>
        /// Sends workflow activity rows. WorkFlowActivityEdit is used for accept;
        /// WorkFlowActivityInsert is used for release, submit and change status. Both answers come
        /// back through callbacks.
        /// </summary>
        CommonWCFAgent AgentCommon = new CommonWCFAgent();
        #endregion

        #region Class
        Utility objUtility = new Utility();
        #endregion

        #region Controls
        /// <summary>
        /// Each child control below stays null until the view fires its load command, and each
        /// capture handler keeps only the first instance it receives. A command that touches a
        /// control before it is captured throws, and its catch block turns that into a message box.
        /// </summary>
        FICModule.ChildWindow.cwRationCardSearchView objcwRationCardSearchView;
        Common.CustomControls.ucSubmitWindow objucSubmitWindow;
        Common.CustomControls.ucChangeStatusWindow objucChangeStatusWindow;
        Common.CustomControls.ucButtonControl objucButtonControl;
        Common.CustomControls.ucWorkFlow objucWorkFlow;
        /// <summary>
        /// Owns the rows that are shown and saved: rowRationCard, rowRCHeader, rowRCComponentView
        /// and its own member list. Save, clear and load all read or replace those rows on this one
        /// instance.
        /// </summary>
        FICModule.ChildWindow.ucRationCardDetailLPGLink objucRationCardDetailLPGLink;
        /// <summary>
        /// Holds the last card bundle received, set by a load by card id or by the manual-number
        /// check. Save in add mode reads RationCardId and SmartCardNo from its first component row.
        /// Cancel in edit mode reloads the card by the Set1RCId of its first header row.
        /// </summary>
        returndbmlRationCardComponent objreturndbmlRationCardComponent;
        #endregion

        #region INT
        /// <summary>
        /// Holds the card id passed as DocId during navigation. When it is above zero, the card is
        /// loaded once the workflow steps are known. GetRCDaetilForDashBoard sets it back to 0
        /// after issuing the request, so the card loads only once.
        /// </summary>
        int intNavAckNo = 0;
        /// <summary>
        /// Holds the type and sequence of the current step. oncmdSubmit reads both from
        /// objdbmlWorkFlow, using the WorkFlowId of the first activity row. BindWorkFlow uses
        /// intWFSequence to pick the next, an earlier or the same step.
        /// </summary>
        int intWFTypeId = 0;
        int intWFSequence;
        /// <summary>
        /// Holds the process id taken from navigation. It decides between linking and de-linking
        /// for rights and the tab title, and it is sent with deletes, saves and rights queries.
        /// </summary>
        int intBusinessProcessId;
        #endregion

        #region BOOL
        /// <summary>
        /// Mode flags. DisableControl clears both, so any call to it returns the screen to view
        /// mode. oncmdSave picks insert or edit by them; with neither flag set, it sends nothing
        /// after the confirmation.
        /// </summary>
        bool IsAddHeader = false;
        bool IsEditHeader = false;
        /// <summary>
        /// Takes the company id from the member grid when the company cell editor closes with a
        /// positive value.
        /// </summary>
        public int intGasCompanyId = 0;
        /// <summary>
        /// While true, the next card fill first loads the detail control's own data and the three
        /// gas lookups, then clears the flag so later fills skip that work.
        /// </summary>
        bool IsLoadPreData = true;
        #endregion

        #region String
        /// <summary>
        /// Records the kind of the last workflow request: "accept", "release", "submit" or
        /// "changestatus". It is set before the service call, and WorkFlowActivityInsertCompleted
        /// reads it lower-cased to choose the follow-up. Accept goes through the edit call, whose
        /// callback does not read it.
        /// </summary>
        string strSubmitOperation = string.Empty;
        #endregion

        #region Property

        bool _isBusy;
        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("isBusy");
            }
        }

        private string _ViewTitle = "";
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                RaisePropertyChanged("ViewTitle");
            }
        }

        private DateTime? _AppDate = null;
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set
            {
                _AppDate = value;
                RaisePropertyChanged("AppDate");
            }
        }

        /// <summary>
        /// Filled from SecurityInfoClient.DateFormat when the instance is built; after that it
        /// changes only through this setter.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat { get { return _dateFormat; } set { _dateFormat = value; RaisePropertyChanged("dateFormat"); } }

        private int? _AckNo = null;
        public int? AckNo
        {
            get { return _AckNo; }
            set
            {
                _AckNo = value;
                RaisePropertyChanged("AckNo");
            }
        }

        string _intRationCardNo;
        public string intRationCardNo
        {
            get { return _intRationCardNo; }
            set
            {
                _intRationCardNo = value;
                RaisePropertyChanged("intRationCardNo");
            }
        }

        private string _TabHeaderLink = "";
        public string TabHeaderLink
        {
            get { return _TabHeaderLink; }
            set
            {
                _TabHeaderLink = value;
                RaisePropertyChanged("TabHeaderLink");
            }
        }

        private bool _EnabledControl = false;
        public bool EnabledControl
        {
            get { return _EnabledControl; }
            set
            {
                _EnabledControl = value;
                RaisePropertyChanged("EnabledControl");
            }
        }

        private bool _AllowEditing = false;
        public bool AllowEditing
        {
            get { return _AllowEditing; }
            set
            {
                _AllowEditing = value;
                RaisePropertyChanged("AllowEditing");
            }
        }

        /// <summary>
        /// Setting an action rebuilds the target step list and WorkFlowId before the change is
        /// raised. BindWorkFlow reads the _ActionId field, so the field must be written first.
        /// </summary>
        private int? _ActionId;
        public int? ActionId
        {
            get { return _ActionId; }
            set
            {
                _ActionId = value;
                BindWorkFlow();
                RaisePropertyChanged("ActionId");
            }
        }

        private int? _WorkFlowId;
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set
            {
                _WorkFlowId = value;
                RaisePropertyChanged("WorkFlowId");
            }
        }

        private string _Remark = string.Empty;
        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                RaisePropertyChanged("Remark");
            }
        }

        private bool _EnabledWF = false;
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set
            {
                _EnabledWF = value;
                RaisePropertyChanged("EnabledWF");
            }
        }

        /// <summary>
        /// Holds the status picked in the change-status dialog. A value of null or 0 leaves the
        /// row's StatusPropertyId as it was loaded.
        /// </summary>
        private int? _HoldActionId;
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                _HoldActionId = value;
                RaisePropertyChanged("HoldActionId");
            }
        }

        #region HoldRemark
        string _HoldRemark = string.Empty;
        public string HoldRemark { get { return _HoldRemark; } set { _HoldRemark = value; RaisePropertyChanged("HoldRemark"); } }
        #endregion

        private ObservableCollection<dbmlMemberDetailView> _objdbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        private dbmlMemberDetailView _rowMemberDetailView = new dbmlMemberDetailView();
        /// <summary>
        /// Holds the target steps offered in the submit dialog, rebuilt by BindWorkFlow for each
        /// chosen action.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Holds the action choices for the submit and change-status dialogs: the hold list, or the
        /// create, approve or general list depending on the step type.
        /// </summary>
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();

        private ObservableCollection<dbmlProperties> _objdbmlProperties = new ObservableCollection<dbmlProperties>();
        private ObservableCollection<dbmlGasCompany> _objdbmlGasCompany = new ObservableCollection<dbmlGasCompany>();
        private ObservableCollection<dbmlGasAgency> _objdbmlGasAgency = new ObservableCollection<dbmlGasAgency>();
        /// <summary>
        /// Holds the full agency list from GasAgencyGetAll; ListGasAgency is filled from it with
        /// GeneralColl.CopyCollection.
        /// </summary>
        private ObservableCollection<dbmlGasAgency> _objdbmlGasAgencyGlobal = new ObservableCollection<dbmlGasAgency>();
        /// <summary>
        /// Starts as a GridControl attached to nothing and is replaced when cmdGrdLoaded fires.
        /// cmdHiddenEditor acts only when this grid is named grdMemberInformation.
        /// </summary>
        GridControl _Propgrd = new GridControl();

        /// <summary>
        /// Holds the element rights for the document's current step, replaced after every card load
        /// and every workflow change.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// Holds the element rights for the process's first step, set only when the workflow steps
        /// arrive. IsCardRightsForAdd looks for the add tab element in it.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// Holds every step of the process, each with a Sequence and a type in PropertyId. Submit,
        /// BindWorkFlow and the rights code look steps up here by WorkFlowId.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// Holds the activity rows for the loaded document, and every workflow decision reads the
        /// first row. Its WorkFlowId is the current step, its StatusPropertyId the state, and its
        /// UserId the holder, where 0 means unassigned.
        /// </summary>
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        private ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;

        /// <summary>
        /// This property and the four after it raise no PropertyChanged, so a binding on them does
        /// not see a reassignment.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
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

        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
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

        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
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

        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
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

        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get
            {
                return _objdbmlRCHeader;
            }
            set
            {
                _objdbmlRCHeader = value;
            }
        }

        /// <summary>
        /// Holds the member rows shown on this screen, next to the detail control's own member
        /// list. Card loads copy the same server rows into both, and save sends this one.
        /// </summary>
        public ObservableCollection<dbmlMemberDetailView> listMemberDetailView
        {
            get { return _objdbmlMainMemberDetail; }
            set
            {
                _objdbmlMainMemberDetail = value;
                RaisePropertyChanged("listMemberDetailView");
            }
        }

        public dbmlMemberDetailView rowMemberDetailView
        {
            get { return _rowMemberDetailView; }
            set
            {
                _rowMemberDetailView = value;
                RaisePropertyChanged("rowMemberDetailView");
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
                RaisePropertyChanged("dbmlLstWorkFlow");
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
                RaisePropertyChanged("lstActivityStatus");
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The injected services are not kept. Only the navigation interaction request is created
        /// here, because it is readonly; commands are built later, on navigation.
        /// </summary>
        public LPGLinkingViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Commands
        #region CmdDefination

        /// <summary>
        /// Each command below gets its handler in InitializeCommands, so all of them are null until
        /// the first OnNavigatedTo.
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
        /// The RoutedEventArgs commands are load hooks: the view passes a control as OriginalSource
        /// and the handler stores it.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        public ICommand cmdSubmitDoc { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        public ICommand cmdDocStatusChange { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        public RelayCommand<object> ucRationCardDetailLPGLink { get; private set; }
        public RelayCommand<EditorEventArgs> cmdHiddenEditor { get; private set; }
        public RelayCommand<object> cmdGrdLoaded { get; private set; }
        public ICommand cmdbtnCheckStatus { get; private set; }

        #endregion
        #region Command Handlers

        /// <summary>
        /// Add needs the add tab right for the process. DisableControl clears any edit mode before
        /// ClearAll empties the rows. The card number box is then enabled and focused through a
        /// "UserViewFocus" message carrying its name. Add mode itself is set later, by the card
        /// number check.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    DisableControl();
                    ClearAll();
                    EnabledControl = true;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    Messenger.Default.Send<string>("txtRCNo", "UserViewFocus");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// DisableControl resets the add flag before edit mode is set, so both flags are never true
        /// after this runs. The card number stays locked while the grid allows editing.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                DisableControl();
                EnabledControl = false;
                IsEditHeader = true;
                AllowEditing = true;
                objucButtonControl.EnableDisableActions("edit");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Nothing happens without a detail control and a loaded header. The delete is keyed by
        /// process id and the header's AcknowledgementNo. Declining the confirmation returns
        /// without a request; otherwise the result arrives in RationCardDeleteCompleted.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (objucRationCardDetailLPGLink != null)
                {
                    if (objucRationCardDetailLPGLink.rowRCHeader != null)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                        {
                            isBusy = true;
                            AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCardDetailLPGLink.rowRCHeader.AcknowledgementNo, RationCardDeleteCompleted);
                        }
                        else
                        {
                            return;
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
        /// SetValueRCHeader runs first because both modes send the header. In add mode the card row
        /// is also stamped with the open status and sent; edit mode sends a workflow row marked
        /// with the edit activity instead. On success the key in PKTableId reloads the card, and
        /// that callback clears the busy flag. A failed status shows the server's message.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                returndbmlRationCard objreturnMasterHeader = new returndbmlRationCard();
                ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardHoF = new ObservableCollection<dbmlRationCardSelfView>();
                ObservableCollection<dbmlRCHeader> objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                ObservableCollection<dbmlMemberDetailView> listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWFAC = new ObservableCollection<dbmlWorkFlowActivityView>();
                SetValueRCHeader();
                if (IsAddHeader)
                {
                    SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());
                    objdbmlRationCardHoF.Add(objucRationCardDetailLPGLink.rowRationCard);
                    objreturnMasterHeader.objdbmlRationCardSelfView = objdbmlRationCardHoF;
                }
                // Reads the field through this., not the local of the same name, so the header
                // list built by SetValueRCHeader is what gets sent.
                objreturnMasterHeader.objdbmlRCHeader = this.objdbmlRCHeader;
                listMemberDetailView = this.listMemberDetailView;
                objreturnMasterHeader.objdbmlMemberDetailView = listMemberDetailView;
                // The confirmation comes after the rows are stamped, so declining still leaves the
                // stamped values on the control's rows.
                if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                {
                    if (IsAddHeader)
                    {
                        isBusy = true;
                        // A synchronous call. StatusId 1 is the success code checked throughout
                        // this class.
                        returndbmlRationCard objret = AgentFIC.DuplicateRationCardInsert(objreturnMasterHeader);
                        if (objret != null && objret.objdbmlStatus.StatusId == 1)
                        {
                            int intRationCardId = objret.objdbmlPKTable.PKTableId;
                            objucButtonControl.EnableDisableActions("save");
                            AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                            isBusy = true;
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
                        // objdbmlWFAC holds a copy of the loaded first row of
                        // objdbmlWorkFlowActivityView, so the assignments below leave the loaded
                        // row as it was. The copy is stamped with the edit activity and sent along
                        // with the card.
                        var rowEdit = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                        objdbmlWFAC.Add(rowEdit);
                        objdbmlWFAC.FirstOrDefault().WorkFlowActivityId = 0;
                        objdbmlWFAC.FirstOrDefault().AuditId = 0;
                        objdbmlWFAC.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                        objdbmlWFAC.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                        objdbmlWFAC.FirstOrDefault().Active = true;
                        objdbmlWFAC.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                        objreturnMasterHeader.objdbmlWorkFlowActivityView = objdbmlWFAC;
                        isBusy = true;
                        returndbmlRationCard objret = AgentFIC.DuplicateRationCardEdit(objreturnMasterHeader);
                        if (objret != null && objret.objdbmlStatus.StatusId == 1)
                        {
                            int intRationCardId = objret.objdbmlPKTable.PKTableId;
                            objucButtonControl.EnableDisableActions("save");
                            AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                            isBusy = true;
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

        private void oncmdSearch(object obj)
        {
            try
            {
                // The search window filters by the process id, so the id is set before each
                // opening.
                objcwRationCardSearchView.BPId = intBusinessProcessId;
                ShowHOFSearchWindow(true);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Add mode clears the rows and returns to view mode. Edit mode drops the edits by
        /// reloading the card from the server, using the Set1RCId of the loaded header. Each branch
        /// calls DisableControl, which clears both flags.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                if (IsAddHeader)
                {
                    intRationCardNo = "0";
                    ClearAll();
                    DisableControl();
                    objucButtonControl.EnableDisableActions("addcancel");
                }
                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    DisableControl();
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
        /// Two actions share this button, chosen by the first activity row. A pending or
        /// revert-pending row with UserId 0 is accepted: a copy keeps its WorkFlowActivityId, takes
        /// the current user, office and open status, and goes to WorkFlowActivityEdit. An open row
        /// held by the current user is released: one copy closes it as released and inactive,
        /// another opens an unassigned pending row, and both are inserted with zeroed ids. A row
        /// held by another user matches neither case, so nothing is sent.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                // The outgoing rows go into this local, which hides the field, and the two copies
                // below leave the loaded row unchanged.
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (this.objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objEditRow = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objPendingRow = new dbmlWorkFlowActivityView();
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objEditRow);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objPendingRow);
                    if ((this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus()
                        || this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus())
                        && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";
                            objEditRow.OfficeId = SecurityInfoClient.OfficeId;
                            objEditRow.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objEditRow.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objEditRow.Active = true;
                            objEditRow.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView.Add(objEditRow);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus()
                        && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            objEditRow.WorkFlowActivityId = 0;
                            objEditRow.AuditId = 0;
                            objEditRow.OfficeId = SecurityInfoClient.OfficeId;
                            objEditRow.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objEditRow.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objEditRow.Active = false;
                            objEditRow.UserId = SecurityInfoClient.UserId;
                            //Pending
                            objPendingRow.WorkFlowActivityId = 0;
                            objPendingRow.AuditId = 0;
                            objPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                            objPendingRow.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objPendingRow.Active = true;
                            objPendingRow.UserId = 0;
                            objdbmlWorkFlowActivityView.Add(objEditRow);
                            objdbmlWorkFlowActivityView.Add(objPendingRow);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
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
        /// Opens the change-status dialog with the hold status list, the first entry preselected
        /// and the remark emptied. An empty list makes FirstOrDefault return null, and reading
        /// StatusId then throws into the catch.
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
        /// Finds the current step from the first activity row, keeps its sequence and type, and
        /// offers the action list for that type. intWFSequence is set before ActionId because the
        /// ActionId setter runs BindWorkFlow, which reads it. WorkFlowId is cleared first so
        /// BindWorkFlow decides it afresh. A WorkFlowId not found in objdbmlWorkFlow makes these
        /// lookups throw into the catch.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    // The create, approve and final step types get their own action lists; every
                    // other type gets the general list.
                    if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if ((intWFTypeId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId()) || (intWFTypeId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId()))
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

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

        /// <summary>
        /// Keeps the first search window the view passes in; later loads do not replace it.
        /// </summary>
        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objcwRationCardSearchView == null)
                {
                    objcwRationCardSearchView = (FICModule.ChildWindow.cwRationCardSearchView)obj.OriginalSource;
                }
            }
        }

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
        /// Handles a double click in the search grid. Clicks outside a row, or with no focused row,
        /// are ignored. In data service mode the focused row is a proxy for an object from another
        /// thread, so its OriginalRow is unwrapped; otherwise the grid's focused row is read. A
        /// found row loads the card by its Set1RCId and hides the window; with no row the window
        /// stays open.
        /// </summary>
        private void oncmdMouseDoubleClickHOF(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj;
                    var tableView = (e.Source as TableView);
                    int rowHandle = tableView.GetRowHandleByMouseEventArgs(e);
                    if (Equals(rowHandle, DataControlBase.InvalidRowHandle))
                        return;
                    if (tableView.FocusedRowHandle < 0) return;
                    var row = tableView.FocusedRow;
                    if (objcwRationCardSearchView.blnDataService)
                    {
                        Common.WCFDataServiceRefrence.edmxRCHeaderSearchView objedmxRCHeaderSearchView = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)row).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderSearchView;
                        if (objedmxRCHeaderSearchView != null)
                        {
                            isBusy = true;
                            // Set1RCId is read with .Value here, so a row without it throws, and
                            // the catch hides the window.
                            AgentFIC.RationCardComponentGetByRationCardId(objedmxRCHeaderSearchView.Set1RCId.Value, RationCardComponentGetByRationCardIdCompleted);
                            ShowHOFSearchWindow(false);
                        }
                        else
                        {
                            ShowHOFSearchWindow(true);
                        }
                    }
                    else
                    {
                        dbmlRCHeaderSearchView objdbmlRCHeaderSearchView = new dbmlRCHeaderSearchView();
                        objdbmlRCHeaderSearchView = (dbmlRCHeaderSearchView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();
                        if (objdbmlRCHeaderSearchView != null)
                        {
                            isBusy = true;
                            AgentFIC.RationCardComponentGetByRationCardId(Convert.ToInt32(objdbmlRCHeaderSearchView.Set1RCId), RationCardComponentGetByRationCardIdCompleted);
                            ShowHOFSearchWindow(false);
                        }
                        else
                        {
                            ShowHOFSearchWindow(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On any error the window is hidden before the message is shown.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucSubmitWindow == null)
                {
                    objucSubmitWindow = (Common.CustomControls.ucSubmitWindow)obj.OriginalSource;
                }
            }
        }

        /// <summary>
        /// Shows or hides the submit dialog captured by oncmducSubmitWindow.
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the stage type of the current step again before a submit. The linking screen has
        /// no fields that a stage requires, so only a failure to read the step blocks the submit.
        /// </summary>
        private bool CheckSubmitDocValidate()
        {
            bool res = true;
            try
            {
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
            }
            catch (Exception ex)
            {
                res = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return res;
        }

        /// <summary>
        /// Sends the chosen submit action. An action is required, and a revert also needs a chosen
        /// target step, because BindWorkFlow clears WorkFlowId for a revert. The outgoing rows are
        /// built from two copies of the first activity row, so the loaded rows stay unchanged until
        /// the reply replaces them.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    if (CheckSubmitDocValidate())
                    {
                        if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == 0 || WorkFlowId == null))
                        {
                            commonStatic.MessageBoxInformation("Select WorkFlow");
                            return;
                        }
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objEditRow = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objPendingRow = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objEditRow);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objPendingRow);
                        // Two rows are sent in two cases. The first is an action other than
                        // reject, on a step that is neither the card instruction type nor the step
                        // with the highest Sequence. The second is any revert. With steps 1, 2 and
                        // 3 and a forward at step 2, BindWorkFlow chose step 3, so step 2 closes
                        // and step 3 opens as pending. A reject, a card instruction step or the
                        // last step gives one active row.
                        if ((ActionId != CommonHardCodeFunctions.GetRejectStatus()
                            && objdbmlWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()
                            && this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(seq => seq.Sequence == objdbmlWorkFlow.Max(itm => itm.Sequence)).FirstOrDefault().WorkFlowId)
                            || ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            // This row closes the current step: a new inactive row that carries
                            // the action as its status, the target step and the remark.
                            objEditRow.WorkFlowActivityId = 0;
                            objEditRow.AuditId = 0;
                            objEditRow.OfficeId = SecurityInfoClient.OfficeId;
                            objEditRow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objEditRow.StatusWorkflowId = WorkFlowId;
                            objEditRow.StatusPropertyId = ActionId.Value;
                            objEditRow.Active = false;
                            objEditRow.UserId = SecurityInfoClient.UserId;
                            objEditRow.Remark = Remark;
                            //Pending
                            objPendingRow.WorkFlowActivityId = 0;
                            objPendingRow.AuditId = 0;
                            objPendingRow.OfficeId = SecurityInfoClient.OfficeId;
                            objPendingRow.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objPendingRow.WorkFlowId = WorkFlowId.Value;
                            objPendingRow.StatusWorkflowId = WorkFlowId;
                            // A revert leaves the target step in revert-pending, which oncmdAccept
                            // also treats as open for accepting.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objPendingRow.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objPendingRow.Active = true;
                            objPendingRow.PriorUserId = SecurityInfoClient.UserId;
                            objPendingRow.UserId = 0;
                            objPendingRow.Remark = Remark;
                            objdbmlWorkFlowActivityView.Add(objEditRow);
                            objdbmlWorkFlowActivityView.Add(objPendingRow);
                        }
                        else
                        {
                            // A single active row records the action on the current step; no new
                            // step is opened.
                            objEditRow.WorkFlowActivityId = 0;
                            objEditRow.AuditId = 0;
                            objEditRow.OfficeId = SecurityInfoClient.OfficeId;
                            objEditRow.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objEditRow.StatusPropertyId = ActionId.Value;
                            objEditRow.Active = true;
                            objEditRow.UserId = SecurityInfoClient.UserId;
                            objEditRow.Remark = Remark;
                            objdbmlWorkFlowActivityView.Add(objEditRow);
                        }
                        strSubmitOperation = "submit";
                        isBusy = true;
                        AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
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

        /// <summary>
        /// Keeps the first change-status dialog passed in.
        /// </summary>
        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucChangeStatusWindow == null)
                {
                    objucChangeStatusWindow = (Common.CustomControls.ucChangeStatusWindow)obj.OriginalSource;
                }
            }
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
        /// A change of status needs a non-blank remark. The local is pointed at the loaded
        /// collection, so the fields set below change its first row in place, and the whole
        /// collection is sent to WorkFlowActivityInsert. With HoldActionId null or 0 the row keeps
        /// its current status.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                    objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().Remark = HoldRemark;
                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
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

        /// <summary>
        /// Keeps the first button control passed in. Nearly every handler calls
        /// EnableDisableActions on it with a state name.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucButtonControl == null)
                {
                    objucButtonControl = (Common.CustomControls.ucButtonControl)obj.OriginalSource;
                }
            }
        }

        private void oncmdLostFocus(RoutedEventArgs obj)
        {

        }

        /// <summary>
        /// Capturing the workflow control starts the load chain: the control is set for the process
        /// and the process steps are requested. Their reply sets the rights and, when a DocId was
        /// passed, loads that card. This runs only for the first control captured.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucWorkFlow == null)
                {
                    objucWorkFlow = (Common.CustomControls.ucWorkFlow)obj.OriginalSource;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                }
            }
        }

        /// <summary>
        /// Receives the control itself rather than routed event args; only the first instance is
        /// kept.
        /// </summary>
        private void onucRationCardDetailLPGLink(object obj)
        {
            if (obj != null)
            {
                if (objucRationCardDetailLPGLink == null)
                {
                    objucRationCardDetailLPGLink = (FICModule.ChildWindow.ucRationCardDetailLPGLink)obj;
                }
            }
        }
        #endregion
        #endregion

        #region MyRegion

        /// <summary>
        /// Empties the screen. It clears the date, acknowledgement and card number, and puts fresh
        /// empty rows and member lists on the detail control and here. It needs the detail control
        /// to be captured.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                objucRationCardDetailLPGLink.rowRCComponentView = new dbmlRationCardComponentView();
                objucRationCardDetailLPGLink.rowRCHeader = new dbmlRCHeader();
                objucRationCardDetailLPGLink.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                intRationCardNo = null;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Asks the detail control to load its own data. On the search path it runs only once per
        /// instance, through IsLoadPreData.
        /// </summary>
        private void LoadPreRequiredData()
        {
            objucRationCardDetailLPGLink.LoadData();
        }

        /// <summary>
        /// Returns to view mode: both mode flags off, the detail control's fields and fee details
        /// locked, grid editing off and the number box disabled. Callers that need a mode set its
        /// flag afterwards.
        /// </summary>
        private void DisableControl()
        {
            IsAddHeader = false;
            IsEditHeader = false;
            objucRationCardDetailLPGLink.EnabledControl = false;
            objucRationCardDetailLPGLink.EnabledControlFeeDetail = false;
            AllowEditing = false;
            EnabledControl = false;
        }

        /// <summary>
        /// Builds the target step list for the chosen action, using intWFSequence from oncmdSubmit.
        /// Take steps at sequences 1 to 4 with the document at 2. Forward or approve offers 3 and
        /// selects it; revert offers 1 and lets the user choose; reject offers 2 itself. At the
        /// highest sequence, forward or approve offers only the current step. Only revert enables
        /// the step picker, and nothing is built before the steps are loaded.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId.HasValue && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus()
                    || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null
                    && (objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId))
                {
                    // At the last step the current step is offered and selected, since no later
                    // step exists.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else if (_ActionId == CommonHardCodeFunctions.GetForwardStatus()
                    || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                {
                    // If no step has the next sequence, the list is empty and WorkFlowId keeps the
                    // null set in oncmdSubmit.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == (intWFSequence + 1)));
                    if (dbmlLstWorkFlow.Count > 0)
                        WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                }

                if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                {
                    // A revert clears WorkFlowId, so oncmdSubmitDoc refuses to send until the user
                    // picks an earlier step.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                    EnabledWF = true;
                    WorkFlowId = null;
                }
                if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                {
                    // A reject offers the current step, so the step recorded is the one the
                    // document is at.
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                    if (dbmlLstWorkFlow.Count > 0)
                        WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                }
            }
        }

        /// <summary>
        /// Runs on every OnNavigatedTo and replaces all the commands. It also starts the three gas
        /// lookup requests, whose callbacks fill the lists.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdHiddenEditor = new RelayCommand<EditorEventArgs>(oncmdHiddenEditor);
                cmdbtnCheckStatus = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdbtnCheckStatus);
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
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadHOFSearch);
                cmdMouseDoubleClickHOF = new DevExpress.Xpf.Core.Commands.DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickHOF);
                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdSubmitDoc);
                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DevExpress.Xpf.Core.Commands.DelegateCommand<object>(oncmdDocStatusChange);
                ucRationCardDetailLPGLink = new RelayCommand<object>(onucRationCardDetailLPGLink);
                BindGasConnection();
                BindGasCompanyGetAll();
                BindGasAgency();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// The linking process needs the linking tab element among the first step's rights; any
        /// other process needs the de-linking tab element. That rights list is filled only when the
        /// workflow steps arrive, so until then the result is false.
        /// </summary>
        private bool IsCardRightsForAdd()
        {
            bool blnResult = false;
            if (this.intBusinessProcessId == CommonHardCodeFunctions.GetLPGLinkBPId())
            {
                if (objdbmlBPWFElementLinkView != null && this.objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetLPGLinkTabId()).ToList().Count > 0)
                {
                    blnResult = true;
                }
            }
            else
            {
                if (objdbmlBPWFElementLinkView != null && this.objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetLPGDeLinkTabId()).ToList().Count > 0)
                {
                    blnResult = true;
                }
            }
            return blnResult;
        }

        /// <summary>
        /// Reloads the element rights for the document's current step with a synchronous call, then
        /// resets the buttons for that step. A failed status shows the server's message and keeps
        /// the old rights, but the button reset happens either way.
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
        /// Handles the reply for release, submit and change status. On success the server's
        /// activity rows replace the local ones, rights and buttons are refreshed, and the screen
        /// returns to view mode. strSubmitOperation then picks the dialog to close and the message
        /// to show. The finally block clears the busy flag on every path.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    RefreshWorkFlowElementLink();
                    DisableControl();
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                ShowSubmitWindow(false);
                                objucButtonControl.EnableDisableActions("submit");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(
                                                                intBusinessProcessId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                this.SetRightsAfterChangeStatus();
                                break;
                            case "changestatus":
                                ShowChangeStatusWindow(false);
                                // A change to hold enables the hold button set; any other status
                                // enables the active set.
                                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                                {
                                    objucButtonControl.EnableDisableActions("holdchangestatus");
                                }
                                else
                                {
                                    objucButtonControl.EnableDisableActions("activechangestatus");
                                }
                                this.SetRightsAfterChangeStatus();
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                                break;
                            case "release":
                                objucButtonControl.EnableDisableActions("release");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(
                                                                intBusinessProcessId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                this.SetRightsAfterChangeStatus();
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Handles the reply for accept. The server's rows replace the local ones and the accept
        /// button set is enabled. When rows come back, the workflow display and button rights are
        /// refreshed for the accepted step.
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
                        RefreshWorkFlowElementLink();
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(
                                                      intBusinessProcessId,
                                                      objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                                      objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                      objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                      objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        this.SetRightsAfterChangeStatus();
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Stores the process steps. The step with the lowest Sequence is the first step; for
        /// sequences 3, 5 and 7 it is the step at 3. Its buttons and element rights are loaded, and
        /// the rights go into both lists, so IsCardRightsForAdd can check add rights before any
        /// card is loaded.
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
                        int intWFId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWFId);
                        var objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWFId);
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
                    isBusy = false;
                    // A DocId that arrived before the workflow control existed is loaded here, now
                    // that the steps and rights are known.
                    if (intNavAckNo > 0)
                    {
                        this.GetRCDaetilForDashBoard();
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
            finally
            {
            }
        }

        /// <summary>
        /// The shared reply for every load by card id: search, save, cancel and dashboard. The
        /// bundle is kept for later saves and cancels. When it has activity rows, the buttons and
        /// element rights are set for its step before SetSearchRationCard fills the screen.
        /// </summary>
        private void RationCardComponentGetByRationCardIdCompleted(object sender, RationCardComponentGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCardComponent objreturnRationCardComponent = e.Result;
                if (objreturnRationCardComponent != null && objreturnRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlRationCardComponent = objreturnRationCardComponent;
                    if (objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView != null)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(
                                                    intBusinessProcessId,
                                                    objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        var objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(
                                                                intBusinessProcessId,
                                                                objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }
                    this.SetSearchRationCard();
                    isBusy = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturnRationCardComponent.objdbmlStatus.Status);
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
        /// On success the screen is emptied and the workflow control is reset to the process with
        /// no document; otherwise the server's message is shown.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus obj = e.Result;
                if (obj.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    this.ClearAll();
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    commonStatic.MessageBoxError(obj.objdbmlStatus.Status);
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
        /// Loads the navigation DocId as a card id and then zeroes it. Whichever of OnNavigatedTo
        /// and WorkFlowGetByBPIdCompleted reaches it first is the only one that loads the card.
        /// </summary>
        private void GetRCDaetilForDashBoard()
        {
            AgentFIC.RationCardComponentGetByRationCardId(intNavAckNo, RationCardComponentGetByRationCardIdCompleted);
            intNavAckNo = 0;
        }

        /// <summary>
        /// Fills the screen from a card found by manual number, as the source of a new record. Its
        /// rows and members are copied in, the date is the server date, the acknowledgement is 0
        /// and add mode is set, so Save inserts a linked copy. Activity rows are not taken from
        /// this card, and the pre-required data and lookups are loaded on every call.
        /// </summary>
        private void SetActiveRationCard()
        {
            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null)
            {
                if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    IsLoadPreData = true;
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        BindGasConnection();
                        BindGasCompanyGetAll();
                        BindGasAgency();
                        IsLoadPreData = false;
                    }
                    int intRationCardId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                    // The bundle's first component row is copied into the control's existing row,
                    // and the same instance is then assigned back through the control's setter.
                    GeneralColl<dbmlRationCardComponentView>.CopyObject(this.objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetailLPGLink.rowRCComponentView);
                    this.objucRationCardDetailLPGLink.rowRCComponentView = objucRationCardDetailLPGLink.rowRCComponentView;
                    GeneralColl<dbmlRCHeader>.CopyObject(this.objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucRationCardDetailLPGLink.rowRCHeader);
                    this.objucRationCardDetailLPGLink.rowRCHeader = objucRationCardDetailLPGLink.rowRCHeader;

                    GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetailLPGLink.listMemberDetailView);
                    GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, listMemberDetailView);
                    // A synchronous call to the server for today's date.
                    AppDate = Agent.GetServerDate();
                    AckNo = 0;
                    AllowEditing = true;
                    objucButtonControl.EnableDisableActions("add");
                    IsAddHeader = true;
                }
            }
        }

        /// <summary>
        /// Fills the screen for an existing document and picks the button set from the first
        /// activity row. Held by the current user and open gives "Acceptsearch"; held and on hold
        /// gives "holdchangestatus"; held in any other state gives "submitsearch". UserId 0 gives
        /// "Pendingsearch", and any other holder gives "Othersearch".
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();
            // The screen is emptied and set to view mode before the new card is copied in.
            DisableControl();
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                BindGasConnection();
                BindGasCompanyGetAll();
                BindGasAgency();
                IsLoadPreData = false;
            }
            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null)
            {
                if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    int intRationCardId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                    GeneralColl<dbmlRationCardComponentView>.CopyObject(this.objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetailLPGLink.rowRCComponentView);
                    this.objucRationCardDetailLPGLink.rowRCComponentView = objucRationCardDetailLPGLink.rowRCComponentView;
                    GeneralColl<dbmlRCHeader>.CopyObject(this.objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucRationCardDetailLPGLink.rowRCHeader);
                    this.objucRationCardDetailLPGLink.rowRCHeader = objucRationCardDetailLPGLink.rowRCHeader;
                    GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetailLPGLink.listMemberDetailView);
                    GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, listMemberDetailView);
                    // From here on, the loaded activity rows are the shared state that every
                    // workflow command reads.
                    objdbmlWorkFlowActivityView = objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView;
                    objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(
                                                       intBusinessProcessId,
                                                       intRationCardId,
                                                       objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                                       objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                                       objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                    AppDate = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicationDate;
                    AckNo = objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo;
                    intRationCardNo = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ManualRCNo;
                    var objDocWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                    if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                        {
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
        }

        /// <summary>
        /// Applies the same button table as SetSearchRationCard, after DisableControl. Errors go
        /// back to the calling callback, and its catch shows them.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                var objDocWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                this.DisableControl();
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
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
        /// Rebuilds objdbmlRCHeader as a one-row list holding the detail control's header instance.
        /// Add mode zeroes AcknowledgementNo and Set1RCId and stamps the creator; the update user
        /// and time are set in both modes.
        /// </summary>
        private void SetValueRCHeader()
        {
            objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
            if (IsAddHeader)
            {
                objucRationCardDetailLPGLink.rowRCHeader.AcknowledgementNo = 0;
                objucRationCardDetailLPGLink.rowRCHeader.BPId = intBusinessProcessId;
                objucRationCardDetailLPGLink.rowRCHeader.OfficeId = SecurityInfoClient.OfficeId;
                objucRationCardDetailLPGLink.rowRCHeader.Set1RCId = 0;
                objucRationCardDetailLPGLink.rowRCHeader.CreateId = SecurityInfoClient.UserId;
                objucRationCardDetailLPGLink.rowRCHeader.CreateDate = DateTime.Now;
            }
            objucRationCardDetailLPGLink.rowRCHeader.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetailLPGLink.rowRCHeader.UpdateDate = DateTime.Now;
            objdbmlRCHeader.Add(objucRationCardDetailLPGLink.rowRCHeader);
        }

        /// <summary>
        /// Stamps the card row before saving. Add mode marks the row as new with id 0 and SetRCId 1
        /// and points LinkId at the RationCardId of the card found by number. It also copies that
        /// card's SmartCardNo and sets SurrenderFrom to "Update", so the number check must have
        /// loaded a card first. Status, office and update fields are set in every mode.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            if (IsAddHeader)
            {
                objucRationCardDetailLPGLink.rowRationCard.RationCardId = 0;
                objucRationCardDetailLPGLink.rowRationCard.SetRCId = 1;
                objucRationCardDetailLPGLink.rowRationCard.BPId = intBusinessProcessId;
                objucRationCardDetailLPGLink.rowRationCard.LinkId = this.objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                objucRationCardDetailLPGLink.rowRationCard.SmartCardNo = this.objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().SmartCardNo;
                objucRationCardDetailLPGLink.rowRationCard.SurrenderFrom = "Update";
                objucRationCardDetailLPGLink.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCardDetailLPGLink.rowRationCard.CreateDate = DateTime.Now;
            }
            objucRationCardDetailLPGLink.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCardDetailLPGLink.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;
            objucRationCardDetailLPGLink.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetailLPGLink.rowRationCard.UpdateDate = DateTime.Now;
        }

        #region properties
        public ObservableCollection<dbmlProperties> listPropertiesGasConnection
        {
            get { return _objdbmlProperties; }
            set
            {
                _objdbmlProperties = value;
                RaisePropertyChanged("listPropertiesGasConnection");
            }
        }
        #endregion

        #region Gas Conneciton Type
        /// <summary>
        /// Requests the gas connection types; the reply fills listPropertiesGasConnection.
        /// </summary>
        private void BindGasConnection()
        {
            Agent.PropertiesGetByPropertyTypeId(
                        CommonHardCodeFunctions.GetGasConnectionTypeId(),
                        PropertiesGetByPropertyTypeIdCompleted);
        }

        /// <summary>
        /// A failed status shows the server's message, and the list keeps its previous contents.
        /// </summary>
        private void PropertiesGetByPropertyTypeIdCompleted(object sender, PropertiesGetByPropertyTypeIdCompletedEventArgs e)
        {
            try
            {
                returndbmlProperties objreturnProp = e.Result;
                if (objreturnProp != null && objreturnProp.objdbmlStatus.StatusId == 1)
                {
                    listPropertiesGasConnection = objreturnProp.objdbmlProperties;
                }
                else
                {
                    commonStatic.MessageBoxError(objreturnProp.objdbmlStatus.Status);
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

        #region GasCompany
        public ObservableCollection<dbmlGasCompany> ListGasCompany
        {
            get { return _objdbmlGasCompany; }
            set
            {
                _objdbmlGasCompany = value;
                RaisePropertyChanged("ListGasCompany");
            }
        }

        private void BindGasCompanyGetAll()
        {
            Agent.GasCompanyGetAll(GasCompanyGetAllCompleted);
        }

        /// <summary>
        /// Fills ListGasCompany on success; a failed status shows the server's message and the list
        /// keeps its contents.
        /// </summary>
        private void GasCompanyGetAllCompleted(object sender, GasCompanyGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlGasCompany objret = e.Result;
                if (objret != null && objret.objdbmlStatus.StatusId == 1)
                {
                    ListGasCompany = objret.objdbmlGasCompany;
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

        #region GasAgency
        public ObservableCollection<dbmlGasAgency> ListGasAgency
        {
            get { return _objdbmlGasAgency; }
            set
            {
                _objdbmlGasAgency = value;
                RaisePropertyChanged("ListGasAgency");
            }
        }

        public ObservableCollection<dbmlGasAgency> ListGasAgencyGlobal
        {
            get { return _objdbmlGasAgencyGlobal; }
            set
            {
                _objdbmlGasAgencyGlobal = value;
            }
        }

        /// <summary>
        /// After a cell editor closes in the member grid, clears the fields that depend on the
        /// edited one. A GasConnection edit, or any edit on a row whose type equals
        /// GetCylinderTypeNOId, clears agency, company and consumer number. A company edit with a
        /// positive id keeps that id and clears agency and consumer number. An agency edit clears
        /// only the consumer number. For example, changing the company to 5 sets intGasCompanyId to
        /// 5 and empties the agency.
        /// </summary>
        private void oncmdHiddenEditor(EditorEventArgs obj)
        {
            try
            {
                if ((propGrd == null) || (obj == null))
                {
                    return;
                }

                // Column names are matched exactly as written, including "GasCaompany" and
                // "colGasAgency".
                if (propGrd != null && propGrd.Name == "grdMemberInformation")
                {
                    dbmlMemberDetailView objItem = new dbmlMemberDetailView();
                    objItem = (dbmlMemberDetailView)obj.Row;
                    if (objItem == null)
                    {
                        return;
                    }
                    if (obj.Column.Name == "GasConnection" || objItem.ConnectionTypePropId == CommonHardCodeFunctions.GetCylinderTypeNOId())
                    {
                        objItem.GasAgencyId = null;
                        objItem.GasCompanyId = null;
                        objItem.ConsumerNo = null;
                    }
                    if (obj.Column.Name == "GasCaompany" && objItem.GasCompanyId != null && objItem.GasCompanyId > 0)
                    {
                        intGasCompanyId = Convert.ToInt32(objItem.GasCompanyId);
                        objItem.GasAgencyId = null;
                        objItem.ConsumerNo = null;
                    }
                    if (obj.Column.Name == "colGasAgency")
                    {
                        objItem.ConsumerNo = null;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        private GridControl propGrd
        {
            get { return _Propgrd; }
            set
            {
                _Propgrd = value;
            }
        }

        /// <summary>
        /// Stores the grid passed by the view's load hook. An argument that is not a grid gives
        /// null, and cmdHiddenEditor then does nothing.
        /// </summary>
        private void oncmdGrdLoaded(object obj)
        {
            propGrd = obj as GridControl;
        }
        private void BindGasAgency()
        {
            Agent.GasAgencyGetAll(GasAgencyGetAllCompleted);
        }

        /// <summary>
        /// Keeps the full list in ListGasAgencyGlobal and fills ListGasAgency from it.
        /// </summary>
        private void GasAgencyGetAllCompleted(object sender, GasAgencyGetAllCompletedEventArgs e)
        {
            try
            {
                returndbmlGasAgency objret = e.Result;
                if (objret != null && objret.objdbmlStatus.StatusId == 1)
                {
                    ListGasAgencyGlobal = objret.objdbmlGasAgency;
                    GeneralColl<dbmlGasAgency>.CopyCollection(ListGasAgencyGlobal, ListGasAgency);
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
        /// Looks a card up by manual number with a synchronous call. If the card is found, it
        /// becomes the bundle and SetActiveRationCard fills the screen in add mode. If it is not
        /// found, or the number is null, empty or "0", the rows are emptied and add mode is set
        /// with the number box enabled. A failed status shows the server's message and changes
        /// nothing.
        /// </summary>
        private void oncmdbtnCheckStatus(object obj)
        {
            try
            {
                if ((intRationCardNo != null) && intRationCardNo != "0" && intRationCardNo != string.Empty)
                {
                    returndbmlRationCardComponent objRet = AgentFIC.RationCardComponentGetByManualRCNo(intRationCardNo);
                    if (objRet != null && objRet.objdbmlStatus.StatusId == 1)
                    {
                        if (objRet.objdbmlRationCardComponentView != null && objRet.objdbmlRationCardComponentView.Count > 0)
                        {
                            objreturndbmlRationCardComponent = objRet;
                            SetActiveRationCard();
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Ration card " + intRationCardNo + " not available !");
                            objucRationCardDetailLPGLink.rowRCComponentView = new dbmlRationCardComponentView();
                            objucRationCardDetailLPGLink.rowRCHeader = new dbmlRCHeader();
                            objucRationCardDetailLPGLink.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                            listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                            DisableControl();
                            EnabledControl = true;
                            IsAddHeader = true;
                        }
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objRet.objdbmlStatus.Status);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Ration card No. " + intRationCardNo + " not available !");
                    objucRationCardDetailLPGLink.rowRCComponentView = new dbmlRationCardComponentView();
                    objucRationCardDetailLPGLink.rowRCHeader = new dbmlRCHeader();
                    objucRationCardDetailLPGLink.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                    listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                    DisableControl();
                    EnabledControl = true;
                    IsAddHeader = true;
                }

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #endregion

        #region Property

        #region InteractionRequest
        /// <summary>
        /// Exposed for the view's interaction trigger, which shows the confirmation raised by
        /// ConfirmNavigationRequest.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return navigationInteractionRequest; }
        }

        #endregion
        #endregion

        #region Interface Implementation

        #region ConfirmNavigation

        #region ConfirmNavigation Property

        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// While false, navigation away goes ahead without asking.
        /// </summary>
        private bool _confirmNavigation;

        public bool ConfirmNavigation
        {
            get
            {
                return _confirmNavigation;
            }
            set
            {
                _confirmNavigation = value;
                RaisePropertyChanged((() => ConfirmNavigation));
            }
        }

        #endregion

        #region ConfirmNavigationRequest Method

        /// <summary>
        /// Prism calls this before navigating away. Without ConfirmNavigation the callback gets
        /// true at once; otherwise a confirmation is raised, and its Confirmed value decides.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!this.ConfirmNavigation)
            {
                continuationCallback(true);
                return;
            }

            this.navigationInteractionRequest.Raise(
                new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                c => continuationCallback(c.Confirmed));
        }

        #endregion

        #endregion

        #region INavigationAware

        #region IsNavigationTarget method
        /// <summary>
        /// Prism reuses this instance only when the BusinessProcessId parameter matches the current
        /// item's id. With no current item yet, the answer is false. A missing parameter converts
        /// to 0, and a non-numeric one makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool IsTarget = false;
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (CurrentItem != null)
            {
                if (CurrentItem.BusinessProcessId == Convert.ToInt32(id))
                {
                    IsTarget = true;
                }
            }
            return IsTarget;
        }
        #endregion

        #region OnNavigatedFrom method
        /// <summary>
        /// Nothing is kept or released on leaving.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }
        #endregion

        #region OnNavigatedTo method
        /// <summary>
        /// Sets the screen up for the process named in the BusinessProcessId parameter: the
        /// optional DocId is a card to open, the process entry gives the title, the commands are
        /// built, and the tab title shows linking or de-linking. If the workflow control is already
        /// captured, the DocId card loads here; otherwise WorkFlowGetByBPIdCompleted loads it after
        /// the steps arrive. An id not in dbmlBusinessProcessList leaves CurrentItem null, and
        /// reading its titles then throws.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (!String.IsNullOrEmpty(id))
            {
                int idx = 0;
                // TryParse leaves idx at 0 for a non-numeric id.
                int.TryParse(id, out idx);
                intBusinessProcessId = idx;
                // A missing or empty DocId gives 0, which loads nothing.
                intNavAckNo = String.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                CurrentItem = commonStatic.dbmlBusinessProcessList.Where(item => item.BusinessProcessId == Convert.ToInt32(id)).FirstOrDefault();

                // With both titles present, the title is "ViewTitleHindi / ViewTitle", for example
                // "A / B". Otherwise it is whichever title exists, and with neither it is the
                // process name.
                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = "" + Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle) + "";
                }
                else
                {
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) :
                                  !string.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;

                }
                RaisePropertyChanged("CurrentItem");
                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands
                // Only the linking process id gets "Linking"; every other process id gets "De
                // Linking".
                if (this.intBusinessProcessId == CommonHardCodeFunctions.GetLPGLinkBPId())
                {
                    TabHeaderLink = "Linking";
                }
                else
                {
                    TabHeaderLink = "De Linking";
                }
                if (objucWorkFlow != null)
                {
                    if (intNavAckNo > 0)
                    {
                        this.GetRCDaetilForDashBoard();
                    }
                }
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
