/*
 * Drives a WPF screen, reached through Prism navigation, for entering, editing, searching and
 * routing a ration card application through a server-side workflow. The application has three
 * address rows, attachments, an inspection tab and a track tab. Navigation supplies the business
 * process id and an optional document id. Each user control reports itself through a cmduc*
 * command, and capturing the track control starts the workflow list load, whose callback loads
 * element rights and any pending document. Commands build rows stamped with the signed-in office
 * and user and send them through the WCF agents. Completion callbacks store the returned rows,
 * refresh controls and buttons, and clear isBusy.
 */
namespace FICModule.ViewModels
{
    #region USING REGION

    using System;
    using System.Reflection;
    using System.Collections.Generic;
    using System.Linq;

    using Microsoft.Practices.Unity;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using DevExpress.Xpf.Editors;
    using DevExpress.Xpf.Core;
    using DevExpress.Xpf.Core.Commands;
    using DevExpress.Xpf.Grid;


    using System.Xml.XPath;
    using System.Xml.Xsl;

    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Navigation;


    using System.Data.Services.Client;

    using System.Xml.Serialization;
    using System.ComponentModel;
       
           
    using Common;    
    using Common.SmartePDSService;
   

    using Common.CustomControls;
    
    using Common.ServiceAgent.MasterWCFAgent;
    using Common.ServiceAgent.FICWCFAgent;
    using Common.ServiceAgent.CommonWCFAgent;

    using System.Collections.ObjectModel;

    using FICModule.ChildWindow;
    using Common.WCFDataServiceRefrence;
    #endregion
    /// <summary>
    /// View model for one ration card screen. As an IConfirmNavigationRequest, Prism asks
    /// ConfirmNavigationRequest before leaving it. As an INavigationAware, IsNavigationTarget
    /// decides whether the region reuses this instance for a requested business process.
    /// CurrentItem and RaisePropertyChanged are inherited from VMbase.
    /// </summary>
    public class ModificationAnnapurnaRationCardViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region VARIABLE REGION
        /// <summary>
        /// Raised by ConfirmNavigationRequest to ask the view for a yes or no before navigation
        /// continues. It is created once in the constructor and exposed through
        /// NavigationInteractionRequest.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;

        /// <summary>
        /// Search dialog captured by cmdGDLoadHOFSearch. Both oncmdSearch and the double-click
        /// handler call into it, so the view's load event must have fired before either runs.
        /// </summary>
        cwRationCardSearchView objcwRationCardSearchView;

        /// <summary>
        /// Submit and change status dialogs, captured from their load events. ShowSubmitWindow and
        /// ShowChangeStatusWindow show and hide them, and the insert callback hides them again
        /// after a successful request.
        /// </summary>
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;
        /// <summary>
        /// Button bar control. Commands and callbacks pass it string keys such as "add", "edit",
        /// "save", "accept" or "submitsearch" through EnableDisableActions. Page-load state for a
        /// workflow is set through EnableDisableActionsPageLoad.
        /// </summary>
        ucButtonControl objucButtonControl;       
        ucWorkFlow objucWorkFlow;
        /// <summary>
        /// Header control. Its rowRationCard is the row checked by CheckValidate and sent by
        /// oncmdSave. Its objdbmlAddressRow is the address copied into the present address when the
        /// address tab is opened during add.
        /// </summary>
        ucRationCard objucRationCard;
        ucFICInspection objucFICInspection;
        ucPresentAddress objucPresentAddress;
        ucPermanentAddress objucPermanentAddress;
        /// <summary>
        /// The previous (old) address reuses the permanent address control type. It is captured by
        /// cmducOldAddress and saved as the third address row.
        /// </summary>
        ucPermanentAddress objucOldAddress;
        ucAttachment objucAttachment;
        ucTrack objucTrack;

        /// <summary>
        /// Service agents created for each view model. Agent serves the workflow list, the server
        /// date and element rights. AgentFIC serves ration card insert, edit, delete and lookup.
        /// AgentCommon serves workflow activity insert and edit.
        /// </summary>
        MasterWCFagent Agent = new MasterWCFagent();
        FICWCFagent AgentFIC = new FICWCFagent();
        CommonWCFAgent AgentCommon = new CommonWCFAgent();

        /// <summary>
        /// Last ration card result returned by lookup, insert or edit. Cancel in edit mode restores
        /// the controls from it, and the track tab and SetRightsAfterChangeStatus read its first
        /// self row. oncmdAdd sets it to null.
        /// </summary>
        returndbmlRationCard objreturndbmlRationCard;
        /// <summary>
        /// Sequence of the current workflow, set in oncmdSubmit before ActionId is assigned. The
        /// ActionId setter runs BindWorkFlow, which compares other workflows' Sequence values with
        /// this one.
        /// </summary>
        int intWFSequence;

        /// <summary>
        /// Business process id taken from the navigation parameter; it becomes 0 when the parameter
        /// is not a number.
        /// </summary>
        int intBusinessProcessId;
        /// <summary>
        /// Document id waiting to be fetched after navigation, where 0 means none. It is zeroed
        /// right after its lookup starts so the same document is requested once.
        /// </summary>
        int intNavRationCardId = 0;

        /// <summary>
        /// Mode flags. oncmdSave inserts when IsAddHeader is set and edits when IsEditHeader is
        /// set. With neither set, a confirmed save sends nothing.
        /// </summary>
        bool IsAddHeader = false, IsEditHeader = false;
        /// <summary>
        /// True until the first add or search loads lookup data into the header and three address
        /// controls, then false for the life of the view model.
        /// </summary>
        bool IsLoadPreData = true;

        /// <summary>
        /// Name of the last workflow request: "submit", "changestatus", "release" or "accept". It
        /// is set before the request is sent, so WorkFlowActivityInsertCompleted can choose its
        /// branch.
        /// </summary>
        string strSubmitOperation = string.Empty;

        /// <summary>
        /// Whether the loaded card's current workflow has the inspection type. SetSearchRationCard
        /// sets it and ClearAll resets it. oncmdSubmit reads it to add the inspection control's
        /// submit validation.
        /// </summary>
        bool IsInspectionWF = false;

        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// Element rights for the current workflow, read by IsCardRCRights, IsCardAddressRights,
        /// IsCardAttachmentRights and IsCardInspectionRights. Assigning it raises no change
        /// notification.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set
            {
                _objdbmlBPWFElementLinkView = value;
            }
        }

        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// Every workflow of the business process, from WorkFlowGetByBPIdCompleted. Entries are
        /// looked up by WorkFlowId to get the current workflow's Sequence and its PropertyId, which
        /// the code treats as the workflow type.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set
            {
                _objdbmlWorkFlow = value;
            }
        }

        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Workflows offered as targets in the submit window. BindWorkFlow rebuilds it each time
        /// ActionId changes, and the setter raises a notification so the list refreshes.
        /// </summary>
        public ObservableCollection<dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set
            {
                _dbmlLstWorkFlow = value;
                RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }

        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        /// <summary>
        /// Current workflow activity rows for the loaded document. The first row's WorkFlowId,
        /// StatusPropertyId and UserId decide which actions apply. Each load and each successful
        /// workflow callback replaces the collection.
        /// </summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set
            {
                _objdbmlWorkFlowActivityView = value;
            }
        }

        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        /// <summary>
        /// Action choices for the submit or change status window. oncmdSubmit and oncmdChangeStatus
        /// replace the list and preselect its first entry.
        /// </summary>
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                RaisePropertyChanged("lstActivityStatus");
            }
        }

        ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        /// <summary>
        /// Header rows sent with a save. SetValueRCHeader rebuilds this only in add mode, so an
        /// edit sends whatever it already held, which is null unless an earlier add in this view
        /// model set it.
        /// </summary>
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set
            {
                _objdbmlRCHeader = value;
            }
        }

        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// Element rights of the first workflow in sequence, kept apart so oncmdAdd can restore
        /// them after a search has replaced objdbmlBPWFElementLinkView with the rights of the
        /// loaded document's workflow.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set
            {
                _objdbmlBPWFElementLinkViewForAdd = value;
            }
        }

        bool _isBusy;
        /// <summary>
        /// Busy indicator. It is set before each service call and cleared by the matching callback
        /// on success, on server error and in its exception path.
        /// </summary>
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
        /// <summary>
        /// Window title, built in OnNavigatedTo from the business process's Hindi and English
        /// titles.
        /// </summary>
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                RaisePropertyChanged("ViewTitle");
            }
        }

        /// <summary>
        /// Application date. Add fills it from the server, a loaded or saved card fills it from
        /// ApplicationDate, and ClearAll nulls it.
        /// </summary>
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
        /// Starts from the signed-in session's date format.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get { return _dateFormat; }
            set
            {
                _dateFormat = value;
                RaisePropertyChanged("dateFormat");
            }
        }       

        /// <summary>
        /// Acknowledgement id of the loaded or saved card. It is null while adding, since ClearAll
        /// nulls it.
        /// </summary>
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
                RaisePropertyChanged("IsEnabledRCTab");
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
                RaisePropertyChanged("IsEnabledAddressTab");
            }
        }


        private bool _IsEnabledMemberTab=true;
        public bool IsEnabledMemberTab
        {
            get
            {
                return _IsEnabledMemberTab;
            }
            set
            {
                _IsEnabledMemberTab = value;
                RaisePropertyChanged("IsEnabledMemberTab");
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
                RaisePropertyChanged("IsEnabledAttachmentTab");
            }
        }

        private bool _IsEnabledInspectionTab = true;
        public bool IsEnabledInspectionTab
        {
            get
            {
                return _IsEnabledInspectionTab;
            }
            set
            {
                _IsEnabledInspectionTab = value;
                RaisePropertyChanged("IsEnabledInspectionTab");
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
                RaisePropertyChanged("IsEnabledTrackTab");
            }
        }

        private bool _CopyAddessChecked = false;
        /// <summary>
        /// Bound to a copy-address check box. Cancel and ClearAll reset it to false.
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
                RaisePropertyChanged("CopyAddessChecked");
            }
        }

        private bool _CopyAddessChecked2=false;
        /// <summary>
        /// CopyAddessChecked2 and CopyAddessChecked3 exclude each other: setting one true sets the
        /// other false. The nested set stops at once, because a setter only clears its partner when
        /// its own new value is true. Example: setting 2 true while 3 is true sets 3 false, and 3's
        /// setter sees false and does nothing more.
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
                RaisePropertyChanged("CopyAddessChecked2");
                if (_CopyAddessChecked2)
                {
                    CopyAddessChecked3 = false;
                }
            }
        }

        private bool _CopyAddessChecked3=false;
        public bool CopyAddessChecked3
        {
            get
            {
                return _CopyAddessChecked3;
            }
            set
            {
                _CopyAddessChecked3 = value;
                RaisePropertyChanged("CopyAddessChecked3");
                if (_CopyAddessChecked3)
                {
                    CopyAddessChecked2 = false;
                }
            }
        }

        /// <summary>
        /// Enables the copy-address check boxes. It is true in add mode and in edit mode with
        /// address rights, and false after cancel.
        /// </summary>
        private bool _IsEnabledCopyAddressess = false;
        public bool IsEnabledCopyAddressess
        {
            get
            {
                return _IsEnabledCopyAddressess;
            }
            set
            {
                _IsEnabledCopyAddressess = value;
                RaisePropertyChanged("IsEnabledCopyAddressess");
            }
        }

        private int? _ActionId;
        /// <summary>
        /// Selected submit action. The setter runs BindWorkFlow before raising its own
        /// notification, so dbmlLstWorkFlow, WorkFlowId and EnabledWF already match the new action
        /// when the view reacts.
        /// </summary>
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
        /// <summary>
        /// Target workflow for the submit. BindWorkFlow fills it for forward, approve and reject
        /// when a matching workflow exists. For revert it leaves it null so the user picks one from
        /// the list.
        /// </summary>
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
        /// <summary>
        /// True only after BindWorkFlow has handled the revert action, which lets the user choose
        /// among the earlier workflows.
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
                RaisePropertyChanged("EnabledWF");
            }
        }

        private int? _HoldActionId;
        /// <summary>
        /// Status chosen in the change status window. oncmdDocStatusChange applies it only when it
        /// is neither null nor 0.
        /// </summary>
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set
            {
                _HoldActionId = value;
                RaisePropertyChanged("HoldActionId");
            }
        }

        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set
            {
                _HoldRemark = value;
                RaisePropertyChanged("HoldRemark");
            }
        }
        /// <summary>
        /// Backs ConfirmNavigation; while it is false, navigation proceeds without asking.
        /// </summary>
        bool _confirmNavigation;
        #endregion

        #region CONSTRUCTOR REGION
        /// <summary>
        /// Only creates the navigation interaction request. Commands are built later by
        /// InitializeCommands from OnNavigatedTo, so every command property stays null until the
        /// first navigation.
        /// </summary>
        public ModificationAnnapurnaRationCardViewModel(Services.IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                this.navigationInteractionRequest = new InteractionRequest<Confirmation>();
                
            }
            catch (Exception ex)
            {
                // Shows the failure in a message box that names the assembly, class and method;
                // most handlers below report errors the same way.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region COMMAND REGION
        #region ucButtonControl REGION
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }

        /// <summary>
        /// Keeps the first button control reported by the view; later events are ignored because of
        /// the null check.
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

        #region ucWorkFlow REGION
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }

        /// <summary>
        /// Captures the workflow control and loads the workflow for the current business process.
        /// It therefore needs OnNavigatedTo to have set intBusinessProcessId first; otherwise the
        /// control is set for 0.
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
       
        #region ucPresentAddress REGION
        public RelayCommand<object> cmducPresentAddress { get; private set; }

        public ICommand cmdCheckedPresentToPermanent { get; private set; }
        public ICommand cmdCheckedPresentToPrevious { get; private set; }
        public ICommand cmdCheckedPermanenetToPrevious { get; private set; }
        
        /// <summary>
        /// Address controls arrive as the command parameter itself, not as routed event args. The
        /// first non-null one is kept.
        /// </summary>
        private void oncmducPresentAddress(object obj)
        {
            if (obj != null && objucPresentAddress == null)
            {
                objucPresentAddress = (ucPresentAddress)obj;
            }
        }

        /// <summary>
        /// Copies the present address into the permanent one. CopyObject overwrites every field, so
        /// the target's own AddressId and AddressTypePropId are saved and put back; otherwise the
        /// permanent row would carry the present address's id and type. Unchecking replaces the row
        /// with an empty one that keeps its id and type, discarding typed values. Errors are swallowed without a message.
        /// </summary>
        private void oncmdCheckedPresentToPermanent(object obj)
        {
            try
            {
                if (obj != null)
                {
                    int intAddressId;
                    int intAddressTypePropId;

                    CheckEdit chkEdit = (CheckEdit)((RoutedEventArgs)obj).OriginalSource;

                    if (chkEdit.IsChecked.Value)
                    {
                        intAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;
                        GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucPermanentAddress.objdbmlAddressRow);
                        objucPermanentAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
                    }
                    else
                    {
                        objucPermanentAddress.objdbmlAddressRow = new dbmlAddress { AddressId = objucPermanentAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId };
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Copies the present address into the previous address in the same way as the
        /// present-to-permanent handler. The previous row keeps its own AddressId and
        /// AddressTypePropId. Unchecking replaces the row with an empty one holding only those two
        /// values. Failures, including a parameter that isn't a CheckEdit event, are swallowed.
        /// </summary>
        private void oncmdCheckedPresentToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    int intAddressId;
                    int intAddressTypePropId;

                    CheckEdit chkEdit = (CheckEdit)((RoutedEventArgs)obj).OriginalSource;

                    if (chkEdit.IsChecked.Value)
                    {
                        intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        GeneralColl<dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);
                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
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
        /// Copies whatever the permanent row holds at the moment of checking into the previous row,
        /// keeping the previous row's id and type. If the permanent row was itself filled from the
        /// present address, the previous row gets those values too. Unchecking empties the previous
        /// row except for its id and type.
        /// </summary>
        private void oncmdCheckedPermanenetToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    int intAddressId;
                    int intAddressTypePropId;

                    CheckEdit chkEdit = (CheckEdit)((RoutedEventArgs)obj).OriginalSource;

                    if (chkEdit.IsChecked.Value)
                    {
                        intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        intAddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        GeneralColl<dbmlAddress>.CopyObject(objucPermanentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);
                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressTypePropId;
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
        #endregion
        
        #region ucPermanentAddress REGION
        public RelayCommand<object> cmducPermanentAddress { get; private set; }
        /// <summary>
        /// Keeps the first permanent address control passed as the parameter.
        /// </summary>
        private void oncmducPermanentAddress(object obj)
        {
            if (obj != null && objucPermanentAddress == null)
            {
                objucPermanentAddress = (ucPermanentAddress)obj;
            }
        }        
        #endregion

        #region ucOldAddress REGION
        public RelayCommand<object> cmducOldAddress { get; private set; }
        /// <summary>
        /// The old address control is cast to ucPermanentAddress, since it shares that type.
        /// </summary>
        private void oncmducOldAddress(object obj)
        {
            if (obj != null && objucOldAddress == null)
            {
                objucOldAddress = (ucPermanentAddress)obj;
            }
        }
        #endregion
        
        #region ucAttachment REGION
        public RelayCommand<object> cmducAttachment { get; private set; }

        /// <summary>
        /// Captures the attachment control and loads the document list for the business process,
        /// which again depends on intBusinessProcessId being set already.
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

        #region ucFICInspection REGION
        public RelayCommand<object> cmducRationCard { get; private set; }
        /// <summary>
        /// Keeps the first header control passed as the parameter; most commands below read it
        /// without a null check.
        /// </summary>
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
        #endregion

        #region ucTrack REGION
        public RelayCommand<object> cmducTrack { get; private set; }

        /// <summary>
        /// Capturing the track control is what starts the workflow list load.
        /// WorkFlowGetByBPIdCompleted then loads rights and any document passed in navigation.
        /// isBusy stays set until that callback clears it.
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
        
        #region cmdRCTabItemChanged REGION
        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }

        /// <summary>
        /// Reacts to tab switches by comparing the new tab's Name with fixed names: the track,
        /// ration card, address and inspection tabs each get their own step. Tabs with other names
        /// do nothing.
        /// </summary>
        void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DXTabItem dxTabItem = (DXTabItem)obj.NewSelectedItem;

                // Track data is loaded only when a card result with at least one self row is held,
                // so during add the track tab stays empty. AcknowledgementId must be non-null
                // here, since Value is read.
                if (dxTabItem.Name == "dxTabItmTrack" && objreturndbmlRationCard != null &&
                    objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    objucTrack.LoadData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                }

                if (objucRationCard != null && dxTabItem.Name == "dxTabItmRationCard")
                {
                    objucRationCard.Focused();
                }

                if (objucPresentAddress != null && dxTabItem.Name == "dxTabItmAddress")
                {
                    // During add, when the header's address has a district and the present address
                    // has none, the header's address is copied into a fresh row for the present
                    // address. A present address that already has a district is left as typed.
                    // Copying into a new object, rather than assigning the header's row, keeps the
                    // two controls from sharing one object.
                    if (IsAddHeader && objucRationCard.objdbmlAddressRow.DistrictId!=null && objucRationCard.objdbmlAddressRow.DistrictId > 0 && (objucPresentAddress.objdbmlAddressRow.DistrictId==null || objucPresentAddress.objdbmlAddressRow.DistrictId==0))
                    {
                        // blnIsSearchedAddress is raised only around this assignment and lowered
                        // again straight after it.
                        objucPresentAddress.blnIsSearchedAddress = true;

                        dbmlAddress objdbmlAddress = new dbmlAddress();
                        GeneralColl<dbmlAddress>.CopyObject(objucRationCard.objdbmlAddressRow, objdbmlAddress);
                        objucPresentAddress.objdbmlAddressRow = objdbmlAddress;

                        objucPresentAddress.blnIsSearchedAddress = false;
                    }
                    

                    objucPresentAddress.Focused();
                }
                
                if (objucFICInspection != null && dxTabItem.Name == "dxTabItmInspection")
                {
                    objucFICInspection.Focused();
                }
            }
        }
        #endregion
       
        #region cmdAdd REGION
        public ICommand cmdAdd { get; private set; }
        /// <summary>
        /// Starts a new card when the add rights include both the fresh ration card tab and the
        /// fresh address tab; otherwise nothing happens. The active rights are first switched back
        /// to the add rights, because a previous search may have replaced them with the loaded
        /// document's rights.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd() == true)
                {
                    objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkViewForAdd;
                    // ClearAll replaces all four address rows with new objects, so the state
                    // values below must be set after it or they would be lost.
                    ClearAll();

                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;

                    objucButtonControl.EnableDisableActions("add");

                    // Lookup data for the header and address controls is loaded on the first add
                    // or search only.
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
                    objucAttachment.EnabledControl = false;

                    // With the held result dropped, cancel, the track tab and the rights refresh
                    // have no document to read until a save returns one.
                    objreturndbmlRationCard = null;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    // GetServerDate returns its value directly, so this call waits for the server
                    // and dates the application by the server's clock.
                    AppDate = Agent.GetServerDate();

                    Messenger.Default.Send<string>("ADD", "UserViewFocus");

                    objucRationCard.IsVisibleMemberPanel = Visibility.Hidden;

                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.blnIsEdit = true;

                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;

                    // The present address and the header's address both start in the signed-in
                    // user's state, in its id, Hindi and English forms.
                    objucPresentAddress.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
                    objucPresentAddress.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
                    objucPresentAddress.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;


                    objucRationCard.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
                    objucRationCard.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
                    objucRationCard.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;

                    objucRationCard.Focused();

                    IsEnabledCopyAddressess = true;
                }
            }

            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region cmdEdit REGION
        public ICommand cmdEdit { get; private set; }
        /// <summary>
        /// Editing needs ration card rights or address rights. Each part of the form is unlocked by
        /// its own right, so a user with only address rights can change addresses while the header
        /// stays locked. Unlike add, no rows are cleared, so editing starts from the loaded values
        /// and the held result stays available for cancel.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (IsCardRCRights() == true || IsCardAddressRights()==true)
                {
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;

                    IsAddHeader = false;
                    IsEditHeader = true;

                    if (IsCardRCRights() == true)
                    {
                        objucRationCard.EnabledControl = true;
                        objucRationCard.blnIsEdit = true;
                    }
                    if (IsCardAddressRights() == true)
                    {
                        objucPresentAddress.EnabledControl = true;
                        objucPermanentAddress.EnabledControl = true;
                        objucOldAddress.EnabledControl = true;

                        objucPresentAddress.blnIsEdit = true;

                        IsEnabledCopyAddressess = true;
                    }
                    
                    // The button control gets "edit" whichever rights allowed the edit.
                    objucButtonControl.EnableDisableActions("edit");

                    Messenger.Default.Send<string>("ADD", "UserViewFocus");

                    objucRationCard.Focused();

                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        
        #region cmdDelete REGION
        public ICommand cmdDelete { get; private set; }
        /// <summary>
        /// Deletes by the header row's AcknowledgementId after a confirmation. Without a header row
        /// nothing happens. If AcknowledgementId is null, reading Value throws, and the catch
        /// clears isBusy and reports the error.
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
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard.rowRationCard.AcknowledgementId.Value,
                           RationCardDeleteCompleted);
                    }
                }
                else
                {
                    
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        
        #region cmdSave REGION
        public ICommand cmdSave { get; private set; }
        /// <summary>
        /// Saves once the header and present address rows exist and CheckValidate passes. The rows
        /// are stamped by SetValueRCHeader and SetValueRationCard before the user confirms, so a
        /// declined save still leaves those stamps on the rows.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null && objucPresentAddress.objdbmlAddressRow!=null)
                {
                    if (CheckValidate() == true)
                    {
                        returndbmlRationCard objreturndbmlRationCardForSave = new returndbmlRationCard();

                        ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfViewColl= new ObservableCollection<dbmlRationCardSelfView>();
                        ObservableCollection<dbmlAddress> objdbmlAddressColl= new ObservableCollection<dbmlAddress>();
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                        // SetValueRCHeader does something only in add mode. SetValueRationCard
                        // sets the open status in both modes and the new-row ids only in add mode.
                        SetValueRCHeader();                        
                        SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());

                        objdbmlRationCardSelfViewColl.Add(objucRationCard.rowRationCard);

                        // The three addresses are added in the order present, permanent, old.
                        // Results coming back are matched by AddressTypePropId, not by position.
                        objdbmlAddressColl.Add(objucPresentAddress.objdbmlAddressRow);
                        objdbmlAddressColl.Add(objucPermanentAddress.objdbmlAddressRow);
                        objdbmlAddressColl.Add(objucOldAddress.objdbmlAddressRow);

                        objreturndbmlRationCardForSave.objdbmlRationCardSelfView = objdbmlRationCardSelfViewColl;
                        objreturndbmlRationCardForSave.objdbmlAddress = objdbmlAddressColl;
                        objreturndbmlRationCardForSave.objdbmlRCHeader = objdbmlRCHeader;
                        
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                        {
                            // Add mode inserts without any workflow rows. Edit mode sends one
                            // activity row marking the edit, built as described below.
                            if (IsAddHeader == true)
                            {
                                isBusy = true;
                                AgentFIC.RationCardInsert(objreturndbmlRationCardForSave, RationCardInsertCompleted);
                            }
                            else if (IsEditHeader == true)
                            {
                                // In edit mode a copy of the current activity's first row is
                                // changed, so the held row is left as it was if the edit request
                                // fails.
                                var rowEdit = new dbmlWorkFlowActivityView();
                                GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                                objdbmlWorkFlowActivityView.Add(rowEdit);
                                // The copy's ids are zeroed and it is stamped as an active edit
                                // activity by the signed-in office and user; the held first row
                                // keeps its values.
                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;

                                objreturndbmlRationCardForSave.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;

                                isBusy = true;
                                AgentFIC.RationCardEdit(objreturndbmlRationCardForSave, RationCardEditCompleted);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region cmdSearch REGION
        public ICommand cmdSearch { get; private set; }
        /// <summary>
        /// Passes the business process to the search window and shows it. The window must already
        /// have been captured by cmdGDLoadHOFSearch.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region cmdCancel REGION
        public ICommand cmdCancel { get; private set; }
        /// <summary>
        /// In add mode, clears the screen, resets the copy boxes and locks the form. In edit mode,
        /// locks the form and copies the held result back over the header and three address rows,
        /// undoing typed changes in place. The add branch clears both flags, so the edit check
        /// after it is false and only one branch runs.
        /// </summary>
        private void oncmdCancel(object obj)
        {
            try
            {
                if (IsAddHeader == true)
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

                if (IsEditHeader == true)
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

                    GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                    // Each address is picked by its type id. If a type is missing from the held
                    // result, FirstOrDefault gives null as the copy source.
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm=>itm.AddressTypePropId==CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                    GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);
                }

                // These resets run for both modes, and also when neither mode was active.
                objucRationCard.blnIsEdit = false;
                objucPresentAddress.blnIsEdit = false;
                objucRationCard.intPersistId = -1;
                objucPresentAddress.intPersistId = -1;

                objucRationCard.IsVisibleMemberPanel = Visibility.Visible;

                IsEnabledCopyAddressess = false;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        
        #region cmdAccept REGION
        public ICommand cmdAccept { get; private set; }
        /// <summary>
        /// Handles accept and release from one button, chosen by the first activity row. An
        /// unassigned (UserId 0) pending or revert-pending row is accepted: a copy is made open,
        /// owned by the signed-in user, and sent through WorkFlowActivityEdit. An open row owned by
        /// the signed-in user is released through WorkFlowActivityInsert. Any other state does
        /// nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                if (this.objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewAccept = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewAcceptPending = new dbmlWorkFlowActivityView();

                    // Both copies start from the current first row, so they keep its DocId and
                    // WorkFlowId.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewAccept);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewAcceptPending);

                    if ((this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() ||
                            this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) &&
                        this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";

                            // The accept copy keeps its WorkFlowActivityId, so the edit call
                            // receives the existing row's id. The release rows below zero their
                            // ids and go through the insert call instead.
                            objdbmlWorkFlowActivityViewAccept.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewAccept.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityViewAccept.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityViewAccept.Active = true;
                            objdbmlWorkFlowActivityViewAccept.UserId = SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewAccept);

                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() &&
                        this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";

                            // The release row is inactive and records the release by the signed-in
                            // user.
                            objdbmlWorkFlowActivityViewAccept.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewAccept.AuditId = 0;
                            objdbmlWorkFlowActivityViewAccept.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewAccept.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityViewAccept.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityViewAccept.Active = false;
                            objdbmlWorkFlowActivityViewAccept.UserId = SecurityInfoClient.UserId;

                            // The pending row puts the document back in the same workflow with no
                            // user, which matches the accept branch above again.
                            objdbmlWorkFlowActivityViewAcceptPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewAcceptPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewAcceptPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewAcceptPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewAcceptPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewAcceptPending.Active = true;
                            objdbmlWorkFlowActivityViewAcceptPending.UserId = 0;

                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewAccept);
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewAcceptPending);

                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region cmdChangeStatus REGION
        public ICommand cmdChangeStatus { get; private set; }
        /// <summary>
        /// Prepares the change status window with the hold status list, an empty remark and the
        /// list's first status preselected. An empty list would make FirstOrDefault return null and
        /// the StatusId read throw.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region cmdSubmit REGION
        public ICommand cmdSubmit { get; private set; }
        /// <summary>
        /// Opens the submit window for the loaded document. The header control's submit validation
        /// runs first, plus the inspection control's when the current workflow is an inspection
        /// workflow. Either failing stops here with no window.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    if (objucRationCard.CheckSubmitValidation() == false)
                    {
                        return;
                    }

                    if (IsInspectionWF == true)
                    {
                        if (objucFICInspection.CheckSubmitValidation() == false)
                        {
                            return;
                        }
                    }

                    // Example: with workflows of Sequence 1, 2 and 3 and the activity in the one
                    // with Sequence 2, intWFSequence is 2. BindWorkFlow then offers Sequence 3 for
                    // forward, Sequence 1 for revert and Sequence 2 for reject.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;

                    int WFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    // The status list depends on the current workflow's type: one list for create,
                    // one for approve or final, and a general list for any other type.
                    if (WFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
                    }
                    else if (WFTypeId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() ||
                        WFTypeId == CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListApprove();
                    }
                    else
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusList();
                    }

                    // WorkFlowId and Remark are cleared before ActionId is set, because the
                    // ActionId setter may fill WorkFlowId again through BindWorkFlow.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;

                    ShowSubmitWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Close
        public ICommand cmdClose { get; private set; }
        /// <summary>
        /// Only passes the "close" key to the button control.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand CloseCommand { get; private set; }
        #endregion
        #endregion
        
        #region cwRationCardSearchView REGION

        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        /// <summary>
        /// Captures the search dialog the first time its load event arrives.
        /// </summary>
        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwRationCardSearchView == null) objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the search dialog. A dialog that hasn't been captured yet throws, and the
        /// error is reported.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region cmdMouseDoubleClickHOF REGION
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        private void oncmdMouseDoubleClickHOF(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // A double click must land on a row, and the focused row must be a data row
                    // with a non-negative handle, before its Set1RCId is fetched.
                    MouseButtonEventArgs senderMouseEvent = obj as MouseButtonEventArgs;
                    TableView view = senderMouseEvent.Source as TableView;
                    Int32 rowHandle = view.GetRowHandleByMouseEventArgs(senderMouseEvent);

                    if (rowHandle != GridControl.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {
                            // A data-service search hands out a DevExpress thread-safe proxy whose
                            // OriginalRow is the entity underneath; a search by number hands out
                            // plain service rows. The focused row is loaded by Set1RCId, and the
                            // clicked handle is only checked for validity.
                            int? intSet1RCId = objcwRationCardSearchView.blnDataService
                                ? (((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)view.FocusedRow).OriginalRow as edmxRCHeaderView).Set1RCId
                                : ((dbmlRCHeaderSearchView)view.FocusedRow).Set1RCId;

                            // The dialog is hidden before the lookup starts; the result arrives in
                            // RationCardGetByRationCardIdCompleted.
                            ShowHOFSearchWindow(false);

                            isBusy = true;
                            AgentFIC.RationCardGetByRationCardId(intSet1RCId.Value,
                                RationCardGetByRationCardIdCompleted);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // On failure the dialog is hidden as well, so it doesn't stay open over the error
                // message.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #endregion

        #region ucSubmitWindow REGION

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }

        /// <summary>
        /// Captures the submit dialog the first time its load event arrives.
        /// </summary>
        private void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucSubmitWindow == null) objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the submit dialog; errors are reported the same way as for the search
        /// dialog.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region cmdSubmitDoc REGION
        public ICommand cmdSubmitDoc { get; private set; }
        /// <summary>
        /// Checks that an action is chosen and, for revert, that a target workflow is chosen, with
        /// a message for each missing choice. It then inserts workflow activity rows built from two
        /// copies of the current first row.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId == null || ActionId == 0)
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
                else if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                {
                    commonStatic.MessageBoxInformation("Select WorkFlow");
                }
                else
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewSubmit = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewName = new dbmlWorkFlowActivityView();

                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewSubmit);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewName);

                    // Unless the action is reject or the current workflow has the card-instruction
                    // type, two rows are inserted. The first is a closed submit row recording the
                    // action and target. The second is an active pending row in the target
                    // workflow, with no user and PriorUserId set to the submitter. Otherwise one
                    // active submit row is inserted, keeping the current WorkFlowId.
                    if (ActionId != CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlow.FirstOrDefault(itm=>itm.WorkFlowId==this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                    {
                        objdbmlWorkFlowActivityViewSubmit.WorkFlowActivityId = 0;
                        objdbmlWorkFlowActivityViewSubmit.AuditId = 0;
                        objdbmlWorkFlowActivityViewSubmit.OfficeId = SecurityInfoClient.OfficeId;
                        objdbmlWorkFlowActivityViewSubmit.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                        objdbmlWorkFlowActivityViewSubmit.StatusWorkflowId = WorkFlowId;
                        objdbmlWorkFlowActivityViewSubmit.StatusPropertyId = ActionId.Value;
                        objdbmlWorkFlowActivityViewSubmit.Active = false;
                        objdbmlWorkFlowActivityViewSubmit.UserId = SecurityInfoClient.UserId;
                        objdbmlWorkFlowActivityViewSubmit.Remark = Remark;

                        objdbmlWorkFlowActivityViewName.WorkFlowActivityId = 0;
                        objdbmlWorkFlowActivityViewName.AuditId = 0;
                        objdbmlWorkFlowActivityViewName.OfficeId = SecurityInfoClient.OfficeId;
                        objdbmlWorkFlowActivityViewName.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                        // WorkFlowId.Value needs a chosen target. Revert is checked above, and
                        // BindWorkFlow sets the target for forward, approve and reject when a
                        // matching workflow exists.
                        objdbmlWorkFlowActivityViewName.WorkFlowId = WorkFlowId.Value;
                        objdbmlWorkFlowActivityViewName.StatusWorkflowId = WorkFlowId;

                        // A revert leaves the target row in revert-pending, which oncmdAccept
                        // treats like pending when the row has no user.
                        if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            objdbmlWorkFlowActivityViewName.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                        }
                        else
                        {
                            objdbmlWorkFlowActivityViewName.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                        }

                        objdbmlWorkFlowActivityViewName.Active = true;
                        objdbmlWorkFlowActivityViewName.PriorUserId = SecurityInfoClient.UserId;
                        objdbmlWorkFlowActivityViewName.UserId = 0;
                        objdbmlWorkFlowActivityViewName.Remark = Remark;

                        objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewSubmit);
                        objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewName);
                    }
                    else
                    {
                        objdbmlWorkFlowActivityViewSubmit.WorkFlowActivityId = 0;
                        objdbmlWorkFlowActivityViewSubmit.AuditId = 0;
                        objdbmlWorkFlowActivityViewSubmit.OfficeId = SecurityInfoClient.OfficeId;
                        objdbmlWorkFlowActivityViewSubmit.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                        objdbmlWorkFlowActivityViewSubmit.StatusPropertyId = ActionId.Value;
                        objdbmlWorkFlowActivityViewSubmit.Active = true;
                        objdbmlWorkFlowActivityViewSubmit.UserId = SecurityInfoClient.UserId;
                        objdbmlWorkFlowActivityViewSubmit.Remark = Remark;

                        objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewSubmit);
                    }

                    // Set before the request so the insert callback runs its submit branch.
                    strSubmitOperation = "submit";

                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        
        #endregion

        #region ucChangeStatusWindow REGION
        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }

        /// <summary>
        /// Captures the change status dialog the first time its load event arrives.
        /// </summary>
        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucChangeStatusWindow == null) objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the change status dialog; an uncaptured dialog throws and the error is
        /// reported.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region cmdDocStatusChange REGION
        public ICommand cmdDocStatusChange { get; private set; }
        /// <summary>
        /// Requires a non-blank remark. The held activity collection itself is sent, replacing the
        /// new local one, so its first row is changed in place before the request. The row's ids
        /// are zeroed and it gets the change status activity, the chosen status when one is set,
        /// Active true, the signed-in user and the remark.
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
                    // With no hold status chosen, the row keeps the status it already had.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().Remark = HoldRemark;

                    // Set before the request so the insert callback runs its changestatus branch.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #endregion
      
        #region USER DEFINED REGION
        #region CheckValidate REGION
        /// <summary>
        /// Collects every missing header and present-address field into one message, so the user
        /// sees them all in one box, and returns false when any field is missing. An id counts as
        /// missing when null or 0, and a text when null or blank. Example: no district and a blank
        /// Locality produce two lines and false.
        /// </summary>
        private Boolean CheckValidate()
        {
            Boolean result = true;
            String strMassage = String.Empty;

            if (objucRationCard.rowRationCard.DistrictId == null || objucRationCard.rowRationCard.DistrictId == 0)
            {
                strMassage += "Ration Card Header -> Select District \n";
            }
            if (objucRationCard.rowRationCard.TehsilId == null || objucRationCard.rowRationCard.TehsilId == 0)
            {
                strMassage += "Ration Card Header -> Select Tehsil \n";
            }
            if (objucRationCard.rowRationCard.VillageTownId == null || objucRationCard.rowRationCard.VillageTownId == 0)
            {
                strMassage += "Ration Card Header -> Select Village / Town \n";
            }
            if (objucRationCard.rowRationCard.ApplicantName == null || objucRationCard.rowRationCard.ApplicantName.Trim() == "")
            {
                strMassage += "Ration Card Header -> Applicant Name Required \n";
            }
            if (objucRationCard.rowRationCard.ApplicantNameHindi == null || objucRationCard.rowRationCard.ApplicantNameHindi.Trim() == "")
            {
                strMassage += "Ration Card Header -> Applicant Name Hindi Required \n";
            }
            if (objucRationCard.rowRationCard.RCTypeMCId == null || objucRationCard.rowRationCard.RCTypeMCId == 0)
            {
                strMassage += "Ration Card Header -> Select Ration Card Type \n";
            }
            if (objucRationCard.rowRationCard.ResidentialTypeMCId == null || objucRationCard.rowRationCard.ResidentialTypeMCId == 0)
            {
                strMassage += "Ration Card Header -> Select Residential Type \n";
            }
            if (objucRationCard.rowRationCard.ReligionMCId == null || objucRationCard.rowRationCard.ReligionMCId == 0)
            {
                strMassage += "Ration Card Header -> Select Religion \n";
            }
            if (objucRationCard.rowRationCard.CastMCId == null || objucRationCard.rowRationCard.CastMCId == 0)
            {
                strMassage += "Ration Card Header -> Select Cast \n";
            }
            if (objucRationCard.rowRationCard.CategoryMCId == null || objucRationCard.rowRationCard.CategoryMCId == 0)
            {
                strMassage += "Ration Card Header -> Select Category \n";
            }
            if (objucRationCard.rowRationCard.RequestedFPSId == null || objucRationCard.rowRationCard.RequestedFPSId == 0)
            {
                strMassage += "Ration Card Header -> Select FPS \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.Locality == null || objucPresentAddress.objdbmlAddressRow.Locality.Trim() == "")
            {
                strMassage += "Address -> Locality Required \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.LocalityHindi == null || objucPresentAddress.objdbmlAddressRow.LocalityHindi.Trim() == "")
            {
                strMassage += "Address -> Locality Hindi Required \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.DistrictId == null || objucPresentAddress.objdbmlAddressRow.DistrictId == 0)
            {
                strMassage += "Address -> Select District \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.TehsilId == null || objucPresentAddress.objdbmlAddressRow.TehsilId == 0)
            {
                strMassage += "Address -> Select Tehsil \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.VillageTownId == null || objucPresentAddress.objdbmlAddressRow.VillageTownId == 0)
            {
                strMassage += "Address -> Select Village \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.StateId == null || objucPresentAddress.objdbmlAddressRow.StateId == 0)
            {
                strMassage += "Address -> Select State \n";
            }

            // The message is shown only when at least one check added a line.
            if (strMassage != null && strMassage != "")
            {
                result = false;
                commonStatic.MessageBoxInformation(strMassage);
            }

            return result;
        }
        #endregion
        
        #region ClearAll
        /// <summary>
        /// Empties the screen: dates and acknowledgement, the inspection flag, the header row, the
        /// copy-address boxes, all four address rows, attachments, track data and inspection data.
        /// Rows are replaced with new objects rather than cleared field by field, so an older
        /// reference to a replaced row no longer matches what the controls show.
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region  LoadPreRequiredData REGION
        /// <summary>
        /// Loads lookup data in the header and three address controls; the callers guard it with
        /// IsLoadPreData so it runs once.
        /// </summary>
        private void LoadPreRequiredData()
        {
            objucRationCard.LoadData();
            objucPresentAddress.LoadData();
            objucPermanentAddress.LoadData();
            objucOldAddress.LoadData();
        }
        #endregion

        #region SetValueRationCard REGION
        /// <summary>
        /// Stamps the header row before saving. In add mode it also gives the card and its three
        /// addresses zero ids and the business process, gives each address its type id, and sets
        /// SetRCId to 1, LinkId to 0 and SurrenderFrom to "New". In both modes it sets the given
        /// status, the signed-in office, and the update user and time.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            if (IsAddHeader == true)
            {
                objucRationCard.rowRationCard.RationCardId = 0;

                objucRationCard.rowRationCard.SetRCId = 1;
                objucRationCard.rowRationCard.BPId = intBusinessProcessId;
                objucRationCard.rowRationCard.LinkId = 0;

                objucRationCard.rowRationCard.SurrenderFrom = "New";

                objucRationCard.rowRationCard.CreateId = SecurityInfoClient.UserId;
                // Create and update times come from the client clock, while AppDate comes from the
                // server.
                objucRationCard.rowRationCard.CreateDate = DateTime.Now;

                objucPresentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPresentAddress.objdbmlAddressRow.AddressId = 0;
                objucPresentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId();

                objucPermanentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPermanentAddress.objdbmlAddressRow.AddressId = 0;
                objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetPermanentAddressTypeId();

                objucOldAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucOldAddress.objdbmlAddressRow.AddressId = 0;
                objucOldAddress.objdbmlAddressRow.AddressTypePropId = CommonHardCodeFunctions.GetOldAddressTypeId();
            }

            objucRationCard.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucRationCard.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;

            objucRationCard.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCard.rowRationCard.UpdateDate = DateTime.Now;
        }
        #endregion

        #region SetValueRCHeader REGION
        /// <summary>
        /// In add mode, builds one header row with AcknowledgementNo and Set1RCId at 0, owned by
        /// the signed-in office and user. In edit mode it leaves objdbmlRCHeader as it is.
        /// </summary>
        private void SetValueRCHeader()
        {
            if (IsAddHeader == true)
            {
                objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                dbmlRCHeader objdbmlRCHeaderRow = new dbmlRCHeader();

                objdbmlRCHeaderRow.AcknowledgementNo = 0;
                objdbmlRCHeaderRow.BPId = intBusinessProcessId;
                objdbmlRCHeaderRow.OfficeId = SecurityInfoClient.OfficeId;
                objdbmlRCHeaderRow.Set1RCId = 0;
                objdbmlRCHeaderRow.CreateId = SecurityInfoClient.UserId;
                objdbmlRCHeaderRow.CreateDate = DateTime.Now;
                objdbmlRCHeaderRow.UpdateId = SecurityInfoClient.UserId;
                objdbmlRCHeaderRow.UpdateDate = DateTime.Now;

                objdbmlRCHeader.Add(objdbmlRCHeaderRow);
            }
        }
        #endregion

        #region SetSavedRationCard REGION
        /// <summary>
        /// Shows a card just returned by insert or edit. It locks the form, enables attachments
        /// when the rights allow, and copies the result into the existing rows. Unlike
        /// SetSearchRationCard, it copies into the controls' current address objects instead of
        /// assigning new ones, and it sets no inspection flag and no per-user button state beyond
        /// "accept".
        /// </summary>
        private void SetSavedRationCard()
        {
            objucRationCard.blnIsSearchedRC = true;
            objucPresentAddress.blnIsSearchedAddress = true;

            objucRationCard.EnabledControl = false;
            objucPresentAddress.EnabledControl = false;
            objucPermanentAddress.EnabledControl = false;
            objucOldAddress.EnabledControl = false;            

            if (IsCardAttachmentRights() == true)
            {
                objucAttachment.EnabledControl = true;
            }

            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null &&
                objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                // The card's RationCardId serves as the document id for attachments and for the
                // workflow control.
                int intDocId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;

                objucAttachment.DocId = intDocId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId,intDocId);

                objucRationCard.IsVisibleMemberPanel = Visibility.Visible;

                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                // Assigns the row to its own property, so the control's setter runs again after
                // the in-place copy above.
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objucPresentAddress.objdbmlAddressRow);
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objucPermanentAddress.objdbmlAddressRow);
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objucOldAddress.objdbmlAddressRow);
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;

                


                // The workflow control gets the document's current workflow, status and assigned
                // user from the first activity row.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                    intDocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                
                 objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                 objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                

                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;
            }

            // Runs even when the result lacked one of its collections and nothing was copied.
            objucButtonControl.EnableDisableActions("accept");
        }
        #endregion

        #region SetSearchRationCard REGION
        /// <summary>
        /// Shows a card fetched by id. It clears the form, loads lookup data once, locks the form
        /// and copies the result into new address objects. It then loads attachments and inspection
        /// data and sets the buttons according to who holds the document.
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

            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null &&
                objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                int intDocId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;

                GeneralColl<dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;
                // Each address gets a fresh object filled from the result and then assigned, so
                // the controls receive a new row instead of one changed in place.
                dbmlAddress _objdbmlAddressRow=new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(),_objdbmlAddressRow );
                objucPresentAddress.objdbmlAddressRow = _objdbmlAddressRow;

                dbmlAddress objdbmlAddressRow = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objdbmlAddressRow);
                objucPermanentAddress.objdbmlAddressRow = objdbmlAddressRow;

                dbmlAddress objOldAddressRow = new dbmlAddress();
                GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objOldAddressRow);
                objucOldAddress.objdbmlAddressRow = objOldAddressRow;
                
                objucAttachment.DocId = intDocId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocId);
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;

                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                    intDocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                
                    objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                    objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                

                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;

                // Attachments and inspection start locked and are unlocked below only for the
                // holder of an open row with the matching rights.
                objucAttachment.EnabledControl = false;
                objucFICInspection.IsEnabledEdit = false;
                objucFICInspection.LoadInspectionData(intDocId, intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);


                // The current workflow is looked up by the first activity row's WorkFlowId. With
                // no match the result is null, and the PropertyId read below throws.
                dbmlWorkFlow objdbmlWorkFlow = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId ==
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                if (objdbmlWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
                {
                    IsInspectionWF = true;
                }
                else
                {
                    IsInspectionWF = false;
                }

                // Button state follows the first activity row. If the signed-in user holds it
                // open, the key is "Acceptsearch", and attachment and inspection editing are
                // enabled where the rights allow. If the user holds it on hold, the key is
                // "holdchangestatus"; any other status gives "submitsearch". An unassigned row
                // (UserId 0) gives "Pendingsearch", and a row held by someone else gives
                // "Othersearch".
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights() == true)
                        {
                            objucAttachment.EnabledControl = true;
                        }

                        if (objdbmlWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId() &&
                            IsCardInspectionRights() == true)
                        {
                            objucFICInspection.IsEnabledEdit = true;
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
        #endregion

        #region SetRightsAfterChangeStatus REGION
        /// <summary>
        /// Reapplies editing rights after a workflow change and reloads inspection data for an
        /// inspection workflow. For an open row held by the signed-in user, attachments and
        /// inspection are enabled where the rights allow. Otherwise they are disabled. For hold and
        /// other statuses it also sets the button state; for an open row the caller sets it.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            dbmlWorkFlow objdbmlWorkFlow = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId ==
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

            // Reads the held card's first self row, so it needs a card that was loaded or saved
            // earlier.
            if (objdbmlWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
            {
                objucFICInspection.LoadInspectionData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId,
                    intBusinessProcessId,
                    objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
            }

            if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
            {
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                {
                    if (IsCardAttachmentRights() == true)
                    {
                        objucAttachment.EnabledControl = true;
                    }
                    
                    if (objdbmlWorkFlow.PropertyId == CommonHardCodeFunctions.GetInspectionWorkFlowTypeId() &&
                        IsCardInspectionRights() == true)
                    {
                        objucFICInspection.IsEnabledEdit = true;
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
        }
        #endregion

        #region BindWorkFlow REGION
        /// <summary>
        /// Fills the submit window's workflow choices for the current ActionId. Nothing is offered
        /// while the workflow list is null or empty, and EnabledWF stays false. Forward or approve
        /// from the last workflow in sequence keeps the current workflow. Otherwise forward and
        /// approve offer the next sequence, revert offers every earlier one with the chooser
        /// enabled and no preselection, and reject offers the current sequence.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // Example: with Sequence values 1 to 3 and the activity in Sequence 3, Max is 3,
                // so forward keeps that workflow as the only choice. From Sequence 2, the else
                // branch offers Sequence 3.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus()) &&
                    objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // When no workflow has the next sequence the list is empty and WorkFlowId
                        // keeps its earlier value, which oncmdSubmit has set to null.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Example: from Sequence 3 a revert offers Sequences 1 and 2 and leaves
                        // WorkFlowId null until the user picks one.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }

                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }
        #endregion

        #endregion
        #region InitializeCommands
        /// <summary>
        /// Builds every command: DelegateCommand for the handlers taking a plain object, and
        /// RelayCommand for those typed by event args. It is called from OnNavigatedTo, so each
        /// navigation replaces the command objects.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region Card Rights REGION
        /// <summary>
        /// Add is allowed only when the add rights contain both the fresh ration card tab element
        /// and the fresh address tab element.
        /// </summary>
        private Boolean IsCardRightsForAdd()
        {
            Boolean result = false;

            if (objdbmlBPWFElementLinkViewForAdd != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0 &&
                objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)
            {
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Each of these checks is true when the active rights contain at least one element with
        /// the tab's id; a null collection means no right.
        /// </summary>
        private Boolean IsCardRCRights()
        {
            Boolean result = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0)
            {
                result = true;
            }

            return result;

        }
        private Boolean IsCardAddressRights()
        {
            Boolean result = false;
            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)
            {
                result = true;
            }

            return result;

        }

        private Boolean IsCardAttachmentRights()
        {
            Boolean result = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshAttachmentTabId()).ToList().Count > 0)
            {
                result = true;
            }

            return result;

        }

        private Boolean IsCardInspectionRights()
        {
            Boolean result = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetFreshInspectionTabId()).ToList().Count > 0)
            {
                result = true;
            }
            return result;
        }
        #endregion
       
        #region WCF REGION

        #region RationCardInsertCompleted
        /// <summary>
        /// On success (StatusId 1), keeps the result as the held card, shows it through
        /// SetSavedRationCard and confirms. Otherwise it shows the server's status text. isBusy is
        /// cleared in finally whatever the outcome.
        /// </summary>
        private void RationCardInsertCompleted(object sender, RationCardInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;
                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    // The "save" key is sent before the held result is replaced and shown.
                    objucButtonControl.EnableDisableActions("save");

                    this.objreturndbmlRationCard = objreturndbmlRationCard;
                    SetSavedRationCard();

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
        #endregion

        #region RationCardEditCompleted
        /// <summary>
        /// On success, the held result is replaced only when it already had self rows, and
        /// SetSavedRationCard then shows the held result. Otherwise the server's status text is
        /// shown.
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                
                isBusy = false;
            }
        }
        #endregion

        #region RationCardDeleteCompleted
        /// <summary>
        /// On success, clears the screen and confirms; the held result is left as it was. On
        /// failure, the server's status text is shown.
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
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
              
            }
        }
        #endregion
        
        #region RationCardGetByRationCardIdCompleted
        /// <summary>
        /// Keeps the fetched card, then loads button state and element rights for its current
        /// workflow before showing it with SetSearchRationCard. The rights call returns its value
        /// directly, so it waits for the server. SetSearchRationCard runs even when loading the
        /// rights failed, using whatever rights were held before.
        /// </summary>
        private void RationCardGetByRationCardIdCompleted(object sender, RationCardGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;
                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlRationCard = objreturndbmlRationCard;

                    // Without activity rows, the button state and rights stay as they were, and
                    // SetSearchRationCard's own check then skips loading the card's details.
                    if (this.objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId,
                            this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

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

                    SetSearchRationCard();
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
        #endregion

        #region WorkFlowActivityInsertCompleted REGION
        /// <summary>
        /// Runs the branch named by strSubmitOperation. "submit" closes its window and locks the
        /// form. "changestatus" closes its window and sets the buttons by whether the row is on
        /// hold. "release" refreshes the workflow display. The last two also reapply rights. The
        /// returned rows replace objdbmlWorkFlowActivityView before the switch, so every branch
        /// reads the new state.
        /// </summary>
        void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    if (objdbmlWorkFlowActivityView != null)
                    {
                        // ToLower makes the match ignore case. An "accept" never arrives here,
                        // since accept uses the edit call, and any unmatched value only stores the
                        // rows.
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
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

                                // The workflow control is refreshed from the returned first row,
                                // so it shows the document's new workflow, status and user.
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                    objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                
                                break;
                            case "changestatus":
                                ShowChangeStatusWindow(false);

                                // The new status decides between the hold and active change status
                                // keys.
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

                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                   objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                   objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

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
        #endregion

        #region WorkFlowActivityEditCompleted REGION
        /// <summary>
        /// Completes an accept: stores the returned rows, sets the "accept" key, refreshes the
        /// workflow control and rights from the new first row, and confirms. On failure, the
        /// server's status text is shown.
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
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,
                                  objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                                  objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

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
        #endregion

        #region WorkFlowGetByBPIdCompleted REGION
        /// <summary>
        /// Stores the workflow list and takes the workflow with the lowest Sequence as the starting
        /// one for button state and rights. Those rights are stored both as active rights and as
        /// add rights. Example: Sequence values 2, 1, 3 give the workflow with Sequence 1. A DocId
        /// passed in navigation is then fetched once.
        /// </summary>
        void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                int WorkFlowId;
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;

                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;
                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        WorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;

                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, WorkFlowId);

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(
                            intBusinessProcessId, WorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            // Both properties receive the same collection object.
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }

                    // isBusy is cleared first and raised again only when a document fetch follows.
                    isBusy = false;

                    if (intNavRationCardId > 0)
                    {
                        isBusy = true;
                        AgentFIC.RationCardGetByRationCardId(intNavRationCardId, RationCardGetByRationCardIdCompleted);
                        // Zeroed after the request starts, so later workflow loads don't fetch the
                        // same document again.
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
        #endregion

        #endregion

        #region INavigation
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
                RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// When ConfirmNavigation is false, navigation continues at once. Otherwise the view is
        /// asked through the interaction request, and the user's Confirmed answer is passed on.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {
                this.navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" }, c => continuationCallback(c.Confirmed));
            }
        }
        /// <summary>
        /// Lets Prism reuse this instance only for the business process it already shows.
        /// Convert.ToInt32 of a null parameter gives 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool result = false; //returned when nothing is found
            string id = navigationContext.Parameters["BusinessProcessId"];

            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                result = true;
            }

            return result;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Reads BusinessProcessId and the optional DocId, finds the business process in the cached
        /// list, builds the title and rebuilds the commands. An empty BusinessProcessId does
        /// nothing.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string id = navigationContext.Parameters["BusinessProcessId"];
            int intId;
            if (string.IsNullOrEmpty(id) == false)
            {
                Int32.TryParse(id, out intId);
                intBusinessProcessId = intId;
                // DocId is optional; a missing or empty one means no document is waiting.
                intNavRationCardId = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);

                this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));

                // Title example: with both titles set it is the Hindi title, then " / ", then the
                // English one. With only one, that one is used, and with neither,
                // BusinessProcessName is used.
                if (!String.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi) && !String.IsNullOrEmpty(this.CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(this.CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(this.CurrentItem.ViewTitle);
                }
                else if (!String.IsNullOrEmpty(this.CurrentItem.ViewTitleHindi))
                {
                    ViewTitle = Convert.ToString(this.CurrentItem.ViewTitleHindi);
                }
                else if (!String.IsNullOrEmpty(this.CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(this.CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = this.CurrentItem.BusinessProcessName;
                }
                RaisePropertyChanged("CurrentItem");

                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands

                // When the track control is already captured, its workflow list load was started
                // earlier, so the document is fetched here. On a first visit the fetch waits for
                // WorkFlowGetByBPIdCompleted.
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
