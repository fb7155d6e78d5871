/*
 * A view model for the ration card modification screen. It holds the bindable state for that
 * screen: workflow fields, tab enable and visibility flags, application date and acknowledgement
 * number, the child controls, and one instance of each of three service agents. The add command
 * first checks card rights. It then opens either the inter-island surrender search or the active
 * ration card search, chosen by the current business process, and clears the member photo.
 * SMSInsert builds one SMS log row from the first SMS template in objreturndbmlSMS and the first
 * card row in objreturndbmlRationCard, and posts it through Agent. Both objects, together with
 * intBusinessProcessId and strSMSTitle, have to be filled before it runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight.Command;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

using FICModule.Services;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Runtime.CompilerServices;


using System.Reflection;

using Common;
using Loding;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using FICModule.ChildWindow;


using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
 


namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region All Controls
        #region "Other All Controls"
        private int intWFTypeId;
        

        #endregion
        FICModule.ChildWindow.cwActiveRationCardSearchView objcwActiveRationCardSearchView;
        /// <summary>
        /// Readonly, so the constructor is the only place that assigns it; it exists before any
        /// navigation confirmation can be raised.
        /// </summary>
        private readonly InteractionRequest<Confirmation> navigationInteractionRequest;
        FICModule.ChildWindow.cwRationCardSearchView objcwRationCardSearchView;
        FICModule.ChildWindow.cwActiveInterIslandSurrenderView objcwActiveInterIslandSurrenderView;

        Common.CustomControls.ucSubmitWindow objucSubmitWindow;
        Common.CustomControls.ucChangeStatusWindow objucChangeStatusWindow;
        Common.CustomControls.ucButtonControl objucButtonControl;
        Common.CustomControls.ucWorkFlow objucWorkFlow;
        FICModule.ChildWindow.ucModificationType objucModificationType;
        FICModule.ChildWindow.ucRationCard objucRationCard;
        FICModule.ChildWindow.ucMember objucMember;
        Common.CustomControls.ucPresentAddress objucPresentAddress;
        Common.CustomControls.ucPermanentAddress objucPermanentAddress;
        Common.CustomControls.ucPermanentAddress objucOldAddress;
        Common.SmartePDSService.returndbmlRCSMS objreturndbmlRCSMS = null;
        Common.CustomControls.ucAttachment objucAttachment;
        Common.CustomControls.ucMemberAttachment objucMemberAttachment;
        Common.CustomControls.ucTrack objucTrack;
        Common.CustomControls.ucReportViewerView objucReportViewerView;

        /// <summary>
        /// Source of the card data used for SMS text. SMSInsert reads only row 0 of
        /// objdbmlRationCardSelfView, for the applicant name, mobile number, email, ids and
        /// application date.
        /// </summary>
        Common.SmartePDSService.returndbmlRationCard objreturndbmlRationCard = null;

        int intWFSequence;
        /// <summary>
        /// Decides which search window oncmdAdd opens, and becomes BPId on every SMS log row that
        /// SMSInsert writes.
        /// </summary>
        int intBusinessProcessId;
         
        /// <summary>
        /// Placed into every SMS message body. If it is null, string concatenation treats it as
        /// empty, so the text just loses the title.
        /// </summary>
        string strSMSTitle;

        private bool _confirmNavigation;
        private int _intTabIndex;
        // Backing fields of the command properties in ModificationViewModel.SubmitDocAndControls and .CardSearches.
        private RelayCommand<RoutedEventArgs> _cmducButtonControl, _cmdLostFocus, _cmducWorkFlow, _cmdActiveRCSearch, _cmdLoadActiveSurrender;
        private RelayCommand<object> _cmducModificationType, _cmducRationCard, _cmducMember, _cmducPresentAddress, _cmducPermanentAddress, _cmducOldAddress, _cmducAttachment, _cmducMemberAttachment, _cmducTrack;
        private RelayCommand<TabControlSelectionChangedEventArgs> _cmdRCTabItemChanged;
        private ICommand _cmdCheckedPresentToPermanent, _cmdCheckedPresentToPrevious, _cmdCheckedPermanenetToPrevious, _cmdActiveRCReadSmartCardData, _cmdActiveRationCardGetData, _cmdActiveRCGetbyOldRc, _cmdMouseDoubleClickSurrenderRC, _cmdGetSurrenderDetails;
        /// <summary>
        /// SMSInsert reads its first template and then replaces both collections: objdbmlSMSLog
        /// gets the single new log row and objdbmlSMS becomes empty. A second call therefore logs
        /// nothing until the template list is loaded again.
        /// </summary>
        Common.SmartePDSService.returndbmlSMS objreturndbmlSMS;
        Common.SmartePDSService.returndbmlEmployee objreturndbmlEmployee;

        /// <summary>
        /// Each view model creates its own three agents at construction. Agent supplies the server
        /// date and the SMS log insert used below.
        /// </summary>
        Common.ServiceAgent.MasterWCFAgent.MasterWCFagent Agent = new Common.ServiceAgent.MasterWCFAgent.MasterWCFagent();
        Common.ServiceAgent.FICWCFAgent.FICWCFagent AgentFIC = new Common.ServiceAgent.FICWCFAgent.FICWCFagent();
        Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent AgentCommon = new Common.ServiceAgent.CommonWCFAgent.CommonWCFAgent();

        ObservableCollection<Common.SmartePDSService.dbmlRCModiTypeLink> objdbmlRCModiTypeLinkTempSMS = new ObservableCollection<Common.SmartePDSService.dbmlRCModiTypeLink>();

        #region All ObservableCollections and GlobalDataType

        ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        /// <summary>
        /// This setter does not raise PropertyChanged. A binding sees items added to or removed
        /// from the current collection, but not a whole new collection assigned here. The same
        /// holds for the next four collection properties.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; }
        }

        /// <summary>
        /// dbmlBPWFElementLinkView _objdbmlBPWFElementLinkViewForAdd
        /// </summary>
        private ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkViewForAdd;
        public ObservableCollection<Common.SmartePDSService.dbmlBPWFElementLinkView> objdbmlBPWFElementLinkViewForAdd
        {
            get { return _objdbmlBPWFElementLinkViewForAdd; }
            set { _objdbmlBPWFElementLinkViewForAdd = value; }
        }
        /// <summary>
        /// dbmlWorkFlow
        /// </summary>
        private ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> _objdbmlWorkFlow;

        public ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; }
        }
        private ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        public ObservableCollection<Common.SmartePDSService.dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; }
        }
        private ObservableCollection<Common.SmartePDSService.dbmlRCHeader> _objdbmlRCHeader;
        public ObservableCollection<Common.SmartePDSService.dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; }
        }


        private ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> _dbmlLstWorkFlow = new ObservableCollection<Common.SmartePDSService.dbmlWorkFlow>();
        /// <summary>
        /// Unlike the collections above, assigning a new collection here notifies bindings. It
        /// starts as an empty collection rather than null, so a bound list shows nothing instead of
        /// failing.
        /// </summary>
        public ObservableCollection<Common.SmartePDSService.dbmlWorkFlow> dbmlLstWorkFlow
        {
            get { return _dbmlLstWorkFlow; }
            set { _dbmlLstWorkFlow = value; this.RaisePropertyChanged("dbmlLstWorkFlow"); }
        }

        private List<ActivityStatus> _lstActivityStatus = new List<ActivityStatus>();
        /// <summary>
        /// A plain List, so replacing it notifies the view, but adding items to the existing list
        /// does not refresh bound controls.
        /// </summary>
        public List<ActivityStatus> lstActivityStatus
        {
            get { return _lstActivityStatus; }
            set { _lstActivityStatus = value; this.RaisePropertyChanged("lstActivityStatus"); }
        }
        #endregion

        #region public boolean variables for Validation & Loding

        private bool _isBusy;
        public bool isBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; this.RaisePropertyChanged("isBusy"); }
        }

        #endregion

        #region public variables for MVVM/CommandBuilder/GridControl/CommandList/CommandButton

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
        /// Copied once from SecurityInfoClient when the instance is created. Later changes to that
        /// source are not seen unless this property is set again.
        /// </summary>
        private string _dateFormat = Common.SecurityInfoClient.DateFormat;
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

        /// <summary>
        /// All six tab enable flags start true, so every tab is usable until code turns one off.
        /// The copy-address flag below starts false.
        /// </summary>
        private bool _IsEnabledRCTab = true;
        public bool IsEnabledRCTab
        {
            get { return _IsEnabledRCTab; }
            set { _IsEnabledRCTab = value; this.RaisePropertyChanged("IsEnabledRCTab"); }
        }

        private bool _IsEnabledAddressTab = true;
        public bool IsEnabledAddressTab
        {
            get { return _IsEnabledAddressTab; }
            set { _IsEnabledAddressTab = value; this.RaisePropertyChanged("IsEnabledAddressTab"); }
        }

        private bool _IsEnabledMemberTab = true;
        public bool IsEnabledMemberTab
        {
            get { return _IsEnabledMemberTab; }
            set { _IsEnabledMemberTab = value; this.RaisePropertyChanged("IsEnabledMemberTab"); }
        }

        private bool _IsEnabledAttachmentTab = true;
        public bool IsEnabledAttachmentTab
        {
            get { return _IsEnabledAttachmentTab; }
            set { _IsEnabledAttachmentTab = value; this.RaisePropertyChanged("IsEnabledAttachmentTab"); }
        }

        private bool _IsEnabledInspectionTab = true;
        public bool IsEnabledInspectionTab
        {
            get { return _IsEnabledInspectionTab; }
            set { _IsEnabledInspectionTab = value; this.RaisePropertyChanged("IsEnabledInspectionTab"); }
        }

        private bool _IsEnabledTrackTab = true;
        public bool IsEnabledTrackTab
        {
            get { return _IsEnabledTrackTab; }
            set { _IsEnabledTrackTab = value; this.RaisePropertyChanged("IsEnabledTrackTab"); }
        }
        /// <summary>
        /// IsEnabledCopyAddressess
        /// </summary>
        private bool _IsEnabledCopyAddressess=false;
        public bool IsEnabledCopyAddressess
        {
            get { return _IsEnabledCopyAddressess; }
            set { _IsEnabledCopyAddressess = value; this.RaisePropertyChanged("IsEnabledCopyAddressess"); }
        }


        private int intNavAckNo = 0;

        private bool IsAddHeader = false;
        private bool IsEditHeader = false;

        /// <summary>
        /// Starts true and the submit operation name starts empty. The header add and edit flags
        /// above both start false, so a new screen is in neither mode.
        /// </summary>
        bool IsLoadPreData = true;
        string strSubmitOperation = string.Empty;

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

        #region WorkFlow

        private System.Nullable<int> _ActionId;
        /// <summary>
        /// The setter calls BindWorkFlow before raising the change, so BindWorkFlow already sees
        /// the new value. It runs on every assignment, including null or a repeat of the same
        /// value.
        /// </summary>
        public System.Nullable<int> ActionId
        {
            get { return _ActionId; }
            set { _ActionId = value; BindWorkFlow(); this.RaisePropertyChanged("ActionId"); }
        }

        /// <summary>
        /// WorkFlowId
        /// </summary>
        private System.Nullable<int> _WorkFlowId;
        public System.Nullable<int> WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; this.RaisePropertyChanged("WorkFlowId"); }
        }
        private string _Remark = string.Empty;
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; this.RaisePropertyChanged("Remark"); }
        }

        private bool _EnabledWF = false;
        public bool EnabledWF
        {
            get { return _EnabledWF; }
            set { _EnabledWF = value; this.RaisePropertyChanged("EnabledWF"); }
        }
        private System.Nullable<int> _HoldActionId;
        /// <summary>
        /// Unlike ActionId, assigning a hold action triggers no workflow rebinding; it only
        /// notifies the view.
        /// </summary>
        public System.Nullable<int> HoldActionId
        {
            get { return _HoldActionId; }
            set { _HoldActionId = value; this.RaisePropertyChanged("HoldActionId"); }
        }
        private string _HoldRemark = string.Empty;
        public string HoldRemark
        {
            get { return _HoldRemark; }
            set { _HoldRemark = value; this.RaisePropertyChanged("HoldRemark"); }
        }

        #region  Document Status Change

        public ICommand cmdSubmitDoc { get; private set; }
        public RelayCommand<System.Windows.RoutedEventArgs> cmducSubmitWindow { get; private set; }

        public ICommand cmdDocStatusChange { get; private set; }
        public RelayCommand<System.Windows.RoutedEventArgs> cmducChangeStatusWindow { get; private set; }


        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Only the navigation confirmation request is created here; the three injected services
        /// are not kept in fields by this constructor. An exception does not escape, so
        /// construction always completes and the error is shown instead.
        /// </summary>
        public ModificationViewModel(IDataService dataService, IEventAggregator eventAggregator, IRegionManager regionManager)
        {
            try
            {
                navigationInteractionRequest = new InteractionRequest<Confirmation>();
            }
            catch (Exception ex)
            {
                // The same reporting pattern is used throughout. It passes the running assembly
                // name, the declaring class name, the current method name and the exception
                // message to the shared handler, which shows a message box.
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                           MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                           MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        
        #region "Button Event Call"

        /// <summary>
        /// Entry point for the add command; the parameter is not read. Nothing happens when the
        /// rights check fails. When it passes, exactly one search window opens, and then the member
        /// photo is cleared.
        /// </summary>
        private void oncmdAdd(object obj)
        {
            try
            {
                if (IsCardRightsForAdd())
                {
                    // Only the fresh inter-island business process searches surrendered cards.
                    // Every other process, including an id still at its default 0, searches active
                    // ration cards. Both calls pass true.
                    if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId())
                    {
                        this.ShowActiveSurrenderSearchWindow(true);
                    }
                    else
                    {
                        this.ShowActiveRCSearchWindow(true);
                    }

                    // Runs only after the rights check passes. If objucMember is still null, the
                    // resulting NullReferenceException is caught below and shown as a message.
                    objucMember.ClearMemberPhoto();
                }
            }
            catch (Exception ex)
            {
                Common.ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                           MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                                           MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Address

        /// <summary>
        /// Address ids and property type ids all start at 0 before any address is loaded.
        /// </summary>
        private int intpresentAddressId = 0;
        private int intpresentAddressTypePropId = 0;
        private int intPermanentAddressId = 0;
        private int intPermanentTypePropId = 0;
        private int intPretoPreAddressId = 0;
        private int intPretoPreAddressTypePropId = 0;

        #endregion

        #region ComboBox SelectedIndex Change or SelectedValueChange

        #region Close Button


        private Visibility _IsVisibleMemberTab = System.Windows.Visibility.Visible;
        /// <summary>
        /// Of the four tab visibilities, only the modification tab starts collapsed; the member,
        /// header and address tabs start visible.
        /// </summary>
        private Visibility _IsVisibleModificationTabPage = System.Windows.Visibility.Collapsed;
        private Visibility _IsVisibleRationCardHeaderTabPage = System.Windows.Visibility.Visible;
        private Visibility _IsVisibleRationAddressTabPage = System.Windows.Visibility.Visible;


        #endregion

        #endregion
        #region RationCard HOH Search

        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }
        public RelayCommand<System.Windows.RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        #endregion

        #region ucModificationType

        /// <summary>
        /// Both print buttons, acknowledgement and ration card, start disabled.
        /// </summary>
        private bool _IsEnablebtnPrintACK=false;
        private bool _IsEnablebtnPrintRC = false;
        #endregion

        #region Inter Island Surrender

        /// <summary>
        /// Starts as an empty collection, so a grid bound to surrendered cards shows no rows
        /// instead of failing on null.
        /// </summary>
        private ObservableCollection<Common.SmartePDSService.dbmlRationCardInterIslandSurrenderView> _objdbmlRationCardInterIslandSurrenderView = new ObservableCollection<Common.SmartePDSService.dbmlRationCardInterIslandSurrenderView>();

        #endregion

        #endregion

        #region SMS
        /// <summary>
        /// Logs the SMS whose template SMSLogGetByBPIdDocIdSMSNo returned, addressed to the card's
        /// mobile number. Nothing is logged when the number is not exactly 10 characters.
        /// </summary>
        private void SMSInsert()
        {
            try
            {
                // Both lists need at least one row, and only row 0 of each is used. If either
                // returned object is null, the exception is caught below and reported, and nothing
                // is logged.
                if (objreturndbmlSMS.objdbmlSMS.Count > 0 && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    Common.SmartePDSService.dbmlSMS rowdbmlSMS = objreturndbmlSMS.objdbmlSMS[0];
                    Common.SmartePDSService.dbmlRationCardSelfView rowRationCard = objreturndbmlRationCard.objdbmlRationCardSelfView[0];
                    // An SMSNo of 0 ends the method, as does a missing mobile number or one whose
                    // length is not 10. For example, a 12-character number that includes a country
                    // prefix is skipped silently, with no message.
                    if (rowdbmlSMS.SMSNo == 0 || rowRationCard.ZZMobileNo == null || rowRationCard.ZZMobileNo.Length != 10)
                    {
                        return;
                    }
                    // One server-side date fills both SendDateTime and OutDateTime, so they match
                    // exactly and do not depend on the client clock.
                    DateTime dtOutDate = Agent.GetServerDate();
                    Common.SmartePDSService.dbmlSMSLog rowdbmlSMSLog = new Common.SmartePDSService.dbmlSMSLog();
                    rowdbmlSMSLog.BPId = intBusinessProcessId;
                    rowdbmlSMSLog.DocId = rowRationCard.RationCardId;
                    // DocId and DocDetailId both carry the ration card id.
                    rowdbmlSMSLog.DocDetailId = rowRationCard.RationCardId;
                    rowdbmlSMSLog.SMSNo = rowdbmlSMS.SMSNo;
                    rowdbmlSMSLog.SMSNatureId = rowdbmlSMS.SMSNatureId;
                    rowdbmlSMSLog.SMSPriorityId = rowdbmlSMS.SMSPriorityId;
                    rowdbmlSMSLog.OutSend = "Out";
                    rowdbmlSMSLog.Flag = "SMS";
                    rowdbmlSMSLog.SendDateTime = dtOutDate;
                    rowdbmlSMSLog.OutDateTime = dtOutDate;
                    // The 10-character string is parsed as a decimal. A number containing a
                    // non-digit character throws FormatException here, which the catch block
                    // reports, and no log row is sent.
                    rowdbmlSMSLog.MobileNo = Convert.ToDecimal(rowRationCard.ZZMobileNo);
                    rowdbmlSMSLog.Email = rowRationCard.ZZEmailId;
                    // The message text depends on SMSNo. The acknowledgement template adds the
                    // application date as dd/MM/yyyy and the acknowledgement id; the rejection
                    // template says rejected; any other number says approved. A null application
                    // date converts to DateTime.MinValue, so the text would show 01/01/0001.
                    if (rowdbmlSMS.SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate())
                    {
                        rowdbmlSMSLog.SMSMSG = " Dear, " + rowRationCard.ApplicantName + " We have received your application for " + strSMSTitle
                            + " Received on " + Convert.ToDateTime(rowRationCard.ApplicationDate).ToString("dd/MM/yyyy") + " With Acknowledgement No. " + rowRationCard.AcknowledgementId;
                    }
                    else if (rowdbmlSMS.SMSNo == CommonHardCodeFunctions.GetSMSToApplicantForRejectApp())
                    {
                        rowdbmlSMSLog.SMSMSG = " Dear, " + rowRationCard.ApplicantName + " for " + strSMSTitle + " has been Rejected.";
                    }
                    else
                    {
                        rowdbmlSMSLog.SMSMSG = " Dear, " + rowRationCard.ApplicantName + " for " + strSMSTitle + " has been approved.";
                    }
                    // The request carries only the one new log row, and the template list is
                    // emptied before sending. This also changes objreturndbmlSMS for any later
                    // caller.
                    objreturndbmlSMS.objdbmlSMSLog = new ObservableCollection<Common.SmartePDSService.dbmlSMSLog> { rowdbmlSMSLog };
                    objreturndbmlSMS.objdbmlSMS = new ObservableCollection<Common.SmartePDSService.dbmlSMS>();
                    Common.SmartePDSService.dbmlStatus objdbmlStatus = Agent.SMSLogInsert(objreturndbmlSMS);
                    // A StatusId of 1 is the only result treated as success; any other status text
                    // from the service is shown in an error box.
                    if (objdbmlStatus == null || objdbmlStatus.StatusId != 1)
                    {
                        commonStatic.MessageBoxError(objdbmlStatus.Status);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in building or sending the log row ends here, after the same message
                // box reporting as the constructor; the caller sees no exception.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

    }
}
