/*
 * Drives a ration card screen hosted in a Prism region. It creates, edits, deletes and searches a
 * card together with its present, permanent and old address rows, and it moves the card's workflow
 * activity through accept, release, submit and change status. Child controls hand themselves to
 * the view model through capture commands, and the view model then calls their methods directly.
 * Navigation sets the business process id and builds the commands. Once the track control has been
 * captured, the workflows and element rights load, and any card id passed as DocId is then
 * fetched. Service calls are asynchronous: they raise isBusy, and their completion handlers copy
 * the returned data into the controls and set button states.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Data.Services.Client;   
                         
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using DevExpress.Xpf.Core.Commands;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using System.Windows;
                   
using System.Collections.ObjectModel;

using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace FICModule.ViewModels
{
    /// <summary>
    /// Prism calls the INavigationAware and IConfirmNavigationRequest members when this view is
    /// navigated to, considered for reuse, or left. Everything else is reached through the commands
    /// that InitializeCommands builds.
    /// </summary>
    public class DuplicateAnnapurnaRationCardViewModel : Common.VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region "Variable Declaration"
        /// <summary>
        /// Raised by ConfirmNavigationRequest to ask the view for a yes or no before leaving. It is
        /// created in the constructor and exposed through NavigationInteractionRequest.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Agent serves workflows, element rights and the server date. AgentFIC serves ration card
        /// insert, edit, delete and load by id. AgentCommon serves workflow activity insert and
        /// edit. Some Agent calls used here return their result directly instead of through a
        /// callback, so they block until the answer arrives.
        /// </summary>
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        Common.ServiceAgent.FICWCFAgent.FICWCFagent AgentFIC = new Common.ServiceAgent.FICWCFAgent.FICWCFagent();
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        /// <summary>
        /// Card id taken from the DocId navigation parameter and held until it can be loaded.
        /// Whichever path loads it sets it back to 0, so the card is fetched once per navigation; 0
        /// means nothing is pending.
        /// </summary>
        int intNavRationCardId = 0;
        /// <summary>
        /// Mode flags. Add sets IsAddHeader, and edit sets IsEditHeader; cancel, search and submit
        /// clear both. Save picks insert or edit from them, and SetValueRationCard and
        /// SetValueRCHeader fill new-record fields only while IsAddHeader is true.
        /// </summary>
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;
        /// <summary>
        /// Child controls captured by the cmduc... and cmdGDLoadHOFSearch handlers. Each stays null
        /// until the view raises its command, so the commands that use these fields depend on the
        /// view having loaded those controls.
        /// </summary>
        private FICModule.ChildWindow.cwRationCardSearchView objcwRationCardSearchView;
        private Common.CustomControls.ucSubmitWindow objucSubmitWindow;
        private Common.CustomControls.ucChangeStatusWindow objucChangeStatusWindow;
        private Common.CustomControls.ucButtonControl objucButtonControl;
        private Common.CustomControls.ucWorkFlow objucWorkFlow;
        private FICModule.ChildWindow.ucRationCard objucRationCard;
        private Common.CustomControls.ucFICInspection objucFICInspection;
        private Common.CustomControls.ucPresentAddress objucPresentAddress;
        private Common.CustomControls.ucPermanentAddress objucPermanentAddress;
        private Common.CustomControls.ucPermanentAddress objucOldAddress;
        private Common.CustomControls.ucAttachment objucAttachment;
        private Common.CustomControls.ucTrack objucTrack;
        /// <summary>
        /// Last card set returned by the service, from a load, insert or edit. Edit-cancel restores
        /// the controls from it, and the track tab reads the acknowledgement id from it. Add sets
        /// it to null.
        /// </summary>
        Common.SmartePDSService.returndbmlRationCard objreturndbmlRationCard;

        /// <summary>
        /// Sequence of the workflow that the current activity sits on. oncmdSubmit sets it, and
        /// BindWorkFlow reads it to find the next, earlier or same-step workflows.
        /// </summary>
        private int intWFSequence;
        /// <summary>
        /// Parsed from the BusinessProcessId navigation parameter. It is passed to the workflow,
        /// rights, attachment and ration card calls, and stamped as BPId on new header, card and
        /// address rows.
        /// </summary>
        int intBusinessProcessId;
        /// <summary>
        /// Workflows offered in the submit window. BindWorkFlow replaces it with a new filtered
        /// collection whenever the chosen action is one of forward, approve, revert or reject.
        /// </summary>
        ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlow>();

        /// <summary>
        /// Action choices shown in the submit or change-status window. Its first entry becomes the
        /// default action, so the list returned by CommonHardCodeFunctions must not be empty.
        /// </summary>
        List<Common.ActivityStatus> _lstActivityStatus = new List<Common.ActivityStatus>();

        /// <summary>
        /// Stays true until the first add or search runs LoadPreRequiredData. After that it is
        /// false, so the child controls' lookup data loads once per view model.
        /// </summary>
        bool IsLoadPreData = true;
        /// <summary>
        /// Records which workflow call is in flight: "accept", "release", "submit" or
        /// "changestatus". WorkFlowActivityInsertCompleted switches on its lower-cased value to
        /// choose the follow-up, so it must be set before the service call starts.
        /// </summary>
        string strSubmitOperation = string.Empty;

        /// <summary>
        /// Element rights for the workflow currently shown; the IsCard...Rights checks look for
        /// element ids in it. The ...ForAdd list keeps the rights of the lowest-sequence workflow,
        /// and add copies it back into this one.
        /// </summary>
        private ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;   
        /// <summary>
        /// All workflows of the business process, filled when the track control loads. Submit,
        /// BindWorkFlow and the search setup look up the current activity's workflow in it by
        /// WorkFlowId, so those paths need this list loaded first.
        /// </summary>
        private ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// Current activity list of the open card. Its first row carries the WorkFlowId,
        /// StatusPropertyId and UserId that decide which buttons and actions apply. Save in edit
        /// mode and the status change alter that first row in place before sending it.
        /// </summary>
        private ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        /// <summary>
        /// Header list sent with a new card. SetValueRCHeader rebuilds it in add mode and leaves it
        /// untouched otherwise.
        /// </summary>
        private ObservableCollection<Common.SmartePDSService.dbmlRCHeader> _objdbmlRCHeader;
        private ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Builds only the interaction request. The commands are created later by
        /// InitializeCommands from OnNavigatedTo, so command properties are null until the first
        /// navigation.
        /// </summary>
        public DuplicateAnnapurnaRationCardViewModel(Services.IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {                    
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
            }
            catch (Exception exc)
            {
                // The shared handler receives the assembly name, the declaring type, the method
                // name and the exception message, and reports them in a message box. The same call
                // pattern repeats in the other catch blocks of this class.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        #endregion

        #region "Properties"
        /// <summary>
        /// These five collection properties raise no change notification when replaced. Code reads
        /// them directly, and a binding to them does not learn of a new collection.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }    
        public ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }
        public ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }     
        public ObservableCollection<Common.SmartePDSService.dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; }
        }
        public ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }
        
        /// <summary>
        /// Raises a notification on replacement, so the submit window's workflow list follows each
        /// BindWorkFlow run.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set { _dbmlLstWorkFlow = value;
            RaisePropertyChanged("dbmlLstWorkFlow");
            }
        }
        /// <summary>
        /// Replaced as a whole by oncmdSubmit or oncmdChangeStatus before the window opens; the
        /// notification refreshes the action list shown.
        /// </summary>
        public List<Common.ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set { _lstActivityStatus = value; RaisePropertyChanged("lstActivityStatus"); }

        }
        bool _isBusy;
        /// <summary>
        /// Set true just before each asynchronous service call. It is set false again in the
        /// completion handler's finally block, so a failed call still clears it.
        /// </summary>
        public bool isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged("isBusy"); }

        }
        /// <summary>
        /// Built in OnNavigatedTo from the business process entry's Hindi and English titles.
        /// </summary>
        string _ViewTitle = "";
        public String ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; RaisePropertyChanged("ViewTitle"); }
        }
        /// <summary>
        /// Holds the server date while adding and the card's ApplicationDate after a load or save.
        /// ClearAll sets it to null.
        /// </summary>
        DateTime? _AppDate = null;
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set { _AppDate = value;  RaisePropertyChanged("AppDate"); }
        }
        /// <summary>
        /// Read from SecurityInfoClient once, when the view model is constructed.
        /// </summary>
        string _dateFormat = Common.SecurityInfoClient.DateFormat;
        public string dateFormat
        {
            get { return _dateFormat; }
            set { _dateFormat = value; RaisePropertyChanged("dateFormat"); }
        }
        /// <summary>
        /// Holds the loaded card's AcknowledgementId; ClearAll sets it to null.
        /// </summary>
        int? _AckNo = null;
        public int? AckNo
        {
            get { return _AckNo; }
            set { _AckNo = value ; RaisePropertyChanged("AckNo"); }
        }

        /// <summary>
        /// Tab enable flags start true, and this class does not set them after initialization.
        /// </summary>
        private bool _IsEnabledRCTab = true;
        public bool IsEnabledRCTab
        {
            get { return _IsEnabledRCTab; }    
            set { _IsEnabledRCTab = value ; RaisePropertyChanged("IsEnabledRCTab"); }
        }
          private bool _IsEnabledAddressTab = true;
        public bool IsEnabledAddressTab
        {
            get { return _IsEnabledAddressTab; }    
            set { _IsEnabledAddressTab = value ; RaisePropertyChanged("IsEnabledAddressTab"); }
        }

        private bool _IsEnabledMemberTab = true;
        public bool IsEnabledMemberTab
        {
            get { return _IsEnabledMemberTab; }    
            set { _IsEnabledMemberTab = value ; RaisePropertyChanged("IsEnabledMemberTab"); }
        }
        private bool _IsEnabledAttachmentTab = true;
        public bool IsEnabledAttachmentTab
        {
            get { return _IsEnabledAttachmentTab; }    
            set { _IsEnabledAttachmentTab = value ; RaisePropertyChanged("IsEnabledAttachmentTab"); }
        }

        private bool _IsEnabledInspectionTab = true;
        public bool IsEnabledInspectionTab
        {
            get { return _IsEnabledInspectionTab; }    
            set { _IsEnabledInspectionTab = value ; RaisePropertyChanged("IsEnabledInspectionTab"); }
        }

        private bool _IsEnabledTrackTab = true;
        public bool IsEnabledTrackTab
        {
            get { return _IsEnabledTrackTab; }    
            set { _IsEnabledTrackTab = value ; RaisePropertyChanged("IsEnabledTrackTab"); }
        }

        /// <summary>
        /// Check states of the copy-address boxes. ClearAll and add-cancel reset all three to
        /// false.
        /// </summary>
        private bool _CopyAddessChecked = false;
        public bool CopyAddessChecked
        {
            get { return _CopyAddessChecked; }    
            set { _CopyAddessChecked = value ; RaisePropertyChanged("CopyAddessChecked"); }
        }
        /// <summary>
        /// Checking this box unchecks CopyAddessChecked3, and that setter does the reverse, so the
        /// two cannot both be checked. Example: 3 is true and 2 is set true, so 3 becomes false;
        /// the nested setter sees false and does not touch 2 again. Unchecking one box leaves the
        /// other as it is.
        /// </summary>
        private bool _CopyAddessChecked2 = false;
        public bool CopyAddessChecked2
        {
            get { return _CopyAddessChecked2; }
            set { _CopyAddessChecked2 = value; RaisePropertyChanged("CopyAddessChecked2");
            if (_CopyAddessChecked2) { CopyAddessChecked3 = false; }
            }
        }
        private bool _CopyAddessChecked3 = false;
        public bool CopyAddessChecked3
        {
            get { return _CopyAddessChecked3; }
            set { _CopyAddessChecked3 = value; RaisePropertyChanged("CopyAddessChecked3");
            if (_CopyAddessChecked3) { CopyAddessChecked2 = false; }
            }
        }
        /// <summary>
        /// Turned on by add, and by edit when address rights are present; turned off by cancel.
        /// </summary>
        private bool _IsEnabledCopyAddressess = false;
        public bool IsEnabledCopyAddressess
        {
            get { return _IsEnabledCopyAddressess; }    
            set { _IsEnabledCopyAddressess = value ; RaisePropertyChanged("IsEnabledCopyAddressess"); }
        }

        /// <summary>
        /// The setter runs BindWorkFlow before notifying, so the workflow list, WorkFlowId and
        /// EnabledWF are already updated when the view sees the new action.
        /// </summary>
        private int? _ActionId;
        public int? ActionId
        {
            get { return _ActionId; }
            set { _ActionId = value; BindWorkFlow(); RaisePropertyChanged("ActionId"); }

        }
        /// <summary>
        /// Target workflow for a submit. It is required when the action is revert, and BindWorkFlow
        /// fills it for forward, approve and reject when a match exists.
        /// </summary>
        private int? _WorkFlowId;
        public int? WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; RaisePropertyChanged("WorkFlowId"); }

        }
        /// <summary>
        /// Copied into every activity row that oncmdSubmitDoc builds; oncmdSubmit clears it before
        /// opening the window.
        /// </summary>
        string _Remark = string.Empty;
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; RaisePropertyChanged("Remark"); }

        }
        /// <summary>
        /// BindWorkFlow sets this to false first and turns it on only for revert, letting the user
        /// pick the earlier workflow.
        /// </summary>
        bool _EnabledWF = false;
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set { _EnabledWF = value; RaisePropertyChanged("EnabledWF"); }

        }

        /// <summary>
        /// Action and remark of the change-status window. oncmdDocStatusChange refuses to send
        /// without a non-blank HoldRemark.
        /// </summary>
        int? _HoldActionId;
        public int? HoldActionId
        {
            get { return _HoldActionId; }
            set { _HoldActionId = value; RaisePropertyChanged("HoldActionId"); }
        }     
        string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set { _HoldRemark = value; RaisePropertyChanged("HoldRemark"); }
        }

        #endregion

        #region "Commands Declaration"

        #region "Ration Card Launcher"
        /// <summary>
        /// Bound to the button control's load event. Its handler keeps the control, whose
        /// EnableDisableActions calls set the button state throughout this class.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }
        /// <summary>
        /// Stores the control from the event's OriginalSource the first time it arrives. Later
        /// events are ignored while the field is set, and this class does not clear the field.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null && (objucButtonControl == null))
            {
                //take the object from UC.
                objucButtonControl = (Common.CustomControls.ucButtonControl)obj.OriginalSource;
            }
        }
        private void oncmdLostFocus(RoutedEventArgs obj)
        {   
        }

        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }
        /// <summary>
        /// Besides keeping the workflow control, this shows the process's workflows right away.
        /// intBusinessProcessId should already be set by OnNavigatedTo; otherwise the control is
        /// given 0.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null && (objucWorkFlow == null))
            {
                //take the object from UC.
                objucWorkFlow = (Common.CustomControls.ucWorkFlow)obj.OriginalSource;
                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            }
        }
        public RelayCommand<object> cmducPresentAddress { get; private set; }
        /// <summary>
        /// Unlike the RoutedEventArgs handlers, the command parameter itself is the control here;
        /// the same holds for the other object-typed capture handlers.
        /// </summary>
        private void oncmducPresentAddress(object obj)
        {
            if (obj != null && (objucPresentAddress == null))
            {
                //take the object from UC.
                objucPresentAddress = (Common.CustomControls.ucPresentAddress)obj;
            }
        }
        public System.Windows.Input.ICommand cmdCheckedPresentToPermanent { get; private set; }
        public System.Windows.Input.ICommand cmdCheckedPresentToPrevious { get; private set; }
        public System.Windows.Input.ICommand cmdCheckedPermanenetToPrevious { get; private set; }
        /// <summary>
        /// When the box is checked, the present address row is copied into the permanent row. The
        /// permanent row's own AddressId and AddressTypePropId, saved before the copy, are then
        /// written back, so the row keeps its identity whatever CopyObject overwrote.
        /// </summary>
        private void oncmdCheckedPresentToPermanent(object obj)
        {   
            // Exceptions here, for example from a control not yet captured or a sender that is not
            // a CheckEdit, are caught and dropped without any message.
            try
            {
                if (obj != null)
                {
                    if (((DevExpress.Xpf.Editors.CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        // Example: the permanent row has AddressId 12, and the present row has
                        // AddressId 7. After the copy, AddressId is set back to 12, and the type
                        // goes back to the permanent type id.
                        int intAddressId = objucPermanentAddress.objdbmlAddressRow.AddressId;
                        int intAddressType = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId;
                        Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucPermanentAddress.objdbmlAddressRow);
                        objucPermanentAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = intAddressType;
                    }
                    else
                    {
                        // Unchecking discards the target contents, including edits typed after the
                        // copy, and leaves a new row that keeps the AddressId and AddressTypePropId.
                        objucPermanentAddress.objdbmlAddressRow = new Common.SmartePDSService.dbmlAddress { AddressId = objucPermanentAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId };
                    }
                }
            }
            catch (Exception exc) { }
        }
        /// <summary>
        /// Same pattern as the permanent copy, but the target is the old address row, and the
        /// present address is the source.
        /// </summary>
        private void oncmdCheckedPresentToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (((DevExpress.Xpf.Editors.CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        int intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        int intAddressType = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objucPresentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);
                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressType;
                    }
                    else
                    {
                        objucOldAddress.objdbmlAddressRow = new Common.SmartePDSService.dbmlAddress { AddressId = objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                    }
                }
            }
            catch (Exception exc) { }
        }
        /// <summary>
        /// Copies the permanent address into the old address row, keeping the old row's AddressId
        /// and AddressTypePropId as in the other two copy handlers.
        /// </summary>
        private void oncmdCheckedPermanenetToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (((DevExpress.Xpf.Editors.CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        int intAddressId = objucOldAddress.objdbmlAddressRow.AddressId;
                        int intAddressType = objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objucPermanentAddress.objdbmlAddressRow, objucOldAddress.objdbmlAddressRow);
                        objucOldAddress.objdbmlAddressRow.AddressId = intAddressId;
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intAddressType;
                    }
                    else
                    {
                        objucOldAddress.objdbmlAddressRow = new Common.SmartePDSService.dbmlAddress { AddressId = objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                    }
                }
            }
            catch (Exception exc) { }
        }
        public RelayCommand<object> cmducPermanentAddress { get; private set; }
        /// <summary>
        /// Keeps the permanent address control; the old address uses the same control type through
        /// cmducOldAddress.
        /// </summary>
        private void oncmducPermanentAddress(object obj)
        {
            if (obj != null && (objucPermanentAddress == null))
            {
                //take the object from UC.
                objucPermanentAddress = (Common.CustomControls.ucPermanentAddress)obj;
            }
        }

        public RelayCommand<object> cmducOldAddress { get; private set; }
        private void oncmducOldAddress(object obj)
        {
            if (obj != null && (objucOldAddress == null))
            {
                //take the object from UC.
                objucOldAddress = (Common.CustomControls.ucPermanentAddress)obj;
            }
        }
        public RelayCommand<object> cmducAttachment { get; private set; }
        /// <summary>
        /// On capture, the attachment control also loads its documents for the current business
        /// process.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj != null && (objucAttachment == null))
            {
                //take the object from UC.
                objucAttachment = (Common.CustomControls.ucAttachment)obj;
                objucAttachment.LoadDocuments(intBusinessProcessId);
            }
        }
        public RelayCommand<object> cmducRationCard { get; private set; }
        private void oncmducRationCard(object obj)
        {
            if (obj != null && objucRationCard == null)
            {
                objucRationCard = (FICModule.ChildWindow.ucRationCard)obj;
            }
        }
        public RelayCommand<object> cmducFICInspection { get; private set; }
        private void oncmducFICInspection(object obj)
        {
            if (obj != null && (objucFICInspection == null))
            {
                objucFICInspection = (Common.CustomControls.ucFICInspection)obj;
            }
        }
        public RelayCommand<object> cmducTrack { get; private set; }
        /// <summary>
        /// Capturing the track control starts the page's data load by fetching the workflows.
        /// WorkFlowGetByBPIdCompleted then loads rights and any card id pending from navigation, so
        /// the workflow list and rights arrive only after this control has loaded.
        /// </summary>
        private void oncmducTrack(object obj)
        {
            if (obj != null && (objucTrack == null))
            {
                objucTrack = (Common.CustomControls.ucTrack)obj;
                isBusy = true;
                Agent.WorkFlowGetByBPId(intBusinessProcessId, new EventHandler<Common.SmartePDSService.WorkFlowGetByBPIdCompletedEventArgs>
                    (WorkFlowGetByBPIdCompleted));
            }
        }
        public RelayCommand<DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }
        /// <summary>
        /// Reacts to the newly selected DXTabItem by name: dxTabItmTrack, dxTabItmRationCard,
        /// dxTabItmAddress or dxTabItmInspection. Other tabs cause no action, and the cast assumes
        /// the selected item is a DXTabItem.
        /// </summary>
        private void oncmdRCTabItemChanged(DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DevExpress.Xpf.Core.DXTabItem objdxtabitem = (DevExpress.Xpf.Core.DXTabItem)(object)obj.NewSelectedItem;
                // The track list loads only when a card is held with at least one card row. It
                // uses that row's AcknowledgementId, which must have a value.
                if (objdxtabitem.Name == "dxTabItmTrack" && objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView != null
                    && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    objucTrack.LoadData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                }
                if (objucRationCard != null && objdxtabitem.Name == "dxTabItmRationCard")
                {
                    objucRationCard.Focused();
                }
                if (objucPresentAddress != null && objdxtabitem.Name == "dxTabItmAddress")
                {
                    // In add mode, when the header's address has a district but the present
                    // address has none (null or 0), a copy of the header's address replaces the
                    // present row. The searched-address flag is raised only around that
                    // assignment. Example: header DistrictId 5 and present DistrictId 0 gives a
                    // copy; present DistrictId 3 stays as typed.
                    if (IsAddHeader && objucRationCard.objdbmlAddressRow.DistrictId != null && objucRationCard.objdbmlAddressRow.DistrictId > 0
                        && (objucPresentAddress.objdbmlAddressRow.DistrictId == null || objucPresentAddress.objdbmlAddressRow.DistrictId == 0))
                    {
                        objucPresentAddress.blnIsSearchedAddress = true;
                        Common.SmartePDSService.dbmlAddress objdbmlAddressForChange = new Common.SmartePDSService.dbmlAddress();
                        Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objucRationCard.objdbmlAddressRow, objdbmlAddressForChange);
                        objucPresentAddress.objdbmlAddressRow = objdbmlAddressForChange;
                        objucPresentAddress.blnIsSearchedAddress = false;
                    }
                    objucPresentAddress.Focused();
                }
                if (objucFICInspection != null && objdxtabitem.Name == "dxTabItmInspection")
                {
                    objucFICInspection.Focused();
                }   
            }
        }
        #endregion

        #region "Ration Card Users Control"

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
        /// Checks add rights against the lowest-sequence workflow's rights. It then makes those
        /// rights the current ones, so later IsCard...Rights checks during the add use them too.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkViewForAdd;
                    // ClearAll runs before the flags and enable states are set, and it touches
                    // every child control, so all of them must have been captured.
                    ClearAll();
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                    objucButtonControl.EnableDisableActions("add");
                    // The first add, or the first search, loads the lookup data; later ones skip
                    // it.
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
                    // Inspection and attachments stay locked while adding. SetSavedRationCard
                    // opens attachments after a successful save when the attachment right is
                    // present.
                    objucFICInspection.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    // Dropping the previous card means the track tab has nothing to load until a
                    // save returns the new card.
                    objreturndbmlRationCard = null;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    // Blocking call: the application date comes from the server, not the client
                    // clock.
                    AppDate = Agent.GetServerDate();
                    // Delivered through the MvvmLight messenger to recipients registered for the
                    // "UserViewFocus" token.
                    Messenger.Default.Send<string>("ADD", "UserViewFocus");
                    objucRationCard.IsVisibleMemberPanel = System.Windows.Visibility.Hidden;
                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.blnIsEdit = true;
                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;
                    // Both the present address and the header's address start with the user's
                    // state from SecurityInfoClient. As a result, CheckValidate's present-address
                    // state test passes without user input.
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
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Needs card or address rights from the current rights list, which
        /// RationCardGetByRationCardIdCompleted sets for the card's workflow. Each section opens
        /// only when its own right is present; with address rights alone, the card header stays
        /// locked.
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
                    // The persist ids go back to -1 here just as in add and cancel.
                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Asks for confirmation, then deletes by business process id and the row's
        /// AcknowledgementId. The row must carry an AcknowledgementId, since .Value is read.
        /// </summary>
        private void oncmdDelete(object obj)
        {
            try
            {
                if (objucRationCard != null && objucRationCard.rowRationCard != null)
                {
                    if (Common.commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true;
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard.rowRationCard.AcknowledgementId.Value, 
                            new EventHandler<Common.SmartePDSService.RationCardDeleteCompletedEventArgs>(RationCardDeleteCompleted));
                    }
                }
            }
            catch (Exception exc)
            {
                // Cleared here as well, because the exception may come before the asynchronous
                // call starts, and then no completion handler would reset it.
                isBusy = false;
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Validates, stamps the card, header and address rows, asks for confirmation, then calls
        /// insert in add mode or edit in edit mode. Without either mode flag, nothing is sent.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null && objucPresentAddress.objdbmlAddressRow != null)
                {
                    if (CheckValidate())
                    {
                        // This local, not the field of the same name, is what gets sent. The field
                        // changes only when the insert or edit completes.
                        Common.SmartePDSService.returndbmlRationCard objreturndbmlRationCard = new Common.SmartePDSService.returndbmlRationCard();
                        ObservableCollection<Common.SmartePDSService.dbmlRationCardSelfView> objdbmlRationCardSelfView = new ObservableCollection<Common.SmartePDSService.dbmlRationCardSelfView>();
                        ObservableCollection<Common.SmartePDSService.dbmlAddress> objdbmlAddress = new ObservableCollection<Common.SmartePDSService.dbmlAddress>();
                        ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();

                        // SetValueRCHeader must run before the header list is attached below. In
                        // add mode it builds a new one-row list; in edit mode objdbmlRCHeader
                        // keeps whatever it held before.
                        SetValueRCHeader();
                        // Both add and edit stamp the card row with the open status id.
                        SetValueRationCard(Common.CommonHardCodeFunctions.GetOpenStatus());
                        

                        // Addresses are added in the order present, permanent, old. Each row
                        // carries its AddressTypePropId, which the restore and display code uses
                        // to find it again.
                        objdbmlRationCardSelfView.Add(objucRationCard.rowRationCard);
                        objdbmlAddress.Add(objucPresentAddress.objdbmlAddressRow);
                        objdbmlAddress.Add(objucPermanentAddress.objdbmlAddressRow);
                        objdbmlAddress.Add(objucOldAddress.objdbmlAddressRow);
                        objreturndbmlRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;
                        objreturndbmlRationCard.objdbmlAddress = objdbmlAddress;
                        objreturndbmlRationCard.objdbmlRCHeader = objdbmlRCHeader;
                        // The rows were already stamped above, so answering No still leaves the
                        // new ids, status and dates in the controls.
                        if (Common.commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                        {
                            if (IsAddHeader)
                            {
                                isBusy = true;
                                AgentFIC.RationCardInsert(objreturndbmlRationCard, new EventHandler<Common.SmartePDSService.RationCardInsertCompletedEventArgs>(RationCardInsertCompleted));
                            }
                            else if (IsEditHeader)
                            {
                                // The local now refers to the property's own collection, so the
                                // changes below alter the stored first activity row in place.
                                // WorkFlowActivityId and AuditId are zeroed as in the other
                                // activity rows built for sending.
                                objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;
                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = Common.SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = Common.CommonHardCodeFunctions.GetEditActivityId();
                                objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId = Common.SecurityInfoClient.UserId;

                                objreturndbmlRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;
                                isBusy = true;
                                AgentFIC.RationCardEdit(objreturndbmlRationCard, new EventHandler<Common.SmartePDSService.RationCardEditCompletedEventArgs>(RationCardEditCompleted));
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// The search window is given the business process id before it opens; a double-click on a
        /// result then loads that card.
        /// </summary>
        private void oncmdSearch(object obj)
        {
            try
            {
                objcwRationCardSearchView.BPId = intBusinessProcessId;
                ShowHOFSearchWindow(true);
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Add-cancel clears everything and locks the sections. Edit-cancel locks the sections and
        /// copies the last loaded card and its three addresses back into the existing rows,
        /// discarding edits. Both then reset the edit flags and persist ids, and show the member
        /// panel again.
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
                    // Edit-cancel copies from objreturndbmlRationCard, so a card must have been
                    // loaded or saved before the edit. Each address is matched by its
                    // AddressTypePropId.
                    Common.GeneralColl<Common.SmartePDSService.dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                    Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(),
                        objucPresentAddress.objdbmlAddressRow);
                    Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(),
                        objucPermanentAddress.objdbmlAddressRow);
                    Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(),
                        objucOldAddress.objdbmlAddressRow);
                }
                objucRationCard.blnIsEdit = false;
                objucPresentAddress.blnIsEdit = false;
                objucRationCard.intPersistId = -1;
                objucPresentAddress.intPersistId = -1;
                objucRationCard.IsVisibleMemberPanel = System.Windows.Visibility.Visible;
                IsEnabledCopyAddressess = false;
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Two cases, both read from the first activity row. An unowned pending row is accepted by
        /// editing that row. An open row owned by the current user is released by inserting new
        /// rows. Any other state does nothing.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityList = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();
                if (objdbmlWorkFlowActivityView != null)
                {
                    Common.SmartePDSService.dbmlWorkFlowActivityView objWFActivityOpen = new Common.SmartePDSService.dbmlWorkFlowActivityView();
                    Common.SmartePDSService.dbmlWorkFlowActivityView objWFActivityPending = new Common.SmartePDSService.dbmlWorkFlowActivityView();
                    Common.GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFActivityOpen);
                    Common.GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFActivityPending);

                    // Pending or revert-pending with UserId 0 means no user owns the activity yet,
                    // so it can be accepted.
                    if ((objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetPendingStatus()
                        || objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetRevertPendingStatus())
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)  //In case of Pending.
                    {
                        if (Common.commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";
                            // The open copy keeps its WorkFlowActivityId and is sent through
                            // WorkFlowActivityEdit, so the existing activity becomes open and
                            // owned by the current user. WorkFlowActivityEditCompleted handles the
                            // reply.
                            objWFActivityOpen.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objWFActivityOpen.ActivityPropId = Common.CommonHardCodeFunctions.GetAcceptActivityId();
                            objWFActivityOpen.StatusPropertyId = Common.CommonHardCodeFunctions.GetOpenStatus();
                            objWFActivityOpen.Active = true;
                            objWFActivityOpen.UserId = Common.SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityList.Add(objWFActivityOpen);

                            isBusy = true;
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityList, new EventHandler<Common.SmartePDSService.WorkFlowActivityEditCompletedEventArgs>
                                (WorkFlowActivityEditCompleted));
                        }
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetOpenStatus()
                        && objdbmlWorkFlowActivityView.FirstOrDefault().UserId == Common.SecurityInfoClient.UserId)//In case of Open.
                    {
                        // Release sends two new rows with zeroed ids: an inactive release row by
                        // the current user, and an active pending row with UserId 0. The card
                        // returns to the unowned pending state that the accept branch picks up.
                        if (Common.commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";
                            objWFActivityOpen.WorkFlowActivityId = 0;
                            objWFActivityOpen.AuditId = 0;
                            objWFActivityOpen.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objWFActivityOpen.ActivityPropId = Common.CommonHardCodeFunctions.GetReleaseActivityId();
                            objWFActivityOpen.StatusPropertyId = Common.CommonHardCodeFunctions.GetReleaseStatus();
                            objWFActivityOpen.Active = false;
                            objWFActivityOpen.UserId = Common.SecurityInfoClient.UserId;

                            objWFActivityPending.WorkFlowActivityId = 0;
                            objWFActivityPending.AuditId = 0;
                            objWFActivityPending.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objWFActivityPending.ActivityPropId = Common.CommonHardCodeFunctions.GetPendingActivityId();
                            objWFActivityPending.StatusPropertyId = Common.CommonHardCodeFunctions.GetPendingStatus();
                            objWFActivityPending.Active = true;
                            objWFActivityPending.UserId = 0;
                            
                            objdbmlWorkFlowActivityList.Add(objWFActivityOpen);
                            objdbmlWorkFlowActivityList.Add(objWFActivityPending);

                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityList, new EventHandler<Common.SmartePDSService.WorkFlowActivityInsertCompletedEventArgs>
                                (WorkFlowActivityInsertCompleted));
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Opens the change-status window with the hold statuses, a cleared remark, and the first
        /// hold status as default; the list must not be empty.
        /// </summary>
        private void oncmdChangeStatus(object obj)
        {   
            try       
            {
                lstActivityStatus = Common.CommonHardCodeFunctions.GetActivityStatusListHold();
                HoldRemark = null;
                HoldActionId = lstActivityStatus.FirstOrDefault().StatusId;
                ShowChangeStatusWindow(true);
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Checks the card, and the inspection too when the workflow is an inspection one, then
        /// prepares the submit window. An empty branch ends the command when a validation returns
        /// false.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (objdbmlWorkFlowActivityView != null)
                {
                    if (!objucRationCard.CheckSubmitValidation())
                    {}
                    else
                    {
                        if (IsInspectionWF && !objucFICInspection.CheckSubmitValidation()) { }
                        else
                        {
                            // intWFSequence must be set before ActionId is assigned below, because
                            // the ActionId setter runs BindWorkFlow, which reads it.
                            intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                            int intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                            // The workflow type picks the action list: create type gives the
                            // create list, approve or final type gives the approve list, and
                            // anything else gives the general list.
                            if (intWFTypeId == Common.CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                            {
                                lstActivityStatus = Common.CommonHardCodeFunctions.GetActivityStatusListCreate();
                            }
                            else if (intWFTypeId == Common.CommonHardCodeFunctions.GetApproveWorkTypeFlowId() || intWFTypeId == Common.CommonHardCodeFunctions.GetFinalWorkFlowTypeId())
                            {
                                lstActivityStatus = Common.CommonHardCodeFunctions.GetActivityStatusListApprove();
                            }
                            else
                            {
                                lstActivityStatus = Common.CommonHardCodeFunctions.GetActivityStatusList();
                            }
                            // WorkFlowId and Remark are cleared first so a previous submit's
                            // choices do not carry over. Assigning the first action then runs
                            // BindWorkFlow, which may set WorkFlowId again.
                            WorkFlowId = null;
                            Remark = null;
                            ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                            ShowSubmitWindow(true);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Only the button state changes; no data is cleared or saved.
        /// </summary>
        private void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        #endregion

        #region "Search Ration Card Window Control"
        public RelayCommand<System.Windows.RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        /// <summary>
        /// Keeps the search window from the event's OriginalSource the first time; oncmdSearch and
        /// ShowHOFSearchWindow use it.
        /// </summary>
        private void oncmdGDLoadHOFSearch(System.Windows.RoutedEventArgs obj)
        {
            if (obj != null && (objcwRationCardSearchView == null)) objcwRationCardSearchView = (FICModule.ChildWindow.cwRationCardSearchView)obj.OriginalSource;
        }
        /// <summary>
        /// true shows the search dialog and false hides it. Both calls need the window captured,
        /// and a failure is reported by the catch.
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
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        public System.Windows.Input.ICommand cmdMouseDoubleClickHOF { get; private set; }
        /// <summary>
        /// The row handle under the mouse only guards that the click landed on a row. The card id
        /// itself is read from view.FocusedRow, which must be a data row (handle 0 or more).
        /// </summary>
        private void oncmdMouseDoubleClickHOF(object obj)
        {
            try
            {
                if (obj != null)
                {
                    System.Windows.Input.MouseButtonEventArgs eventArgs = obj as System.Windows.Input.MouseButtonEventArgs;
                    TableView view = eventArgs.Source as TableView;
                    int intRowhandel = view.GetRowHandleByMouseEventArgs(eventArgs);
                    if (intRowhandel != DevExpress.Data.DataControllerBase.InvalidRow && view.FocusedRowHandle >= 0)
                    {
                        // A data-service search hands out thread-safe proxy rows whose OriginalRow
                        // is the header view; a search by number hands out plain service rows.
                        // Set1RCId is the ration card id to load.
                        int? intSet1RCId = objcwRationCardSearchView.blnDataService
                            ? (((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)view.FocusedRow).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderView).Set1RCId
                            : ((Common.SmartePDSService.dbmlRCHeaderSearchView)view.FocusedRow).Set1RCId;
                        // The window is hidden before the load starts, and the catch hides it too,
                        // so it does not stay open after a failed read.
                        ShowHOFSearchWindow(false);
                        isBusy = true;
                        // intSet1RCId must have a value. RationCardGetByRationCardIdCompleted then
                        // loads rights and fills the screen.
                        AgentFIC.RationCardGetByRationCardId(intSet1RCId.Value,
                            new EventHandler<Common.SmartePDSService.RationCardGetByRationCardIdCompletedEventArgs>(RationCardGetByRationCardIdCompleted));
                    }
                }
            }
            catch (Exception exc)
            {
                ShowHOFSearchWindow(false);
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }

        }
        #endregion

        #region "Submit Window Control"
        public RelayCommand<System.Windows.RoutedEventArgs> cmducSubmitWindow { get; private set; }
        /// <summary>
        /// Keeps the submit window from the event's OriginalSource the first time; ShowSubmitWindow
        /// uses it.
        /// </summary>
        private void oncmducSubmitWindow(System.Windows.RoutedEventArgs obj)
        {
            if (obj != null && (objucSubmitWindow == null)) objucSubmitWindow = (Common.CustomControls.ucSubmitWindow)obj.OriginalSource;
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
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        public System.Windows.Input.ICommand cmdSubmitDoc { get; private set; }
        /// <summary>
        /// Builds the activity rows for the chosen action and inserts them. A null or 0 ActionId
        /// shows "Select Action", and revert without a chosen workflow shows "Select WorkFlow".
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        Common.commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewOpen = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();
                        Common.SmartePDSService.dbmlWorkFlowActivityView objWFActivityOpen = new Common.SmartePDSService.dbmlWorkFlowActivityView();
                        Common.SmartePDSService.dbmlWorkFlowActivityView objWFActivityPending = new Common.SmartePDSService.dbmlWorkFlowActivityView();
                        // Both copies start from the current first activity row and then get their
                        // own ids, status and owner below.
                        Common.GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFActivityOpen);
                        Common.GeneralColl<Common.SmartePDSService.dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), objWFActivityPending);
                        // One row is sent when the action is reject or the current workflow is the
                        // card-instruction type. The row stays active on the same workflow,
                        // carries ActionId as its status, and is owned by the current user.
                        if (ActionId == Common.CommonHardCodeFunctions.GetRejectStatus()
                            || objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId == Common.CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            objWFActivityOpen.WorkFlowActivityId = 0;
                            objWFActivityOpen.AuditId = 0;
                            objWFActivityOpen.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objWFActivityOpen.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objWFActivityOpen.StatusPropertyId = ActionId.Value;
                            objWFActivityOpen.Active = true;
                            objWFActivityOpen.UserId = Common.SecurityInfoClient.UserId;
                            objWFActivityOpen.Remark = Remark;

                            objdbmlWorkFlowActivityViewOpen.Add(objWFActivityOpen);
                        }
                        else
                        {
                            // Otherwise two rows are sent. The first is an inactive closing row
                            // that records the action and the target workflow. The second is an
                            // active pending row on WorkFlowId with UserId 0 and PriorUserId set
                            // to the current user, so it waits for acceptance in the target step.
                            objWFActivityOpen.WorkFlowActivityId = 0;
                            objWFActivityOpen.AuditId = 0;
                            objWFActivityOpen.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objWFActivityOpen.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objWFActivityOpen.StatusWorkflowId = WorkFlowId;
                            objWFActivityOpen.StatusPropertyId = ActionId.Value;
                            objWFActivityOpen.Active = false;
                            objWFActivityOpen.UserId = Common.SecurityInfoClient.UserId;
                            objWFActivityOpen.Remark = Remark;

                            objWFActivityPending.WorkFlowActivityId = 0;
                            objWFActivityPending.AuditId = 0;
                            objWFActivityPending.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objWFActivityPending.ActivityPropId = Common.CommonHardCodeFunctions.GetPendingActivityId();
                            objWFActivityPending.WorkFlowId = WorkFlowId.Value;
                            objWFActivityPending.StatusWorkflowId = WorkFlowId;
                            // A revert yields the revert-pending status; oncmdAccept accepts both
                            // pending statuses.
                            if (ActionId == Common.CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objWFActivityPending.StatusPropertyId = Common.CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objWFActivityPending.StatusPropertyId = Common.CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objWFActivityPending.Active = true;
                            objWFActivityPending.PriorUserId = Common.SecurityInfoClient.UserId;
                            objWFActivityPending.UserId = 0;
                            objWFActivityPending.Remark = Remark;

                            objdbmlWorkFlowActivityViewOpen.Add(objWFActivityOpen);
                            objdbmlWorkFlowActivityViewOpen.Add(objWFActivityPending);
                        }
                        // Set before the call so that WorkFlowActivityInsertCompleted takes the
                        // "submit" branch.
                        strSubmitOperation = "submit";
                        isBusy = true;
                        AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewOpen, new EventHandler<Common.SmartePDSService.WorkFlowActivityInsertCompletedEventArgs>
                                (WorkFlowActivityInsertCompleted));
                    }
                }
                else
                {
                    Common.commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        #endregion
         #region "Change Status Window Control"
        public RelayCommand<System.Windows.RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        /// <summary>
        /// Keeps the change-status window from the event's OriginalSource the first time;
        /// ShowChangeStatusWindow uses it.
        /// </summary>
        private void oncmducChangeStatusWindow(System.Windows.RoutedEventArgs obj)
        {
            if (obj != null && (objucChangeStatusWindow == null)) objucChangeStatusWindow = (Common.CustomControls.ucChangeStatusWindow)obj.OriginalSource;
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
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        public System.Windows.Input.ICommand cmdDocStatusChange { get; private set; }
        /// <summary>
        /// Changes the current activity's status with a remark. A null or blank HoldRemark shows
        /// "Remark Required" and sends nothing.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViewChangeList = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();
                    // The new collection is discarded at once; the list sent is the property's own
                    // collection, so its first row is changed in place.
                    objdbmlWorkFlowActivityViewChangeList = objdbmlWorkFlowActivityView;

                    objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().OfficeId = Common.SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().ActivityPropId = Common.CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // With no hold action chosen (null or 0), the row keeps its current status,
                    // and only the remark, owner and activity type change.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().UserId = Common.SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityViewChangeList.FirstOrDefault().Remark = HoldRemark;
                    
                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityViewChangeList, new EventHandler<Common.SmartePDSService.WorkFlowActivityInsertCompletedEventArgs>
                            (WorkFlowActivityInsertCompleted));
                }
                else
                {
                    Common.commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        #endregion
        #endregion

        #region "Entity Data Service Function"
        /// <summary>
        /// Runs every check and appends one line per failure, then shows them together in one
        /// message box. Example: no district and no tehsil give two lines and a false result; no
        /// failures give true and no message.
        /// </summary>
        private bool CheckValidate()
        {
            bool blnreturn = true;
            string strErrorMessage = string.Empty;
            if (objucRationCard.rowRationCard.DistrictId == null || objucRationCard.rowRationCard.DistrictId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select District \n";
            }
            if (objucRationCard.rowRationCard.TehsilId == null || objucRationCard.rowRationCard.TehsilId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select Tehsil \n";
            }
            if (objucRationCard.rowRationCard.VillageTownId == null || objucRationCard.rowRationCard.VillageTownId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select Village / Town \n";
            }
            if (objucRationCard.rowRationCard.ApplicantName == null || objucRationCard.rowRationCard.ApplicantName.Trim() == "")
            {
                strErrorMessage += "Ration Card Header -> Applicant Name Required \n";
            }
            if (objucRationCard.rowRationCard.ApplicantNameHindi == null || objucRationCard.rowRationCard.ApplicantNameHindi.Trim() == "")
            {
                strErrorMessage += "Ration Card Header -> Applicant Name Hindi Required \n";
            }
            // RCTypeMCId is compared only with 0, unlike the nullable fields, which are also
            // tested for null.
            if (objucRationCard.rowRationCard.RCTypeMCId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select Ration Card Type \n";
            }
            if (objucRationCard.rowRationCard.ResidentialTypeMCId == null || objucRationCard.rowRationCard.ResidentialTypeMCId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select Residential Type \n";
            }
            if (objucRationCard.rowRationCard.ReligionMCId == null || objucRationCard.rowRationCard.ReligionMCId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select Religion \n";
            }
            if (objucRationCard.rowRationCard.CastMCId == null || objucRationCard.rowRationCard.CastMCId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select Cast \n";
            }
            if (objucRationCard.rowRationCard.CategoryMCId == null || objucRationCard.rowRationCard.CategoryMCId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select Category \n";
            }
            if (objucRationCard.rowRationCard.RequestedFPSId == null || objucRationCard.rowRationCard.RequestedFPSId == 0)
            {
                strErrorMessage += "Ration Card Header -> Select FPS \n";
            }
            // Present address checks follow. The permanent and old addresses are not validated.
            if (objucPresentAddress.objdbmlAddressRow.Locality == null || objucPresentAddress.objdbmlAddressRow.Locality.Trim() == "")
            {
                strErrorMessage += "Address -> Locality Required \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.LocalityHindi == null || objucPresentAddress.objdbmlAddressRow.LocalityHindi.Trim() == "")
            {
                strErrorMessage += "Address -> Locality Hindi Required \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.DistrictId == null || objucPresentAddress.objdbmlAddressRow.DistrictId == 0)
            {
                strErrorMessage += "Address -> Select District \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.TehsilId == null || objucPresentAddress.objdbmlAddressRow.TehsilId == 0)
            {
                strErrorMessage += "Address -> Select Tehsil \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.VillageTownId == null || objucPresentAddress.objdbmlAddressRow.VillageTownId == 0)
            {
                strErrorMessage += "Address -> Select Village \n";
            }
            if (objucPresentAddress.objdbmlAddressRow.StateId == null || objucPresentAddress.objdbmlAddressRow.StateId == 0)
            {
                strErrorMessage += "Address -> Select State \n";
            }
            if (strErrorMessage != null && strErrorMessage != "")
            {
                blnreturn = false;
                Common.commonStatic.MessageBoxInformation(strErrorMessage);
            }

            return blnreturn;
        }
        /// <summary>
        /// Resets the dates, inspection flag, copy boxes and every child control's data. If a
        /// control was never captured, the catch reports it, and the later resets are skipped.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                IsInspectionWF = false;
                objucRationCard.rowRationCard = new Common.SmartePDSService.dbmlRationCardSelfView();
                CopyAddessChecked = false;
                CopyAddessChecked2 = false;
                CopyAddessChecked3 = false;
                objucRationCard.objdbmlAddressRow = new Common.SmartePDSService.dbmlAddress();
                objucPresentAddress.objdbmlAddressRow = new Common.SmartePDSService.dbmlAddress();
                objucPermanentAddress.objdbmlAddressRow = new Common.SmartePDSService.dbmlAddress();
                objucOldAddress.objdbmlAddressRow = new Common.SmartePDSService.dbmlAddress();
                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
                objucFICInspection.objdbmlInspectionView = new Common.SmartePDSService.dbmlInspectionView();
                objucFICInspection.objdbmlWorkFlowActivityView = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();
                objucFICInspection.HOFNameEng = null;
                objucFICInspection.HOFNameHin = null;
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        /// <summary>
        /// Asks the card and the three address controls to load their own data; it has no try
        /// block, so failures go to the caller's catch.
        /// </summary>
        private void LoadPreRequiredData()
        {
            objucRationCard.LoadData();
            objucPresentAddress.LoadData();
            objucPermanentAddress.LoadData();
            objucOldAddress.LoadData();
        }
        /// <summary>
        /// In add mode, new-record fields are filled: ids 0, BPId, SetRCId 1, LinkId 0,
        /// SurrenderFrom "New", creator, and each address's type id. In both modes, the status
        /// passed in, the office and the updater with the current time are stamped.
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
                objucRationCard.rowRationCard.CreateId = Common.SecurityInfoClient.UserId;
                objucRationCard.rowRationCard.CreateDate = System.DateTime.Now;

                objucPresentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPresentAddress.objdbmlAddressRow.AddressId = 0;
                objucPresentAddress.objdbmlAddressRow.AddressTypePropId = Common.CommonHardCodeFunctions.GetPresentAddressTypeId();

                objucPermanentAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucPermanentAddress.objdbmlAddressRow.AddressId = 0;
                objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = Common.CommonHardCodeFunctions.GetPermanentAddressTypeId();

                objucOldAddress.objdbmlAddressRow.BPId = intBusinessProcessId;
                objucOldAddress.objdbmlAddressRow.AddressId = 0;
                objucOldAddress.objdbmlAddressRow.AddressTypePropId = Common.CommonHardCodeFunctions.GetOldAddressTypeId();
            }
                objucRationCard.rowRationCard.StatusPropertyId = intStatusPropertyId;
                objucRationCard.rowRationCard.OfficeId = Common.SecurityInfoClient.OfficeId;
                objucRationCard.rowRationCard.UpdateId = Common.SecurityInfoClient.UserId;
                objucRationCard.rowRationCard.UpdateDate = System.DateTime.Now;
        }
        /// <summary>
        /// In add mode, builds a fresh one-row header list with AcknowledgementNo and Set1RCId at 0
        /// and the user as creator and updater. In edit mode it does nothing.
        /// </summary>
        private void SetValueRCHeader()
        {   
            if (IsAddHeader)
            {
                objdbmlRCHeader = new ObservableCollection<Common.SmartePDSService.dbmlRCHeader>();
                Common.SmartePDSService.dbmlRCHeader objdbmlRCHeaderForAdd = new Common.SmartePDSService.dbmlRCHeader();
                objdbmlRCHeaderForAdd.AcknowledgementNo = 0;
                objdbmlRCHeaderForAdd.BPId = intBusinessProcessId;
                objdbmlRCHeaderForAdd.OfficeId = Common.SecurityInfoClient.OfficeId;
                objdbmlRCHeaderForAdd.Set1RCId = 0;
                objdbmlRCHeaderForAdd.CreateId = Common.SecurityInfoClient.UserId;
                objdbmlRCHeaderForAdd.CreateDate = System.DateTime.Now;
                objdbmlRCHeaderForAdd.UpdateId = Common.SecurityInfoClient.UserId;
                objdbmlRCHeaderForAdd.UpdateDate = System.DateTime.Now;
                objdbmlRCHeader.Add(objdbmlRCHeaderForAdd);
            }
        }
        /// <summary>
        /// Shows a saved card: it locks the card and address sections, opens attachments if the
        /// right is present, and copies the returned rows into the controls. It reads the
        /// objreturndbmlRationCard field, so callers set that field first.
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
            // Data is copied only when the card, addresses and activity list all came back;
            // otherwise only the locking and button state apply.
            if (objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
            {
                int intRationCardId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                // Attachments are tied to the saved card's RationCardId as DocId and reloaded for
                // it.
                objucAttachment.DocId = intRationCardId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intRationCardId);
                objucRationCard.IsVisibleMemberPanel = System.Windows.Visibility.Visible;
                Common.GeneralColl<Common.SmartePDSService.dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                // Assigning the property to itself runs its setter again after CopyObject filled
                // the existing row.
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;
                Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(),
                        objucPresentAddress.objdbmlAddressRow);
                Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(),
                        objucPermanentAddress.objdbmlAddressRow);
                Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(),
                        objucOldAddress.objdbmlAddressRow);

                // The saved card's activity list becomes current, and the workflow control is set
                // from its first row's workflow, status and owner.
                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, 
                    intRationCardId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;
            }
            objucButtonControl.EnableDisableActions("accept");
        }
        /// <summary>
        /// Shows a card fetched by id in read-only form, then sets inspection, attachment and
        /// button state from the first activity row and the current user.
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
                int intRationCardId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId;
                Common.GeneralColl<Common.SmartePDSService.dbmlRationCardSelfView>.CopyObject(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault(), objucRationCard.rowRationCard);
                objucRationCard.rowRationCard = objucRationCard.rowRationCard;
                // Unlike SetSavedRationCard, new address objects are filled and assigned here,
                // replacing the controls' rows.
                Common.SmartePDSService.dbmlAddress objdbmlAddresspresent = new Common.SmartePDSService.dbmlAddress();
                Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetPresentAddressTypeId()).FirstOrDefault(), objdbmlAddresspresent);

                objucPresentAddress.objdbmlAddressRow = objdbmlAddresspresent;

                Common.SmartePDSService.dbmlAddress objdbmlAddressPermanent = new Common.SmartePDSService.dbmlAddress();
                Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetPermanentAddressTypeId()).FirstOrDefault(), objdbmlAddressPermanent);

                objucPermanentAddress.objdbmlAddressRow = objdbmlAddressPermanent;

                Common.SmartePDSService.dbmlAddress objdbmlAddressOld = new Common.SmartePDSService.dbmlAddress();
                Common.GeneralColl<Common.SmartePDSService.dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.Where(itm =>
                        itm.AddressTypePropId == Common.CommonHardCodeFunctions.GetOldAddressTypeId()).FirstOrDefault(), objdbmlAddressOld);
                objucOldAddress.objdbmlAddressRow = objdbmlAddressOld;

                objucAttachment.DocId = intRationCardId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intRationCardId);

                objdbmlWorkFlowActivityView = objreturndbmlRationCard.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intRationCardId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                objucFICInspection.HOFNameEng = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                objucFICInspection.HOFNameHin = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
                AppDate = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId;

                // Attachments and inspection are locked first and reopened below only when the
                // current user owns an open activity.
                objucAttachment.EnabledControl = false;
                objucFICInspection.IsEnabledEdit = false;
                objucFICInspection.LoadInspectionData(intRationCardId, this.intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);

                // This local shadows the property of the same name. The lookup needs the workflow
                // list loaded, which happens when the track control loads.
                Common.SmartePDSService.dbmlWorkFlow objdbmlWorkFlow = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId == 
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault(); 
                // IsInspectionWF later decides whether submit also runs the inspection control's
                // validation.
                if (objdbmlWorkFlow.PropertyId.Value == Common.CommonHardCodeFunctions.GetInspectionWorkFlowTypeId()){IsInspectionWF = true;}  else{IsInspectionWF = false;}

                // Button states: owned by the user and open gives "Acceptsearch"; owned and on
                // hold gives "holdchangestatus"; owned in another status gives "submitsearch";
                // UserId 0 gives "Pendingsearch"; owned by someone else gives "Othersearch".
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == Common.SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights())
                        {
                            objucAttachment.EnabledControl = true;
                        }
                        if (objdbmlWorkFlow.PropertyId.Value == Common.CommonHardCodeFunctions.GetInspectionWorkFlowTypeId() && IsCardInspectionRights())
                        {
                            objucFICInspection.IsEnabledEdit = true;
                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0) //In case of pending.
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
        /// Recomputes inspection and attachment access after accept, release or a status change.
        /// The callers set the main button state, and this method changes buttons only for the hold
        /// and other-status cases of the owning user.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            Common.SmartePDSService.dbmlWorkFlow objdbmlWorkFlow = this.objdbmlWorkFlow.Where(itm => itm.WorkFlowId ==
                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
            // For an inspection workflow, the inspection data is reloaded for the card and its
            // acknowledgement id.
            if (objdbmlWorkFlow.PropertyId.Value == Common.CommonHardCodeFunctions.GetInspectionWorkFlowTypeId())
            {
                objucFICInspection.LoadInspectionData(
                    objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId,
                    this.intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
            }
            if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == Common.SecurityInfoClient.UserId)
            {
                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetOpenStatus())
                {
                    if (IsCardAttachmentRights())
                    {
                        objucAttachment.EnabledControl = true;
                    }
                    if (objdbmlWorkFlow.PropertyId.Value == Common.CommonHardCodeFunctions.GetInspectionWorkFlowTypeId() && IsCardInspectionRights())
                    {
                        objucFICInspection.IsEnabledEdit = true;
                    }
                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetHoldStatus())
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
                // An activity owned by another user, or unowned, locks both inspection and
                // attachments.
                objucFICInspection.IsEnabledEdit = false;
                objucAttachment.EnabledControl = false;
            }

        }
        #endregion

        #region "Other Function"
        /// <summary>
        /// Fills the workflow choices for the chosen action. Example with sequences 1, 2 and 3, and
        /// the current step at 2: forward or approve offers 3 and selects it; revert offers 1,
        /// clears the choice and enables the list; reject offers 2 itself. Other actions leave the
        /// list and WorkFlowId as they were.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;
            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count>0)
            {
                // When the current activity is already on the highest-sequence workflow, forward
                // or approve offers only that same workflow and selects it. Example: sequences 1,
                // 2 and 3 with the current step at 3 give 3.
                if ((_ActionId == Common.CommonHardCodeFunctions.GetForwardStatus() || _ActionId == Common.CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId ==
                    objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlow>(objdbmlWorkFlow.Where(itm =>
                                        itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == Common.CommonHardCodeFunctions.GetForwardStatus() || _ActionId == Common.CommonHardCodeFunctions.GetApproveStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlow>(objdbmlWorkFlow.Where(itm =>
                                            itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                    if (_ActionId == Common.CommonHardCodeFunctions.GetRevertStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlow>(objdbmlWorkFlow.Where(itm =>
                                        itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }
                    if (_ActionId == Common.CommonHardCodeFunctions.GetRejectStatus())
                    {
                        dbmlLstWorkFlow = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlow>(objdbmlWorkFlow.Where(itm =>
                                        itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }
        }
        /// <summary>
        /// Each rights check returns true when the element-rights list contains the matching
        /// element id, and false when the list is null or lacks it.
        /// </summary>
        bool IsCardInspectionRights() { bool IsCard = false; if (objdbmlBPWFElementLinkView != null &&
            objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetFreshInspectionTabId()).ToList().Count > 0) { IsCard = true; } return IsCard; }
        bool IsCardAttachmentRights() { bool IsCard = false;if (objdbmlBPWFElementLinkView != null && 
            objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetFreshAttachmentTabId()).ToList().Count > 0) {IsCard = true;} return IsCard;}
        bool IsCardAddressRights() { bool IsCard = false; if (objdbmlBPWFElementLinkView != null && 
            objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0) { IsCard = true; } return IsCard; }
        bool IsCardRCRights() { bool IsCard = false; if (objdbmlBPWFElementLinkView != null && 
            objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0) { IsCard = true; } return IsCard; }   
        /// <summary>
        /// Add is allowed when the lowest-sequence workflow's rights include either the card
        /// element or the address element.
        /// </summary>
        bool IsCardRightsForAdd() { bool IsCard = false; if (objdbmlBPWFElementLinkViewForAdd != null && 
            (objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetFreshRationCardTabId()).ToList().Count > 0 ||
            objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == Common.CommonHardCodeFunctions.GetFreshAddressTabId()).ToList().Count > 0)) { IsCard = true; } return IsCard; }
        /// <summary>
        /// True when the loaded card's current workflow is the inspection type; ClearAll resets it.
        /// </summary>
        bool IsInspectionWF = false;
        #endregion

        #region WCF Calling Function
        /// <summary>
        /// On a StatusId of 1, the returned card becomes the held card and is shown read-only. Any
        /// other status shows its Status text as an error. isBusy is cleared in finally either way.
        /// </summary>
        private void RationCardInsertCompleted(object sender, Common.SmartePDSService.RationCardInsertCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlRationCard args = e.Result;
                if (args != null && args.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    // The field must be replaced before SetSavedRationCard, which reads it.
                    objreturndbmlRationCard = args;
                    SetSavedRationCard();
                    isBusy = false;
                    Common.commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    Common.commonStatic.MessageBoxError(args.objdbmlStatus.Status);
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// On success, the held card is replaced only when it already had card rows; otherwise
        /// SetSavedRationCard shows the previously held data.
        /// </summary>
        private void RationCardEditCompleted(object sender, Common.SmartePDSService.RationCardEditCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlRationCard args = e.Result;
                if (args != null && args.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    if (objreturndbmlRationCard.objdbmlRationCardSelfView != null)
                    {
                        objreturndbmlRationCard = args;
                    }
                    SetSavedRationCard();
                    isBusy = false;
                    Common.commonStatic.MessageBoxInformation("Data Saved Successfully!");
                }
                else
                {
                    Common.commonStatic.MessageBoxError(args.objdbmlStatus.Status);
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// On success, the screen is cleared and buttons are set for the deleted state;
        /// objreturndbmlRationCard keeps the deleted card's data.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, Common.SmartePDSService.RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlStatus args = e.Result;
                if (args != null && args.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    isBusy = false;
                    Common.commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    Common.commonStatic.MessageBoxError(args.objdbmlStatus.Status);
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Order matters: the card is stored, then rights for its current workflow load through a
        /// blocking call, then SetSearchRationCard applies them to attachments and inspection.
        /// </summary>
        private void RationCardGetByRationCardIdCompleted(object sender, Common.SmartePDSService.RationCardGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlRationCard args = e.Result;
                if (args != null && args.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlRationCard = args;
                    if (objreturndbmlRationCard.objdbmlWorkFlowActivityView != null)
                    {
                        // Buttons are first set for the card's current workflow, then refined by
                        // SetSearchRationCard according to owner and status.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        Common.SmartePDSService.returndbmlBPWFElementLinkView objReturndbmlBPWFElementLinkView =
                            Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objReturndbmlBPWFElementLinkView != null && objReturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objReturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            Common.commonStatic.MessageBoxError(objReturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }
                    SetSearchRationCard();
                }
                else
                {
                    Common.commonStatic.MessageBoxError(args.objdbmlStatus.Status);
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// On success, the server's activity rows replace the current list, and the follow-up
        /// depends on strSubmitOperation. An operation without a case here, such as "accept",
        /// changes nothing more.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, Common.SmartePDSService.WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlWorkFlowActivity args = e.Result;
                if (args != null && args.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = args.objdbmlWorkFlowActivity;
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        string operation = strSubmitOperation.ToLower();
                        switch (operation)
                        {
                            // After a submit, the window closes, every section locks, and the
                            // workflow control shows the new step from the returned first row.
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
                                objucFICInspection.IsEnabledEdit =false;
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId,   
                                    objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, 
                                    objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;
                                Common.commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                break;
                            // The button state follows whether the new status is hold, then access
                            // is recomputed.
                            case "changestatus": 
                                ShowChangeStatusWindow(false);
                                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetHoldStatus())
                                {
                                    objucButtonControl.EnableDisableActions("holdchangestatus");
                                }
                                else
                                {
                                    objucButtonControl.EnableDisableActions("activechangestatus");
                                }
                                SetRightsAfterChangeStatus();
                                isBusy = false;
                                Common.commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                                break;
                            // After a release, the workflow control shows the returned state, and
                            // SetRightsAfterChangeStatus locks the sections if the current user no
                            // longer owns the activity.
                            case "release":
                                objucButtonControl.EnableDisableActions("release");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId,
                                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                SetRightsAfterChangeStatus();
                                isBusy = false;
                                Common.commonStatic.MessageBoxInformation("Application Released Successfully!");
                                break;
                        }
                    }
                }
                else
                {
                    Common.commonStatic.MessageBoxError(args.objdbmlStatus.Status);
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }   
        }
        /// <summary>
        /// Handles the accept edit: it stores the returned activity list, sets the "accept" button
        /// state, and recomputes access when rows came back.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, Common.SmartePDSService.WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlWorkFlowActivity args = e.Result;
                if (args != null && args.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = args.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, 
                            objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId,
                            objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId,
                            objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                    }
                    isBusy = false;
                    Common.commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    Common.commonStatic.MessageBoxError(args.objdbmlStatus.Status);
                }
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        /// <summary>
        /// Stores the process's workflows, then loads buttons and rights for the lowest-sequence
        /// workflow. Afterwards it starts loading a card id still pending from navigation.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, Common.SmartePDSService.WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;
                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Example: sequences 2, 5 and 7 select the workflow with sequence 2.
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow =>
                            lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        Common.SmartePDSService.returndbmlBPWFElementLinkView objReturndbmlBPWFElementLinkView =
                            Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
                        if (objReturndbmlBPWFElementLinkView != null && objReturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objReturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            // The same rights list fills both the current and the add lists, so
                            // add checks use the first workflow's rights even after a card has
                            // been loaded.
                            objdbmlBPWFElementLinkViewForAdd = objReturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            Common.commonStatic.MessageBoxError(objReturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }
                    }
                    // Busy is cleared, then raised again when a pending card id starts a new load;
                    // the id is reset so it loads once.
                    isBusy = false;
                    if (intNavRationCardId > 0)
                    {
                        isBusy = true;
                        AgentFIC.RationCardGetByRationCardId(intNavRationCardId, new EventHandler<Common.SmartePDSService.RationCardGetByRationCardIdCompletedEventArgs>
                        (RationCardGetByRationCardIdCompleted));
                        intNavRationCardId = 0;
                    }
                }
                else
                {
                    isBusy = false;
                    Common.commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }
            }
            catch (Exception exc)
            {
                isBusy = false;
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
            finally
            {
            }
        }
        #endregion
        #region "IConfirmNavigationRequest and INavigationAware Members"
        /// <summary>
        /// Exposed for the view's interaction trigger, which shows the confirmation raised in
        /// ConfirmNavigationRequest.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return this.navigationInteractionRequest;
            }
        }
        /// <summary>
        /// False by default, and nothing in this class sets it, so navigation away continues
        /// without a prompt unless a binding sets it true.
        /// </summary>
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                this.RaisePropertyChanged(() => this.ConfirmNavigation);
            }
        }
        bool _confirmNavigation = false;
        /// <summary>
        /// Continues at once when confirmation is off. Otherwise it asks the view and passes the
        /// user's answer to Prism's callback.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {
                this.navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" }, c => { continuationCallback(c.Confirmed); });
            }
        }
        /// <summary>
        /// The existing view is reused when the requested BusinessProcessId equals CurrentItem's. A
        /// missing parameter converts to 0 and matches only an item with id 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool blnreturn = false;
            string BusinessProcessId = navigationContext.Parameters["BusinessProcessId"];
            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(BusinessProcessId))
            {
                blnreturn = true;
            }
            return blnreturn;
        }
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {   
        }
        /// <summary>
        /// Reads BusinessProcessId and DocId, finds the process entry, builds the title and
        /// commands, and loads the card when the track control is already present.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                int intId;
                // A non-numeric id leaves intId at 0, which becomes the business process id.
                int.TryParse(id, out intId);
                intBusinessProcessId = intId;
                // DocId becomes the pending card id; an empty or missing DocId gives 0, meaning no
                // card to load.
                intNavRationCardId = (string.IsNullOrEmpty(navigationContext.Parameters["DocId"])) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                // The lookup uses the global business process list; the lines below read
                // CurrentItem without a null check.
                CurrentItem = Common.commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                // Title rules: both titles give "Hindi / English"; only one gives that one;
                // neither gives BusinessProcessName.
                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi)) ? Convert.ToString(CurrentItem.ViewTitleHindi) :
                        (!string.IsNullOrEmpty(CurrentItem.ViewTitle)) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }
                RaisePropertyChanged("CurrentItem");
                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands
                // On a reused view the track control is already captured, so the card loads here.
                // On a first visit, the track control's capture loads the workflows and then the
                // card.
                if (objucTrack != null && intNavRationCardId > 0)
                {
                    isBusy = true;
                    AgentFIC.RationCardGetByRationCardId(intNavRationCardId, new EventHandler<Common.SmartePDSService.RationCardGetByRationCardIdCompletedEventArgs>
                    (RationCardGetByRationCardIdCompleted));
                    intNavRationCardId = 0;
                }
            }
        }
        #endregion
        #region "InitializeCommands"
        /// <summary>
        /// Creates new command objects on every navigation, replacing the earlier ones. The capture
        /// commands are recreated too, but the controls already kept stay stored because their
        /// handlers check for null.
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
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducPresentAddress = new RelayCommand<object>(oncmducPresentAddress);
                cmducPermanentAddress = new RelayCommand<object>(oncmducPermanentAddress);
                cmducOldAddress = new RelayCommand<object>(oncmducOldAddress);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmdMouseDoubleClickHOF = new DelegateCommand<object>(oncmdMouseDoubleClickHOF);
                cmdGDLoadHOFSearch = new RelayCommand<System.Windows.RoutedEventArgs>(oncmdGDLoadHOFSearch);
                cmducSubmitWindow = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);
                cmducChangeStatusWindow = new RelayCommand<System.Windows.RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdRCTabItemChanged = new RelayCommand<DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
                cmdCheckedPresentToPermanent = new DelegateCommand<object>(oncmdCheckedPresentToPermanent);
                cmdCheckedPresentToPrevious = new DelegateCommand<object>(oncmdCheckedPresentToPrevious);
                cmdCheckedPermanenetToPrevious = new DelegateCommand<object>(oncmdCheckedPermanenetToPrevious);
                cmducTrack = new RelayCommand<object>(oncmducTrack);
                cmducRationCard = new RelayCommand<object>(oncmducRationCard);
                cmducFICInspection = new RelayCommand<object>(oncmducFICInspection);
            }
            catch (Exception exc)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, exc.Message.ToString());
            }
        }
        #endregion
    }
}
