/*
 * Drives a screen for reactivating a ration card through a multi-step approval workflow. The
 * view's child controls announce themselves through load commands, and the view model keeps each
 * one. It then reads and writes card data through those controls. A card is found by its manual
 * number, copied into add mode and saved as a new record, then reloaded by id. Reloading sets
 * which buttons are available from the card's current workflow activity. Accept, release, submit
 * and change-status actions each post workflow activity rows. The async completion handlers then
 * refresh rights and buttons, reading shared fields such as strSubmitOperation, intWFSequence,
 * IsAddHeader and IsEditHeader that the starting command set.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Controls;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Commands;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using FICModule.ChildWindow;
using FICModule.Views;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using System.Data.Services;
using System.Data.Services.Client;
using Common.WCFDataServiceRefrence;
using System.Reflection;
using Common.SmartePDSService;
using System.Windows;
using FICModule.Services;

#endregion

namespace FICModule.ViewModels
{
    /// <summary>
    /// Prism uses the two navigation interfaces. It calls IsNavigationTarget to decide whether this
    /// instance is reused, calls OnNavigatedTo with the query parameters, and calls
    /// ConfirmNavigationRequest before leaving.
    /// </summary>
    public class RationCardDetailReActivationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {        
        #region "Initalization"

        /// <summary>
        /// Raised only from ConfirmNavigationRequest; the view reaches it through the
        /// NavigationInteractionRequest property.
        /// </summary>
        readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        /// <summary>
        /// Agent serves workflow lists, element rights and the server date. AgentFIC serves card
        /// lookup, insert, edit and delete. AgentCommon posts workflow activity rows. Some calls
        /// return directly and others report through a Completed callback.
        /// </summary>
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        Common.ServiceAgent.FICWCFAgent.FICWCFagent AgentFIC = new Common.ServiceAgent.FICWCFAgent.FICWCFagent();
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();
        /// <summary>
        /// These references stay null until the matching load command passes the control in, so any
        /// method that uses one before the view has loaded it throws and lands in that method's
        /// catch block.
        /// </summary>
        cwRationCardReActivationSearchView objcwRationCardReActivationSearchView;
        ucSubmitWindow objucSubmitWindow;
        ucChangeStatusWindow objucChangeStatusWindow;
        ucButtonControl objucButtonControl;
        ucWorkFlow objucWorkFlow;
        ucReActivationRationCardDetail objucReActivationRationCardDetail;
        ucMiscAttachments objucAttachment;
        ucTrack objucTrack;
        /// <summary>
        /// Id of the card now shown, set by SetActiveRationCard and SetSearchRationCard. It is also
        /// passed to the attachment control as the document id.
        /// </summary>
        int intPKRationCardId = 0;
        /// <summary>
        /// DocId from the navigation query. GetRCDaetilForDashBoard uses it as a card id and then
        /// resets it to 0, so the card opened from navigation loads once.
        /// </summary>
        int intNavAckNo = 0;
        /// <summary>
        /// Last card package read from the service. It is null after a lookup that found nothing,
        /// and SetValueRationCard checks for that before copying link fields.
        /// </summary>
        Common.SmartePDSService.returndbmlRationCardComponent objreturndbmlRationCardComponent;
        Common.Utility objUtility = new Common.Utility();
        Common.CustomControls.ucReportViewerView objucReportViewerView;
        /// <summary>
        /// Workflow type of the current step, recomputed by oncmdSubmit and CheckSubmitDocValidate
        /// from objdbmlWorkFlow.
        /// </summary>
        int intWFTypeId = 0;
        /// <summary>
        /// Mode flags for Save and Cancel, which test IsAddHeader before IsEditHeader.
        /// DisableControl clears both, so any method that wants a mode must set it after calling
        /// DisableControl.
        /// </summary>
        private bool IsAddHeader = false;
        private bool IsEditHeader = false;
        /// <summary>
        /// Guards LoadPreRequiredData. SetSearchRationCard runs it only while this is true, then
        /// clears it.
        /// </summary>
        bool IsLoadPreData = true;
        /// <summary>
        /// Set by accept, release, submit and change status before the async call.
        /// WorkFlowActivityInsertCompleted reads it in lower case to choose its follow-up.
        /// </summary>
        string strSubmitOperation = string.Empty;
        /// <summary>
        /// Sequence number of the current workflow step, stored by oncmdSubmit before ActionId is
        /// assigned so BindWorkFlow can pick the next, earlier or same step.
        /// </summary>
        int intWFSequence;
        /// <summary>
        /// Business process id parsed from the navigation query. Most service calls and rights
        /// checks are keyed on it.
        /// </summary>
        int intBusinessProcessId;        
       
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

        private bool _isBusy;

        public string ViewTitle
        {
            get { return _ViewTitle; }
            set
            {
                _ViewTitle = value;
                this.RaisePropertyChanged("ViewTitle");
            }
        }
        private string _ViewTitle = "";

       
        public DateTime? AppDate
        {
            get { return _AppDate; }
            set
            {
                _AppDate = value;
                this.RaisePropertyChanged("AppDate");
            }
        }
        private DateTime? _AppDate = null;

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
        /// Taken from SecurityInfoClient once, when the instance is built.
        /// </summary>
        private string _dateFormat = Common.SecurityInfoClient.DateFormat;

        public int? AckNo
        {
            get { return _AckNo; }
            set
            {
                _AckNo = value;
                this.RaisePropertyChanged("AckNo");
            }
        }
        private int? _AckNo = null;

        public string strManualRCNo
        {
            get { return _strManualRCNo; }
            set
            {
                _strManualRCNo = value;
                this.RaisePropertyChanged("strManualRCNo");
            }
        }
        private string _strManualRCNo = "";

        public bool IsEnabledRCTab
        {
            get { return _IsEnabledRCTab; }
            set
            {
                _IsEnabledRCTab = value;
                this.RaisePropertyChanged("IsEnabledRCTab");
            }
        }
        private bool _IsEnabledRCTab = true;

        public bool IsEnabledAddressTab
        {
            get { return _IsEnabledAddressTab; }
            set
            {
                _IsEnabledAddressTab = value;
                this.RaisePropertyChanged("IsEnabledAddressTab");
            }
        }
        private bool _IsEnabledAddressTab = true;

        public bool IsEnabledAttachmentTab
        {
            get { return _IsEnabledAttachmentTab; }
            set
            {
                _IsEnabledAttachmentTab = value;
                this.RaisePropertyChanged("IsEnabledAttachmentTab");
            }
        }
        private bool _IsEnabledAttachmentTab = true;

        public bool IsEnabledTrackTab
        {
            get { return _IsEnabledTrackTab; }
            set
            {
                _IsEnabledTrackTab = value;
                this.RaisePropertyChanged("IsEnabledTrackTab");
            }
        }
        private bool _IsEnabledTrackTab = true;

        public bool EnabledControl
        {
            get { return _EnabledControl; }
            set
            {
                _EnabledControl = value;
                this.RaisePropertyChanged("EnabledControl");
            }
        }
        /// <summary>
        /// Turned on by oncmdAdd and by a manual-number lookup that finds no card; DisableControl
        /// turns it off.
        /// </summary>
        private bool _EnabledControl = false;

        private ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView> _objdbmlMainMemberDetail = new ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView>();
        public ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView> objdbmlMainMemberDetail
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
       
        private ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView> _objdbmlCard2MemberDetail = new ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView>();
        public ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView> objdbmlCard2MemberDetail
        {
            get
            {
                return _objdbmlCard2MemberDetail;
            }
            set
            {
                _objdbmlCard2MemberDetail = value;
                this.RaisePropertyChanged("objdbmlCard2MemberDetail");
            }
        }

        private ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView> _objdbmlCard3MemberDetail = new ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView>();
        public ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView> objdbmlCard3MemberDetail
        {
            get
            {
                return _objdbmlCard3MemberDetail;
            }
            set
            {
                _objdbmlCard3MemberDetail = value;
                this.RaisePropertyChanged("objdbmlCard3MemberDetail");
            }
        }

        /// <summary>
        /// The setter runs BindWorkFlow before raising the change. So picking an action in the
        /// submit window, or the default set by oncmdSubmit, refills dbmlLstWorkFlow and may
        /// overwrite WorkFlowId.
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
        private int? _ActionId = null;

        /// <summary>
        /// Target step for a submit. BindWorkFlow sets it for forward, approve and reject. For
        /// revert it is cleared, so the user has to choose one.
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
        private int? _WorkFlowId = null;

        public string Remark
        {
            get { return _Remark; }
            set
            {
                _Remark = value;
                this.RaisePropertyChanged("Remark");
            }

        }
        string _Remark = string.Empty;

        /// <summary>
        /// BindWorkFlow clears this on every call and sets it only for the revert action, when the
        /// user must pick an earlier step.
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
        private bool _EnabledWF = false;

        /// <summary>
        /// Status chosen in the change-status window. oncmdChangeStatus defaults it to the first
        /// entry of the hold list.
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
        private int? _HoldActionId = null;

        public string HoldRemark
        {
            get { return _HoldRemark; }
            set
            {
                _HoldRemark = value;
                this.RaisePropertyChanged("HoldRemark");
            }

        }
        string _HoldRemark = string.Empty;

        /// <summary>
        /// Steps offered in the submit window, rebuilt by BindWorkFlow as a new collection each
        /// time the action changes.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>();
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
        /// Actions offered in the submit or change-status window, replaced by oncmdSubmit or
        /// oncmdChangeStatus before the window opens.
        /// </summary>
        private List<Common.ActivityStatus> _lstActivityStatus = new List<Common.ActivityStatus>();
        public List<Common.ActivityStatus> lstActivityStatus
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
        /// Element rights for the step the card is in, refreshed after each load and workflow
        /// change. The setter raises no PropertyChanged, so bindings do not see a replaced
        /// collection.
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
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;

        /// <summary>
        /// Rights of the first workflow step, set only in WorkFlowGetByBPIdCompleted.
        /// IsCardRightsForAdd and IsCardRCDetailRights look for the reactivation tab element in
        /// this list.
        /// </summary>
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
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;

        /// <summary>
        /// All steps of the business process, loaded once in WorkFlowGetByBPIdCompleted. The
        /// submit, validate and rights-setting methods look up the current activity's WorkFlowId
        /// here and then read the match, so that step must be in this list.
        /// </summary>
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
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;

        /// <summary>
        /// Activity rows of the loaded card. Every method treats the first row as the card's
        /// current workflow state: its step, status and assigned user, where 0 means unassigned.
        /// </summary>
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
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;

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
        private ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;

        public IInteractionRequest NavigationInteractionRequest
        {
            get { return navigationInteractionRequest; }
        }

        bool _confirmNavigation;
        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                this.RaisePropertyChanged(() => ConfirmNavigation);
            }
        }

        /// <summary>
        /// With ConfirmNavigation false, navigation continues at once. Otherwise a confirmation is
        /// raised and the user's Confirmed answer is passed on to Prism's callback.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!ConfirmNavigation)
                continuationCallback(true);
            else
            {
                navigationInteractionRequest.Raise(new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                  c => continuationCallback(c.Confirmed));
            }
        }

        #endregion

        #region "Constructor"

        /// <summary>
        /// Only the interaction request is created here. Commands are built later by
        /// InitializeCommands in OnNavigatedTo, so every command property is null until the first
        /// navigation.
        /// </summary>
        public RationCardDetailReActivationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
        try
        {
            navigationInteractionRequest = new InteractionRequest<Confirmation>();		
        }
        catch (Exception ex)
        {
            Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
        }
        }
        
        #endregion
        
        #region "Command"

        /// <summary>
        /// All command properties have private setters and are assigned in InitializeCommands,
        /// which replaces them on each navigation.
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
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }
        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }
        

        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }

        public ICommand cmdMouseDoubleClickReActivationRCSearch { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }

        public ICommand cmdSubmitDoc { get; private set; }

        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }

        public ICommand cmdDocStatusChange { get; private set; }

        /// <summary>
        /// Nothing happens without the reactivation tab right. DisableControl runs before ClearAll
        /// and re-enabling, so the form starts empty and editable. IsAddHeader stays false here and
        /// becomes true only after oncmdGetRationCardDetail loads or misses a card.
        /// </summary>
        void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    DisableControl();
                    ClearAll();
                    objucTrack.DSQueryTrack = null;
                    EnabledControl = true;
                    // Resets the workflow display to the process's steps, with no document
                    // attached.
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    // Sends the string "txtRCNo" with the token "UserViewFocus" on MVVM Light's
                    // default Messenger, so only recipients registered for that token get it.
                    Messenger.Default.Send<string>("txtRCNo", "UserViewFocus");
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// DisableControl resets both mode flags, so IsEditHeader must be set after it; the reverse
        /// order would leave Save and Cancel in no mode. Fee details become editable only with the
        /// reactivation tab right.
        /// </summary>
        void oncmdEdit(object obj)
        {
            try
            {
                DisableControl();
                IsEditHeader = true;
                if (IsCardRCDetailRights())
                 {
                   objucReActivationRationCardDetail.EnabledControlFeeDetail = true;
                 }
                objucButtonControl.EnableDisableActions("edit");
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Needs a loaded header and a Yes answer. The delete is keyed on the header's
        /// acknowledgement number, and RationCardDeleteCompleted clears the form.
        /// </summary>
        void oncmdDelete(object obj)
        {
            try
            {
                if (objucReActivationRationCardDetail != null && objucReActivationRationCardDetail.rowRCHeader != null)
                {

                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true; 
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucReActivationRationCardDetail.rowRCHeader.AcknowledgementNo, RationCardDeleteCompleted);
                       
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Validates, builds the header, then either inserts a new card (add mode) or edits the
        /// workflow activity (edit mode). Both service calls return directly. On success the card
        /// is reloaded by its new key through RationCardComponentGetByRationCardIdCompleted, which
        /// sets the button state.
        /// </summary>
        void oncmdSave(object obj)
        {
            try
            {
                if (CheckValidate())
                {
                    Common.SmartePDSService.returndbmlRationCard objreturndbmlRationCard = new Common.SmartePDSService.returndbmlRationCard();

                    ObservableCollection<Common.SmartePDSService.dbmlRationCardSelfView> objdbmlRationCardSelfView = new ObservableCollection<Common.SmartePDSService.dbmlRationCardSelfView>();
                    ObservableCollection<dbmlRCHeader> objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
                    ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView> objdbmlMemberDetailView = new ObservableCollection<Common.SmartePDSService.dbmlMemberDetailView>();
                    ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView>();

                    // Runs before the mode check because both add and edit send the header
                    // collection it builds.
                    SetValueRCHeader();

                    // Only an insert carries the card row and member list. An edit sends only the
                    // header and the activity row.
                    if (IsAddHeader)
                    {

                        // A new card is saved with the open status id from
                        // CommonHardCodeFunctions.
                        SetValueRationCard(Common.CommonHardCodeFunctions.GetOpenStatus());

                        objdbmlRationCardSelfView.Add(objucReActivationRationCardDetail.rowRationCard);

                        objreturndbmlRationCard.objdbmlRationCardSelfView = objdbmlRationCardSelfView;

                        objdbmlMemberDetailView = objucReActivationRationCardDetail.listMemberDetailView;
                        objreturndbmlRationCard.objdbmlMemberDetailView = objdbmlMemberDetailView;
                    }

                    // The local objdbmlRCHeader above hides the property, so this.objdbmlRCHeader
                    // is needed to send the collection that SetValueRCHeader filled.
                    objreturndbmlRationCard.objdbmlRCHeader = this.objdbmlRCHeader;

                    if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                    {
                        if (IsAddHeader)
                        {
                            isBusy = true; 
                            // The dialog answer comes before this call, so a No saves nothing; the
                            // validation and header changes above stay on the form.
                            returndbmlRationCard objreturndbmlRCComponentView = AgentFIC.DuplicateRationCardInsert(objreturndbmlRationCard);

                            // StatusId 1 is the success code checked throughout this class.
                            // PKTableId in the reply is the new card's key.
                            if (objreturndbmlRCComponentView != null && objreturndbmlRCComponentView.objdbmlStatus.StatusId == 1)
                            {
                                int intPKRationCardId = objreturndbmlRCComponentView.objdbmlPKTable.PKTableId;

                                objucButtonControl.EnableDisableActions("save");
                                // Asynchronous. The form refills when the reply arrives, after the
                                // success message below has been shown.
                                AgentFIC.RationCardComponentGetByRationCardId(intPKRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                isBusy = false; 
                                commonStatic.MessageBoxInformation("Data Saved Successfully!"); 
                                
                            }
                            else
                            {
                               isBusy = false; 
                               commonStatic.MessageBoxError(objreturndbmlRCComponentView.objdbmlStatus.Status);
                            } 


                        }
                        else if (IsEditHeader)
                        {
                            // This local refers to the shared activity collection itself, so the
                            // changes below alter the card's current first activity row in memory
                            // as well as the payload.
                            objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;

                                objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                                objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = Common.SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = Common.CommonHardCodeFunctions.GetEditActivityId();
                                objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                                objdbmlWorkFlowActivityView.FirstOrDefault().UserId = Common.SecurityInfoClient.UserId;
                            
                            objreturndbmlRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityView;
                            
                            isBusy = true; 
                            returndbmlRationCard objreturndbmlRCComponentView = AgentFIC.DuplicateRationCardEdit(objreturndbmlRationCard);
                            if (objreturndbmlRCComponentView != null && objreturndbmlRCComponentView.objdbmlStatus.StatusId == 1)
                            {
                                int intPKRationCardId = objreturndbmlRCComponentView.objdbmlPKTable.PKTableId;

                                objucButtonControl.EnableDisableActions("save");
                                AgentFIC.RationCardComponentGetByRationCardId(intPKRationCardId, RationCardComponentGetByRationCardIdCompleted);
                                isBusy = false; 
                                commonStatic.MessageBoxInformation("Data Saved Successfully!"); 
                                
                            }
                            else
                            {
                                isBusy = false; 
                                commonStatic.MessageBoxError(objreturndbmlRCComponentView.objdbmlStatus.Status);
                            } 

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// The search window needs the process id before it opens. Picking a row is handled by
        /// oncmdMouseDoubleClickReActivationRCSearch.
        /// </summary>
        void oncmdSearch(object obj)
        {
            try
            {
                objcwRationCardReActivationSearchView.BPId = intBusinessProcessId;

                ShowHOFSearchWindow(true);
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Add mode empties the form and hides acknowledgement printing. Edit mode reloads the
        /// saved card by the header's Set1RCId, which throws and shows the message if no card was
        /// loaded.
        /// </summary>
        void oncmdCancel(object obj)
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
                else if (IsEditHeader)
                {
                    objucButtonControl.EnableDisableActions("editcancel");
                    DisableControl();

                    // The mode was already chosen above, so DisableControl clearing both flags
                    // first does not affect this branch.
                    int intPKRationCardId = Convert.ToInt32(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().Set1RCId);
                    AgentFIC.RationCardComponentGetByRationCardId(intPKRationCardId, RationCardComponentGetByRationCardIdCompleted);
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Acts only on the current first activity row. An unassigned pending or revert-pending row
        /// is accepted by the current user. An open row held by the current user is released back
        /// to pending. Any other state does nothing.
        /// </summary>
        void oncmdAccept(object obj)
        {
            try
            {
                ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                if (this.objdbmlWorkFlowActivityView != null)
                {
                    dbmlWorkFlowActivityView objDoc = new dbmlWorkFlowActivityView();
                    dbmlWorkFlowActivityView objDocNext = new dbmlWorkFlowActivityView();
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objDoc);
                    GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objDocNext);

                    // UserId 0 marks an activity not yet taken by anyone. Both pending statuses
                    // qualify.
                    if ((this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetPendingStatus() || this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetRevertPendingStatus()) && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Accept?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "accept";

                            objDoc.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objDoc.ActivityPropId = Common.CommonHardCodeFunctions.GetAcceptActivityId();
                            objDoc.StatusPropertyId = Common.CommonHardCodeFunctions.GetOpenStatus();
                            objDoc.Active = true;
                            objDoc.UserId = Common.SecurityInfoClient.UserId;

                            objdbmlWorkFlowActivityView.Add(objDoc);
                            
                            isBusy = true; 
                            // Accept edits the existing activity in place.
                            // WorkFlowActivityEditCompleted then refreshes rights and buttons.
                            AgentCommon.WorkFlowActivityEdit(objdbmlWorkFlowActivityView, WorkFlowActivityEditCompleted);
                        }
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetOpenStatus() && this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == Common.SecurityInfoClient.UserId)
                    {
                        if (commonStatic.MessageBoxConfirmation("Do You Want to Release?") == MessageBoxResult.Yes)
                        {
                            strSubmitOperation = "release";

                            objDoc.WorkFlowActivityId = 0;
                            objDoc.AuditId = 0;
                            objDoc.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objDoc.ActivityPropId = Common.CommonHardCodeFunctions.GetReleaseActivityId();
                            objDoc.StatusPropertyId = Common.CommonHardCodeFunctions.GetReleaseStatus();
                            objDoc.Active = false;
                            objDoc.UserId = Common.SecurityInfoClient.UserId;

                            // Release writes two rows: the current one closed as released under
                            // the current user, and a new active pending row with UserId 0, so
                            // anyone with rights can accept it again.
                            objDocNext.WorkFlowActivityId = 0;
                            objDocNext.AuditId = 0;
                            objDocNext.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objDocNext.ActivityPropId = Common.CommonHardCodeFunctions.GetPendingActivityId();
                            objDocNext.StatusPropertyId = Common.CommonHardCodeFunctions.GetPendingStatus();
                            objDocNext.Active = true;
                            objDocNext.UserId = 0;

                            objdbmlWorkFlowActivityView.Add(objDoc);
                            objdbmlWorkFlowActivityView.Add(objDocNext);
                            isBusy = true; 
                            AgentCommon.WorkFlowActivityInsert(objdbmlWorkFlowActivityView, WorkFlowActivityInsertCompleted);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// The hold-status list is loaded, the remark is cleared and the first status is
        /// preselected before the window opens.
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
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Reads the current step's sequence and type. Then it picks the action list for that type:
        /// create, approve or final, or the general list.
        /// </summary>
        void oncmdSubmit(object obj)
        {
            try
            {
                if (this.objdbmlWorkFlowActivityView != null)
                {
                    // Throws if the current step is not in objdbmlWorkFlow, or its Sequence or
                    // PropertyId is null; the catch below shows the message.
                    intWFSequence = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == (this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId)).FirstOrDefault().Sequence.Value;
                    this.intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == (this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId)).FirstOrDefault().PropertyId.Value;


                    if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                    {
                        this.lstActivityStatus = CommonHardCodeFunctions.GetActivityStatusListCreate();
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
                    // ActionId setter runs BindWorkFlow, which may choose a WorkFlowId. Clearing
                    // afterwards would lose that choice.
                    WorkFlowId = null;
                    Remark = null;
                    ActionId = lstActivityStatus.FirstOrDefault().StatusId;
                    ShowSubmitWindow(true);
                }
                
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        void oncmdClose(object obj)
        {
            try
            {
                objucButtonControl.EnableDisableActions("close");
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        //for HOF
        void oncmdGDLoadHOFSearch(RoutedEventArgs obj)
        {
            // Keeps the first search window instance passed in and ignores later loads.
            if (obj != null)
            {
                if (objcwRationCardReActivationSearchView == null)
                    objcwRationCardReActivationSearchView = (cwRationCardReActivationSearchView)obj.OriginalSource;                
            }
        }
        /// <summary>
        /// Shows or hides the cached search dialog; throws if the window has not loaded.
        /// </summary>
        void ShowHOFSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwRationCardReActivationSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwRationCardReActivationSearchView.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Only a double-click on a real row with a focused row handle of 0 or more opens a card.
        /// The row arrives wrapped in DevExpress's thread-safe proxy, so OriginalRow is unwrapped
        /// to get the header view.
        /// </summary>
        void oncmdMouseDoubleClickReActivationRCSearch(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs e = obj;
                    TableView view = e.Source as TableView;
                    Int32 rowHandle = view.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != DataControlBase.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {

                            object row = view.FocusedRow;
                            Common.WCFDataServiceRefrence.edmxRCHeaderView obj2 = ((DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)(row)).OriginalRow as Common.WCFDataServiceRefrence.edmxRCHeaderView;
                            int intPKRationCardId = obj2.Set1RCId.Value;
                            // The card loads asynchronously by Set1RCId while the dialog closes
                            // straight away.
                            AgentFIC.RationCardComponentGetByRationCardId(intPKRationCardId, RationCardComponentGetByRationCardIdCompleted);

                            ShowHOFSearchWindow(false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The dialog is closed even when reading the row fails, for example when Set1RCId
                // is null.
                ShowHOFSearchWindow(false);
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        //for Submit

        void oncmducSubmitWindow(RoutedEventArgs obj)
        {
            // Keeps the first submit window instance, the same way the search window is cached.
            if (obj != null)
            {
                if (objucSubmitWindow == null)
                    objucSubmitWindow = (ucSubmitWindow)obj.OriginalSource;
            }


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
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Needs an action other than null or 0 and a passing CheckSubmitDocValidate. Revert also
        /// needs a chosen step. Then it builds one or two activity rows and posts them with
        /// strSubmitOperation set to "submit".
        /// </summary>
        void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (this.ActionId != null && this.ActionId != 0)
                {
                    if (CheckSubmitDocValidate())
                    {

                        // Revert is the one action where BindWorkFlow leaves WorkFlowId empty, so
                        // the user must have picked an earlier step.
                        if (this.ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                        {
                            commonStatic.MessageBoxInformation("Select WorkFlow");
                            return;

                            
                        }

                        ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();

                        dbmlWorkFlowActivityView objDoc = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objDocNext = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objDoc);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objDocNext);

                        // Two rows, closing the current step and opening a pending one, are
                        // written when the action is not reject, the step type is not card
                        // instruction, and the step is not the one with the highest sequence.
                        // Revert always gets two rows. For example, with steps 1 to 3, forwarding
                        // from step 2 hands over to step 3; approving at step 3 takes the
                        // single-row branch.
                        if ((this.ActionId != CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId) || this.ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            objDoc.WorkFlowActivityId = 0;
                            objDoc.AuditId = 0;
                            objDoc.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objDoc.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objDoc.StatusWorkflowId = WorkFlowId;
                            objDoc.StatusPropertyId = this.ActionId.Value;

                            objDoc.Active = false;
                            objDoc.UserId = Common.SecurityInfoClient.UserId;
                            objDoc.Remark = this.Remark;

                            objDocNext.WorkFlowActivityId = 0;
                            objDocNext.AuditId = 0;
                            objDocNext.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objDocNext.ActivityPropId = Common.CommonHardCodeFunctions.GetPendingActivityId();
                            // Needs WorkFlowId, which BindWorkFlow sets for forward and approve,
                            // and the check above enforces for revert.
                            objDocNext.WorkFlowId = WorkFlowId.Value;
                            objDocNext.StatusWorkflowId = WorkFlowId;

                            // A revert makes the next row revert-pending instead of pending, which
                            // oncmdAccept also treats as acceptable.
                            if (this.ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objDocNext.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            }
                            else
                            {
                                objDocNext.StatusPropertyId = Common.CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objDocNext.Active = true;
                            objDocNext.PriorUserId = Common.SecurityInfoClient.UserId;
                            objDocNext.UserId = 0;
                            objDocNext.Remark = this.Remark;

                            objdbmlWorkFlowActivityView.Add(objDoc);
                            objdbmlWorkFlowActivityView.Add(objDocNext);

                        }
                        else
                        {
                            // Single-row case: the current step keeps an active row carrying the
                            // chosen status and remark, and no next step is created.
                            objDoc.WorkFlowActivityId = 0;
                            objDoc.AuditId = 0;
                            objDoc.OfficeId = Common.SecurityInfoClient.OfficeId;
                            objDoc.ActivityPropId = Common.CommonHardCodeFunctions.GetSubmitActivityId();
                            objDoc.StatusPropertyId = this.ActionId.Value;
                            objDoc.Active = true;
                            objDoc.UserId = Common.SecurityInfoClient.UserId;
                            objDoc.Remark = this.Remark;
                            objdbmlWorkFlowActivityView.Add(objDoc);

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
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        //for Change Status
        void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            // Keeps the first change-status window instance.
            if (obj != null)
            {
                if (objucChangeStatusWindow == null)
                    objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
            }
        }

        /// <summary>
        /// Shows or hides the cached change-status dialog; throws if the window has not loaded.
        /// </summary>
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
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// A remark that is not blank is required. The status is taken from HoldActionId only when
        /// it is neither null nor 0; otherwise the row keeps its current status.
        /// </summary>
        void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (this.HoldRemark != null && this.HoldRemark.Trim() != "")
                {

                    ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();


                    // The new collection above is dropped; this points at the shared activity
                    // collection, so the changes below also alter the in-memory first row.
                    objdbmlWorkFlowActivityView = this.objdbmlWorkFlowActivityView;

                    objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowActivityId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().AuditId = 0;
                    objdbmlWorkFlowActivityView.FirstOrDefault().OfficeId = Common.SecurityInfoClient.OfficeId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();

                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    objdbmlWorkFlowActivityView.FirstOrDefault().Active = true;
                    objdbmlWorkFlowActivityView.FirstOrDefault().UserId = Common.SecurityInfoClient.UserId;
                    objdbmlWorkFlowActivityView.FirstOrDefault().Remark = HoldRemark;


                    // WorkFlowActivityInsertCompleted reads this to close the change-status window
                    // and choose hold or active buttons.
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
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get; private set; }
        

        public RelayCommand<RoutedEventArgs> cmdLostFocus { get; private set; }

       
        /// <summary>
        /// Keeps the first button bar instance; EnableDisableActions on it sets which buttons are
        /// enabled for each mode string.
        /// </summary>
        void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucButtonControl == null)
                {
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                }
            }
        }
       
        void oncmdLostFocus(RoutedEventArgs obj)
        {
        }

        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get; private set; }

        /// <summary>
        /// When the workflow control first loads, it also shows the process's steps with no
        /// document.
        /// </summary>
        void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucWorkFlow == null)
                {
                    objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                }
            }
        }

        public RelayCommand<object> cmducAttachment { get; private set; }

        /// <summary>
        /// The first attachment control loaded is given the process, the current card id and the
        /// header document type. The card id is 0 before any card is loaded.
        /// </summary>
        void oncmducAttachment(object obj)
        {
            if (obj != null)
            {
                if (objucAttachment == null)
                {
                    objucAttachment = (ucMiscAttachments)obj;
                    objucAttachment.LoadDocuments(intBusinessProcessId, intPKRationCardId, (int)DocType.HeaderMaster);
                }
            }
        }

        public RelayCommand<object> cmducTrack { get; private set; }

        /// <summary>
        /// The track control's load starts the page data. WorkFlowGetByBPIdCompleted stores the
        /// steps and rights, then opens a card from navigation if one was requested.
        /// </summary>
        void oncmducTrack(object obj)
        {
            if (obj != null)
            {

                if (objucTrack == null)
                {
                    objucTrack = (ucTrack)obj;
                    Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
                }
            }
        }

        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged { get; private set; }
        /// <summary>
        /// The track list is filled only when the tab named dxTabItmTrack is selected and AckNo is
        /// above 0. A card prepared for adding has AckNo 0, so it shows no track.
        /// </summary>
        void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DXTabItem item = (DXTabItem)obj.NewSelectedItem;
                if (item.Name == "dxTabItmTrack" && AckNo != null && AckNo > 0)
                {
                    objucTrack.LoadData(AckNo.Value);
                }
            }
        }
        public RelayCommand<object> ucReActivationRationCardDetail { get; private set; }
        /// <summary>
        /// Keeps the first detail control instance. Its rows and flags carry the card data that
        /// this class reads and writes.
        /// </summary>
        void onucReActivationRationCardDetail(object obj)
        {
            if (obj != null)
            {
                if (objucReActivationRationCardDetail == null)
                {
                    objucReActivationRationCardDetail = (ucReActivationRationCardDetail)obj;
                }
            }
        }
        public bool IsEnablebtnPrintACK
        {
            get { return _IsEnablebtnPrintACK; }
            set
            {
                _IsEnablebtnPrintACK = value;
                this.RaisePropertyChanged("IsEnablebtnPrintACK");
            }
        }
        private bool _IsEnablebtnPrintACK = false;


        public ICommand cmdPrintAcknowledgement { get; private set; }

        /// <summary>
        /// Prints only for a loaded card with a RationCardId other than 0, using the report name
        /// rptFICAcknowledgement and the current process id.
        /// </summary>
        private void oncmdPrintAcknowledgement(object obj)
        {
            try
            {
                if (objucReActivationRationCardDetail.rowRCComponentView != null && objucReActivationRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    objucReportViewerView.ReportSettingGetByHeaderIdBPId("rptFICAcknowledgement", objucReActivationRationCardDetail.rowRCComponentView.RationCardId, intBusinessProcessId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad { get; private set; }

        /// <summary>
        /// Keeps the first report viewer instance passed in.
        /// </summary>
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null && objucReportViewerView == null)
            {
                objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
            }
        }
        #endregion

        #region "Function"

        /// <summary>
        /// Creates fresh command objects on each call, which OnNavigatedTo makes on every
        /// navigation. DevExpress DelegateCommand backs the action commands, and MVVM Light
        /// RelayCommand backs the control-load commands.
        /// </summary>
        public void InitializeCommands()
        {
            try
            {
                cmdGetRationCardDetail = new DelegateCommand<object>(oncmdGetRationCardDetail);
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

                cmdPrintAcknowledgement = new DelegateCommand<object>(oncmdPrintAcknowledgement);

                cmdReportViewerLoad = new RelayCommand<RoutedEventArgs>(oncmdReportViewerLoad);
               
                cmducButtonControl = new RelayCommand<RoutedEventArgs>(oncmducButtonControl);
              
                cmducWorkFlow = new RelayCommand<RoutedEventArgs>(oncmducWorkFlow);
                cmducAttachment = new RelayCommand<object>(oncmducAttachment);
                cmdGDLoadHOFSearch = new RelayCommand<RoutedEventArgs>(oncmdGDLoadHOFSearch);
                cmdMouseDoubleClickReActivationRCSearch = new DelegateCommand<MouseButtonEventArgs>(oncmdMouseDoubleClickReActivationRCSearch);

                cmducSubmitWindow = new RelayCommand<RoutedEventArgs>(oncmducSubmitWindow);
                cmdSubmitDoc = new DelegateCommand<object>(oncmdSubmitDoc);

                cmducChangeStatusWindow = new RelayCommand<RoutedEventArgs>(oncmducChangeStatusWindow);
                cmdDocStatusChange = new DelegateCommand<object>(oncmdDocStatusChange);
                cmdRCTabItemChanged = new RelayCommand<TabControlSelectionChangedEventArgs>(oncmdRCTabItemChanged);
                cmducTrack = new RelayCommand<object>(oncmducTrack);
                ucReActivationRationCardDetail = new RelayCommand<object>(onucReActivationRationCardDetail);
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }

        }

        /// <summary>
        /// True when the first-step rights contain the reactivation tab element. The null test is
        /// on objdbmlBPWFElementLinkView, not on the ForAdd list that is read.
        /// </summary>
        private bool IsCardRightsForAdd()
        {
            bool blnRet = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRationCatdReactivationTabId()).ToList().Count > 0)
            {
                blnRet = true;
            }

            return blnRet;
        }

        /// <summary>
        /// Same test as IsCardRightsForAdd, against the first-step rights. It gates the fee detail
        /// editing in edit mode and after a lookup.
        /// </summary>
        private bool IsCardRCDetailRights()
        {
            bool blnRet = false;

            if (objdbmlBPWFElementLinkView != null && objdbmlBPWFElementLinkViewForAdd.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRationCatdReactivationTabId()).ToList().Count > 0)
            {
                blnRet = true;
            }

            return blnRet;
        }

        /// <summary>
        /// Requires both the reactivation process id and the attachment tab element in the current
        /// step's rights.
        /// </summary>
        private bool IsCardAttachmentRights()
        {
            bool blnRet = false;

            if (intBusinessProcessId == CommonHardCodeFunctions.GetReactivateRCBPId() && objdbmlBPWFElementLinkView != null && (objdbmlBPWFElementLinkView.Where(itm => itm.ElementId == CommonHardCodeFunctions.GetRCReactivationAttacmentTabId()).ToList().Count > 0))
            {
                blnRet = true;
            }

            return blnRet;
        }
        /// <summary>
        /// Fetches rights for the current activity's step with a direct call. On success it
        /// replaces objdbmlBPWFElementLinkView; a failed status shows the service message and keeps
        /// the old rights.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            int intWorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            Common.SmartePDSService.returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else if (objreturndbmlBPWFElementLinkView != null)
            { commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status); }

            // Page-load buttons follow the step whatever the rights call returned.
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        #region "Function"
        
        /// <summary>
        /// Runs after a manual-number lookup finds a card. It copies the card into the detail
        /// control as the source for a new reactivation record and puts the form in add mode with
        /// today's server date.
        /// </summary>
        private void SetActiveRationCard()
        {

            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                // Set to true just before the test, so the supporting data is reloaded on every
                // lookup and the flag is then cleared.
                IsLoadPreData = true;
                if (IsLoadPreData)
                {
                    LoadPreRequiredData();
                    IsLoadPreData = false;
                }

                // Later steps read the first entry of each list in the returned package as the
                // card, so the first component, header and member rows must belong together.
                intPKRationCardId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucReActivationRationCardDetail.rowRCComponentView);
                // Assigning the property to itself runs its setter again after CopyObject changed
                // the object.
                objucReActivationRationCardDetail.rowRCComponentView = objucReActivationRationCardDetail.rowRCComponentView;

                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucReActivationRationCardDetail.rowRCHeader);
                objucReActivationRationCardDetail.rowRCHeader = objucReActivationRationCardDetail.rowRCHeader;

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucReActivationRationCardDetail.listMemberDetailView);

                //Attachment bind
                objucAttachment.DocId = intPKRationCardId;
                objucAttachment.LoadDocuments(intBusinessProcessId, intPKRationCardId, (int)DocType.HeaderMaster);

                if (IsCardRCDetailRights())
                {
                    objucReActivationRationCardDetail.EnabledControlFeeDetail = true;
                }

                // AckNo 0 marks an unsaved record, which keeps the track tab from loading.
                AppDate = Agent.GetServerDate();
                AckNo = 0;
                objucTrack.DSQueryTrack = null;
                objucButtonControl.EnableDisableActions("add");
                IsAddHeader = true;
            }
        }
        
        /// <summary>
        /// Shows a saved card as returned by the service. After clearing, it copies the card data
        /// and reads the dates and numbers. It then sets the buttons by who holds the current
        /// activity and its status.
        /// </summary>
        private void SetSearchRationCard()
        {
            ClearAll();
            DisableControl();
            IsEnablebtnPrintACK = true;

            // The flag is cleared after the first load, so the supporting data loads once per
            // instance unless SetActiveRationCard forces it again.
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }

            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {

                intPKRationCardId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucReActivationRationCardDetail.rowRCComponentView);
                objucReActivationRationCardDetail.rowRCComponentView = objucReActivationRationCardDetail.rowRCComponentView;

                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucReActivationRationCardDetail.rowRCHeader);
                objucReActivationRationCardDetail.rowRCHeader = objucReActivationRationCardDetail.rowRCHeader;

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucReActivationRationCardDetail.listMemberDetailView);

                //Attachment bind
                objucAttachment.DocId = intPKRationCardId;
                objucAttachment.LoadDocuments(intBusinessProcessId, intPKRationCardId, (int)DocType.HeaderMaster);

                
                // Replaces the current activity, then points the workflow control at this card's
                // step, status and assigned user.
                objdbmlWorkFlowActivityView = objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView;
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intPKRationCardId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                
                
                
                objucTrack.DSQueryTrack = null;

                // Unlike SetActiveRationCard, the dates and numbers come from the stored card
                // rather than the server date.
                AppDate = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicationDate;

                AckNo = objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo;
                strManualRCNo = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ManualRCNo;

                var objWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // Button modes: the current user holding an open activity gets "Acceptsearch" and
                // may edit attachments. Holding a hold-status activity gives "holdchangestatus",
                // and any other status gives "submitsearch". An unassigned activity gives
                // "Pendingsearch", and another user's activity gives "Othersearch".
                if (this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == Common.SecurityInfoClient.UserId)
                {
                    if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights())
                        {
                            objucAttachment.EnabledControl = true;
                        }

                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetHoldStatus())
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
        /// Uses the same rules as the end of SetSearchRationCard, against the activity row just
        /// returned by the service, after form editing has been switched off.
        /// </summary>
        private void SetRightsAfterChangeStatus()
        {
            try
            {
                var objWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                DisableControl();


                if (this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId == Common.SecurityInfoClient.UserId)
                {
                    if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardAttachmentRights())
                        {
                            objucAttachment.EnabledControl = true;
                        }

                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetHoldStatus())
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
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts a new single-item collection each call. In add mode the acknowledgement number
        /// and Set1RCId are zeroed and creator details are stamped. Update details are stamped in
        /// every mode.
        /// </summary>
        private void SetValueRCHeader()
        {
            objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();
            if (IsAddHeader)
            {
                objucReActivationRationCardDetail.rowRCHeader.AcknowledgementNo = 0;
                objucReActivationRationCardDetail.rowRCHeader.BPId = intBusinessProcessId;
                objucReActivationRationCardDetail.rowRCHeader.OfficeId = Common.SecurityInfoClient.OfficeId;
                objucReActivationRationCardDetail.rowRCHeader.Set1RCId = 0;
                objucReActivationRationCardDetail.rowRCHeader.CreateId = Common.SecurityInfoClient.UserId;
                objucReActivationRationCardDetail.rowRCHeader.CreateDate = DateTime.Now;
            }
            objucReActivationRationCardDetail.rowRCHeader.UpdateId = Common.SecurityInfoClient.UserId;
            objucReActivationRationCardDetail.rowRCHeader.UpdateDate = DateTime.Now;

            objdbmlRCHeader.Add(objucReActivationRationCardDetail.rowRCHeader);
        }
        
        /// <summary>
        /// In add mode the record is given RationCardId 0, SetRCId 1, the process id, the fixed
        /// SurrenderFrom text and creator details. Status, office and updater are set in every
        /// mode.
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            if (IsAddHeader)
            {
                objucReActivationRationCardDetail.rowRationCard.RationCardId = 0;
                objucReActivationRationCardDetail.rowRationCard.SetRCId = 1;
                objucReActivationRationCardDetail.rowRationCard.BPId = intBusinessProcessId;
                // Link fields are copied only when a looked-up card exists. After a failed lookup,
                // LinkId and SmartCardNo keep whatever the row holds.
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    objucReActivationRationCardDetail.rowRationCard.LinkId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId ;
                    objucReActivationRationCardDetail.rowRationCard.SmartCardNo = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().SmartCardNo;
                }
                objucReActivationRationCardDetail.rowRationCard.SurrenderFrom = "Update";
                objucReActivationRationCardDetail.rowRationCard.CreateId = Common.SecurityInfoClient.UserId;
                objucReActivationRationCardDetail.rowRationCard.CreateDate = DateTime.Now;
            }
            objucReActivationRationCardDetail.rowRationCard.StatusPropertyId = intStatusPropertyId;
            objucReActivationRationCardDetail.rowRationCard.OfficeId = Common.SecurityInfoClient.OfficeId;
            objucReActivationRationCardDetail.rowRationCard.UpdateId = Common.SecurityInfoClient.UserId;
            objucReActivationRationCardDetail.rowRationCard.UpdateDate = DateTime.Now;
        }

        #endregion

        #region "Confirm Navigations"

        /// <summary>
        /// Prism reuses this instance only when the requested BusinessProcessId matches
        /// CurrentItem's. Otherwise a new view model is used.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool retVal = false;

            var id = navigationContext.Parameters["BusinessProcessId"];
            if (CurrentItem != null && CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                retVal = true;
            }

            return retVal;
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            //nothing to do
        }

        /// <summary>
        /// Does nothing unless BusinessProcessId is present. It then reads the process and document
        /// ids, sets the title and creates the commands. It opens the card at once only if the
        /// track control has already loaded.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var id = navigationContext.Parameters["BusinessProcessId"];

            if (!String.IsNullOrEmpty(id))
            {

                int intVal;
                // A non-numeric id leaves intVal at 0, so the process id becomes 0.
                Int32.TryParse(id, out intVal);
                intBusinessProcessId = intVal;

                // An empty DocId gives 0, meaning no card to open. A non-numeric one throws from
                // Convert.ToInt32.
                intNavAckNo = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);


                // The process must exist in commonStatic.dbmlBusinessProcessList; the next line
                // reads CurrentItem without a null check.
                CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(item => item.BusinessProcessId == Convert.ToInt32(id));
                // Title example: ViewTitleHindi "A" and ViewTitle "B" give "A / B". If only one is
                // set, that one is used. If neither is set, BusinessProcessName is used.
                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi)) ? Convert.ToString(CurrentItem.ViewTitleHindi) : (!string.IsNullOrEmpty(CurrentItem.ViewTitle)) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }


                RaisePropertyChanged("CurrentItem");
                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands


                // On a first visit the track control has not loaded yet, so
                // WorkFlowGetByBPIdCompleted opens the card instead.
                if (objucTrack != null && intNavAckNo > 0)
                {
                    GetRCDaetilForDashBoard();
                }
            }
        }

        #endregion

        /// <summary>
        /// Resets dates, numbers, the detail control's rows and members, and the attachment list to
        /// new empty objects. It throws into the catch if the detail or attachment control has not
        /// loaded.
        /// </summary>
        private void ClearAll()
        {
            try
            {

                AppDate = null;
                AckNo = null;
                objucReActivationRationCardDetail.rowRCComponentView = new dbmlRationCardComponentView();
                objucReActivationRationCardDetail.rowRCHeader = new dbmlRCHeader();
                objucReActivationRationCardDetail.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                objucAttachment.objdbmlAttachedDocumentList = new ObservableCollection<dbmlDocument>();
                strManualRCNo = "";
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

       /// <summary>
       /// Delegates to the detail control's LoadData; it needs that control to be loaded.
       /// </summary>
       private void LoadPreRequiredData()
        {
            objucReActivationRationCardDetail.LoadData();
               
        }
        
        /// <summary>
        /// Turns off both mode flags and all editing on the form. Callers that want a mode set
        /// their flag afterwards.
        /// </summary>
        private void DisableControl()
        {
            IsAddHeader = false;
            IsEditHeader = false;

            EnabledControl = false;

            objucReActivationRationCardDetail.EnabledControl = false;

            objucReActivationRationCardDetail.EnabledControlFeeDetail = false;
        }

        /// <summary>
        /// Fills the step list for the chosen action. Example: with steps at sequences 1, 2 and 3
        /// and the card at 2, forward or approve offers step 3 and selects it. Revert offers step 1
        /// and leaves the choice open. Reject offers and selects step 2.
        /// </summary>
        private void BindWorkFlow()
        {
            EnabledWF = false;

            if (_ActionId != null && objdbmlWorkFlow != null && objdbmlWorkFlow.Count > 0)
            {

                // At the step with the highest sequence there is no next step, so forward or
                // approve offers only the current step.
                if ((_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus()) && this.objdbmlWorkFlowActivityView != null && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId == objdbmlWorkFlow.Where(itm => itm.Sequence == objdbmlWorkFlow.Max(seq => seq.Sequence)).FirstOrDefault().WorkFlowId)
                {

                    dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId));
                    WorkFlowId = this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                }
                else
                {
                    if (_ActionId == CommonHardCodeFunctions.GetForwardStatus() || _ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        // When no step has sequence intWFSequence + 1, the list is empty and
                        // WorkFlowId stays as it was.
                        dbmlLstWorkFlow = new ObservableCollection<dbmlWorkFlow>(objdbmlWorkFlow.Where(itm => itm.Sequence == (intWFSequence + 1)));

                        if (dbmlLstWorkFlow.Count > 0)
                            WorkFlowId = dbmlLstWorkFlow.FirstOrDefault().WorkFlowId;
                    }

                    if (_ActionId == CommonHardCodeFunctions.GetRevertStatus())
                    {
                        // Revert enables the step picker and clears WorkFlowId, so oncmdSubmitDoc
                        // refuses it until a step is chosen.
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
        /// Opens the card requested by navigation and resets intNavAckNo, so a later workflow load
        /// does not reopen it.
        /// </summary>
        private void GetRCDaetilForDashBoard()
        {
            AgentFIC.RationCardComponentGetByRationCardId(intNavAckNo, RationCardComponentGetByRationCardIdCompleted);
            intNavAckNo = 0;
        }

        #endregion

        #region "Completed"
        /// <summary>
        /// On success it replaces the current activity, refreshes rights and turns off editing. It
        /// then finishes the operation named by strSubmitOperation. A failed status shows the
        /// service message. isBusy is cleared in finally whatever the outcome.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;

                    // Rights are refreshed before the switch, so the buttons set below match the
                    // step the card has moved to.
                    RefreshWorkFlowElementLink();
                    DisableControl();
                    if (objdbmlWorkFlowActivityView != null)
                    {

                        // Each case sets its own button mode, then SetRightsAfterChangeStatus sets
                        // buttons again from the new activity's user and status.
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
                { commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status); }


            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false; 
            }
        }

        /// <summary>
        /// After a successful accept it stores the edited activity. It sets the accept buttons,
        /// refreshes rights and the workflow view, then resets buttons from the new activity.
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
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        SetRightsAfterChangeStatus();
                    }
                    isBusy = false; 
                    commonStatic.MessageBoxInformation("Application Accepted Successfully!");

                }
                else
                { commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status); }


            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false; 
            }
        }

        /// <summary>
        /// Stores the process's steps and loads rights for the first step. If navigation asked for
        /// a card, it then opens it.
        /// </summary>
        void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    this.objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;
                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // The first step is the one with the smallest Sequence. For steps with
                        // sequences 2, 1 and 3, the step with sequence 1 is used.
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(lstRow => lstRow.Sequence == objreturndbmlWorkFlow.objdbmlWorkFlow.Min(itm => itm.Sequence)).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        { commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status); }
                    }
                    
                    isBusy = false; 
                    // This is the path that opens a navigated card on first load, once steps and
                    // rights exist for the screens that need them.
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
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {

            }
        }
       
        /// <summary>
        /// Stores the loaded package and refreshes rights for the card's current step when it has
        /// an activity. It then rebuilds the form through SetSearchRationCard.
        /// </summary>
        private void RationCardComponentGetByRationCardIdCompleted(object sender,  RationCardComponentGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCardComponent objreturndbmlRationCardComponent = e.Result;
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponent;

                    if (objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView != null)
                    {
                        int intWorkFlowId = objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            // Only the current-step rights are replaced. The first-step list used
                            // for add rights is left unchanged.
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        { commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status); }
                    }

                    SetSearchRationCard();
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCardComponent.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false; 
            }
        }
        
        /// <summary>
        /// After a successful delete it sets the delete buttons, empties the form and resets the
        /// workflow view to the bare process.
        /// </summary>
        private void RationCardDeleteCompleted(object sender,  RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatus = e.Result;
                if (objreturndbmlStatus != null && objreturndbmlStatus.objdbmlStatus.StatusId == 1)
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
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false; 
            }
        }
        #endregion

        public ICommand cmdGetRationCardDetail { get; private set; }

        /// <summary>
        /// Only a trimmed number of exactly 12 characters is looked up. Any other length, and a
        /// lookup with no card rows, both end in an empty add-mode form with editing enabled.
        /// </summary>
        private void oncmdGetRationCardDetail(object obj)
        {
            try
            {
                
                if (obj != null)
                {
                    if (strManualRCNo.ToString().Trim().Length == 12)
                    {
                        isBusy = true; 
                        Common.SmartePDSService.returndbmlRationCardComponent objreturndbmlRationCardComponent = AgentFIC.RationCardComponentToReactivateGetByManualRCNo(strManualRCNo);
                        if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                        {
                            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                            {
                                this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponent;
                                // The lookup call returns directly, so the form is filled here
                                // rather than in a Completed handler.
                                SetActiveRationCard();
                            }
                            else
                            {
                                // The detail rows are replaced with empty objects, and the package
                                // is set to null so SetValueRationCard skips the link fields.
                                commonStatic.MessageBoxInformation("Ration Card No. " + strManualRCNo + " not available !");

                                objucReActivationRationCardDetail.rowRCComponentView = new dbmlRationCardComponentView();
                                objucReActivationRationCardDetail.rowRCHeader = new dbmlRCHeader();
                                objucReActivationRationCardDetail.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                                DisableControl();
                                this.objreturndbmlRationCardComponent = null;
                                EnabledControl = true;
                                IsAddHeader = true;
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlRationCardComponent.objdbmlStatus.Status);
                        }
                    }
                    else
                    {
                        // Same reset as when no card is found, for a number whose length is not
                        // 12.
                        commonStatic.MessageBoxInformation("Ration Card No. " + strManualRCNo + " not available !");

                        objucReActivationRationCardDetail.rowRCComponentView = new dbmlRationCardComponentView();
                        objucReActivationRationCardDetail.rowRCHeader = new dbmlRCHeader();
                        objucReActivationRationCardDetail.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                        DisableControl();
                        this.objreturndbmlRationCardComponent = null;
                        EnabledControl = true;
                        IsAddHeader = true;
                    }
                }

            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false; 
            }
        }

        /// <summary>
        /// Approve-type steps need a reactivation reason and a header remark, except when rejecting
        /// or reverting. Other steps pass, and any exception, such as the step not being found,
        /// fails with its message.
        /// </summary>
        private bool CheckSubmitDocValidate()
        {
            bool blnRes = true;
            string strMessage = string.Empty;

            try
            {
                intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == (this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId)).FirstOrDefault().PropertyId.Value;
                if (this.ActionId != null)
                {
                    // Example: on an approve step, forward with no reason and an empty remark
                    // shows both lines and returns false; the same input with revert returns true.
                    if (intWFTypeId == CommonHardCodeFunctions.GetApproveWorkTypeFlowId() && this.ActionId != CommonHardCodeFunctions.GetRejectStatus() && this.ActionId != CommonHardCodeFunctions.GetRevertStatus())
                    {
                    if (this.objucReActivationRationCardDetail.rowRCHeader.OptionMCId == null || this.objucReActivationRationCardDetail.rowRCHeader.OptionMCId == 0)
                    {
                        strMessage = strMessage + "Select Reactivation Reason \n";
                    }
                    if (this.objucReActivationRationCardDetail.rowRCHeader.Remark == null || this.objucReActivationRationCardDetail.rowRCHeader.Remark == string.Empty)
                    {
                        strMessage = strMessage + "Select Remark \n";
                    }

                    if (strMessage != null && strMessage != "")
                    {
                        blnRes = false;
                        commonStatic.MessageBoxInformation(strMessage);
                    }
                 }
                }
            }
            catch (Exception ex)
            {
                blnRes = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }
            return blnRes;
        }
        
        /// <summary>
        /// Checks the header before saving, collecting every missing field into one message. Any
        /// exception, such as the detail control not being loaded, shows its message and returns
        /// false.
        /// </summary>
        private bool CheckValidate()
        {
            bool blnRes = true;
            string strMessage = string.Empty;

            try
            {
                if (this.objucReActivationRationCardDetail.rowRCHeader.OptionMCId == null || this.objucReActivationRationCardDetail.rowRCHeader.OptionMCId == 0)
                {
                    strMessage = strMessage + "Select Reactivation Reason \n";
                }
                if (this.objucReActivationRationCardDetail.rowRCHeader.Remark == null || this.objucReActivationRationCardDetail.rowRCHeader.Remark == string.Empty)
                {
                    strMessage = strMessage + "Select Remark \n";
                }

                // With both the reason and the remark missing, the message holds two lines and
                // Save stops before asking to confirm.
                if (strMessage != null && strMessage != "")
                {
                    blnRes = false;
                    commonStatic.MessageBoxInformation(strMessage);
                }

            }
            catch (Exception ex)
            {
                blnRes = false;
                commonStatic.MessageBoxInformation(ex.Message);
            }

            return blnRes;
        }
    }
}
