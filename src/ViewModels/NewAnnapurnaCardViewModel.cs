/*
 * Runs a Prism-navigated screen for entering a new ration card application and moving it through
 * its workflow steps. OnNavigatedTo reads the business-process id and an optional document id,
 * builds the commands, and refreshes the bindings. The view hands each user control to a
 * registration command, which keeps the reference. Registering the track control starts the load
 * chain: workflow steps, then element rights for the first step, then the card named by the
 * navigation document id. Add, Edit, Save and Cancel are steered by the IsAddHeader and
 * IsEditHeader flags. Accept, Submit and Change Status build workflow activity rows, and
 * strSubmitOperation tells the shared insert callback which result branch to run.
 */
namespace FICModule.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data.Services.Client;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using Common;
    using Common.CustomControls;
    using Common.ServiceAgent.CommonWCFAgent;
    using Common.ServiceAgent.FICWCFAgent;
    using Common.ServiceAgent.MasterWCFAgent;
    using Common.SmartePDSService;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Core.Commands;
    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Grid;
    using FICModule.ChildWindow;
    using FICModule.Services;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
    using Microsoft.Practices.Prism.Regions;

    /// <summary>
    /// Prism calls IsNavigationTarget, OnNavigatedTo and ConfirmNavigationRequest through the two
    /// navigation interfaces. The screen state lives in the registered user controls and the
    /// private fields below. This class reads and writes the controls' rows directly rather than
    /// through its own bindable properties, so most of its methods assume the relevant controls
    /// have already registered.
    /// </summary>
    public class NewAnnapurnaCardViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Default Constructor

        /// <summary>
        /// Creates only the confirmation request that ConfirmNavigationRequest raises. Commands are
        /// built later by InitializeCommands from OnNavigatedTo, so every command property is null
        /// until the first navigation reaches this instance.
        /// </summary>
        public NewAnnapurnaCardViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
                {
                this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
                }
            catch (Exception ex)
                {
                // Every handler in this class reports failures the same way: the assembly name,
                // the declaring class, the method name and the exception message go to a message
                // box, and the method ends without rethrowing.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
        }

        #endregion

        #region local varibales

        /// <summary>
        /// Search dialog, stored by oncmdGDLoadHOFSearch the first time the view raises that
        /// command. oncmdSearch and ShowHOFSearchWindow dereference it, so searching before
        /// registration throws and ends in the message box.
        /// </summary>
        private FICModule.ChildWindow.cwRationCardSearchView objcwRationCardSearchView;
        /// <summary>
        /// Master agent: it loads the process's workflow steps asynchronously, and it returns the
        /// server date and the element rights synchronously.
        /// </summary>
        private Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        /// <summary>
        /// FIC agent: ration card insert, edit, delete and load by id, each completing in one of
        /// the callbacks further down.
        /// </summary>
        private Common.ServiceAgent.FICWCFAgent.FICWCFagent AgentFIC = new Common.ServiceAgent.FICWCFAgent.FICWCFagent();
        /// <summary>
        /// Common agent: workflow activity insert and edit, used by submit, change status, release
        /// and accept.
        /// </summary>
        private Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        /// <summary>
        /// Each control reference below stays null until its registration command runs once. After
        /// that the reference is never replaced, because every registration handler ignores calls
        /// once the field is set.
        /// </summary>
        private ucSubmitWindow objucSubmitWindow;
        private ucChangeStatusWindow objucChangeStatusWindow;
        private ucButtonControl objucButtonControl;
        private ucWorkFlow objucWorkFlow;
        private ucRationCard objucRationCard;
        private ucFICInspection objucFICInspection;
        private ucPresentAddress objucPresentAddress;
        private ucPermanentAddress objucPermanentAddress;
        /// <summary>
        /// The old (previous) address reuses the permanent address control type.
        /// SetValueRationCard, Cancel and the load methods tell the three addresses apart only by
        /// AddressTypePropId.
        /// </summary>
        private ucPermanentAddress objucOldAddress;
        private ucAttachment objucAttachment;
        private ucTrack objucTrack;
        /// <summary>
        /// The last card bundle returned by the server: card row, addresses, header and activity
        /// rows. It is null after Add. Edit mode's Cancel restores the controls from it, and the
        /// Track tab reads the acknowledgement id from it.
        /// </summary>
        private returndbmlRationCard objreturndbmlRationCard;
        /// <summary>
        /// Sequence of the card's current workflow step. oncmdSubmit sets it before it sets
        /// ActionId, because BindWorkFlow picks the target steps relative to this number.
        /// </summary>
        private int intWFSequence = 0;
        /// <summary>
        /// Card id from the navigation DocId parameter. Whichever of WorkFlowGetByBPIdCompleted or
        /// OnNavigatedTo loads the card resets it to 0, so the card is fetched once per navigation.
        /// </summary>
        private int intNavRationCardId = 0;
        /// <summary>
        /// Business-process id parsed in OnNavigatedTo. It is sent with every ration card, rights
        /// and workflow call and stamped into new rows.
        /// </summary>
        private int intBusinessProcessId=0;
        /// <summary>
        /// Element rights for the workflow step of the card on screen. IsCardRCRights,
        /// IsCardAddressRights, IsCardAttachmentRights and IsCardInspectionRights all look up
        /// element ids in this list.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// Every workflow step of the business process, with Sequence and PropertyId. Submit,
        /// search and status code look up the current step here by WorkFlowId and call members on
        /// the result, so they assume this list has been loaded and contains that step.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// Activity rows of the card on screen. Every decision in this class reads the first row as
        /// the current activity: its step, status and assigned user.
        /// </summary>
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        /// <summary>
        /// Header rows sent with Save. SetValueRCHeader rebuilds them only in add mode.
        /// </summary>
        private ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        /// <summary>
        /// Rights for the first workflow step, kept apart so Add can go back to them after loading
        /// a card has replaced objdbmlBPWFElementLinkView with another step's rights.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// With both mode flags false the screen is in view mode. Add sets only IsAddHeader, Edit
        /// sets only IsEditHeader, and Save picks insert or edit from them.
        /// </summary>
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;
        /// <summary>
        /// The lookup data of the four entry controls is loaded on the first Add or the first card
        /// load, and never again.
        /// </summary>
        private bool IsLoadPreData = true;
        /// <summary>
        /// Pending workflow operation: "submit", "changestatus" and "release" select the branch in
        /// WorkFlowActivityInsertCompleted. "accept" goes to WorkFlowActivityEditCompleted, which
        /// does not read this field.
        /// </summary>
        private string strSubmitOperation = string.Empty;
        /// <summary>
        /// True when the card's current step has the inspection workflow type. oncmdSubmit then
        /// also requires the inspection control's submit validation to pass.
        /// </summary>
        private bool IsInspectionWF = false;

        #endregion

        #region Property Member

        /// <summary>
        /// These five collections raise no PropertyChanged when replaced, so a binding to one of
        /// them does not see a new collection. They serve as internal state for the methods below.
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

        /// <summary>
        /// Target workflow steps offered in the submit dialog. BindWorkFlow rebuilds this list each
        /// time ActionId is set to forward, approve, revert or reject.
        /// </summary>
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
        /// Actions offered in the submit or change-status dialog. oncmdSubmit and oncmdChangeStatus
        /// replace it before the dialog opens, and take its first entry as the default.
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

        /// <summary>
        /// Set true before each server call and cleared in the callbacks, most of them in a finally
        /// block, so a failed call still releases the busy state.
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

        /// <summary>
        /// Application date: the server date in add mode, or the loaded card's ApplicationDate.
        /// </summary>
        public DateTime? AppDate
            {
            get
                {
                return _AppDate;
                }

            set
                {
                _AppDate = value;
                this.RaisePropertyChanged("AppDate");
                }
            }

        /// <summary>
        /// Taken from SecurityInfoClient once, when the field initializer runs at construction.
        /// </summary>
        public string dateFormat
            {
            get
                {
                return _dateFormat;
                }

            set
                {
                _dateFormat = value;
                this.RaisePropertyChanged("dateFormat");
                }
            }

        /// <summary>
        /// Acknowledgement number shown for a loaded or saved card. ClearAll resets it to null.
        /// </summary>
        public int? AckNo
            {
            get
                {
                return _AckNo;
                }

            set
                {
                _AckNo = value;
                this.RaisePropertyChanged("AckNo");
                }
            }

        /// <summary>
        /// The six tab enable flags start true. Each setter raises PropertyChanged so the view can
        /// update the tab.
        /// </summary>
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

        public bool IsEnabledMemberTab
            {
            get
                {
                return _IsEnabledMemberTab;
                }

            set
                {
                _IsEnabledMemberTab = value;
                this.RaisePropertyChanged("IsEnabledMemberTab");
                }
            }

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

        public bool IsEnabledInspectionTab
            {
            get
                {
                return _IsEnabledInspectionTab;
                }

            set
                {
                _IsEnabledInspectionTab = value;
                this.RaisePropertyChanged("IsEnabledInspectionTab");
                }
            }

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
        /// Present-to-permanent copy check box. ClearAll and add-mode Cancel reset it.
        /// </summary>
        public bool CopyAddessChecked
            {
            get
                {
                return _CopyAddessChecked;
                }

            set
                {
                _CopyAddessChecked = value;
                this.RaisePropertyChanged("CopyAddessChecked");
                }
            }

        /// <summary>
        /// CopyAddessChecked2 and CopyAddessChecked3 exclude each other. Setting one true sets the
        /// other false. That inner setter gets false, so it does not clear back, and the recursion
        /// stops after one step.
        /// </summary>
        public bool CopyAddessChecked2
            {
            get
                {
                return _CopyAddessChecked2;
                }

            set
                {
                _CopyAddessChecked2 = value;
                this.RaisePropertyChanged("CopyAddessChecked2");

                // Only a true value clears the partner. Setting false leaves the partner as it is,
                // so both can be false together.
                if (_CopyAddessChecked2)
                    {
                    CopyAddessChecked3 = false;
                    }
                }
            }

        public bool CopyAddessChecked3
            {
            get
                {
                return _CopyAddessChecked3;
                }

            set
                {
                _CopyAddessChecked3 = value;
                this.RaisePropertyChanged("CopyAddessChecked3");

                if (_CopyAddessChecked3)
                    {
                    CopyAddessChecked2 = false;
                    }
                }
            }
            
        /// <summary>
        /// True while adding, or while editing with address rights. It is false again after Cancel.
        /// </summary>
        public bool IsEnabledCopyAddressess
            {
            get
                {
                return _IsEnabledCopyAddressess;
                }

            set
                {
                _IsEnabledCopyAddressess = value;
                this.RaisePropertyChanged("IsEnabledCopyAddressess");
                }
            }
        
        /// <summary>
        /// Choosing an action in the submit dialog recalculates the target workflow list and
        /// WorkFlowId at once.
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
                // BindWorkFlow reads _ActionId, so the field must be assigned before this call.
                // Otherwise the list would be built for the previous action.
                BindWorkFlow();
                this.RaisePropertyChanged("ActionId");
                }
            }

        /// <summary>
        /// Target workflow step for the submit. The revert action needs a value here. For forward,
        /// approve and reject, BindWorkFlow fills it in.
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
        /// True only after BindWorkFlow has handled the revert action, which lets the user choose
        /// the earlier step to return to.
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
        /// Status chosen in the change-status dialog. A null or 0 value leaves the activity's
        /// status unchanged in oncmdDocStatusChange.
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

        /// <summary>
        /// Remark for the change-status dialog. oncmdDocStatusChange refuses a null or blank value.
        /// </summary>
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
        /// Backing fields for the bindable properties above. The collections start empty rather
        /// than null, so bindings have a list before the first dialog opens.
        /// </summary>
        private List<Common.ActivityStatus> _lstActivityStatus = new List<Common.ActivityStatus>();
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        private bool _isBusy;

        private string _ViewTitle = "";
        private DateTime? _AppDate = null;
        private string _dateFormat = SecurityInfoClient.DateFormat;
        private int? _AckNo = null;
        private bool _IsEnabledRCTab = true;
        private bool _IsEnabledAddressTab = true;
        private bool _IsEnabledMemberTab = true;
        private bool _IsEnabledAttachmentTab = true;
        private bool _IsEnabledInspectionTab = true;
        private bool _IsEnabledTrackTab = true;
        private bool _CopyAddessChecked = false;
        private bool _CopyAddessChecked2 = false;
        private bool _CopyAddessChecked3 = false;
        private bool _IsEnabledCopyAddressess = false;
        private int? _ActionId = null;
        private int? _WorkFlowId = null;
        private string _Remark = string.Empty;
        private bool _EnabledWF = false;
        private int? _HoldActionId = null;
        private string _HoldRemark = string.Empty;

        #endregion

        #region Control Event Command

        #region [ RelayCommand ]

        /// <summary>
        /// Registration commands like this one receive the control through a routed event's
        /// OriginalSource, or as the command parameter for the RelayCommand&lt;object&gt; ones. The
        /// first non-null call stores it.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }

        private void oncmducButtonControl(RoutedEventArgs obj)
            {
            // The null check on the field keeps the first control. A later event, for example when
            // the view is shown again, does not replace the reference.
            if (obj != null && objucButtonControl == null)
                {
                objucButtonControl = (ucButtonControl)obj.OriginalSource;
                }
            }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }

        private void oncmdLostFocus(RoutedEventArgs obj)
            {
            }

        /// <summary>
        /// Besides storing the control, it shows the business process's workflow.
        /// intBusinessProcessId is already set then, because the command only exists after
        /// OnNavigatedTo parsed it.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }

        private void oncmducWorkFlow(RoutedEventArgs obj)
            {
            if (obj != null && objucWorkFlow == null)
                {
                objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                }
            }

        public RelayCommand<object> cmducPresentAddress { get; private set; }

        /// <summary>
        /// The parameter here is the control itself, not a routed event, so it is cast directly.
        /// </summary>
        private void oncmducPresentAddress(object obj)
            {
            if (obj != null && objucPresentAddress == null)
                {
                objucPresentAddress = (ucPresentAddress)obj;
                }
            }

        public RelayCommand<object> cmducPermanentAddress { get; private set; }

        private void oncmducPermanentAddress(object obj)
            {
            if (obj != null && objucPermanentAddress == null)
                {
                objucPermanentAddress = (ucPermanentAddress)obj;
                }
            }

        public RelayCommand<object> cmducOldAddress { get; private set; }

        private void oncmducOldAddress(object obj)
            {
            if (obj != null && objucOldAddress == null)
                {
                objucOldAddress = (ucPermanentAddress)obj;
                }
            }

        public RelayCommand<object> cmducAttachment { get; private set; }

        /// <summary>
        /// Registering the attachment control also loads its document list for the business
        /// process.
        /// </summary>
        private void oncmducAttachment(object obj)
            {
            if (obj != null && objucAttachment == null)
                {
                objucAttachment = (ucAttachment)obj;
                objucAttachment.LoadDocuments(intBusinessProcessId);
                }
            }

        public RelayCommand<object> cmducRationCard { get; private set; }
        private void oncmducRationCard(object obj)
        {
            if (obj != null && objucRationCard == null)
            {
                objucRationCard = (ucRationCard)obj;
            }
        }
        public RelayCommand<object> cmducFICInspection { get; private set; }

        private void oncmducFICInspection(object obj)
            {
            if (obj != null && objucFICInspection == null)
                {
                objucFICInspection = (ucFICInspection)obj;
                }
            }

        public RelayCommand<object> cmducTrack { get; private set; }

        /// <summary>
        /// Registering the track control starts the page's data load: WorkFlowGetByBPId, then
        /// WorkFlowGetByBPIdCompleted, which loads rights and, when a DocId came with the
        /// navigation, the card.
        /// </summary>
        private void oncmducTrack(object obj)
            {
            if (obj != null && objucTrack == null)
              {
              objucTrack = (ucTrack)obj;
              isBusy = true;
              // An asynchronous call. isBusy stays true until WorkFlowGetByBPIdCompleted clears
              // it.
              Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
              }
            }

        /// <summary>
        /// These three commands handle the address copy check boxes. Each receives the routed event
        /// of a DevExpress CheckEdit.
        /// </summary>
        public System.Windows.Input.ICommand cmdCheckedPresentToPermanent { get; private set; }

        public System.Windows.Input.ICommand cmdCheckedPresentToPrevious { get; private set; }

        public System.Windows.Input.ICommand cmdCheckedPermanenetToPrevious { get; private set; }

        /// <summary>
        /// On check, every field of the present address row is copied onto the permanent row. Then
        /// the permanent row's own AddressId and AddressTypePropId are put back, so the row keeps
        /// its identity and its permanent type. Example: present row id 11 of the present type and
        /// permanent row id 12 of the permanent type give a permanent row holding the present's
        /// fields with id 12 and the permanent type.
        /// </summary>
        private void oncmdCheckedPresentToPermanent(object obj)
            {
            try
                {
                if (obj != null)
                    {
                    RoutedEventArgs ex = ((RoutedEventArgs)obj);
                    CheckEdit cbk = ex.OriginalSource as CheckEdit;

                    if (cbk.IsChecked.Value)
                        {
                        // Id and type are read before the copy, because CopyObject overwrites them
                        // with the present row's values.
                        int PermAdr = objucPermanentAddress.objdbmlAddressRow.AddressId;
                        int PermAdrTyp = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;
                        GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucPermanentAddress.objdbmlAddressRow);
                        objucPermanentAddress.objdbmlAddressRow.AddressId = PermAdr;
                        objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = PermAdrTyp;
                        }
                    else
                        {
                        // Unchecking does not bring back earlier values; the row is replaced by an
                        // empty one that keeps its id and type.
                        objucPermanentAddress.objdbmlAddressRow = new dbmlAddress { AddressId = objucPermanentAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId };
                        }
                    }
                }
            catch (Exception)
                {
                }
            }

        /// <summary>
        /// Same pattern as present-to-permanent, but the target is the old address row, so the old
        /// row keeps its own id and type.
        /// </summary>
        private void oncmdCheckedPresentToPrevious(object obj)
            {
            try
                {
                if (obj != null)
                    {
                    RoutedEventArgs ex = ((RoutedEventArgs)obj);
                    CheckEdit cbk = ex.OriginalSource as CheckEdit;

                    if (cbk.IsChecked.Value)
                        {
                        int PreAdr = objucOldAddress.objdbmlAddressRow.AddressId;
                        int PreAdrTyp = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);
                        objucOldAddress.objdbmlAddressRow.AddressId = PreAdr;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = PreAdrTyp;
                        }
                    else
                        {
                        objucOldAddress.objdbmlAddressRow = new dbmlAddress { AddressId = objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                        }
                    }
                }
            catch (Exception)
                {
                }
            }
        /// <summary>
        /// Copies the permanent row, not the present one, into the old row. PermAdr and PermAdrTyp
        /// hold the old row's id and type here, despite their names.
        /// </summary>
        private void oncmdCheckedPermanenetToPrevious(object obj)
            {
            try
                {
                if (obj != null)
                    {
                    RoutedEventArgs ex = ((RoutedEventArgs)obj);
                    CheckEdit cbk = ex.OriginalSource as CheckEdit;

                    if (cbk.IsChecked.Value)
                        {
                        int PermAdr = objucOldAddress.objdbmlAddressRow.AddressId;
                        int PermAdrTyp = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        GeneralColl<dbmlAddress>.CopyObject(objucPermanentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);
                        objucOldAddress.objdbmlAddressRow.AddressId = PermAdr;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = PermAdrTyp;
                        }
                    else
                        {
                        objucOldAddress.objdbmlAddressRow = new dbmlAddress { AddressId = objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                        }
                    }
                }
            catch (Exception)
                {
                }
            }

        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }

        /// <summary>
        /// Reacts to the newly selected tab by its name. The Track tab loads the history when a
        /// card is held. The card, address and inspection tabs move focus into their control.
        /// </summary>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
            {
            if (obj != null)
                {
                DXTabItem item = (DXTabItem)obj.NewSelectedItem;
                // Needs a held card with at least one card row, because the track history is
                // loaded by that card's AcknowledgementId. After Add the held card is null, so the
                // track tab stays empty.
                if (item.Name == "dxTabItmTrack" && objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                    {
                    objucTrack.LoadData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                    }
                if (objucRationCard != null && item.Name == "dxTabItmRationCard")
                    {
                    objucRationCard.Focused();
                    }
                if (objucPresentAddress != null && item.Name == "dxTabItmAddress")
                    {
                    // Only in add mode, and only when the ration card section has a district and
                    // the present address has none. Example: card district 5 and present district
                    // null copies the card's address. A present district 7 that the user already
                    // entered is kept.
                    if (IsAddHeader && (objucRationCard.objdbmlAddressRow.DistrictId != null && objucRationCard.objdbmlAddressRow.DistrictId > 0) && (objucPresentAddress.objdbmlAddressRow.DistrictId == null || objucPresentAddress.objdbmlAddressRow.DistrictId == 0))
                        {
                        // The searched-address flag is true only while the copied row is assigned,
                        // then cleared again.
                        objucPresentAddress.blnIsSearchedAddress = true;
                        // A new object is filled, so the present address and the ration card
                        // section don't share one row. Later edits in one section don't show up in
                        // the other.
                        var objRC = new dbmlAddress();
                        GeneralColl<dbmlAddress>.CopyObject(objucRationCard.objdbmlAddressRow, objRC);
                        objucPresentAddress.objdbmlAddressRow = objRC;
                        objucPresentAddress.blnIsSearchedAddress = false;
                        }
                    objucPresentAddress.Focused();
                    }
                if (objucFICInspection != null && item.Name == "dxTabItmInspection")
                    {
                    objucFICInspection.Focused();
                    }
                }
            }

        #endregion

        #region [ DelegateCommand ]

        /// <summary>
        /// Toolbar commands, created as Prism DelegateCommand&lt;object&gt; in InitializeCommands.
        /// </summary>
        public System.Windows.Input.ICommand cmdAdd { get; private set; }

        public System.Windows.Input.ICommand cmdEdit { get; private set; }

        public System.Windows.Input.ICommand cmdDelete { get; private set; }

        public System.Windows.Input.ICommand cmdSave { get; private set; }

        public System.Windows.Input.ICommand cmdSearch { get; private set; }

        public System.Windows.Input.ICommand cmdCancel { get; private set; }

        public System.Windows.Input.ICommand cmdAccept { get; private set; }

        public System.Windows.Input.ICommand cmdChangeStatus { get; private set; }

        public System.Windows.Input.ICommand cmdSubmit { get; private set; }

        public System.Windows.Input.ICommand cmdClose { get; private set; }

        public System.Windows.Input.ICommand CloseCommand { get; private set; }

        /// <summary>
        /// Starts a new application. It requires the first-step rights to contain both the ration
        /// card tab and the address tab. Otherwise it does nothing.
        /// </summary>
        private void oncmdAdd(object obj)
            {
            try
                {
                if (IsCardRightsForAdd())
                    {
                    // Loading a card replaces the current rights with those of its step. Add goes
                    // back to the first-step rights kept by WorkFlowGetByBPIdCompleted.
                    objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkViewForAdd;
                    // ClearAll runs before the mode flags and the enables. It replaces every row
                    // with a new object, so the state defaults set further down go into the rows
                    // that are then edited.
                    ClearAll();
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                    objucButtonControl.EnableDisableActions("add");
                    // The lookup lists are fetched on the first Add or card load only. Later Adds
                    // reuse them.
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
                    // A new application has no saved document yet, so inspection and attachments
                    // stay disabled until SetSavedRationCard enables attachments after the insert.
                    objucFICInspection.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    // Null here means no server copy exists. The Track tab then skips loading, and
                    // SetSavedRationCard later takes the insert result.
                    objreturndbmlRationCard = null;

                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                    // A synchronous call, so the application date comes from the server clock
                    // rather than the local one.
                    AppDate = Agent.GetServerDate();
                    // Sent to listeners of the "UserViewFocus" token with "ADD". Edit sends the
                    // same value.
                    Messenger.Default.Send<string>("ADD", "UserViewFocus");

                    objucRationCard.IsVisibleMemberPanel = Visibility.Hidden;

                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.blnIsEdit = true;
                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;

                    // Both the present address and the ration card section's own address start in
                    // the user's state, so CheckValidate's State check passes without a selection.
                    objucPresentAddress.objdbmlAddressRow.StateId = Common.SecurityInfoClient.StateId;
                    objucPresentAddress.objdbmlAddressRow.StateHindi = Common.SecurityInfoClient.StateHindi;
                    objucPresentAddress.objdbmlAddressRow.State = Common.SecurityInfoClient.StateEnglish;
                    objucRationCard.objdbmlAddressRow.StateId = Common.SecurityInfoClient.StateId;
                    objucRationCard.objdbmlAddressRow.StateHindi = Common.SecurityInfoClient.StateHindi;
                    objucRationCard.objdbmlAddressRow.State = Common.SecurityInfoClient.StateEnglish;

                    objucRationCard.Focused();
                    IsEnabledCopyAddressess = true;
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        /// <summary>
        /// Either right is enough to enter edit mode, but each section unlocks only under its own
        /// right. Nothing is cleared, and the held server copy stays for Cancel.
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
                    // Example: with address rights but no ration card rights, the three address
                    // controls and the copy check boxes unlock, and the card section stays
                    // read-only.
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
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        /// <summary>
        /// Needs a loaded card row. The delete goes out with the business process id and the row's
        /// AcknowledgementId. A null acknowledgement makes .Value throw, which the catch reports
        /// after clearing isBusy.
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
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard.rowRationCard.AcknowledgementId.Value, RationCardDeleteCompleted);
                        }
                    }
                }
            catch (Exception ex)
                {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        /// <summary>
        /// Needs the card row and the present address row, then a passing CheckValidate. It builds
        /// one bundle of card row, the three address rows and the header rows, and sends it as an
        /// insert in add mode or an edit in edit mode.
        /// </summary>
        private void oncmdSave(object obj)
            {
            try
                {
                if (objucRationCard.rowRationCard != null && objucPresentAddress.objdbmlAddressRow != null)
                    {
                    if (CheckValidate())
                        {
                        // This local hides the field of the same name. The field changes only when
                        // the server answers, in RationCardInsertCompleted or
                        // RationCardEditCompleted.
                        returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
                        ObservableCollection<dbmlRationCardSelfView> objRationCard = new ObservableCollection<dbmlRationCardSelfView>();
                        ObservableCollection<dbmlAddress> objdbmlAddress = new ObservableCollection<dbmlAddress>();
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                        // SetValueRCHeader creates the header rows that the bundle takes below.
                        // SetValueRationCard stamps the open status, office and user on the card
                        // row and, in add mode, ids and types on the address rows.
                        SetValueRCHeader();
                        SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());

                        objRationCard.Add(objucRationCard.rowRationCard);
                        objdbmlAddress.Add(objucPresentAddress.objdbmlAddressRow);
                        objdbmlAddress.Add(objucPermanentAddress.objdbmlAddressRow);
                        // The order is present, permanent, old. Readers of the result don't depend
                        // on the order, because they pick addresses by AddressTypePropId.
                        objdbmlAddress.Add(objucOldAddress.objdbmlAddressRow);

                        objreturndbmlRationCard.objdbmlRationCardSelfView = objRationCard;
                        objreturndbmlRationCard.objdbmlAddress = objdbmlAddress;
                        objreturndbmlRationCard.objdbmlRCHeader = objdbmlRCHeader;
                        // The rows were already stamped above. Declining here sends nothing, but
                        // the stamped values stay in the controls.
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                            {
                            // With neither flag set, which is view mode, no call is made even
                            // after confirmation.
                            if (IsAddHeader)
                                {
                                isBusy = true;
                                AgentFIC.RationCardInsert(objreturndbmlRationCard, RationCardInsertCompleted);
                                }
                            else if (IsEditHeader)
                                {
                                // In edit mode a copy of the held first activity row is changed,
                                // so this.objdbmlWorkFlowActivityView keeps its values if the edit
                                // call fails. The copy goes to the server as an edit activity with
                                // zeroed ids.
                                var rowEdit = new dbmlWorkFlowActivityView();
                                GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                                objdbmlWorkFlowActivityView.Add(rowEdit);
                                // objdbmlWorkFlowActivityView here is the local list, so
                                // FirstOrDefault() returns rowEdit and not the held row.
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
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        /// <summary>
        /// The search dialog is told the business process before it opens, so its searches are
        /// limited to that process.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        /// <summary>
        /// In add mode it clears everything and locks the controls. In edit mode it locks the
        /// controls and copies the held server copy back over the edited rows. Both paths then
        /// leave edit state and show the member panel again.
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
                // The add block sets IsEditHeader to false, so at most one of the two blocks runs.
                if (IsEditHeader)
                    {
                    objucButtonControl.EnableDisableActions("editcancel");
                    IsAddHeader = false;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = false;
                    objucPresentAddress.EnabledControl = false;
                    objucPermanentAddress.EnabledControl = false;
                    objucOldAddress.EnabledControl = false;

                    // The searched flags are set before the rows are overwritten, the same order
                    // SetSearchRationCard uses when it fills the controls from a loaded card.
                    objucRationCard.blnIsSearchedRC = true;
                    objucPresentAddress.blnIsSearchedAddress = true;

                    // The values are copied into the controls' existing row objects, not into new
                    // ones. The held copy and the control rows stay separate objects.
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
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }

        /// <summary>
        /// Acts on the current (first) activity row. An unassigned pending or revert-pending
        /// activity is accepted by the current user. An open activity that the current user owns is
        /// released back to the pool. In any other state the command does nothing.
        /// </summary>
        private void oncmdAccept(object obj)
            {
            try
                {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (this.objdbmlWorkFlowActivityView != null)
                    {
                    dbmlWorkFlowActivityView objrow1 = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objrow2 = new dbmlWorkFlowActivityView();
                    // Two copies of the current row, so the held list changes only when the
                    // server's result replaces it in a callback.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objrow1);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objrow2);
                    // UserId 0 marks an unassigned activity. Example: status pending with UserId 0
                    // takes the accept branch. Status open owned by another user matches neither
                    // branch.
                    if ((this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                        {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                            {
                            strSubmitOperation = "accept";

                            // Accept keeps WorkFlowActivityId and AuditId from the copy, so the
                            // edit call updates the existing activity in place instead of adding
                            // one.
                            objrow1.OfficeId = SecurityInfoClient.OfficeId;
                            objrow1.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objrow1.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objrow1.Active = true;
                            objrow1.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView.Add(objrow1);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView, WorkFlowActivityEditCompleted);
                            }
                        }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                        {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                            {
                            strSubmitOperation = "release";
                            // Release inserts two new rows (ids zeroed). The first closes the
                            // current user's work as an inactive release.
                            objrow1.WorkFlowActivityId = 0;
                            objrow1.AuditId = 0;
                            objrow1.OfficeId = SecurityInfoClient.OfficeId;
                            objrow1.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objrow1.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objrow1.Active = false;
                            objrow1.UserId = SecurityInfoClient.UserId;
                            // The second row is an active pending activity with UserId 0, so the
                            // application goes back to the unassigned pool at the same step.
                            objrow2.WorkFlowActivityId = 0;
                            objrow2.AuditId = 0;
                            objrow2.OfficeId = SecurityInfoClient.OfficeId;
                            objrow2.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objrow2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objrow2.Active = true;
                            objrow2.UserId = 0;

                            objdbmlWorkFlowActivityView.Add(objrow1);
                            objdbmlWorkFlowActivityView.Add(objrow2);
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                            }
                        }
                    
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        /// <summary>
        /// Fills the dialog with the hold status list, preselects its first status and clears the
        /// remark. FirstOrDefault().StatusId throws if that list is empty.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        /// <summary>
        /// Checks the card, and the inspection when IsInspectionWF is set. It finds the current
        /// step in objdbmlWorkFlow, picks the list of actions for the step's type, then opens the
        /// submit dialog with defaults. The step lookup throws if the current WorkFlowId is not in
        /// the loaded steps.
        /// </summary>
        private void oncmdSubmit(object obj)
            {
            try
                {
                if (this.objdbmlWorkFlowActivityView != null)
                    {
                    if (objucRationCard.CheckSubmitValidation() && (!IsInspectionWF || objucFICInspection.CheckSubmitValidation()))
                        {
                        // intWFSequence must be set before ActionId below, because the ActionId
                        // setter runs BindWorkFlow, which reads it.
                        intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                        int propid = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                        // The create step offers the create actions, the approve and final steps
                        // offer the approve actions, and any other step type offers the general
                        // list.
                        if (propid == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                            {
                            // On the create step, when the current activity is one of these two,
                            // at least one attached document is required before submitting.
                            if (this.objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 1 || this.objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 2)
                                {
                                // The check runs only when the attachment control and its list
                                // exist. A null list lets the submit go ahead.
                                if (objucAttachment != null && objucAttachment.objdbmlAttachedDocumentList != null)
                                    {
                                    if (objucAttachment.objdbmlAttachedDocumentList.Count == 0)
                                        {
                                        commonStatic.MessageBoxInformation("Please Attach Document");
                                        return;
                                        }
                                    }
                                }
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                            }
                        else if (propid == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || propid == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                            {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                            }
                        else
                            {
                            lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                            }
                        // WorkFlowId and Remark are cleared before ActionId is set. The setter's
                        // BindWorkFlow then fills WorkFlowId for forward, approve and reject, and
                        // clearing it afterwards would erase that default.
                        WorkFlowId = null;
                        Remark = null;
                        ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                        ShowSubmitWindow(true);
                        }
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }

        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        
        /// <summary>
        /// Stores the search dialog from the first routed event that reaches this command.
        /// </summary>
        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
            {
            if (obj != null && objcwRationCardSearchView == null) objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
            }

        /// <summary>
        /// Opens or closes the search dialog. It throws if the dialog hasn't registered.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }

        public System.Windows.Input.ICommand cmdMouseDoubleClickHOF { get; private set; }

        /// <summary>
        /// A double-click on a grid row in the search dialog closes the dialog and loads that card
        /// with RationCardGetByRationCardId.
        /// </summary>
        private void oncmdMouseDoubleClickHOF(object obj)
            {
            if (obj != null)
                {
                try
                  {
                  System.Windows.Input.MouseButtonEventArgs e = obj as System.Windows.Input.MouseButtonEventArgs;
                  DevExpress.Xpf.Grid.TableView targetElement = e.Source as DevExpress.Xpf.Grid.TableView;

                  // GetRowHandleByMouseEventArgs returns InvalidRowHandle when the click was not
                  // on a row, for example on a header, so such clicks are ignored.
                  int fr = targetElement.GetRowHandleByMouseEventArgs(e);

                  if (fr != DevExpress.Xpf.Grid.GridControl.InvalidRowHandle)
                      {
                      // Only data rows, which have non-negative handles, are loaded. DevExpress
                      // gives group rows negative handles.
                      if (targetElement.FocusedRowHandle >= 0)
                          {
                          // Bound to an asynchronous source, the focused row is a thread-safe proxy
                          // and the record is its OriginalRow; the searches by number give plain rows.
                          int? intSet1RCId = objcwRationCardSearchView.blnDataService
                              ? (((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)targetElement.FocusedRow).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderView).Set1RCId
                              : ((dbmlRCHeaderSearchView)targetElement.FocusedRow).Set1RCId;
                          ShowHOFSearchWindow(false);
                          isBusy = true;
                          // Casting a null Set1RCId to int throws. The catch then closes the
                          // dialog and shows the message.
                          AgentFIC.RationCardGetByRationCardId((int)intSet1RCId, RationCardGetByRationCardIdCompleted);
                          }
                      }
                  }
                catch (Exception ex)
                    {
                    ShowHOFSearchWindow(false);
                    ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                    }
                }
            }

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }

        private void oncmducSubmitWindow(RoutedEventArgs obj)
            {
            // Stores the submit dialog from the first routed event that reaches this command.
            if (obj != null && objucSubmitWindow == null) objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
            }

        /// <summary>
        /// Opens or closes the submit dialog opened by oncmdSubmit and closed after a successful
        /// submit.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }

        public ICommand cmdSubmitDoc { get; private set; }

        /// <summary>
        /// Builds the activity rows for the action chosen in the submit dialog and inserts them. An
        /// action is required, and the revert action also requires a target workflow.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
            {
            try
                {
                if (ActionId != null && ActionId != 0)
                    {
                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                        {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                        }
                    else
                        {
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objrowPID = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objrowNID = new dbmlWorkFlowActivityView();
                        // Both rows start as copies of the current activity, so the step, document
                        // and other fields carry over unless set below.
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objrowPID);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objrowNID);

                        // The normal case has two rows: the current activity closed, and a new
                        // pending one at the target step. Reject, or a current step of the
                        // card-instruction type, writes a single row instead.
                        if (ActionId != CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                            {
                            // The closing row: inactive, with the chosen action as its status.
                            // StatusWorkflowId records the target step.
                            objrowPID.WorkFlowActivityId = 0;
                            objrowPID.AuditId = 0;
                            objrowPID.OfficeId = SecurityInfoClient.OfficeId;
                            objrowPID.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objrowPID.StatusWorkflowId = WorkFlowId;
                            objrowPID.StatusPropertyId = ActionId.Value;
                            objrowPID.Active = false;
                            objrowPID.UserId = SecurityInfoClient.UserId;
                            objrowPID.Remark = Remark;


                            // The new row at the target step is unassigned (UserId 0) and
                            // remembers the submitter in PriorUserId. Example: current step with
                            // sequence 2 and action forward, where BindWorkFlow picked the
                            // sequence-3 step: the new pending row carries that step's WorkFlowId.
                            objrowNID.WorkFlowActivityId = 0;
                            objrowNID.AuditId = 0;
                            objrowNID.OfficeId = SecurityInfoClient.OfficeId;
                            objrowNID.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            // .Value throws when no target step was found, for example forward
                            // from a step with no next sequence. The catch then reports it.
                            objrowNID.WorkFlowId = WorkFlowId.Value;
                            objrowNID.StatusWorkflowId = WorkFlowId;
                            // A revert marks the new row revert-pending rather than pending.
                            // oncmdAccept accepts either status.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                                {
                                objrowNID.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                                }
                            else
                                {
                                objrowNID.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                                }
                            objrowNID.Active = true;
                            objrowNID.PriorUserId = SecurityInfoClient.UserId;
                            objrowNID.UserId = 0;
                            objrowNID.Remark = Remark;

                            objdbmlWorkFlowActivityView.Add(objrowPID);
                            objdbmlWorkFlowActivityView.Add(objrowNID);
                            }
                        else
                            {
                            objrowPID.WorkFlowActivityId = 0;
                            objrowPID.AuditId = 0;
                            objrowPID.OfficeId = SecurityInfoClient.OfficeId;
                            objrowPID.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objrowPID.StatusPropertyId = ActionId.Value;
                            objrowPID.Active = true;
                            objrowPID.UserId = SecurityInfoClient.UserId;
                            objrowPID.Remark = Remark;

                            objdbmlWorkFlowActivityView.Add(objrowPID);
                            }

                        // Lets WorkFlowActivityInsertCompleted close the submit dialog and lock
                        // the controls.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }

        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }

        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
            {
            // Stores the change-status dialog from the first routed event that reaches this
            // command.
            if (obj != null && objucChangeStatusWindow == null) objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
            }
        
        /// <summary>
        /// Opens or closes the change-status dialog.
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
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        
        public ICommand cmdDocStatusChange { get; private set; }
        
        /// <summary>
        /// Requires a non-blank remark. It turns the current activity row into a change-status
        /// activity with new ids, the chosen status, the current user and the remark, and inserts
        /// it.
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
                    // A null or 0 status keeps the row's current status, so only the remark and
                    // the activity type change.
                    if (HoldActionId != null && HoldActionId != 0)
                        {
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value ;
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
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        

        #endregion

        #endregion

        #region validations

        /// <summary>
        /// Runs every check and gathers all failures into one message, so the user sees every
        /// missing field at once. Example: district and applicant name missing give a two-line
        /// message and a false result. For the id fields, null and 0 both count as not selected.
        /// </summary>
        private bool CheckValidate()
            {
            bool blIsValid = true;
            string strvalid = string.Empty;

            //// Ration Card

            if (objucRationCard.rowRationCard.DistrictId != null && !(objucRationCard.rowRationCard.DistrictId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select District \n";
                }

            if (objucRationCard.rowRationCard.TehsilId != null && !(objucRationCard.rowRationCard.TehsilId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select Tehsil \n";
                }

            if (objucRationCard.rowRationCard.VillageTownId != null && !(objucRationCard.rowRationCard.VillageTownId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select Village / Town \n";
                }

            if (objucRationCard.rowRationCard.ApplicantName == null || objucRationCard.rowRationCard.ApplicantName.Trim() == "")
                {
                strvalid = strvalid + "Ration Card Header -> Applicant Name Required \n";
                }

            if (objucRationCard.rowRationCard.ApplicantNameHindi == null || objucRationCard.rowRationCard.ApplicantNameHindi.Trim() == "")
                {
                strvalid = strvalid + "Ration Card Header -> Applicant Name Hindi Required \n";
                }

            // RCTypeMCId is compared only with 0.
            if (objucRationCard.rowRationCard.RCTypeMCId == 0)
                {
                strvalid = strvalid + "Ration Card Header -> Select Ration Card Type \n";
                }

            if (objucRationCard.rowRationCard.ResidentialTypeMCId != null && !(objucRationCard.rowRationCard.ResidentialTypeMCId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select Residential Type \n";
                }

            if (objucRationCard.rowRationCard.ReligionMCId != null && !(objucRationCard.rowRationCard.ReligionMCId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select Religion \n";
                }
            if (objucRationCard.rowRationCard.CastMCId != null && !(objucRationCard.rowRationCard.CastMCId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select Cast \n";
                }
            if (objucRationCard.rowRationCard.CategoryMCId != null && !(objucRationCard.rowRationCard.CategoryMCId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select Category \n";
                }
            if (objucRationCard.rowRationCard.RequestedFPSId != null && !(objucRationCard.rowRationCard.RequestedFPSId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Ration Card Header -> Select FPS \n";
                }

            //// Address

            if (objucPresentAddress.objdbmlAddressRow.Locality == null || objucPresentAddress.objdbmlAddressRow.Locality.Trim() == "")
                {
                strvalid = strvalid + "Address -> Locality Required \n";
                }

            if (objucPresentAddress.objdbmlAddressRow.LocalityHindi == null || objucPresentAddress.objdbmlAddressRow.LocalityHindi.Trim() == "")
                {
                strvalid = strvalid + "Address -> Locality Hindi Required \n";
                }

            if (objucPresentAddress.objdbmlAddressRow.DistrictId != null && !(objucPresentAddress.objdbmlAddressRow.DistrictId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Address -> Select District \n";
                }

            if (objucPresentAddress.objdbmlAddressRow.TehsilId != null && !(objucPresentAddress.objdbmlAddressRow.TehsilId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Address -> Select Tehsil \n";
                }
            if (objucPresentAddress.objdbmlAddressRow.VillageTownId != null && !(objucPresentAddress.objdbmlAddressRow.VillageTownId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Address -> Select Village \n";
                }

            if (objucPresentAddress.objdbmlAddressRow.StateId != null && !(objucPresentAddress.objdbmlAddressRow.StateId == 0))
                {
                }
            else
                {
                strvalid = strvalid + "Address -> Select State \n";
                }

            // strvalid starts empty and only grows, so any text here means at least one check
            // failed.
            if (strvalid != null && strvalid != "")
                {
                blIsValid = false;
                commonStatic.MessageBoxInformation(strvalid);
                }

            return blIsValid;
            }

        #endregion

        #region user define method

        /// <summary>
        /// Puts new, empty objects into every row and clears the attachments, track, inspection
        /// data and header fields. All listed controls must have registered. Otherwise the first
        /// null reference stops the reset midway, and the message box reports it.
        /// </summary>
        private void ClearAll()
            {
            try
                {
                AppDate = null;
                AckNo = null;
                IsInspectionWF = false;
                // New objects rather than cleared fields, so rows still held elsewhere, such as in
                // the server copy, keep their values.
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
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }

        /// <summary>
        /// Loads the lookup lists of the four entry controls. It has no catch of its own, so its
        /// callers' handlers report failures.
        /// </summary>
        private void LoadPreRequiredData()
            {
            objucRationCard.LoadData();
            objucPresentAddress.LoadData();
            objucPermanentAddress.LoadData();
            objucOldAddress.LoadData();
            }
        /// <summary>
        /// In add mode it gives the card and the three address rows their new-record ids, the
        /// business process and, for the addresses, their type ids. In both modes it stamps status,
        /// office and update user and time on the card row.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
            {
            if (IsAddHeader)
                {
                objucRationCard.rowRationCard.RationCardId = 0;
                objucRationCard.rowRationCard.SetRCId = 1;
                objucRationCard.rowRationCard.BPId = intBusinessProcessId;
                objucRationCard.rowRationCard.LinkId = 0;
                objucRationCard.rowRationCard.SurrenderFrom = "New";
                objucRationCard.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCard.rowRationCard.CreateDate = System.DateTime.Now;

                objucPresentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                // AddressId 0 marks a new address. The type id is how the result, Cancel and the
                // load methods find each address again.
                objucPresentAddress.objdbmlAddressRow.AddressId = 0;
                objucPresentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId();

                objucPermanentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPermanentAddress.objdbmlAddressRow.AddressId = 0;
                objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPermanentAddressTypeId();

                objucOldAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucOldAddress.objdbmlAddressRow.AddressId = 0;
                objucOldAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetOldAddressTypeId();
                }
            // This runs in edit mode too, so an edited card is saved with the status passed in by
            // oncmdSave.
            objucRationCard.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCard.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;
            objucRationCard.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCard.rowRationCard.UpdateDate = System.DateTime.Now;
            }
        /// <summary>
        /// In add mode it builds one new header row with zero acknowledgement and set ids, for the
        /// server to assign. In edit mode it leaves objdbmlRCHeader as it is.
        /// </summary>
        private void SetValueRCHeader()
            {
            if (IsAddHeader)
                {
                objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                var rowHeader = new dbmlRCHeader();
                rowHeader.AcknowledgementNo = 0;
                rowHeader.BPId = intBusinessProcessId;
                rowHeader.OfficeId = SecurityInfoClient.OfficeId;
                rowHeader.Set1RCId = 0;
                rowHeader.CreateId = SecurityInfoClient.UserId;
                rowHeader.CreateDate = System.DateTime.Now;
                rowHeader.UpdateId = SecurityInfoClient.UserId;
                rowHeader.UpdateDate = System.DateTime.Now;
                objdbmlRCHeader.Add(rowHeader);
                }
            }

        /// <summary>
        /// Runs after a successful insert or edit. It locks the entry controls, enables attachments
        /// under the attachment right, copies the server's card and addresses into the control
        /// rows, takes the server's activity rows and sets the "accept" button state.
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
            // All three parts of the result must be present. Otherwise only the lock, the
            // attachment enable and the button state apply.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
                {
                // The saved card's RationCardId is the document id for attachments and the
                // workflow display.
                int DocId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                objucAttachment.DocId = DocId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, DocId);
                objucRationCard.IsVisibleMemberPanel = Visibility.Visible;
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                // Assigns the same object to the property again, so its setter runs after
                // CopyObject has changed the fields.
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);

                // The server's activity rows become the current activity for Submit, Accept and
                // Change Status.
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;

                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;

                }
            objucButtonControl.EnableDisableActions("accept");
            }
        /// <summary>
        /// Shows a card loaded by id in view mode. It fills new row objects from the result, loads
        /// attachments and inspection data, works out IsInspectionWF, then sets the buttons from
        /// the current activity's owner and status.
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
            // Without all three parts, the controls stay as ClearAll left them, and the button
            // state is not changed.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
                {
                int intDocId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;

                // Each address is copied into a new object before it is assigned. Edits in the
                // control then don't reach the held server copy that Cancel restores from.
                var objRC = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objRC);
                objucPresentAddress.objdbmlAddressRow = objRC;

                var objPR = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objPR);
                objucPermanentAddress.objdbmlAddressRow = objPR;

                var objOR = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objOR);
                objucOldAddress.objdbmlAddressRow = objOR;


                objucAttachment.DocId = intDocId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocId);
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intDocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;

                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;

                objucAttachment.EnabledControl = false;
                objucFICInspection.IsEnabledEdit = false;
                // .Value needs a loaded acknowledgement id. A null value throws before the buttons
                // are set.
                objucFICInspection.LoadInspectionData(intDocId, intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                    {
                    IsInspectionWF = true;
                    }
                else
                    {
                    IsInspectionWF = false;
                    }

                // Example: current row owned by this user with open status gives "Acceptsearch",
                // plus attachment and inspection editing when the rights allow. UserId 0 gives
                // "Pendingsearch". Another user's id gives "Othersearch".
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                        {
                        if (IsCardAttachmentRights())
                            {
                            objucAttachment.EnabledControl = true;
                            }
                        if (objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                            {
                            if (IsCardInspectionRights())
                                {
                                objucFICInspection.IsEnabledEdit = true;
                                }
                            }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                        }
                    // "Hold"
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
        /// Runs after accept, release or change status. On an inspection step it reloads the
        /// inspection data, then enables or disables attachment and inspection editing from the new
        /// current activity's owner and status.
        /// </summary>
        private void SetRightsAfterChangeStatus()
            {
            dbmlWorkFlow objWF = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
            if (objWF.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                {
                objucFICInspection.LoadInspectionData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                }
            if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                // For the open status it only enables controls and leaves the buttons to the
                // caller. The hold status and any other status also set the button state here.
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                    if (IsCardAttachmentRights())
                        {
                        objucAttachment.EnabledControl = true;
                        }
                    if (objWF.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                        {
                        if (IsCardInspectionRights())
                            {
                            objucFICInspection.IsEnabledEdit = true;
                            }
                        }
                    }
                // "Hold"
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
            }
        
        /// <summary>
        /// Works out the target steps for the chosen action, relative to intWFSequence. With no
        /// action, or no loaded steps, it only clears EnabledWF. An action other than the four
        /// below leaves the list unchanged.
        /// </summary>
        private void BindWorkFlow()
            {
            EnabledWF = false;
            if (this._ActionId != null && objdbmlWorkFlow!=null && objdbmlWorkFlow.Count>0)
                {
                // Forward or approve on the step with the highest Sequence has no further step, so
                // the list shows the current step and targets it. Example: sequences 1, 2, 3 with
                // the current step at 3 keeps step 3.
                if ((this._ActionId == CommonHardCodeFunctions.GetForwardStatus() || this._ActionId == CommonHardCodeFunctions.GetApproveStatus()) && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                    {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                    }
                else
                    {
                    if (this._ActionId == CommonHardCodeFunctions.GetForwardStatus() || this._ActionId == CommonHardCodeFunctions.GetApproveStatus())
                        {
                        // Example: current sequence 2 targets the step with sequence 3. If no step
                        // has it, the list is empty and WorkFlowId stays as the caller left it.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == (this.intWFSequence + 1)));
                        if(dbmlLstWorkFlow.Count > 0)
                        WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                        }
                    if(this._ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                        // Revert offers every earlier step and lets the user pick. Example:
                        // current sequence 3 offers the steps with sequences 1 and 2, with no
                        // preselection.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < this.intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                        }
                    if (this._ActionId == CommonHardCodeFunctions.GetRejectStatus())
                        {
                        // Reject stays at the current sequence and preselects the first step found
                        // there.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == this.intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                        }
                    }
                }
            }

        /// <summary>
        /// Creates every command object again. OnNavigatedTo calls it on each navigation, then
        /// raises a refresh for all properties. The registration commands use MvvmLight
        /// RelayCommand with typed arguments, and the toolbar commands use Prism
        /// DelegateCommand&lt;object&gt;.
        /// </summary>
        public void InitializeCommands()
            {
            try
                {
                this.cmdAdd = new DelegateCommand<object>(this.oncmdAdd);
                this.cmdEdit = new DelegateCommand<object>(this.oncmdEdit);
                this.cmdDelete = new DelegateCommand<object>(this.oncmdDelete);
                this.cmdSave = new DelegateCommand<object>(this.oncmdSave);
                this.cmdSearch = new DelegateCommand<object>(this.oncmdSearch);
                this.cmdCancel = new DelegateCommand<object>(this.oncmdCancel);
                this.cmdAccept = new DelegateCommand<object>(this.oncmdAccept);
                this.cmdChangeStatus = new DelegateCommand<object>(this.oncmdChangeStatus);
                this.cmdSubmit = new DelegateCommand<object>(this.oncmdSubmit);
                this.cmdClose = new DelegateCommand<object>(this.oncmdClose);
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
                this.cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(this.oncmdRCTabItemChanged);
                this.cmdCheckedPresentToPermanent = new DelegateCommand<object>(this.oncmdCheckedPresentToPermanent);
                this.cmdCheckedPresentToPrevious = new DelegateCommand<object>(this.oncmdCheckedPresentToPrevious);
                this.cmdCheckedPermanenetToPrevious = new DelegateCommand<object>(this.oncmdCheckedPermanenetToPrevious);
                this.cmducTrack = new RelayCommand<object>(this.oncmducTrack);
                this.cmducRationCard = new RelayCommand<object>(this.oncmducRationCard);
                this.cmducFICInspection = new RelayCommand<object>(this.oncmducFICInspection);
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }
        #endregion

        #region validation methods
        /// <summary>
        /// True only when the first-step rights contain both the ration card tab element and the
        /// address tab element. A null list gives false.
        /// </summary>
        private bool IsCardRightsForAdd()
            {
            bool bl = false;
            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0 && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)
                {
                bl = true;
                }
            return bl;
            }
        /// <summary>
        /// The four checks below test the current step's rights for one element id each. A null
        /// list gives false.
        /// </summary>
        private bool IsCardRCRights()
            {
            bool bl = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0)
                {
                bl = true;
                }
            return bl;
            }
        private bool IsCardAddressRights()
            {
            bool bl = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)
                {
                bl = true;
                }
            return bl;
            }
        private bool IsCardAttachmentRights()
            {
            bool bl = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAttachmentTabId()).ToList().Count > 0)
              {
              bl = true;
              }
            return bl;
            }
        private bool IsCardInspectionRights()
            {
            bool bl = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshInspectionTabId()).ToList().Count > 0)
              {
              bl = true;
              }
            return bl;
            }
        #endregion

        #region Call Back Method

        /// <summary>
        /// A StatusId of 1 is treated as success in every callback here. On success, the result
        /// becomes the held card and SetSavedRationCard fills the screen. Otherwise the server's
        /// status text is shown. Reading e.Result rethrows a failed call's error into the catch.
        /// </summary>
        private void RationCardInsertCompleted(object sender, RationCardInsertCompletedEventArgs e)
            {
            try
                {
                returndbmlRationCard objreturn = e.Result;
                if (objreturn != null && objreturn.objdbmlStatus.StatusId == 1)
                    {
                    objucButtonControl.EnableDisableActions("save");
                    objreturndbmlRationCard = objreturn;
                    this.SetSavedRationCard();
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                    }
                else
                    {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            finally
                {
                isBusy = false;
                }
            }

        /// <summary>
        /// Same flow as the insert callback. The held card is replaced with the result only when it
        /// already had card rows, and SetSavedRationCard then reads the held card.
        /// </summary>
        private void RationCardEditCompleted(object sender, RationCardEditCompletedEventArgs e)
            {
            try
                {
                returndbmlRationCard objreturn = e.Result;
                if (objreturn != null && objreturn.objdbmlStatus.StatusId == 1)
                    {
                    objucButtonControl.EnableDisableActions("save");
                    if (objreturndbmlRationCard.objdbmlRationCardSelfView != null)
                        {
                        objreturndbmlRationCard = objreturn;
                        }
                    this.SetSavedRationCard();
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Saved Successfully!");
                    }
                else
                    {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            finally
                {
                isBusy = false;
                }
            }

        /// <summary>
        /// On success it clears the screen with ClearAll and sets the "delete" button state. The
        /// held card and the mode flags are not changed here.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
            {
            try
                {
                returndbmlStatus objreturn = e.Result;
                if (objreturn.objdbmlStatus.StatusId == 1)
                    {
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                    }
                else
                    {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            finally
                {
                isBusy = false;
                }
            }

        /// <summary>
        /// On success it keeps the card. When the card has activity rows, it loads the buttons and,
        /// synchronously, the rights for the step of the first activity, then fills the screen with
        /// SetSearchRationCard.
        /// </summary>
        private void RationCardGetByRationCardIdCompleted(object sender, RationCardGetByRationCardIdCompletedEventArgs e)
            {
            try
                {
                returndbmlRationCard objreturn = e.Result;
                if (objreturn != null && objreturn.objdbmlStatus.StatusId == 1)
                    {
                    objreturndbmlRationCard = objreturn;
                    if (objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
                        {
                        objucButtonControl.EnableDisableActionsPageLoad(this.intBusinessProcessId, objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        // These rights replace the current list but not the first-step list, so
                        // Add can still go back to the first step.
                        returndbmlBPWFElementLinkView objBPWFRights = this.Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(this.intBusinessProcessId, objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objBPWFRights != null && objBPWFRights.objdbmlStatus.StatusId == 1)
                            {
                            objdbmlBPWFElementLinkView = objBPWFRights.objdbmlBPWFElementLinkView;
                            }
                        else
                            {
                            commonStatic.MessageBoxError(objBPWFRights.objdbmlStatus.Status);
                            }
                        }
                    this.SetSearchRationCard();
                    }
                else
                    {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            finally
                {
                isBusy = false;
                }
            }

        /// <summary>
        /// On success the server's rows replace the current activity. strSubmitOperation,
        /// lowercased, selects the follow-up. An operation name not listed here changes only the
        /// held rows.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
            {
            try
                {
                returndbmlWorkFlowActivity objreturn = e.Result;
                if (objreturn != null && objreturn.objdbmlStatus.StatusId == 1)
                    {
                    objdbmlWorkFlowActivityView = objreturn.objdbmlWorkFlowActivity;
                    if (objdbmlWorkFlowActivityView != null)
                        {
                        switch (strSubmitOperation.ToLower())
                            {
                            case "submit":
                                // After a submit, all entry is locked and the workflow display
                                // moves to the new current activity.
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
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                break;
                            case "changestatus":
                                ShowChangeStatusWindow(false);
                                // The button state follows the resulting status: hold gives
                                // "holdchangestatus", any other status gives "activechangestatus".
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
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            finally
                {
                isBusy = false;
                }
            }

        /// <summary>
        /// Accept's result: the edited activity becomes current, the buttons switch to "accept",
        /// and the workflow display and the rights are refreshed from it.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
            {
            try
                {
                returndbmlWorkFlowActivity objreturn = e.Result;
                if (objreturn != null && objreturn.objdbmlStatus.StatusId == 1)
                    {
                    objdbmlWorkFlowActivityView = objreturn.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                        {
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                        }
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                    }
                else
                    {
                    commonStatic.MessageBoxError(objreturn.objdbmlStatus.Status);
                    }
                }
            catch (Exception ex)
                {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            finally
                {
                isBusy = false;
                }
            }

        /// <summary>
        /// Stores the process's steps. It treats the step with the lowest Sequence as the first,
        /// loads its buttons and rights, and keeps those rights both as current and as the Add
        /// copy. Example: steps with sequences 10 and 20 use the step with sequence 10.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
            {
            try
                {
                returndbmlWorkFlow objreturnWorkFlow = e.Result;
                if (objreturnWorkFlow != null && objreturnWorkFlow.objdbmlStatus.StatusId == 1)
                    {
                    objdbmlWorkFlow = objreturnWorkFlow.objdbmlWorkFlow;
                    if (objreturnWorkFlow.objdbmlWorkFlow != null && objreturnWorkFlow.objdbmlWorkFlow.Count > 0)
                        {
                        // This local hides the WorkFlowId property, so the submit dialog's target
                        // is not touched here.
                        int WorkFlowId = objreturnWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturnWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(this.intBusinessProcessId, WorkFlowId);
                        returndbmlBPWFElementLinkView objBPWFRights = this.Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(this.intBusinessProcessId, WorkFlowId);
                        if (objBPWFRights != null && objBPWFRights.objdbmlStatus.StatusId == 1)
                            {
                            objdbmlBPWFElementLinkView = objBPWFRights.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objBPWFRights.objdbmlBPWFElementLinkView;
                            
                            }
                        else
                            {
                            commonStatic.MessageBoxError(objBPWFRights.objdbmlStatus.Status);
                            }
                        }
                    isBusy = false;
                    // The navigation card is loaded only after the steps and rights are in place,
                    // because SetSearchRationCard looks up the current step in objdbmlWorkFlow.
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
                    commonStatic.MessageBoxError(objreturnWorkFlow.objdbmlStatus.Status);
                    }
                }
            catch (Exception ex)
                {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
                }
            }

        #endregion

        #region Navigation

        /// <summary>
        /// The view binds to this request to show the confirmation that ConfirmNavigationRequest
        /// raises.
        /// </summary>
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
                return _confirmNavigation;
                }
            set
                {
                _confirmNavigation = value;
                this.RaisePropertyChanged(() => this.ConfirmNavigation);
                }
            }
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        private bool _confirmNavigation;

        /// <summary>
        /// With ConfirmNavigation false, navigation goes ahead at once. Otherwise the user's answer
        /// in the confirmation is passed to the callback.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
            {
            if (!this.ConfirmNavigation)
                {
                continuationCallback(true);
                }
            else
                {
                this.navigationInteractionRequest.Raise(
                    new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    c => continuationCallback(c.Confirmed));
                }
            }

        /// <summary>
        /// Prism reuses this instance when the requested business process matches the current one.
        /// A missing parameter becomes 0 through Convert.ToInt32.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
            {
            bool bl = false;
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(id))
                {
                bl = true;
                }
            return bl;
            }

        public void OnNavigatedFrom(NavigationContext navigationContext)
            {
            }

        /// <summary>
        /// Parses the business-process id (0 if it isn't a number) and the optional DocId. It picks
        /// CurrentItem from the shared process list, builds the title and the commands, then loads
        /// the card here if the track control is already registered.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
            {
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
                {
                int cmparid;
                int.TryParse(id, out cmparid);
                intBusinessProcessId = cmparid;
                intNavRationCardId = (string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]));
                CurrentItem = Common.commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                // Example: Hindi title "A" and English title "B" give "A / B". With only one of
                // them, that title is used. With neither, the process name is used.
                if (!String.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !String.IsNullOrEmpty(CurrentItem.ViewTitle))
                    {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                    }
                else
                    {
                    ViewTitle = (!String.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) :
                        (!String.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName));
                    }
                RaisePropertyChanged("CurrentItem");
                this.InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands
                // On a first visit the track control registers later and its load chain fetches
                // the card. On a return to this instance oncmducTrack does not run again, so the
                // card is loaded here.
                if (objucTrack != null)
                  {
                  if (intNavRationCardId > 0)
                      {
                      isBusy = true;
                      AgentFIC.RationCardGetByRationCardId(intNavRationCardId, RationCardGetByRationCardIdCompleted);
                      intNavRationCardId = 0;
                      }
                  }
                }
            }
        #endregion
        }
    }
