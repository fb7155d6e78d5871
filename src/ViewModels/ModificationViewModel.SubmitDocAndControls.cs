/*
 * Submits workflow actions for the loaded document, changes its status, captures the child user
 * controls as they load, copies addresses between address controls and reacts to tab changes.
 * Submitting and changing status both build a batch of workflow activity rows from the first row
 * of objdbmlWorkFlowActivityView. They set strSubmitOperation and isBusy, then send the batch
 * asynchronously through AgentCommon.WorkFlowActivityInsert with WorkFlowActivityInsertCompleted
 * as the callback. Each capture command stores its control in a field only while that field is
 * still null, so the first instance received is kept. Several of them also load data keyed on
 * intBusinessProcessId. The address copy handlers, the tab handler and SetModifyType read those
 * fields, so the matching controls must have been captured before these run.
 */
namespace FICModule.ViewModels
{
    #region NameSpaces

    using System;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    using Common;
    using Common.CustomControls;
    using Common.ServiceAgent.CommonWCFAgent;
    using Common.ServiceAgent.MasterWCFAgent;
    using Common.SmartePDSService;



    using FICModule.ChildWindow;



    using GalaSoft.MvvmLight.Command;

    using Microsoft.Practices.Prism.Regions;
    



    #endregion

    /// <summary>
    /// ModifyRationCard ViewModel
    /// </summary>
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region COMMAND

        /// <summary>
        /// Builds the rows for the chosen action and inserts them. If ActionId is null or 0, the
        /// user is told to select an action and nothing is sent. The revert action also needs
        /// WorkFlowId. Otherwise the code takes one of two shapes. It either moves the document
        /// into WorkFlowId, writing a closed submit row plus an active pending row there, or it
        /// stays in the current workflow, writing an active submit row plus a pending row in
        /// workflow 410.
        /// </summary>
        void oncmdSubmitDoc(object obj)
        {
            try
            {
                if (ActionId != null && ActionId != 0)
                {
                    // A revert with no target workflow, where WorkFlowId is null or 0, stops here
                    // with a message, before any row is built.
                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                    {
                        commonStatic.MessageBoxInformation("Select WorkFlow");

                    }
                    else
                    {
                        // objlst is the batch sent to the service. Two working rows are filled
                        // from the first current activity row, and objdbmlWorkFlowActivityNew
                        // starts blank. Only the rows chosen below are added to objlst.
                        ObservableCollection<dbmlWorkFlowActivityView> objlst = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityView = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityNew = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView objdbmlWorkFlowActivityPending = new dbmlWorkFlowActivityView();
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityPending);
                        // blnMoveToWorkFlow is true only when all three hold: the action is not
                        // reject, the current workflow's PropertyId is not the card-instruction
                        // workflow type, and the current WorkFlowId is not 416. For example,
                        // approving on workflow 300 of an ordinary type gives true. Rejecting
                        // always gives false.
                        bool blnMoveToWorkFlow = false;
                        if (ActionId != CommonHardCodeFunctions.GetRejectStatus())
                        {
                            // This lookup expects objdbmlWorkFlow to hold a row for the current
                            // WorkFlowId. With no match, FirstOrDefault returns null, the
                            // PropertyId access throws, and the catch block reports the error.
                            if (this.objdbmlWorkFlow.Where(a => a.WorkFlowId == this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                            {
                                // This line likewise needs objdbmlWorkFlow to contain workflow
                                // 416; otherwise it throws into the catch block.
                                if (this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != this.objdbmlWorkFlow.Where(a => a.WorkFlowId == 416).FirstOrDefault().WorkFlowId)
                                {
                                    blnMoveToWorkFlow = true;
                                }
                            }
                        }
                        // The move shape, also used by every revert. The submit row records the
                        // action against the target workflow and is closed with Active set to
                        // false. The pending row opens the document in the target workflow with no
                        // assignee.
                        if (blnMoveToWorkFlow || ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            // Ids are zeroed on each row so the batch does not carry the
                            // identifiers of the row it was filled from.
                            objdbmlWorkFlowActivityView.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView.AuditId = 0;
                            objdbmlWorkFlowActivityView.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            objdbmlWorkFlowActivityView.StatusWorkflowId = WorkFlowId;
                            objdbmlWorkFlowActivityView.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityView.Active = false;
                            objdbmlWorkFlowActivityView.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView.Remark = Remark;

                            objdbmlWorkFlowActivityPending.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityPending.AuditId = 0;
                            objdbmlWorkFlowActivityPending.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            // WorkFlowId.Value needs a selected workflow. Only the revert path
                            // checked it above, so a null WorkFlowId throws
                            // InvalidOperationException and ends in the catch block.
                            objdbmlWorkFlowActivityPending.WorkFlowId = WorkFlowId.Value;
                            objdbmlWorkFlowActivityPending.StatusWorkflowId = WorkFlowId;
                            // A revert opens the target workflow with the revert-pending status;
                            // any other move uses the plain pending status.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                            {
                                objdbmlWorkFlowActivityPending.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();

                            }
                            else
                            {

                                objdbmlWorkFlowActivityPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            }
                            objdbmlWorkFlowActivityPending.Active = true;
                            // The current user becomes PriorUserId, and UserId is 0, so the
                            // pending row has no assigned user yet.
                            objdbmlWorkFlowActivityPending.PriorUserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityPending.UserId = 0;
                            objdbmlWorkFlowActivityPending.Remark = Remark;

                            objlst.Add(objdbmlWorkFlowActivityView);
                            objlst.Add(objdbmlWorkFlowActivityPending);
                        }
                        else
                        {
                            // The stay shape. StatusWorkflowId is not set here, so it keeps the
                            // value from the source row. The submit row stays active in the
                            // current workflow.
                            objdbmlWorkFlowActivityView.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityView.AuditId = 0;
                            objdbmlWorkFlowActivityView.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityView.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();

                            objdbmlWorkFlowActivityView.StatusPropertyId = ActionId.Value;
                            objdbmlWorkFlowActivityView.Active = true;
                            objdbmlWorkFlowActivityView.UserId = SecurityInfoClient.UserId;
                            objdbmlWorkFlowActivityView.Remark = Remark;
                            objlst.Add(objdbmlWorkFlowActivityView);

                            // The extra pending row is created in workflow 410 under the RC update
                            // business process. It copies its dates, document number and DocId
                            // from the submit row.
                            objdbmlWorkFlowActivityNew.WorkFlowActivityId = 0;
                            objdbmlWorkFlowActivityNew.WorkFlowId = 410;
                            objdbmlWorkFlowActivityNew.StatusWorkflowId = 410;
                            objdbmlWorkFlowActivityNew.AuditId = 0;
                            objdbmlWorkFlowActivityNew.BPId = CommonHardCodeFunctions.GetRCUpdateBPId();
                            objdbmlWorkFlowActivityNew.OfficeId = SecurityInfoClient.OfficeId;
                            objdbmlWorkFlowActivityNew.ActivityPropId = CommonHardCodeFunctions.GetAddActivityId();
                            objdbmlWorkFlowActivityNew.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            objdbmlWorkFlowActivityNew.Active = true;
                            objdbmlWorkFlowActivityNew.Remark = Remark;
                            objdbmlWorkFlowActivityNew.StartDate = objdbmlWorkFlowActivityView.StartDate;
                            objdbmlWorkFlowActivityNew.StartTime = objdbmlWorkFlowActivityView.StartTime;
                            objdbmlWorkFlowActivityNew.UpdateDate = objdbmlWorkFlowActivityView.UpdateDate;
                            objdbmlWorkFlowActivityNew.UpdateTime = objdbmlWorkFlowActivityView.UpdateTime;
                            objdbmlWorkFlowActivityNew.DocumentNo = objdbmlWorkFlowActivityView.DocumentNo;
                            objdbmlWorkFlowActivityNew.DocId = objdbmlWorkFlowActivityView.DocId;
                            // The new row is assigned back to the previous user. PriorUserId.Value
                            // throws if the source row has no prior user, and that error is
                            // reported by the catch.
                            objdbmlWorkFlowActivityNew.UserId = objdbmlWorkFlowActivityView.PriorUserId.Value;
                            objlst.Add(objdbmlWorkFlowActivityNew);
                        }
                        // The SMS step is started before the insert is sent, so it does not wait
                        // for the insert's outcome.
                        SendSMSSubmitDoc();

                        // strSubmitOperation and isBusy are set before the asynchronous call, so
                        // both are already in place when WorkFlowActivityInsertCompleted runs.
                        strSubmitOperation = "submit";
                        isBusy = true;
                        AgentCommon.WorkFlowActivityInsert(objlst, WorkFlowActivityInsertCompleted);
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with the assembly, class and method names taken through
                // reflection, followed by the exception message.
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodBase.GetCurrentMethod().ReflectedType.Assembly.GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Keeps the change-status window from the event's OriginalSource. Only the first capture
        /// is stored; later events are ignored.
        /// </summary>
        void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucChangeStatusWindow == null)
                objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
        }
        /// <summary>
        /// Shows or hides the captured change-status window. If oncmducChangeStatusWindow has not
        /// run yet, the field is null, and the resulting exception is reported through the handler.
        /// </summary>
        void ShowChangeStatusWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    this.objucChangeStatusWindow.ShowHandlerDialog();
                }
                else
                {
                    objucChangeStatusWindow.HideHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodBase.GetCurrentMethod().ReflectedType.Assembly.GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        /// <summary>
        /// Writes a single change-status activity row using HoldRemark and, if one is set,
        /// HoldActionId. A null, empty or whitespace-only remark stops the method with "Remark
        /// Required".
        /// </summary>
        void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> objlst = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // objlst now refers to the same collection as objdbmlWorkFlowActivityView. The
                    // assignments below therefore change the loaded first row in place, and that
                    // same collection is sent to the service.
                    objlst = objdbmlWorkFlowActivityView;
                    //All Status change 
                    objlst.FirstOrDefault().WorkFlowActivityId = 0;
                    objlst.FirstOrDefault().AuditId = 0;
                    objlst.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    objlst.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // When HoldActionId is null or 0, StatusPropertyId keeps whatever status the
                    // loaded row already had.
                    if (HoldActionId != null && HoldActionId != 0)
                    {
                        objlst.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }
                    objlst.FirstOrDefault().Active = true;
                    objlst.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    objlst.FirstOrDefault().Remark = HoldRemark;

                    // strSubmitOperation is set to "changestatus" here, while
                    // oncmdDocStatusChange's sibling oncmdSubmitDoc sets "submit". Both send to
                    // the same completion callback.
                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(objlst, WorkFlowActivityInsertCompleted);
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(MethodBase.GetCurrentMethod().ReflectedType.Assembly.GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }



        #region "Main Control UserControl"
        /// <summary>
        /// Gets the cmduc button control.
        /// </summary>
        /// <value>The cmduc button control.</value>
        public RelayCommand<RoutedEventArgs> cmducButtonControl { get { return _cmducButtonControl; } private set { _cmducButtonControl = value; } }
        /// <summary>
        /// Oncmduc button control.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            // The event's OriginalSource is taken as the button control itself. A cast failure
            // would throw, because this handler has no catch.
            if (obj != null && objucButtonControl == null)
            {

                objucButtonControl = (ucButtonControl)obj.OriginalSource;
            }
        }
        /// <summary>
        /// Gets the cmd lost focus.
        /// </summary>
        /// <value>The cmd lost focus.</value>
        public RelayCommand<RoutedEventArgs> cmdLostFocus { get { return _cmdLostFocus; } private set { _cmdLostFocus = value; } }
        /// <summary>
        /// Oncmds the lost focus.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void oncmdLostFocus(RoutedEventArgs obj)
        {

        }
        /// <summary>
        /// Gets the cmduc work flow.
        /// </summary>
        /// <value>The cmduc work flow.</value>
        public RelayCommand<RoutedEventArgs> cmducWorkFlow { get { return _cmducWorkFlow; } private set { _cmducWorkFlow = value; } }
        /// <summary>
        /// When captured, the workflow control is set up at once for the current business process.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null && objucWorkFlow == null)
            {
                objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            }
        }

        public RelayCommand<object> cmducModificationType { get { return _cmducModificationType; } private set { _cmducModificationType = value; } }
        /// <summary>
        /// This command's parameter is the control itself rather than routed event args, so it is
        /// cast directly. The control then receives the BP id before LoadData runs.
        /// </summary>
        private void oncmducModificationType(object obj)
        {
            if (obj != null && objucModificationType == null)
            {
                objucModificationType = (ucModificationType)obj;
                objucModificationType.intBPId = intBusinessProcessId;
                objucModificationType.LoadData();
               
            }
        }

        public RelayCommand<object> cmducRationCard { get { return _cmducRationCard; } private set { _cmducRationCard = value; } }
        private void oncmducRationCard(object obj)
        {
            if (obj != null && objucRationCard == null)
            {
                objucRationCard = (ucRationCard)obj;
            }
        }

        public RelayCommand<object> cmducMember { get { return _cmducMember; } private set { _cmducMember = value; } }
        private void oncmducMember(object obj)
        {
            if (obj != null && objucMember == null)
            {
                objucMember = (ucMember)obj;
                // The member control shows only its member-type panel; the surrender panel and
                // both Andman controls are collapsed.
                objucMember.IsVisibleMemberTypePanel = Visibility.Visible;
                objucMember.IsVisibleSurrenderPanel = Visibility.Collapsed;
                objucMember.IsVisibleAndmanCtrl = Visibility.Collapsed;
                objucMember.IsVisibleOutSideAndmanCtrl = Visibility.Collapsed;
            }
        }

        public RelayCommand<object> cmducPresentAddress { get { return _cmducPresentAddress; } private set { _cmducPresentAddress = value; } }
        private void oncmducPresentAddress(object obj)
        {
            if (obj != null && objucPresentAddress == null)
            {
                objucPresentAddress = (ucPresentAddress)obj;

            }
        }

        /// <summary>
        /// These three commands back the "same as" check boxes that copy one address control's row
        /// into another.
        /// </summary>
        public System.Windows.Input.ICommand cmdCheckedPresentToPermanent { get { return _cmdCheckedPresentToPermanent; } private set { _cmdCheckedPresentToPermanent = value; } }
        public System.Windows.Input.ICommand cmdCheckedPresentToPrevious { get { return _cmdCheckedPresentToPrevious; } private set { _cmdCheckedPresentToPrevious = value; } }
        public System.Windows.Input.ICommand cmdCheckedPermanenetToPrevious { get { return _cmdCheckedPermanenetToPrevious; } private set { _cmdCheckedPermanenetToPrevious = value; } }

        /// <summary>
        /// On check, copies the present address row into the permanent address row. It then
        /// restores the permanent row's AddressId and AddressTypePropId from intPermanentAddressId
        /// and intPermanentTypePropId, so the copied row is kept as the permanent address.
        /// </summary>
        void oncmdCheckedPresentToPermanent(object obj)
        {

            try
            {
                if (obj != null)
                {
                    // IsChecked.Value throws on an indeterminate check box. That exception, and
                    // any other here, is swallowed by the empty catch without a message.
                    var ischecked = ((DevExpress.Xpf.Editors.CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value;
                    if (ischecked)
                    {
                        GeneralColl<dbmlAddress>.CopyObject(this.objucPresentAddress.objdbmlAddressRow, this.objucPermanentAddress.objdbmlAddressRow);
                        this.objucPermanentAddress.objdbmlAddressRow.AddressId = intPermanentAddressId;
                        this.objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = intPermanentTypePropId;
                    }
                    else
                    {
                        // Unchecking replaces the row with a blank one that keeps its id and type,
                        // rather than restoring the earlier values.
                        this.objucPermanentAddress.objdbmlAddressRow = new dbmlAddress { AddressId = this.objucPermanentAddress.objdbmlAddressRow.AddressId, AddressTypePropId = this.objucPermanentAddress.objdbmlAddressRow.AddressTypePropId };
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Same pattern as oncmdCheckedPresentToPermanent, but the target is the previous address
        /// control. After copying from the present address, it uses intPretoPreAddressId and
        /// intPretoPreAddressTypePropId as the target's id and type.
        /// </summary>
        void oncmdCheckedPresentToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    var ischecked = ((DevExpress.Xpf.Editors.CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value;
                    if (ischecked)
                    {
                        GeneralColl<dbmlAddress>.CopyObject(this.objucPresentAddress.objdbmlAddressRow, this.objucOldAddress.objdbmlAddressRow);
                        this.objucOldAddress.objdbmlAddressRow.AddressId = intPretoPreAddressId;
                        this.objucOldAddress.objdbmlAddressRow.AddressTypePropId = intPretoPreAddressTypePropId;

                    }
                    else
                    {
                        // Unchecking leaves a blank previous address with its own id and type, not
                        // the one loaded before.
                        this.objucOldAddress.objdbmlAddressRow = new dbmlAddress { AddressId = this.objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = this.objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Copies the permanent address into the previous address. It applies the same
        /// previous-address id and type as the present-to-previous copy, so whichever box was
        /// checked last decides the previous address.
        /// </summary>
        void oncmdCheckedPermanenetToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    var ischecked = ((DevExpress.Xpf.Editors.CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value;
                    if (ischecked)
                    {
                        GeneralColl<dbmlAddress>.CopyObject(this.objucPermanentAddress.objdbmlAddressRow, this.objucOldAddress.objdbmlAddressRow);
                        this.objucOldAddress.objdbmlAddressRow.AddressId = intPretoPreAddressId;
                        this.objucOldAddress.objdbmlAddressRow.AddressTypePropId = intPretoPreAddressTypePropId;

                    }
                    else
                    {
                        // As in the present-to-previous handler, unchecking leaves a blank row
                        // that keeps only its id and type.
                        this.objucOldAddress.objdbmlAddressRow = new dbmlAddress { AddressId = this.objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = this.objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        public RelayCommand<object> cmducPermanentAddress { get { return _cmducPermanentAddress; } private set { _cmducPermanentAddress = value; } }
        private void oncmducPermanentAddress(object obj)
        {
            if (obj != null && objucPermanentAddress == null)
            {
                objucPermanentAddress = (ucPermanentAddress)obj;
            }
        }

        public RelayCommand<object> cmducOldAddress { get { return _cmducOldAddress; } private set { _cmducOldAddress = value; } }
        private void oncmducOldAddress(object obj)
        {
            if (obj != null && objucOldAddress == null)
            {
                // The previous-address control is a ucPermanentAddress instance. This is why the
                // copy handlers can use objdbmlAddressRow on it just as on the permanent control.
                objucOldAddress = (ucPermanentAddress)obj;
            }
        }
        public RelayCommand<object> cmducAttachment { get { return _cmducAttachment; } private set { _cmducAttachment = value; } }
        private void oncmducAttachment(object obj)
        {
            if (obj != null && objucAttachment == null)
            {
                // The attachment control is given the business process id and loads that process's
                // document list right away.
                objucAttachment = (ucAttachment)obj;
                objucAttachment.BpId = intBusinessProcessId;
                objucAttachment.LoadDocuments(intBusinessProcessId);
            }

        }
        public RelayCommand<object> cmducMemberAttachment { get { return _cmducMemberAttachment; } private set { _cmducMemberAttachment = value; } }
        private void oncmducMemberAttachment(object obj)
        {
            if (obj != null && objucMemberAttachment == null)
            {
                objucMemberAttachment = (ucMemberAttachment)obj;
            }

        }
        public RelayCommand<object> cmducTrack { get { return _cmducTrack; } private set { _cmducTrack = value; } }
        private void oncmducTrack(object obj)
        {
            if (obj != null && objucTrack == null)
            {
                // Capturing the track control also starts an asynchronous workflow fetch by
                // business process id, which completes in WorkFlowGetByBPIdCompleted.
                objucTrack = (ucTrack)obj;
                Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
            }
        }



        #endregion


        #region TAB CONTROL EVENTS

        public RelayCommand<DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs> cmdRCTabItemChanged
        {
            get { return _cmdRCTabItemChanged; }
            private set { _cmdRCTabItemChanged = value; }
        }

        /// <summary>
        /// Loads tab content only when its tab is selected. NewSelectedItem is cast to DXTabItem
        /// and matched by its Name. The track and attachment controls must already be captured, or
        /// the calls below throw.
        /// </summary>
        private void oncmdRCTabItemChanged(DevExpress.Xpf.Core.TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DevExpress.Xpf.Core.DXTabItem objTabItem = (DevExpress.Xpf.Core.DXTabItem)obj.NewSelectedItem;

                // The track tab loads history only when an acknowledgement number greater than 0
                // is present.
                if (objTabItem.Name == "dxTabItmTrack" && AckNo != null && AckNo > 0)
                {
                    objucTrack.LoadData(AckNo.Value);
                }

                // The attachments tab loads documents for the first ration card in
                // objdbmlRationCardSelfView and then enables the attachment control. With no
                // loaded card, the tab is left as it was.
                if (objTabItem.Name == "dxTabItmAttachments" && objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId);
                    objucAttachment.IsEnabled = true;
                }

            }

        }

        #endregion

        #endregion

        #region Validation

        /// <summary>
        /// Checks the modification types linked to the business process. If one of them is the
        /// change-HOF-category type, it replaces objdbmlRCModiTypeLink with a single link for that
        /// type and its BPId. When no such link exists, the current selection is left untouched.
        /// </summary>
        private void SetModifyType()
        {
            if (objucModificationType != null)
            {
                if (objucModificationType.objdbmlBPModiTypeLinkView != null && objucModificationType.objdbmlBPModiTypeLinkView.Count > 0)
                {

                    // Only the first matching link is used, even if several rows carry the
                    // change-HOF-category type.
                    ObservableCollection<dbmlBPModiTypeLinkView> objdbmlBPModiTypeLinkView = new ObservableCollection<dbmlBPModiTypeLinkView>(objucModificationType.objdbmlBPModiTypeLinkView.Where(a => a.ModificationTypeId == CommonHardCodeFunctions.GetChangeHOFCategoryModificationTypeId()));
                    if (objdbmlBPModiTypeLinkView != null && objdbmlBPModiTypeLinkView.Count > 0)
                    {
                        objucModificationType.objdbmlRCModiTypeLink = new ObservableCollection<dbmlRCModiTypeLink>();
                        dbmlRCModiTypeLink objdbmlRCModiTypeLink = new dbmlRCModiTypeLink();
                        objdbmlRCModiTypeLink.ModificationTypeId = objdbmlBPModiTypeLinkView.FirstOrDefault().ModificationTypeId;
                        objdbmlRCModiTypeLink.BPId = objdbmlBPModiTypeLinkView.FirstOrDefault().BPId;
                        objucModificationType.objdbmlRCModiTypeLink.Add(objdbmlRCModiTypeLink);
                        // The property is assigned a second time with a fresh collection holding
                        // the same single item, so its setter runs again after the item is added.
                        objucModificationType.objdbmlRCModiTypeLink = new ObservableCollection<dbmlRCModiTypeLink>(objucModificationType.objdbmlRCModiTypeLink);
                    }
                }

            }
        }
       
        #endregion
    }
}
