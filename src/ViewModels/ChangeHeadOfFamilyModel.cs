/*
 * Runs a screen that takes an existing ration card record, lets the user make a different member
 * the HOF-self relation and give a reason, and saves the result as a new card record linked to the
 * original. It then moves the saved record through a staged workflow. A card enters add mode from
 * the active-card search window, by grid double-click, card number, old card number or smart card.
 * Loading a record by id goes through RationCardComponentGetByRationCardIdCompleted and
 * SetSearchRationCard, which set rights from the first workflow activity row. Workflow actions
 * post activity rows through AgentCommon, and strSubmitOperation tells the shared completion
 * handler which follow-up to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using FICModule.Services;
using Common.CustomControls;
using DevExpress.Xpf.Grid;
using Common;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using FICModule.ChildWindow;
using DevExpress.Xpf.Core.Commands;
using System.Windows;
using Common.SmartePDSService;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Core;
using System.Windows.Controls;
using System.Reflection;
using System.ComponentModel;

using Microsoft.Practices.Prism.Modularity;



namespace FICModule.ViewModels
{
    /// <summary>
    /// Implements Prism's IConfirmNavigationRequest, so leaving the view can be gated on
    /// ConfirmNavigation, and INavigationAware, so the BusinessProcessId and DocId navigation
    /// parameters set the screen up. RaisePropertyChanged and CurrentItem come from the VMbase base
    /// class. The child controls hand themselves to this view model through their Loaded commands.
    /// Most methods call into those control references and into the workflow stage list without
    /// checking them, so they expect the view to have loaded them first.
    /// </summary>
    public class ChangeHeadOfFamilyModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {

        #region Global Variables

        /// <summary>
        /// The three service agents divide the work by call site. Agent handles workflow stages,
        /// element rights, master lists, SMS logs and the server date. AgentFIC handles card loads,
        /// saves and deletes, and AgentCommon posts workflow activity rows. Some calls return their
        /// result directly and block the caller, while others take a completion callback that runs
        /// later.
        /// </summary>
        private Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        private Common.ServiceAgent.FICWCFAgent.FICWCFagent AgentFIC = new Common.ServiceAgent.FICWCFAgent.FICWCFagent();
        private Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();

        /// <summary>
        /// Card id taken from the DocId navigation parameter. A value above 0 makes the screen load
        /// that record instead of opening the active-card search on page load.
        /// GetRCDaetilForDashBoard resets it to 0 after use, so the record is fetched once per
        /// navigation.
        /// </summary>
        private int intNavAckNo = 0;
        /// <summary>
        /// Sequence and type property of the workflow stage the current activity row sits in.
        /// oncmdSubmit fills both before it sets ActionId, because the ActionId setter runs
        /// BindWorkFlow, which picks target stages relative to intWFSequence.
        /// </summary>
        private int intWFSequence;
        private int intWFTypeId;
        /// <summary>
        /// Mode flags. The three card lookups set IsAddHeader when they start a new change record,
        /// and oncmdEdit sets IsEditHeader. DisableControl clears both. oncmdSave, oncmdCancel, the
        /// reason radio setters and the proposed-member handler all branch on them.
        /// </summary>
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;
        /// <summary>
        /// Latch that lets LoadPreRequiredData run once, on the first card shown by either a lookup
        /// or a load by id.
        /// </summary>
        private bool IsLoadPreData = true;
        private int intbankId = 0 ;
        /// <summary>
        /// Business process id, set from the BusinessProcessId navigation parameter in
        /// OnNavigatedTo. It is passed to the service and child-control calls, and the rights
        /// checks compare it with GetChangeOfHOFBPId.
        /// </summary>
        private int intBusinessProcessId;
        /// <summary>
        /// SMS title of the current business process, looked up in OnNavigatedTo and inserted into
        /// the texts that SMSInsert builds.
        /// </summary>
        private string strSMSTitle;
        /// <summary>
        /// Names the workflow action in flight: "accept", "release", "submit" or "changestatus".
        /// WorkFlowActivityInsertCompleted switches on it to choose the dialog to close, the button
        /// state and the message. Accept goes through WorkFlowActivityEditCompleted instead and is
        /// not switched on.
        /// </summary>
        private string strSubmitOperation = string.Empty;
        /// <summary>
        /// Raised by ConfirmNavigationRequest to ask the view whether to leave. It is created in
        /// the constructor and exposed through NavigationInteractionRequest.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;

        /// <summary>
        /// Child windows and user controls captured from their Loaded events by the cmduc... and
        /// cmd...Load handlers. Each stays null until the view raises its event, and the capture
        /// handlers keep the first instance they receive.
        /// </summary>
        cwActiveRationCardSearchView objcwActiveRationCardSearchView;
        cwRationCardSearchView objcwRationCardSearchView;
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;
        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        ucMember objucMember;
        ucRationCardDetail objucRationCardDetail;
        ucAttachment objucAttachment;
        ucMemberAttachment objucMemberAttachment;
        ucMemberPhoto objucMemberPhoto;
        ucTrack objucTrack;
        /// <summary>
        /// Card bundle last loaded from the service: component view, header, self view, members and
        /// activity rows. In add mode it holds the source card, whose RationCardId becomes the new
        /// record's LinkId. After a load by id it holds the record being worked on, and SMSInsert
        /// takes the applicant's name, mobile and application date from it.
        /// </summary>
        returndbmlRationCardComponent objreturndbmlRationCardComponent;

        ucReportViewerView objucReportViewerView;

        /// <summary>
        /// SMS template result kept by SMSLogGetByBPIdDocIdSMSNoCompleted for SMSInsert to fill in
        /// and log.
        /// </summary>
        returndbmlSMS objreturndbmlSMS;
        returndbmlEmployee objreturndbmlEmployee;

        /// <summary>
        /// Workflow stage row of the loaded record, found in SetSearchRationCard. Its PropertyId
        /// decides whether card printing and member editing are opened.
        /// </summary>
        dbmlWorkFlow objdbmlWorkFlowTemp = new dbmlWorkFlow();

        /// <summary>
        /// Element rights for two stages. objdbmlBPWFElementLinkView holds the current stage's
        /// rights and is replaced after each load and workflow action.
        /// objdbmlBPWFElementLinkViewForAdd holds the first stage's rights and is set in
        /// WorkFlowGetByBPIdCompleted. IsCardRightsForAdd reads the second, so add rights do not
        /// depend on the record shown.
        /// </summary>
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        /// <summary>
        /// All workflow stages of the business process, loaded by WorkFlowGetByBPIdCompleted, with
        /// stage order given by Sequence. Submit, BindWorkFlow, SendSMSSubmitDoc,
        /// SetSearchRationCard and SetRightsAfterChangeStatus look up the current stage here by
        /// WorkFlowId.
        /// </summary>
        ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        /// <summary>
        /// Workflow activity rows of the shown record as the service returned them. The first row
        /// is read as the record's current state (stage, status and assigned user), and the
        /// workflow actions build their new rows from copies of it.
        /// </summary>
        ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        /// <summary>
        /// objdbmlMemberDetail is the editable member list: the proposed HOF is chosen from it, and
        /// it is sent on save. objdbmlMemberDetailViewlist is a second copy of the same members,
        /// trimmed and restored together with the first. The two Global lists are snapshots taken
        /// when a card is shown, and the radio setters copy them back.
        /// </summary>
        ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        ObservableCollection<dbmlMemberDetailView> _objGlobaldbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
        ObservableCollection<dbmlProperties> _objdbmlProperties = new ObservableCollection<dbmlProperties>();
        ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetailViewlist = new ObservableCollection<dbmlMemberDetailView>();
        ObservableCollection<dbmlMemberDetailView> _objGlobaldbmlMemberDetailViewlist = new ObservableCollection<dbmlMemberDetailView>();
        /// <summary>
        /// Relation-type master list, filled by MastersCollectionGetByBusinessProcessIdCompleted
        /// from the lookup that InitializeCommands starts.
        /// </summary>
        ObservableCollection<dbmlMastersCollection> _objdbmlMastersCollectionRelation = new ObservableCollection<dbmlMastersCollection>();


        /// <summary>
        /// rowRCHeader carries the reason option and remark bound to the screen.
        /// rowRationCardSelfView is the card whose details SetValueRationCard copies into the
        /// record being saved. rowMemberDetail is the member shown in detail and is filled in place
        /// by objFocusedMemberDetail.
        /// </summary>
        dbmlRCHeader _rowRCHeader = new dbmlRCHeader();
        dbmlRationCardSelfView _rowRationCardSelfView = new dbmlRationCardSelfView();
        dbmlMemberDetailView _rowMemberDetail = new dbmlMemberDetailView();

        dbmlMemberDetailView _objFocusedMemberDetail = new dbmlMemberDetailView();
        ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
        /// <summary>
        /// Status choices offered in the submit and change-status dialogs. oncmdSubmit and
        /// oncmdChangeStatus replace the list before opening their dialog.
        /// </summary>
        List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();

        bool _isBusy;

        DevExpress.Xpf.Grid.GridControl _Propgrd = new DevExpress.Xpf.Grid.GridControl();

        string _ViewTitle = "";
        DateTime? _AppDate = null;
        /// <summary>
        /// Date format read from the client security info when the view model is created.
        /// </summary>
        string _dateFormat = SecurityInfoClient.DateFormat;
        int? _AckNo = null;

        /// <summary>
        /// MemberDetailId of the proposed HOF. A value of 0 or null means none has been chosen,
        /// which CheckValidate rejects. Cards shown by id start with the member who holds the
        /// HOF-self relation, and the reason setters reset it to 0 in add mode.
        /// </summary>
        int? _intRelationHOF = 0;

        bool _IsEnabledRCTab = true;
        bool _IsEnabledAttachmentTab = true;
        bool _IsEnabledTrackTab = true;

        /// <summary>
        /// Flags bound to the view: radio buttons, remark box, main editing area and grid editing.
        /// DisableControl turns off the enabling flags but leaves RadbtnDeath and RadbtnOther as
        /// they are.
        /// </summary>
        bool _EnableControlbtnRadio = false;
        bool _EnableControlRemark = false;
        bool _EnabledControl = false;
        bool _RadbtnDeath = false;
        bool _RadbtnOther = false;
        bool _AllowEditing = false;

        /// <summary>
        /// Status chosen in the submit dialog. Its setter rebuilds the target stage list through
        /// BindWorkFlow.
        /// </summary>
        int? _ActionId;

        /// <summary>
        /// Target stage for a submit. BindWorkFlow fills it for forward, approve and reject, and
        /// clears it for revert so the user must choose.
        /// </summary>
        int? _WorkFlowId;

        string _Remark = string.Empty;

        /// <summary>
        /// True while revert is the chosen action, the one case in which the user picks the target
        /// stage. BindWorkFlow sets it false before deciding.
        /// </summary>
        bool _EnabledWF = false;

        /// <summary>
        /// Status and remark entered in the change-status dialog and stamped onto the activity row
        /// by oncmdDocStatusChange.
        /// </summary>
        int? _HoldActionId;

        string _HoldRemark = string.Empty;


        #endregion

        /// <summary>
        /// Builds only the navigation confirmation request. The commands are created in
        /// InitializeCommands, which OnNavigatedTo calls, so the command properties stay null until
        /// the first navigation to this view.
        /// </summary>
        public ChangeHeadOfFamilyModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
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

        #region Properties

        /// <summary>
        /// These collection properties raise no change notification when they are replaced, so a
        /// binding to one of them does not see a new collection, such as the activity rows swapped
        /// in after a workflow call.
        /// </summary>
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView { get { return _objdbmlBPWFElementLinkView; } set { _objdbmlBPWFElementLinkView = value; } }
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd { get { return _objdbmlBPWFElementLinkViewForAdd; } set { _objdbmlBPWFElementLinkViewForAdd = value; } }

        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow { get { return _objdbmlWorkFlow; } set { _objdbmlWorkFlow = value; } }


        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView { get { return _objdbmlWorkFlowActivityView; } set { _objdbmlWorkFlowActivityView = value; } }

        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader { get { return _objdbmlRCHeader; } set { _objdbmlRCHeader = value; } }

        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetail { get { return _objdbmlMemberDetail; } set { _objdbmlMemberDetail = value; RaisePropertyChanged("objdbmlMemberDetail"); } }
        public ObservableCollection<dbmlMemberDetailView> objGlobaldbmlMemberDetail { get { return _objGlobaldbmlMemberDetail; } set { _objGlobaldbmlMemberDetail = value; } }
        public ObservableCollection<dbmlProperties> listProperties { get { return _objdbmlProperties; } set { _objdbmlProperties = value; } }
        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailViewlist { get { return _objdbmlMemberDetailViewlist; } set { _objdbmlMemberDetailViewlist = value; RaisePropertyChanged("objdbmlMemberDetailViewlist"); } }
        public ObservableCollection<dbmlMemberDetailView> objGlobaldbmlMemberDetailViewlist { get { return _objGlobaldbmlMemberDetailViewlist; } set { _objGlobaldbmlMemberDetailViewlist = value; } }
        public ObservableCollection<dbmlMastersCollection> objMastersCollectionRelationType { get { return _objdbmlMastersCollectionRelation; } set { _objdbmlMastersCollectionRelation = value; RaisePropertyChanged("objMastersCollectionRelationType"); } }

        public dbmlRCHeader rowRCHeader { get { return _rowRCHeader; } set { _rowRCHeader = value; RaisePropertyChanged("rowRCHeader"); } }
        public dbmlRationCardSelfView rowRationCardSelfView { get { return _rowRationCardSelfView; } set { _rowRationCardSelfView = value; } }
        public dbmlMemberDetailView rowMemberDetail { get { return _rowMemberDetail; } set { _rowMemberDetail = value; RaisePropertyChanged("rowMemberDetail"); } }
        /// <summary>
        /// Copies the focused member into the existing rowMemberDetail object, so rowMemberDetail
        /// itself is not reassigned. When that member has a UniqueMemberId, the photo control then
        /// loads the member's photo, which requires objucMemberPhoto to be captured already.
        /// Focusing nothing replaces rowMemberDetail with an empty row.
        /// </summary>
        public dbmlMemberDetailView objFocusedMemberDetail
        {
            get { return _objFocusedMemberDetail; }
            set
            {
                _objFocusedMemberDetail = value;
                if (_objFocusedMemberDetail != null)
                {
                    GeneralColl<dbmlMemberDetailView>.CopyObject(_objFocusedMemberDetail, rowMemberDetail);

                    if (_rowMemberDetail != null && _rowMemberDetail.UniqueMemberId != null)
                    {
                        objucMemberPhoto.LoadData(_rowMemberDetail.UniqueMemberId.Value);
                    }

                }
                else
                    rowMemberDetail = new dbmlMemberDetailView();

                RaisePropertyChanged("objFocusedMemberDetail");
            }
        }


        /// <summary>
        /// Stages offered as submit targets. BindWorkFlow rebuilds the list each time ActionId
        /// changes.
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

        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set
            {
                _lstActivityStatus = value;
                RaisePropertyChanged("lstActivityStatus");
            }
        }

        GridControl propGrd
        {
            get { return _Propgrd; }
            set { _Propgrd = value; }
        }

        public bool isBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged("isBusy");
            }
        }

        public string ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; RaisePropertyChanged("ViewTitle"); }
        }

        public DateTime? AppDate
        {
            get { return _AppDate; }
            set { _AppDate = value; RaisePropertyChanged("AppDate"); }
        }

        public string dateFormat { get { return _dateFormat; } set { _dateFormat = value; RaisePropertyChanged("dateFormat"); } }

        public int? AckNo { get { return _AckNo; } set { _AckNo = value; RaisePropertyChanged("AckNo"); } }

        public int? intRelationHOF { get { return _intRelationHOF; } set { _intRelationHOF = value; RaisePropertyChanged("intRelationHOF"); } }

        public bool IsEnabledRCTab { get { return _IsEnabledRCTab; } set { _IsEnabledRCTab = value; RaisePropertyChanged("IsEnabledRCTab"); } }
        public bool IsEnabledAttachmentTab { get { return _IsEnabledAttachmentTab; } set { _IsEnabledAttachmentTab = value; RaisePropertyChanged("IsEnabledAttachmentTab"); } }
        public bool IsEnabledTrackTab { get { return _IsEnabledTrackTab; } set { _IsEnabledTrackTab = value; RaisePropertyChanged("IsEnabledTrackTab"); } }

        public bool EnableControlbtnRadio { get { return _EnableControlbtnRadio; } set { _EnableControlbtnRadio = value; RaisePropertyChanged("EnableControlbtnRadio"); } }

        public bool EnableControlRemark { get { return _EnableControlRemark; } set { _EnableControlRemark = value; RaisePropertyChanged("EnableControlRemark"); } }

        public bool EnabledControl { get { return _EnabledControl; } set { _EnabledControl = value; RaisePropertyChanged("EnabledControl"); } }

        /// <summary>
        /// Turning this on does something only once the reason list has loaded and contains
        /// PropertyId 198, the value SetValueRCHeader stores for this reason. It then clears and
        /// locks the remark. In add mode it also restores both member lists from the snapshots and
        /// removes the member who holds the HOF-self relation, so that member cannot be proposed.
        /// Example: members A (HOF self), B and C become B and C, and intRelationHOF returns to 0.
        /// Turning it off only raises the change.
        /// </summary>
        public bool RadbtnDeath
        {
            get { return _RadbtnDeath; }
            set
            {
                _RadbtnDeath = value;
                RaisePropertyChanged("RadbtnDeath");
                if (RadbtnDeath)
                {
                    if (listProperties != null && listProperties.Count > 0)
                    {
                        if ((listProperties.Where(a => a.PropertyId == 198)).ToList().Count > 0)
                        {
                            rowRCHeader.Remark = "";
                            EnableControlRemark = false;

                            if (IsAddHeader)
                            {
                                // The lists are restored first so that switching back and forth
                                // between reasons starts from the members as loaded and not from
                                // an already trimmed list.
                                GeneralColl<dbmlMemberDetailView>.CopyCollection(objGlobaldbmlMemberDetail, objdbmlMemberDetail);
                                GeneralColl<dbmlMemberDetailView>.CopyCollection(objGlobaldbmlMemberDetailViewlist, objdbmlMemberDetailViewlist);

                                intRelationHOF = 0;
                                // If no member has the HOF-self relation, FirstOrDefault gives
                                // null and Remove finds nothing to take out.
                                objdbmlMemberDetail.Remove(objdbmlMemberDetail.FirstOrDefault(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()));
                                objdbmlMemberDetailViewlist.Remove(objdbmlMemberDetailViewlist.FirstOrDefault(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()));
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Turning this on enables the remark box when PropertyId 199 is among the loaded reasons;
        /// SetValueRCHeader stores 199 whenever RadbtnDeath is off. In add mode it clears the
        /// proposed HOF and restores the full member lists, so a member removed by RadbtnDeath is
        /// offered again. Nothing happens before listProperties has loaded with at least one entry.
        /// </summary>
        public bool RadbtnOther
        {
            get { return _RadbtnOther; }
            set
            {
                _RadbtnOther = value;
                RaisePropertyChanged("RadbtnOther");
                if (RadbtnOther)
                {
                    if (listProperties != null && listProperties.Count > 0)
                    {
                        if ((listProperties.Where(a => a.PropertyId == 199)).ToList().Count > 0)
                        {
                            EnableControlRemark = true;
                        }

                        if (IsAddHeader)
                        {
                            intRelationHOF = 0;
                            GeneralColl<dbmlMemberDetailView>.CopyCollection(objGlobaldbmlMemberDetail, objdbmlMemberDetail);
                            GeneralColl<dbmlMemberDetailView>.CopyCollection(objGlobaldbmlMemberDetailViewlist, objdbmlMemberDetailViewlist);
                        }
                    }
                }
            }
        }

        public bool AllowEditing { get { return _AllowEditing; } set { _AllowEditing = value; RaisePropertyChanged("AllowEditing"); } }

        /// <summary>
        /// The setter runs BindWorkFlow before raising the change, so dbmlLstWorkFlow and
        /// WorkFlowId already match the new action when the view reacts. BindWorkFlow reads
        /// intWFSequence and the current activity rows, so both must be set before ActionId.
        /// </summary>
        public int? ActionId { get { return _ActionId; } set { _ActionId = value; BindWorkFlow(); RaisePropertyChanged("ActionId"); } }

        public int? WorkFlowId { get { return _WorkFlowId; } set { _WorkFlowId = value; RaisePropertyChanged("WorkFlowId"); } }

        public string Remark { get { return _Remark; } set { _Remark = value; RaisePropertyChanged("Remark"); } }

        public bool EnabledWF { get { return _EnabledWF; } set { _EnabledWF = value; RaisePropertyChanged("EnabledWF"); } }

        public int? HoldActionId { get { return _HoldActionId; } set { _HoldActionId = value; RaisePropertyChanged("HoldActionId"); } }

        public string HoldRemark { get { return _HoldRemark; } set { _HoldRemark = value; RaisePropertyChanged("HoldRemark"); } }

        #endregion


        #region cwHOFSearch


        /// <summary>
        /// All of these are assigned in InitializeCommands. The action commands run the on...
        /// handlers below, and the RoutedEventArgs and object commands deliver child controls from
        /// the view's Loaded events.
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

        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }

        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }

        public ICommand cmdMouseDoubleClickHOF { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }

        public ICommand cmdSubmitDoc { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }

        public ICommand cmdDocStatusChange { get; private set; }

        /// <summary>
        /// Starts a new change record. If the first stage grants add rights, it switches off card
        /// printing, clears the member photo and opens the active-card search window; otherwise it
        /// does nothing. Add mode itself begins only when a card is picked in that window, in
        /// RationCardGetbyManualRCNo, RationCardGetbyOldRCNo or RationCardGetbySmartcardNo.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    IsEnablebtnPrintRC = false;
                    objucMember.ClearMemberPhoto();
                    ShowActiveRCSearchWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

          
        }

        /// <summary>
        /// Puts a loaded record into edit mode when the current stage grants the change tab.
        /// DisableControl runs first because it clears both mode flags, which are then set for
        /// edit. The reason radio buttons stay locked, and SetHOFChangeReason only shows the stored
        /// reason. IsAddHeader is already false, so the radio setters it triggers leave the member
        /// lists alone, although RadbtnDeath still clears the remark.
        /// </summary>
        private void oncmdEdit(object obj)
        {
            try
            {
                if (IsCardChangeHOFTabRights())
                {
                    DisableControl();
                    EnableControlbtnRadio = false;
                    EnabledControl = true;
                    IsAddHeader = false;
                    IsEditHeader = true;
                    IsEnablebtnPrintACK = false;

                    SetHOFChangeReason();
                    AllowEditing = true;
                    
                    objucButtonControl.EnableDisableActions("edit");

                    // Sends "ADD" under the "UserViewFocus" token through the MvvmLight messenger,
                    // the same message the card lookups send when they enter add mode.
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("ADD", "UserViewFocus");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

 
        }

        /// <summary>
        /// Deletes the shown record by its acknowledgement number after the user confirms. The call
        /// is asynchronous: isBusy stays on until RationCardDeleteCompleted runs, and the screen is
        /// cleared there only if the service reports StatusId 1.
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
        /// Validates the screen, builds the card bundle and, after the user confirms, sends it with
        /// a blocking call: DuplicateRationCardInsert in add mode or DuplicateRationCardEdit in
        /// edit mode. On StatusId 1 the saved record is reloaded by its returned key through
        /// RationCardComponentGetByRationCardIdCompleted, which redraws the screen and rights. The
        /// success message appears before that reload finishes. The bundle is built before the
        /// prompt, so declining still leaves the card detail control's rows changed.
        /// </summary>
        private void oncmdSave(object obj)
        {
            try
            {
                if (CheckValidate())
                {
                    returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
                    ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                    ObservableCollection<dbmlRCHeader> objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                    ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                    // Order matters here. SetValueRCHeader assigns this.objdbmlRCHeader, which is
                    // read further down, and SetValueRationCard reads the applicant names from the
                    // member in objdbmlMemberDetail who holds the HOF-self relation.
                    SetValueRCHeader();
                    SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());

                    objdbmlRationCardSelfView.Add(objucRationCardDetail.rowRationCard);

                    objreturndbmlRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;

                    // The view model's own member list object goes into the bundle, carrying the
                    // relations and SrNo values set by oncmdEditValueChangedHOF.
                    objdbmlMemberDetailView = objdbmlMemberDetail;
                    objreturndbmlRationCard.objdbmlMemberDetailView = objdbmlMemberDetailView;

                    // The this. qualifier is needed because the local objdbmlRCHeader declared
                    // above has the same name; the header sent is the one SetValueRCHeader built.
                    objreturndbmlRationCard.objdbmlRCHeader = this.objdbmlRCHeader;

                    if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                    {
                        if (IsAddHeader)
                        {
                            isBusy = true;
                            // The add branch puts no activity rows on the bundle; only the edit
                            // branch below adds one.
                            returndbmlRationCard objreturndbmlRationCardTemp = AgentFIC.DuplicateRationCardInsert(objreturndbmlRationCard);

                            if (objreturndbmlRationCardTemp != null && objreturndbmlRationCardTemp.objdbmlStatus.StatusId == 1)
                            {
                                // PKTableId is the key of the newly saved record, and the reload
                                // below uses it so the screen shows the saved state and its
                                // workflow.
                                int intRationCardId = objreturndbmlRationCardTemp.objdbmlPKTable.PKTableId;


                                objucButtonControl.EnableDisableActions("save");

                                AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                commonStatic.MessageBoxInformation("Data Saved Successfully!");
                            }
                            else
                            {
                                isBusy = false;
                                commonStatic.MessageBoxError(objreturndbmlRationCardTemp.objdbmlStatus.Status);
                            }
                        }
                        else if (IsEditHeader)
                        {
                            // A copy of the view model's first activity row is stamped below as
                            // the edit activity, so the screen's own row stays as loaded.
                            var rowEdit = new dbmlWorkFlowActivityView();
                            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), rowEdit);
                            objdbmlWorkFlowActivityView.Add(rowEdit);

                            // The copied row becomes a new row: ids are set to 0 and it is marked
                            // as the edit activity, active, for the current office and user.
                            objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                            objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                            objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                            objdbmlWorkFlowActivityView.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                            objreturndbmlRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;

                            isBusy = true;
                            returndbmlRationCard objreturndbmlRationCardTemp = AgentFIC.DuplicateRationCardEdit(objreturndbmlRationCard);

                            if (objreturndbmlRationCardTemp != null && objreturndbmlRationCardTemp.objdbmlStatus.StatusId == 1)
                            {
                                int intRationCardId = objreturndbmlRationCardTemp.objdbmlPKTable.PKTableId;
                                objucButtonControl.EnableDisableActions("save");

                                AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                commonStatic.MessageBoxInformation("Data Saved Successfully!");
                            }
                            else
                            {
                                isBusy = false;
                                commonStatic.MessageBoxError(objreturndbmlRationCardTemp.objdbmlStatus.Status);
                            }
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
        /// Opens the record search dialog for this business process. A double-click there loads the
        /// chosen record through oncmdMouseDoubleClickHOF.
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
        /// Cancel has two branches. In add mode it clears the screen, resets both reasons and sets
        /// the add-cancel button state. In edit mode it reloads the record from the service to drop
        /// the edits. DisableControl in the add branch clears IsEditHeader, so at most one branch
        /// runs per call.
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
                    // Both reason buttons are set to false after DisableControl has ended add
                    // mode, and their setters act only on true, so the member lists are not
                    // touched.
                    RadbtnDeath = false;
                    RadbtnOther = false;

                    objucButtonControl.EnableDisableActions("addcancel");
                }
                if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    RadbtnDeath = false;
                    RadbtnOther = false;
                    DisableControl();
             
                    IsEnablebtnPrintACK = true;

                    // Reloads the record by the Set1RCId of the header last loaded. The load
                    // callback then restores the fields, the member lists and the rights for the
                    // record's current stage.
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
        /// Accept and release both start from copies of the first activity row. Accept applies when
        /// the row is pending or revert-pending with no assigned user (UserId 0). It stamps the
        /// copy as accepted, open and assigned to the current user, and sends it as an edit.
        /// Release applies when the row is open and assigned to the current user. It posts two new
        /// rows: an inactive release row and an active pending row with UserId 0, returning the
        /// record to the unassigned pool. In any other state nothing happens.
        /// </summary>
        private void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (this.objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewSubmit = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewPending = new dbmlWorkFlowActivityView();

                    // Two copies are made so the view model's own activity rows stay as loaded
                    // until the service returns the new ones.
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewSubmit);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewPending);

                    if ((this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetPendingStatus() || this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetRevertPendingStatus()) && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";

                            objdbmlWorkFlowActivityViewSubmit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewSubmit.ActivityPropId = CommonHardCodeFunctions.GetAcceptActivityId();
                            objdbmlWorkFlowActivityViewSubmit.StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus();
                            objdbmlWorkFlowActivityViewSubmit.Active = true;
                            objdbmlWorkFlowActivityViewSubmit.UserId = SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewSubmit);
                            
                            isBusy = true;
                            // Accept keeps the row's WorkFlowActivityId and goes through
                            // WorkFlowActivityEdit, so it updates the existing row rather than
                            // adding one; its result is handled in WorkFlowActivityEditCompleted.
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus() && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";

                            // Both release rows get WorkFlowActivityId and AuditId 0, so the
                            // service stores them as new rows instead of changing the current one.
                            objdbmlWorkFlowActivityViewSubmit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewSubmit.AuditId = 0;
                            objdbmlWorkFlowActivityViewSubmit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewSubmit.ActivityPropId = CommonHardCodeFunctions.GetReleaseActivityId();
                            objdbmlWorkFlowActivityViewSubmit.StatusPropertyId = CommonHardCodeFunctions.GetReleaseStatus();
                            objdbmlWorkFlowActivityViewSubmit.Active = false;
                            objdbmlWorkFlowActivityViewSubmit.UserId = SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityViewPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityViewPending.Active = true;
                            objdbmlWorkFlowActivityViewPending.UserId = 0;


                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewSubmit);
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewPending);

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
        /// Prepares the change-status dialog with the hold status list. It clears the old remark
        /// and preselects the first status before showing the dialog, and oncmdDocStatusChange
        /// sends the result.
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
        /// Prepares the submit dialog. The stage type of the current activity row decides the
        /// status list: create stages get the create list and must pass document, member and photo
        /// checks, approve and final stages get the approve list, and other stages get the default
        /// list. A failed check returns before the dialog opens.
        /// </summary>
        private void oncmdSubmit(object obj)
        {
            try
            {
                if (this.objdbmlWorkFlowActivityView != null)
                {
                    // These look up the current stage by the first activity row's WorkFlowId.
                    // intWFSequence is set here before ActionId below, because BindWorkFlow reads
                    // it.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().Sequence.Value;
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();

                        // With PortLoginTypePropId 106 and the first activity at ActivityPropId 1
                        // or 2, at least one attached document is required. The check is skipped
                        // when the attachment control or its document list is not set.
                        if (SecurityInfoClient.PortLoginTypePropId == 106)
                        {
                            if (this.objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 1 || this.objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId == 2)
                            {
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
                        if (objucMember.CheckValidateMember())
                        {

                            if (objucMemberPhoto.objdbmlPhoto != null)
                            {
                                // Yields the HOF-self relation id when some member has that
                                // relation, and 0 otherwise. With a photo object loaded and a
                                // HOF-self member present, a UniqueMemberId of 0 on the photo
                                // blocks the submit.
                                int pintRelationHOFMCId = Convert.ToInt32(objucMember.objdbmlMemberDetail.Where(Item => Item.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).Select(Item => Item.RelationHOFMCId).FirstOrDefault());
                                if (pintRelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                {
                                    int? intUniqueMemberId = objucMember.objucMemberPhoto.objdbmlPhoto.UniqueMemberId;
                                    if (objucMember.objucMemberPhoto.objdbmlPhoto.UniqueMemberId == 0)
                                    {
                                        commonStatic.MessageBoxInformation("Please Attach Photo");
                                        return;
                                    }
                                }
                            }

                        }
                        else
                        {
                            return;
                        }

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
                    // ActionId setter runs BindWorkFlow, which may fill WorkFlowId for the first
                    // status in the list.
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


        #region HOFWithNew

        /// <summary>
        /// Keeps the first record search window the view reports; later Loaded events are ignored.
        /// </summary>
        private void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwRationCardSearchView == null)
                objcwRationCardSearchView = (cwRationCardSearchView)obj.OriginalSource;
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
        /// Loads the record double-clicked in the search dialog. A click outside any row (handle
        /// int.MinValue) or with a negative focused handle is ignored. With blnDataService set,
        /// rows are thread-safe proxies, so the card id is read from OriginalRow as a data-service
        /// search row. Otherwise the focused row of grdRationCardApplicant is a
        /// dbmlRCHeaderSearchView. If no row is focused, the dialog stays open.
        /// </summary>
        private void oncmdMouseDoubleClickHOF(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj;
                    var focussedView = e.Source as TableView;
                    var rowHandle = focussedView.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != int.MinValue)
                    {
                        if (focussedView.FocusedRowHandle >= 0)
                        {
                            if (objcwRationCardSearchView.blnDataService)
                            {
                                var focusedRowObject = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)focussedView.FocusedRow;
                                var focusedRowObjectRow = focusedRowObject.OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderSearchView;

                                int intRationCardId = focusedRowObjectRow.Set1RCId.Value;
                                AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                ShowHOFSearchWindow(false);
                            }
                            else
                            {
                                dbmlRCHeaderSearchView objRowRCHeader = new dbmlRCHeaderSearchView();
                                objRowRCHeader = (dbmlRCHeaderSearchView)objcwRationCardSearchView.grdRationCardApplicant.GetFocusedRow();

                                if (objRowRCHeader != null)
                                {
                                    isBusy = true;
                                    int intRationCardId = objRowRCHeader.Set1RCId.Value;
                                    AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                    ShowHOFSearchWindow(false);
                                }
                                else
                                {
                                    ShowHOFSearchWindow(true);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure closes the dialog before the message, so it is not left open over
                // the error.
                ShowHOFSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region SubmitDoc

        /// <summary>
        /// Keeps the first submit window the view reports.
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
        /// Posts the submit chosen in the dialog. An action is required, and revert also requires a
        /// target stage. Depending on the action and the current stage, it builds either two rows
        /// (a closed submit row plus a pending row at the target stage) or a single active submit
        /// row that keeps the record where it is. It starts the SMS lookup, then posts the rows
        /// through WorkFlowActivityInsert.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    // For forward, approve and reject, BindWorkFlow has already filled WorkFlowId,
                    // so only revert needs this check.
                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    }
                    else
                    {
                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewSubmit = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityViewPending = new dbmlWorkFlowActivityView();

                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewSubmit);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityViewPending);

                        // Two rows are built for a revert, or for any non-reject action when the
                        // current stage is neither a card instruction stage nor the stage with the
                        // highest sequence. Example: stages with sequences 1, 2 and 3, a record at
                        // sequence 2 and forward chosen produce two rows, with the pending row at
                        // the sequence-3 stage picked by BindWorkFlow. At sequence 3 the same
                        // action produces one row.
                        if ((ActionId != CommonHardCodeFunctions.GetRejectStatus()
                             && objdbmlWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()
                             && this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence).Value).FirstOrDefault().WorkFlowId)
                            || ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {

                            // The submit row records what was done: it is a new inactive row with
                            // the chosen status and target stage (StatusWorkflowId), the current
                            // user and the remark.
                            objdbmlWorkFlowActivityViewSubmit.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewSubmit.AuditId = 0;
                            objdbmlWorkFlowActivityViewSubmit.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewSubmit.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityViewSubmit.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityViewSubmit.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityViewSubmit.Active = false;
                            objdbmlWorkFlowActivityViewSubmit.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewSubmit.Remark = Remark;

                            // The pending row moves the record to the target stage unassigned
                            // (UserId 0), so another user can accept it there. PriorUserId keeps
                            // who submitted it.
                            objdbmlWorkFlowActivityViewPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityViewPending.AuditId = 0;
                            objdbmlWorkFlowActivityViewPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityViewPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            objdbmlWorkFlowActivityViewPending.WorkFlowId = WorkFlowId.Value;
                            objdbmlWorkFlowActivityViewPending.StatusWorkflowId = WorkFlowId;

                            // A revert leaves the record as revert-pending instead of pending,
                            // which oncmdAccept also accepts.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objdbmlWorkFlowActivityViewPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objdbmlWorkFlowActivityViewPending.Active = true;
                            objdbmlWorkFlowActivityViewPending.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityViewPending.UserId = 0;
                            objdbmlWorkFlowActivityViewPending.Remark = Remark;

                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewSubmit);
                            objdbmlWorkFlowActivityView.Add(objdbmlWorkFlowActivityViewPending);
                        }
                        else
                        {
                            // In the one-row case the record stays at its current stage with the
                            // chosen status, and the row remains active for the current user.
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
                        // The SMS lookup starts before the activity insert is posted and does not
                        // wait for the insert's result.
                        SendSMSSubmitDoc();
                        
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

        #endregion

        #region DocStatusChange

        /// <summary>
        /// Keeps the first change-status window the view reports.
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
        /// Posts a status change chosen in the hold dialog. A non-blank remark is required.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // The local is set to the view model's own collection, so the first activity
                    // row is stamped in place rather than copied. It gets new-row ids, the
                    // change-status activity, the chosen hold status when one is set (otherwise it
                    // keeps its status), the current office and user, and the remark.
                    objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;

                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    if (HoldActionId != null && HoldActionId != 0)
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value;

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

        #endregion

        #region GridLoadedEvent

        public RelayCommand<object> cmdGrdLoaded { get; private set; }

        /// <summary>
        /// Stores the grid the view passes in; a value that is not a GridControl becomes null.
        /// </summary>
        private void oncmdGrdLoaded(object obj)
        {
            propGrd = obj as GridControl;
        }
        #endregion

        #region UserControl

        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }

        /// <summary>
        /// Keeps the first button control the view reports. Workflow results and rights are applied
        /// to the screen through its EnableDisableActions and EnableDisableActionsPageLoad calls.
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

        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }

        /// <summary>
        /// Keeps the first workflow control and shows the business process's stages in it.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null && objucWorkFlow == null)
            {
                objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            }
        }

        public RelayCommand<object> cmducMemberAttachment { get; private set; }

        private void oncmducMemberAttachment(object obj)
        {
            if (obj != null && objucMemberAttachment == null)
            {
                objucMemberAttachment = (ucMemberAttachment)obj;
            }
        }

        public RelayCommand<object> cmducAttachment { get; private set; }

        /// <summary>
        /// Keeps the first attachment control, sets its business process and loads its document
        /// list for that process.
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
        public RelayCommand<object> cmducMemberPhoto { get; private set; }

        private void oncmducMemberPhoto(object obj)
        {
            if (obj != null && objucMemberPhoto == null)
            {
                objucMemberPhoto = (ucMemberPhoto)obj;
            }
        }

        public RelayCommand<object> cmducMember { get; private set; }

        /// <summary>
        /// Keeps the first member control, hands it the business process id and starts its
        /// per-process setup call.
        /// </summary>
        private void oncmducMember(object obj)
        {
            if (obj != null && objucMember == null)
            {
                objucMember = (ucMember)obj;
                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.BPAddTypePropertyLinkViewGetByBPId(intBusinessProcessId);
            }
        }

        public RelayCommand<object> ucRationCardDetail { get; private set; }

        private void onucRationCardDetail(object obj)
        {
            if (obj != null && objucRationCardDetail == null)
            {
                objucRationCardDetail = (ucRationCardDetail)obj;
            }
        }

        public RelayCommand<object> cmducTrack { get; private set; }

        /// <summary>
        /// Capturing the track control also starts the page-load chain. WorkFlowGetByBPId loads the
        /// stages, and its callback sets rights, may open the active-card search, and loads a
        /// record passed by DocId.
        /// </summary>
        private void oncmducTrack(object obj)
        {
            if (obj != null && objucTrack == null)
            {
                objucTrack = (ucTrack)obj;
                Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
            }

           
        }

        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }

        /// <summary>
        /// Reacts to tab changes. Track and Attachments refresh their data for the loaded record,
        /// and Members moves focus into the member control. The new tab is cast to DXTabItem and
        /// identified by its Name.
        /// </summary>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DXTabItem objDXTabItem = (DXTabItem)obj.NewSelectedItem;

                // History loads by the loaded record's acknowledgement id when that id is above 0,
                // so nothing loads before a record is shown.
                if (objDXTabItem.Name == "dxTabItmTrack" && objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlRationCardSelfView != null)
                {

                    if (objreturndbmlRationCardComponent.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId > 0)
                        objucTrack.LoadData(objreturndbmlRationCardComponent.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                }

                // Attachments reload for the loaded record's RationCardId, and the control is
                // enabled for viewing.
                if (objDXTabItem.Name == "dxTabItmAttachments" && objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId);
                    objucAttachment.IsEnabled = true;
                }

                if (objucMember != null && objDXTabItem.Name == "dxTabItmMembers")
                {
                    objucMember.Focused();
                }
            }
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedHOF
        {
            get;
            private set;
        }

        /// <summary>
        /// Runs when a proposed HOF is picked; the new value is a MemberDetailId. In add or edit
        /// mode, with a value above 0, that member becomes the only HOF-self entry with SrNo 1, the
        /// other members lose their relation and are numbered from 2 in list order. Example: ids
        /// 11, 12 and 13 with 12 chosen give 12 SrNo 1, 11 SrNo 2 and 13 SrNo 3. Because
        /// CheckValidate fails when more than one member has relation 0, 11 or 13 needs a relation
        /// picked again.
        /// </summary>
        private void oncmdEditValueChangedHOF(EditValueChangedEventArgs e)
        {
            try
            {
                if (e.NewValue != null && e.NewValue != e.OldValue)
                {
                    if ((IsAddHeader || IsEditHeader) && Convert.ToInt32(e.NewValue) > 0)
                    {
                        AllowEditing = true;

                        // i holds the last SrNo used; the chosen member takes 1, so the others
                        // start at 2.
                        int i = 1;
                        // Set 0 DropDown Value
                        foreach (dbmlMemberDetailView item in objdbmlMemberDetail)
                        {
                            item.SrNo = 0;
                            item.RelationHOFMCId = 0;
                        }
                        // Set 1 for HOF Self in List
                        objdbmlMemberDetail.FirstOrDefault(a => a.MemberDetailId == Convert.ToInt32(e.NewValue)).RelationHOFMCId = CommonHardCodeFunctions.GetRelationTypeHOFSelfId();
                        objdbmlMemberDetail.FirstOrDefault(a => a.MemberDetailId == Convert.ToInt32(e.NewValue)).SrNo = 1;

                        // Set Remaining Values
                        foreach (dbmlMemberDetailView item in objdbmlMemberDetail)
                        {
                            if (item.RelationHOFMCId != CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                            {
                                objdbmlMemberDetail.FirstOrDefault(a => a.MemberDetailId == Convert.ToInt32(item.MemberDetailId)).SrNo = i + 1;
                                i = i + 1;
                            }

                        }
                        // Wrapping the same items in a new collection goes through the
                        // objdbmlMemberDetail setter, which raises the change so the view rebinds
                        // to the renumbered rows.
                        objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>(objdbmlMemberDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #endregion

        #region Functions

        /// <summary>
        /// Collects every failed rule into one message and returns false if there is any. The rules
        /// are: a reason must be chosen; a remark is needed with the other reason; and a proposed
        /// HOF must be selected.
        /// </summary>
        private bool CheckValidate()
        {
            var blnValidate = true;
            string strValidationMSG = string.Empty;

            if (RadbtnDeath == false && RadbtnOther == false)
            {
                strValidationMSG = strValidationMSG + "Change of HOF ->Select HOF Change Reason \n";
            }

            if (RadbtnOther == true)
            {
                if (rowRCHeader.Remark == null || rowRCHeader.Remark == string.Empty)
                {
                    strValidationMSG = strValidationMSG + "Change of HOF -> Select Remark \n";
                }
            }
            if (intRelationHOF == 0 || intRelationHOF == null)
            {
                strValidationMSG = strValidationMSG + "Change of HOF -> Select Name of Proposed HOF \n";
            }

            // Member rules on objdbmlMemberDetail. Each of these adds a line: more than one member
            // without a relation, more than one HOF-self member, no HOF-self member, or more than
            // one member with the husband relation. One member left without a relation is allowed.
            if (objdbmlMemberDetail != null || objdbmlMemberDetail.Count > 0)
            {
                int iRelationHof = 0;
                iRelationHof = Convert.ToInt32(objdbmlMemberDetail.Where(itm => itm.RelationHOFMCId == 0).Count());
                if (iRelationHof > 1)
                {
                    strValidationMSG = strValidationMSG + "Change of HOF -> Select Relation  \n ";
                }

                int iCheckHOF = 0;
                iCheckHOF = Convert.ToInt32(objdbmlMemberDetail.Where(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).Count());
                if (iCheckHOF > 1)
                {
                    strValidationMSG = strValidationMSG + "Change of HOF -> HOF More than One Not Allowed \n ";
                }

                int iCheckHOFRelationId = 0;
                iCheckHOFRelationId = Convert.ToInt32(objdbmlMemberDetail.Where(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).Count());
                if (iCheckHOFRelationId == 0)
                {
                    strValidationMSG = strValidationMSG + "Change of HOF -> At least one member should be HOF  \n ";
                }

                int iCheckHOFHusband = 0;
                iCheckHOFHusband = Convert.ToInt32(objdbmlMemberDetail.Where(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFHusbandId()).Count());
                if (iCheckHOFHusband > 1)
                {
                    strValidationMSG = strValidationMSG + "Change of HOF -> Husband More than One Not Allowed \n ";
                }



            }

            // All failures are shown together in a single message box.
            if (strValidationMSG != null && strValidationMSG != "")
            {
                blnValidate = false;
                commonStatic.MessageBoxInformation(strValidationMSG);
            }

            return blnValidate;
        }

        /// <summary>
        /// Resets screen values and child controls, and is called before each card lookup or load,
        /// on add cancel and after a delete. It works through the captured controls; if one of them
        /// is not yet loaded, the exception is caught and shown and the resets after it are
        /// skipped.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                intRelationHOF = 0;

                rowRCHeader = new dbmlRCHeader();
                rowMemberDetail = new dbmlMemberDetailView();

                objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();

                objucMember.objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();

                objucRationCardDetail.ClearDocument();

                objucMemberAttachment.ClearDocuments();
                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;

            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Maps the stored OptionMCId back to the radio buttons, 198 to RadbtnDeath and 199 to
        /// RadbtnOther, the reverse of SetValueRCHeader. The button being turned off is set first
        /// so the other button's setter runs last. Any other value leaves both buttons as they
        /// were.
        /// </summary>
        private void SetHOFChangeReason()
        {
            if (rowRCHeader != null && rowRCHeader.OptionMCId > 0)
            {
                if (rowRCHeader.OptionMCId == 198)
                {
                    RadbtnOther = false;
                    RadbtnDeath = true;
                }
                if (rowRCHeader.OptionMCId == 199)
                {
                    RadbtnOther = true;
                    RadbtnDeath = false;
                }
            }
        }

        /// <summary>
        /// Loads the card detail and member controls' own data. IsLoadPreData guards it so it runs
        /// once.
        /// </summary>
        private void LoadPreRequiredData()
        {
            objucRationCardDetail.LoadData();
            objucMember.LoadData();
        }

        /// <summary>
        /// Shows the source card in add mode. It copies the card into the card detail control,
        /// fills the working member lists and their snapshots, and points attachments at the source
        /// card. The header is not copied into rowRCHeader, so the reason and remark start from the
        /// empty row ClearAll left. The new record is dated by the server and shows acknowledgement
        /// number 0.
        /// </summary>
        private void SetActiveRationCard()
        {
            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                int intRationCardId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;

                // CopyObject fills the control's existing row in place; assigning the property to
                // itself then runs its setter for the updated object.
                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetail.rowRCComponentView);
                objucRationCardDetail.rowRCComponentView = objucRationCardDetail.rowRCComponentView;
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucRationCardDetail.rowRCHeader);
                objucRationCardDetail.rowRCHeader = objucRationCardDetail.rowRCHeader;

                rowRationCardSelfView = objreturndbmlRationCardComponent.objdbmlRationCardSelfView.FirstOrDefault();

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetail.listMemberDetailView);

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlMemberDetailViewlist);

                // The snapshots are taken after the working lists are filled, so the reason
                // setters can later restore the members exactly as loaded.
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlMemberDetail);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlMemberDetail, objGlobaldbmlMemberDetail);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlMemberDetailViewlist, objGlobaldbmlMemberDetailViewlist);

                objucAttachment.DocId = intRationCardId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intRationCardId);

                // GetServerDate is a blocking call, so the application date comes from the server
                // clock and not the client's.
                AppDate = Agent.GetServerDate();
                AckNo = 0;

                objucTrack.DSQueryTrack = null;
            }
        }

        /// <summary>
        /// Shows a record loaded by id. It locks everything, clears old data, loads the record into
        /// the controls and lists, and restores the stored reason. It sets the workflow display
        /// from the first activity row, then reopens rights by stage and user. Button states: the
        /// current user on an open record gets "Acceptsearch", on hold "holdchangestatus",
        /// otherwise "submitsearch"; unassigned records get "Pendingsearch" and another user's get
        /// "Othersearch".
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();
            DisableControl();
            objucAttachment.EnabledControl = false;
            objucMemberAttachment.EnabledControl = false;
            IsEnablebtnPrintACK = true;
            IsEnablebtnPrintRC = false;
            objucMemberPhoto.IsEditMember = false;
            objucMember.blnIsSearchedMember = true;
            objucMember.IsEnabledEdit = false;
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }
         
           
            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                int intRationCardId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;

                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetail.rowRCComponentView);
                objucRationCardDetail.rowRCComponentView = objucRationCardDetail.rowRCComponentView;
                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucRationCardDetail.rowRCHeader);
                objucRationCardDetail.rowRCHeader = objucRationCardDetail.rowRCHeader;

                // rowRCHeader takes the control's header here, so the reason and remark shown come
                // from the loaded record.
                rowRCHeader = objucRationCardDetail.rowRCHeader;

                rowRationCardSelfView = objreturndbmlRationCardComponent.objdbmlRationCardSelfView.FirstOrDefault();

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetail.listMemberDetailView);

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlMemberDetailViewlist);

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlMemberDetail);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlMemberDetail, objGlobaldbmlMemberDetail);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlMemberDetailViewlist, objGlobaldbmlMemberDetailViewlist);

                // intRelationHOF starts at the member who holds the HOF-self relation in the
                // loaded record.
                dbmlMemberDetailView objRowMemberDetail = objdbmlMemberDetail.FirstOrDefault(a => a.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId());
                intRelationHOF = objRowMemberDetail.MemberDetailId;

                objucAttachment.DocId = intRationCardId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intRationCardId);

                objucMemberAttachment.BusinessProcessId = intBusinessProcessId;
                objucMemberAttachment.LoadDocuments(intBusinessProcessId, intRationCardId, -6);

                objucMember.intBusinessProcessId = intBusinessProcessId;
                objucMember.BPAddTypePropertyLinkViewGetByBPId(intBusinessProcessId);

                if (objRowMemberDetail != null && objRowMemberDetail.UniqueMemberId != null)
                {
                    objucMemberPhoto.intUniqueMemberId = objRowMemberDetail.UniqueMemberId.Value;
                    objucMemberPhoto.LoadData(objRowMemberDetail.UniqueMemberId.Value);
                }

                // Runs after the member lists are filled. Add mode is already off, so the reason
                // setters only adjust the remark state and leave the lists alone.
                SetHOFChangeReason();

                // The loaded activity rows become the current workflow state; the first row's
                // stage, status and user drive the workflow control and the rights below.
                this.objdbmlWorkFlowActivityView = objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView;

                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intRationCardId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                objucTrack.DSQueryTrack = null;

                EnableControlRemark = false;

                AppDate = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicationDate;

                AckNo = objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo;

                // The card can be printed once the record is at a card instruction stage with
                // submit status.
                objdbmlWorkFlowTemp = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                if (objdbmlWorkFlowTemp.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintRC = true;
                }


                if (this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {

                        // On the current user's open record, attachment and photo editing also
                        // need the attachment rights of the current stage, and member editing is
                        // opened only at a create stage.
                        if (IsCardAttachmentRights())
                        {
                            objucMemberPhoto.IsEditMember = true;
                            objucAttachment.EnabledControl = true;
                            objucMemberAttachment.EnabledControl = true;

                        }

                        if (objdbmlWorkFlowTemp.PropertyId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            objucMember.IsEnabledEdit = true;
                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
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
        /// Recomputes control and button rights after a workflow action, reading the first activity
        /// row the service returned. It locks everything first and reopens attachment editing for
        /// the assigned user on an open record when the stage allows it. Button states follow the
        /// same stage-and-user pattern as SetSearchRationCard. Member editing is not reopened here.
        /// Exceptions pass up to the completion handler's catch.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                dbmlWorkFlow objdbmlWorkFlowCurrent = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();
                if (objdbmlWorkFlowCurrent.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintRC = true;
                }

                DisableControl();
                objucAttachment.EnabledControl = false;
                objucMemberAttachment.EnabledControl = false;
                objucMemberPhoto.IsEditMember = false;

                if (this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights())
                        {
                            objucMemberPhoto.IsEditMember = true;
                            objucAttachment.EnabledControl = true;
                            objucMemberAttachment.EnabledControl = true;

                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");

                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }
                }
                else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }

                if (objucButtonControl.IsBaseEdit)
                {


                }
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Builds the single-header list sent on save and stores it in this.objdbmlRCHeader. In add
        /// mode the control's header is turned into a new header for this business process, office
        /// and user, with acknowledgement number and Set1RCId at 0. In both modes it stamps the
        /// update fields and writes the reason and remark.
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
                objucRationCardDetail.rowRCHeader.CreateDate = System.DateTime.Now;
            }

            objucRationCardDetail.rowRCHeader.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetail.rowRCHeader.UpdateDate = System.DateTime.Now;

            // The reason is stored as 198 when RadbtnDeath is set and 199 in every other case;
            // CheckValidate has already required one of the two buttons.
            if (RadbtnDeath)
            {
                rowRCHeader.OptionMCId = 198;
            }
            else
            {
                rowRCHeader.OptionMCId = 199;
            }

            objucRationCardDetail.rowRCHeader.OptionMCId = rowRCHeader.OptionMCId;
            objucRationCardDetail.rowRCHeader.Remark = rowRCHeader.Remark;

            // The header's location fields are cleared to null before sending.
            objucRationCardDetail.rowRCHeader.StateId = null;
            objucRationCardDetail.rowRCHeader.DistrictId = null;
            objucRationCardDetail.rowRCHeader.District = null;
            objucRationCardDetail.rowRCHeader.TehsilId = null;
            objucRationCardDetail.rowRCHeader.Tehsil = null;
            objucRationCardDetail.rowRCHeader.VillageTownId = null;
            objucRationCardDetail.rowRCHeader.VillageTown = null;

            objdbmlRCHeader.Add(objucRationCardDetail.rowRCHeader);

        }

        /// <summary>
        /// Fills the card detail control's card row for saving. In add mode it starts a new row
        /// linked to the source card: LinkId is the source RationCardId, SetRCId is 1 and
        /// SurrenderFrom is "New". In both modes the remaining card details come from
        /// rowRationCardSelfView, and intStatusPropertyId becomes the row's status; oncmdSave
        /// passes the open status.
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
                objucRationCardDetail.rowRationCard.CreateDate = System.DateTime.Now;
            }

            // oncmdSave runs CheckValidate first, which requires exactly one HOF-self member, so
            // these lookups find the proposed HOF and the new card carries that member's names.
            objucRationCardDetail.rowRationCard.ApplicantName = objdbmlMemberDetail.FirstOrDefault(a => a.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).NameEnglish;
            objucRationCardDetail.rowRationCard.ApplicantNameHindi = objdbmlMemberDetail.FirstOrDefault(a => a.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).NameHindi;
            objucRationCardDetail.rowRationCard.BPLSurveyNo = rowRationCardSelfView.BPLSurveyNo;
            objucRationCardDetail.rowRationCard.RCTypeMCId = rowRationCardSelfView.RCTypeMCId;
            objucRationCardDetail.rowRationCard.RequestedFPSId = rowRationCardSelfView.RequestedFPSId;
            objucRationCardDetail.rowRationCard.ResidentialTypeMCId = rowRationCardSelfView.ResidentialTypeMCId;
            objucRationCardDetail.rowRationCard.ReligionMCId = rowRationCardSelfView.ReligionMCId;
            objucRationCardDetail.rowRationCard.CastMCId = rowRationCardSelfView.CastMCId;
            objucRationCardDetail.rowRationCard.CategoryMCId = rowRationCardSelfView.CategoryMCId;
            objucRationCardDetail.rowRationCard.DistrictId = rowRationCardSelfView.DistrictId;
            objucRationCardDetail.rowRationCard.TehsilId = rowRationCardSelfView.TehsilId;
            objucRationCardDetail.rowRationCard.VillageTownId = rowRationCardSelfView.VillageTownId;
            objucRationCardDetail.rowRationCard.FPSId = rowRationCardSelfView.FPSId;
            objucRationCardDetail.rowRationCard.PhoneNo = rowRationCardSelfView.PhoneNo;
            objucRationCardDetail.rowRationCard.OldRCNo = rowRationCardSelfView.OldRCNo;
            objucRationCardDetail.rowRationCard.OldRCIssueDate = rowRationCardSelfView.OldRCIssueDate;

            objucRationCardDetail.rowRationCard.RCId = rowRationCardSelfView.RCId;
            objucRationCardDetail.rowRationCard.ManualRCNo = rowRationCardSelfView.ManualRCNo;
            objucRationCardDetail.rowRationCard.PLCCode = rowRationCardSelfView.PLCCode;

            // CreateId and CreateDate are written here in both modes, after the add-mode values
            // above.
            objucRationCardDetail.rowRationCard.CreateId = SecurityInfoClient.UserId;
            objucRationCardDetail.rowRationCard.CreateDate = System.DateTime.Now;

            objucRationCardDetail.rowRationCard.StatusPropertyId = intStatusPropertyId;
           
            objucRationCardDetail.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;
            objucRationCardDetail.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetail.rowRationCard.UpdateDate = System.DateTime.Now;

        }

        /// <summary>
        /// Loads the record passed by DocId, then sets intNavAckNo back to 0 so
        /// WorkFlowGetByBPIdCompleted and later navigations do not load it again.
        /// </summary>
        private void GetRCDaetilForDashBoard()
        {
            AgentFIC.RationCardComponentGetByRationCardId(intNavAckNo, RationCardComponentGetByRationCardIdCompleted);
            intNavAckNo = 0;
        }

        /// <summary>
        /// Switches the screen to view-only: it ends add and edit mode and locks the editing flags
        /// and the card detail control's fields. The reason radio values and member lists are left
        /// as they are.
        /// </summary>
        private void DisableControl()
        { 
            AllowEditing = false;
            IsAddHeader = false;
            IsEditHeader = false;
            EnabledControl = false;
            EnableControlRemark = false;
            EnableControlbtnRadio = false;

            objucRationCardDetail.EnabledControl = false;
            objucRationCardDetail.EnabledControlFeeDetail = false;
        }

        /// <summary>
        /// Builds the target stage list for the chosen action from intWFSequence. Example with
        /// stages at sequences 1 to 4 and intWFSequence 2: forward or approve offer the sequence-3
        /// stage and preselect it; revert offers stages 1 and 2 neither (only sequences below 2, so
        /// stage 1), enables the stage picker and clears WorkFlowId; reject offers and preselects
        /// the sequence-2 stage itself. Other actions leave the list as it was.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;

            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {
                // If the record already sits at the highest-sequence stage, forward and approve
                // keep it there: the list holds only the current stage, which is also preselected.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    && objdbmlWorkFlowActivityView != null && this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {
                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // Forward or approve below the last stage targets the next sequence; if no
                        // stage has that sequence, the list is empty and WorkFlowId stays as it
                        // was.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence + 1));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }

                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Revert offers every earlier stage, and the user must choose one;
                        // oncmdSubmitDoc refuses a revert without it.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence < intWFSequence));
                        EnabledWF = true;
                        WorkFlowId = null;
                    }

                    if (_ActionId == CommonHardCodeFunctions.GetRejectStatus())
                    {
                        // Reject stays at the current stage, found by the same sequence.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == intWFSequence));
                        if (dbmlLstWorkFlow.Count > 0) WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }
                }
            }

        }



        /// <summary>
        /// Creates the commands and starts two master lookups. One loads the relation types. The
        /// other loads the change reasons into listProperties, which the radio setters check.
        /// OnNavigatedTo runs this on every navigation here, so the commands are replaced and both
        /// lookups are repeated each time.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdPrintPreview = new DelegateCommand<object>(oncmdPrintPreview);
                cmdPrintRationCard = new DelegateCommand<object>(oncmdPrintRationCard);
                cmdPrintAcknowledgement = new DelegateCommand<object>(oncmdPrintAcknowledgement);
              

                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);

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
                cmducMemberAttachment = new RelayCommand<object>(oncmducMemberAttachment);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmducMemberPhoto = new RelayCommand<object>(oncmducMemberPhoto);
                cmducMember = new RelayCommand<object>(oncmducMember);
                ucRationCardDetail = new RelayCommand<object>(onucRationCardDetail);

                // cwRationCardSearchView
                cmdActiveRCSearch = new RelayCommand<RoutedEventArgs>(oncmdActiveRCSearch);
                cmdMouseDoubleClickActiveRC = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickActiveRC);
                cmdActiveRationCardGetData = new DelegateCommand<object>(oncmdActiveRationCardGetData);
                cmdActiveRCGetbyOldRc = new DelegateCommand<object>(oncmdActiveRCGetbyOldRc);
                cmdGrdLoaded = new RelayCommand<object>(oncmdGrdLoaded);
                cmdActiveRCReadSmartCardData = new DelegateCommand<object>(oncmdActiveRCReadSmartCardData);

                //HOf Search with New
                cmdMouseDoubleClickHOF = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickHOF);
                cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadHOFSearch);

                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);

                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);

                cmdEditValueChangedHOF = new RelayCommand<EditValueChangedEventArgs>(oncmdEditValueChangedHOF);
                cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);

                Agent.MastersCollectionGetByBusinessProcessId(CommonHardCodeFunctions.GetRelationTypeId(), MastersCollectionGetByBusinessProcessIdCompleted);

                Agent.PropertiesGetByPropertyTypeId(CommonHardCodeFunctions.GetHOFChangReasonPropertiesTypeId(), PropertiesGetByPropertyTypeIdCompleted);

                cmducTrack = new RelayCommand<object>(oncmducTrack);

             
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reloads element rights for the record's current stage with a blocking call, then resets
        /// the button control's page-load rights for that stage. The workflow completion handlers
        /// call it so rights follow the record's new stage. A failed status is shown as an error,
        /// and the old rights are kept.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int intWorkFlowId = this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
           
            returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else if (objreturndbmlBPWFElementLinkView != null)
            {
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
            }

            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

        }

        #region Rights

        /// <summary>
        /// Add is allowed when this is the change-of-HOF business process and the first-stage
        /// rights include the change-HOF tab element.
        /// </summary>
        private bool IsCardRightsForAdd()
        {
            bool blnIsCardRightsForAdd = false;

            if (intBusinessProcessId == CommonHardCodeFunctions.GetChangeOfHOFBPId() && objdbmlBPWFElementLinkViewForAdd != null
             && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetChangeHOFTabId()).ToList().Count > 0)
            {
                blnIsCardRightsForAdd = true;
            }
            return blnIsCardRightsForAdd;
        }

        /// <summary>
        /// Edit is allowed when this is the change-of-HOF business process and the current stage's
        /// rights include the change-HOF tab element.
        /// </summary>
        private bool IsCardChangeHOFTabRights()
        {
            bool blnIsCardEditRights = false;

            if (intBusinessProcessId == CommonHardCodeFunctions.GetChangeOfHOFBPId() && objdbmlBPWFElementLinkView != null
             && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetChangeHOFTabId()).ToList().Count > 0)
            {
                blnIsCardEditRights = true;
            }
            return blnIsCardEditRights;
        }

        /// <summary>
        /// Attachment and photo editing need the change-HOF attachment tab element in the current
        /// stage's rights for the change-of-HOF business process.
        /// </summary>
        private bool IsCardAttachmentRights()
        {
            bool blnIsCardAttachmentRights = false;

            if (intBusinessProcessId == CommonHardCodeFunctions.GetChangeOfHOFBPId() && objdbmlBPWFElementLinkView != null
             && objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetChangeHOFAttachmentTabId()).ToList().Count > 0)
            {
                blnIsCardAttachmentRights = true;
            }
            return blnIsCardAttachmentRights;
        }


        #endregion

        /// <summary>
        /// Print-acknowledgement button. It is switched on after a load by id and after an edit
        /// cancel, and switched off during add and on add cancel.
        /// </summary>
        bool _IsEnablebtnPrintACK = false;
        public bool IsEnablebtnPrintACK
        {
            get { return _IsEnablebtnPrintACK; }
            set
            {
                _IsEnablebtnPrintACK = value;
                RaisePropertyChanged("IsEnablebtnPrintACK");
            }
        }

        /// <summary>
        /// Print-card button. It is switched on when the record sits at a card instruction stage
        /// with submit status, and switched off by add and by each load before rights are checked.
        /// </summary>
        bool _IsEnablebtnPrintRC = false;
        public bool IsEnablebtnPrintRC
        {
            get { return _IsEnablebtnPrintRC; }
            set
            {
                _IsEnablebtnPrintRC = value;
                RaisePropertyChanged("IsEnablebtnPrintRC");
            }
        }

        #region Report

        public ICommand cmdPrintAcknowledgement { get; private set; }

        /// <summary>
        /// Shows the acknowledgement report for the card detail control's RationCardId and this
        /// business process. It does nothing while that id is 0.
        /// </summary>
        private void oncmdPrintAcknowledgement(object obj)
        {
            try
            {
                if (objucRationCardDetail != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0)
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


        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad { get; private set; }

        /// <summary>
        /// Keeps the first report viewer the view reports; all three print commands use it.
        /// </summary>
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null && objucReportViewerView == null)
            {
                objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
            }
        }

        public ICommand cmdPrintPreview { get; private set; }

        /// <summary>
        /// Shows the change report for the card detail control's RationCardId, if that id is not 0.
        /// </summary>
        private void oncmdPrintPreview(object obj)
        {
            try
            {
                if (objucRationCardDetail != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICChangeHOF", objucRationCardDetail.rowRCComponentView.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }

            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }






        public ICommand cmdPrintRationCard { get; private set; }

        /// <summary>
        /// Shows the printable card report for the card detail control's RationCardId, if that id
        /// is not 0.
        /// </summary>
        private void oncmdPrintRationCard(object obj)
        {
            try
            {
                if (objucRationCardDetail != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0)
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

        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }

        bool _confirmNavigation;
        public bool ConfirmNavigation
        {
            get { return this._confirmNavigation; }
            set
            {
                this._confirmNavigation = value;
                this.RaisePropertyChanged(() => this.ConfirmNavigation);
            }
        }

        /// <summary>
        /// Lets navigation go ahead at once while ConfirmNavigation is false. Otherwise it raises a
        /// confirmation and passes the user's answer to Prism's continuation callback.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!this.ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {
                this.navigationInteractionRequest.Raise(new Confirmation
                         {
                             Content = "Proceed with navigation?",
                             Title = "Confirm Navigation"
                         },
                    c => continuationCallback(c.Confirmed));
            }
        }

        /// <summary>
        /// Lets Prism reuse this instance when the BusinessProcessId parameter matches the business
        /// process already shown. A missing parameter converts to 0.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            var result = false;

            string id = navigationContext.Parameters["BusinessProcessId"];

            if (this.CurrentItem != null && this.CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                result = true;
            }

            return result;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }

        /// <summary>
        /// Sets the screen up from the navigation parameters. It reads the business process id and
        /// optional DocId, finds the business process and its SMS title, and builds the view title.
        /// It then recreates the commands and, on a later navigation, loads the DocId record right
        /// away.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            string id = navigationContext.Parameters["BusinessProcessId"];
            if (!string.IsNullOrEmpty(id))
            {
                int bpId;
                // A non-numeric id leaves bpId at 0.
                int.TryParse(id, out bpId);

                intBusinessProcessId = bpId;

                // A missing or empty DocId gives 0, which means no record is loaded on arrival.
                intNavAckNo = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);

                this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                strSMSTitle = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id)).SMSTitle;
                // Example: a Hindi title "H" and an English title "E" give "H / E". If only one is
                // set, it is used alone; if neither is set, the business process name is used.
                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ?
                          Convert.ToString(CurrentItem.ViewTitleHindi) : !string.IsNullOrEmpty(CurrentItem.ViewTitle) ?
                          Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }

                RaisePropertyChanged("CurrentItem");

                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands

                // On first navigation the track control is not yet captured, so
                // WorkFlowGetByBPIdCompleted loads the DocId record later. Once the control
                // exists, the page-load chain it starts has already begun, so the record is
                // fetched here instead.
                if (objucTrack != null && intNavAckNo > 0)
                {
                    GetRCDaetilForDashBoard();
                }
            }
        }

        #region SearchRC

        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }
        public ICommand cmdActiveRCReadSmartCardData { get; private set; }

        public ICommand cmdActiveRationCardGetData { get; private set; }

        public ICommand cmdActiveRCGetbyOldRc { get; private set; }

       
        /// <summary>
        /// Keeps the first active-card search window the view reports; oncmdAdd and the page-load
        /// chain open it.
        /// </summary>
        private void oncmdActiveRCSearch(RoutedEventArgs obj)
        {
            if (obj != null && objcwActiveRationCardSearchView == null)
                objcwActiveRationCardSearchView = (cwActiveRationCardSearchView)obj.OriginalSource;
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
        /// Picks a card from the active-card grid. Both reasons are reset first so nothing from the
        /// previous record carries over. The card is then looked up by the ManualRCNo read from the
        /// thread-safe proxy row. The lookup blocks, and the finally block turns off the busy flag
        /// that the lookup set.
        /// </summary>
        private void oncmdMouseDoubleClickActiveRC(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj;
                    var focussedView = e.Source as TableView;
                    var rowHandle = focussedView.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != int.MinValue)
                    {
                        if (focussedView.FocusedRowHandle >= 0)
                        {
                            RadbtnDeath = false;
                            RadbtnOther = false;

                            var focusedRowObject = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)focussedView.FocusedRow;
                            var focusedRowObjectRow = focusedRowObject.OriginalRow as Common.WCFDataServiceRefrence.edmxActiveRationCardView;

                            isBusy = true;
                            RationCardGetbyManualRCNo(focusedRowObjectRow.ManualRCNo);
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
        /// Reads a card number from the selected smart card reader and looks it up. A reader must
        /// be selected. If connecting fails or the reader returns an empty number, nothing is
        /// looked up.
        /// </summary>
        private void oncmdActiveRCReadSmartCardData(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    if (objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue == null)
                    {
                        commonStatic.MessageBoxInformation("Please Select Smart Card Reader");
                        return;
                    }

                    if (objcwActiveRationCardSearchView.ConnectSmartCardPrinter(objcwActiveRationCardSearchView.cmbSmartCardReader.SelectedItemValue.ToString()))
                    {
                        string strSmartCardNo = objcwActiveRationCardSearchView.GetSmartCardNoFromReader();

                        if (strSmartCardNo != "")
                        {
                            RationCardGetbySmartcardNo(strSmartCardNo);
                        }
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
        /// Smart card lookup runs both service calls on a BackgroundWorker. Screen updates are made
        /// in RunWorkerCompleted, which runs on the thread that started the worker. Exceptions in
        /// DoWork are passed on to RunWorkerCompleted and shown there.
        /// </summary>
        private void RationCardGetbySmartcardNo(string strSmartCardNo)
        {
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = new returndbmlRationCardComponent();
            // ClearAll runs on the calling thread before the worker starts.
            ClearAll();

            System.ComponentModel.BackgroundWorker worker = new System.ComponentModel.BackgroundWorker();
            worker.DoWork += delegate
            {
                try
                {
                    // Both service calls block inside DoWork. The status call runs first, and the
                    // card bundle is fetched only when it returns StatusId 1.
                    objreturndbmlStatusTemp = AgentFIC.ActiveFICGetBySmartCardNo(strSmartCardNo);
                    if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                    {
                        objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetBySmartCardNo(strSmartCardNo);

                    }
                    else
                    {
                        commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                    }
                }
                catch
                {
                    throw;
                }
            };
            worker.RunWorkerCompleted += delegate(object s, System.ComponentModel.RunWorkerCompletedEventArgs args)
            {
                if (args.Error != null)
                {
                    commonStatic.MessageBoxError(args.Error.Message);
                    return;
                }
                // A null result from either call is reported as not found. When the status call
                // fails, the bundle is still the empty object created above, so that case falls
                // through to the status branches below.
                if (objreturndbmlStatusTemp == null || objreturndbmlRationCardComponentTemp == null)
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                    return;
                }
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                {
                    if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 1)
                    {
                        if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                        {


                            // This is the same add-mode entry as in RationCardGetbyManualRCNo, run
                            // from the completion handler.
                            DisableControl();
                            ShowActiveRCSearchWindow(false);
                            objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                            objucButtonControl.EnableDisableActions("add");
                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                            IsAddHeader = true;
                            IsEditHeader = false;

                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }
                            EnableControlbtnRadio = true;

                            EnabledControl = true;

                            SetActiveRationCard();
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("ADD", "UserViewFocus");
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Record not found.");
                        }
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                    }
                }
                else
                {
                    // StatusId 0 is shown as information, and any other status as an error.
                    if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 0)
                    {
                        commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                    }
                    else
                    {
                        commonStatic.MessageBoxError(objreturndbmlStatusTemp.objdbmlStatus.Status);
                    }
                }
            };
            worker.RunWorkerAsync();
        }


        /// <summary>
        /// Looks up the card number typed in the search window. An entry of "0" loads every active
        /// card into the window instead. Any other entry must be 12 characters long before it is
        /// looked up.
        /// </summary>
        private void oncmdActiveRationCardGetData(object obj)
        {
            try
            {

                if (objcwActiveRationCardSearchView != null)
                {
                    isBusy = true;
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == null)
                    {
                        commonStatic.MessageBoxInformation("Please enter Ration card no.");                        
                        isBusy = false;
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
                            RationCardGetbyManualRCNo(objcwActiveRationCardSearchView.txtRationCardNo.Text.Trim());
                        }
                        else
                        {
                            commonStatic.MessageBoxInformation("Ration card no. is wrong.");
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
        /// Looks up the old card number typed in the search window. An empty entry is refused, "0"
        /// loads every active card, and any other text is trimmed and looked up whatever its
        /// length.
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
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Blocking lookup by card number that starts add mode for the card found. A service status
        /// of 5 is shown as information and any other failure as an error. A response with no
        /// component rows reports the card as not found.
        /// </summary>
        private void RationCardGetbyManualRCNo(string strManualRCNo)
        {
            returndbmlStatus objResult = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = new returndbmlRationCardComponent();

            ClearAll();
            IsEnablebtnPrintACK = false;

            objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetByManualRCNo(strManualRCNo);

            if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                {
                    // Enters add mode. It locks the screen, closes the search window, keeps the
                    // bundle as the source card, sets the add button state and resets the workflow
                    // display. The mode flags are set after DisableControl, which would otherwise
                    // clear them. The radio buttons and editing area are then unlocked, and
                    // SetActiveRationCard shows the card.
                    isBusy = true;
                    DisableControl();
                    ShowActiveRCSearchWindow(false);
                    objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                    IsAddHeader = true;
                    IsEditHeader = false;

                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    EnableControlbtnRadio = true;
                    EnabledControl = true;
                    SetActiveRationCard();
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("ADD", "UserViewFocus");
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else
            {
                if (objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 5)
                {
                    commonStatic.MessageBoxInformation(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                }
            }
        }

        /// <summary>
        /// Same flow as RationCardGetbyManualRCNo, but the card is found by its old card number.
        /// </summary>
        private void RationCardGetbyOldRCNo(string strOldRCNo)
        {
            returndbmlStatus objResult = new returndbmlStatus();
            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = new returndbmlRationCardComponent();

            ClearAll();
            IsEnablebtnPrintACK = false;

            objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetByOldRCNo(strOldRCNo);

            if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                {
                    isBusy = true;
                    DisableControl();
                    ShowActiveRCSearchWindow(false);

                    objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                    objucButtonControl.EnableDisableActions("add");
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                    IsAddHeader = true;
                    IsEditHeader = false;

                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    EnableControlbtnRadio = true;

                    EnabledControl = true;

                    SetActiveRationCard();
                    GalaSoft.MvvmLight.Messaging.Messenger.Default.Send("ADD", "UserViewFocus");
                }
                else
                {
                    commonStatic.MessageBoxInformation("Record not found.");
                }
            }
            else
            {
                if (objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == 5)
                {
                    commonStatic.MessageBoxInformation(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp.objdbmlStatus.Status);
                }
            }
        }

        /// <summary>
        /// Starts an SMS log lookup when a submit forwards or approves a record at a create stage
        /// (acknowledgement SMS) or a card instruction stage (approval SMS). The lookup is
        /// asynchronous, and SMSLogGetByBPIdDocIdSMSNoCompleted passes its result on to SMSInsert.
        /// Errors are shown as a plain message.
        /// </summary>
        public void SendSMSSubmitDoc()
        {
            try
            {
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                    if (ActionId != null)
                    {
                        if (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus())
                        {
                            if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                            {
                                Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId,
                                    CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate(), SMSLogGetByBPIdDocIdSMSNoCompleted);
                            }
                            if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                            {
                                Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId,
                                    CommonHardCodeFunctions.GetSMSToApplicantForArroveApp(), SMSLogGetByBPIdDocIdSMSNoCompleted);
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
        /// Fills the SMS template returned by the lookup and logs it with a blocking call. The text
        /// depends on the template number: the acknowledgement text includes the application date
        /// as dd/MM/yyyy and AckNo, while the approval text names the approved application. Nothing
        /// is logged when there is no template, when SMSNo is 0, or when the mobile number is not
        /// 10 characters.
        /// </summary>
        private void SMSInsert()
        {
            try
            {
                if (objreturndbmlSMS.objdbmlSMS.Count > 0)
                {
                    DateTime dt = Agent.GetServerDate();
                    ObservableCollection<dbmlSMSLog> objdbmlSMSLog = new ObservableCollection<dbmlSMSLog>();
                    dbmlSMSLog objdbmlSMSLogItem = new dbmlSMSLog();
                    ObservableCollection<dbmlSMS> objdbmlSMS = new ObservableCollection<dbmlSMS>();

                    int intSMSNature = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;

                    if (objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo != 0)
                    {
                        objdbmlSMSLogItem.SMSLogId = 0;
                        objdbmlSMSLogItem.BPId = intBusinessProcessId;
                        // DocId and DocDetailId both carry the loaded record's RationCardId.
                        objdbmlSMSLogItem.DocId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                        objdbmlSMSLogItem.DocDetailId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                        objdbmlSMSLogItem.SMSNo = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo;
                        objdbmlSMSLogItem.SMSNatureId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNatureId;
                        objdbmlSMSLogItem.SMSPriorityId = objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSPriorityId;
                        DateTime ApplicationDate = Convert.ToDateTime(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicationDate);
                        objdbmlSMSLogItem.OutSend = "Out";
                        objdbmlSMSLogItem.Flag = "SMS";
                        // The send and out times come from the server date fetched above.
                        objdbmlSMSLogItem.SendDateTime = dt;
                        objdbmlSMSLogItem.OutDateTime = dt;

                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate())
                        {
                            objdbmlSMSLogItem.SMSMSG = " Dear, " +
                                                          objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicantName +
                                                " We have received your application for " + strSMSTitle + " Received on " + ApplicationDate.ToString("dd/MM/yyyy") +
                                                " With Acknowledgement No. " + AckNo;

                            // Only a mobile number of exactly 10 characters is logged, converted
                            // to a decimal, together with the applicant's email.
                            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().MobileNo.Length == 10)
                            {
                                objdbmlSMSLogItem.MobileNo = Convert.ToDecimal(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().MobileNo);
                                objdbmlSMSLogItem.Email= objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().EmailId;
                                objdbmlSMSLog.Add(objdbmlSMSLogItem);
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                dbmlStatus objdbmlStatusTemp = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlStatusTemp != null && objdbmlStatusTemp.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatusTemp.Status);
                                }
                            }
                        }
                        if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlSMS.objdbmlSMS.FirstOrDefault().SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForArroveApp())
                        {
                            objdbmlSMSLogItem.SMSMSG = " Dear, " +
                                                      objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicantName +
                                                      " for " + strSMSTitle + " has been approved.";

                            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().MobileNo.Length == 10)
                            {
                                objdbmlSMSLogItem.MobileNo = Convert.ToDecimal(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().MobileNo);
                                objdbmlSMSLogItem.Email= objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().EmailId;
                                objdbmlSMSLog.Add(objdbmlSMSLogItem);
                                objreturndbmlSMS.objdbmlSMSLog = objdbmlSMSLog;
                                objreturndbmlSMS.objdbmlSMS = objdbmlSMS;
                                dbmlStatus objdbmlStatusTemp = Agent.SMSLogInsert(objreturndbmlSMS);
                                if (objdbmlStatusTemp != null && objdbmlStatusTemp.StatusId == 1)
                                {
                                }
                                else
                                {
                                    commonStatic.MessageBoxError(objdbmlStatusTemp.Status);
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

        #endregion

        #endregion

        #region AsynchMethod

        /// <summary>
        /// Handles the result of every posted activity insert: release, submit and change status.
        /// On StatusId 1 the returned rows become the current state, rights are refreshed for the
        /// new stage and the screen is locked. strSubmitOperation then picks the dialog to close,
        /// the button state and the message. The finally block clears the busy flag on every path.
        /// </summary>
        void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {

                    // The returned rows replace the current ones before RefreshWorkFlowElementLink
                    // runs, because it reads the stage from the first of them.
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    RefreshWorkFlowElementLink();
                    DisableControl();

                    if (this.objdbmlWorkFlowActivityView != null)
                    {
                        switch (strSubmitOperation.ToLower())
                        {
                            // A submit closes its dialog, updates the workflow display from the
                            // new first row and then recomputes rights.
                            case "submit":
                                ShowSubmitWindow(false);

                                objucButtonControl.EnableDisableActions("submit");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, this.objdbmlWorkFlowActivityView.FirstOrDefault().DocId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                SetRightsAfterChangeStatus();
                                break;
                            // A status change picks the hold button state when the new status is
                            // hold, and the active state otherwise, before the rights are
                            // recomputed.
                            case "changestatus":
                                ShowChangeStatusWindow(false);
                                if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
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
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, this.objdbmlWorkFlowActivityView.FirstOrDefault().DocId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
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
        /// Handles the accept result. The returned rows become the current state, the accept button
        /// state is set, and rights, the workflow display and control rights are refreshed for the
        /// accepted record.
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

                    if (this.objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();

                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, this.objdbmlWorkFlowActivityView.FirstOrDefault().DocId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// First step after the track control loads. It stores the stages and sets page-load button
        /// rights and element rights from the lowest-sequence stage; these first-stage rights are
        /// also kept for add. When the user's rights allow it and no DocId record is waiting, it
        /// opens the active-card search. Finally it loads the DocId record when there is one.
        /// </summary>
        void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;

                int intWorkFlowId;

                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;


                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Example: stages at sequences 1, 2 and 3 use the sequence-1 stage for the
                        // page-load rights.
                        intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;

                            // The search window opens by itself only when the button control's
                            // user rights include PropertyId 21, add rights hold, and intNavAckNo
                            // is 0.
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
        /// Handles every load by id: search double-click, save, edit cancel and DocId. On StatusId
        /// 1 it keeps the bundle. If the bundle has activity rows, it applies button and element
        /// rights for the current stage, reloads the member control's members and redraws the
        /// screen through SetSearchRationCard. A bundle without activity rows is kept but not
        /// shown.
        /// </summary>
        void RationCardComponentGetByRationCardIdCompleted(object sender, RationCardComponentGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                isBusy = true;
                // The local takes the service result and shadows the field; this. marks the field
                // assignment below.
                returndbmlRationCardComponent objreturndbmlRationCardComponent = e.Result;

                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponent;

                    if (this.objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView != null && this.objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.Count > 0)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, this.objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, this.objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }

                        if (objucRationCardDetail.rowRationCard != null)
                        {
                            objucMember.blnIsSearchedMember = true;
                            objucMember.MemberDetailGetByRationCardId(objreturndbmlRationCardComponent.objdbmlMemberDetailView.FirstOrDefault().RationCardId);
                        }
                        SetSearchRationCard();
                    }
                    isBusy = false;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlRationCardComponent.objdbmlStatus.Status);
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
        /// Handles the delete result. On StatusId 1 it sets the delete button state, clears the
        /// screen, member photo and attachments, locks the controls and resets the workflow
        /// display; otherwise it shows the service's status text.
        /// </summary>
        void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatusTemp = e.Result;

                if (objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    objucMember.ClearMemberPhoto();
                    DisableControl();
                    objucMemberAttachment.EnabledControl = false;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    isBusy = false;
                    commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlStatusTemp.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// Stores the change reasons in listProperties. The reason setters do nothing until this
        /// list has arrived.
        /// </summary>
        void PropertiesGetByPropertyTypeIdCompleted(object sender, PropertiesGetByPropertyTypeIdCompletedEventArgs e)
        {
            try
            {
                returndbmlProperties objreturndbmlProperties = e.Result;

                if (objreturndbmlProperties.objdbmlStatus.StatusId == 1)
                {
                    listProperties = objreturndbmlProperties.objdbmlProperties;

                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlProperties.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Stores the relation types for the member relation choices.
        /// </summary>
        void MastersCollectionGetByBusinessProcessIdCompleted(object sender, MastersCollectionGetByBusinessProcessIdCompletedEventArgs e)
        {
            try
            {
                returndbmlMastersCollection objreturndbmlMastersCollection = e.Result;

                if (objreturndbmlMastersCollection != null && objreturndbmlMastersCollection.objdbmlStatus.StatusId == 1)
                {
                    objMastersCollectionRelationType = objreturndbmlMastersCollection.objdbmlMastersCollection;
                }
                else
                {
                    isBusy = false;
                    commonStatic.MessageBoxError(objreturndbmlMastersCollection.objdbmlStatus.Status);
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
        /// Keeps the SMS template result and logs the SMS from it through SMSInsert; a failed
        /// status is shown as an error.
        /// </summary>
        void SMSLogGetByBPIdDocIdSMSNoCompleted(object sender, SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs e)
        {
            try
            {
                returndbmlSMS objreturndbmlSMSTemp = e.Result;

                if (objreturndbmlSMSTemp != null && objreturndbmlSMSTemp.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlSMS = objreturndbmlSMSTemp;
                    SMSInsert();
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlSMSTemp.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion


    }
}
