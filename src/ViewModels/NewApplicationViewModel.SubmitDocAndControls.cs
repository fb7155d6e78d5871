/*
 * Drives a ration card application screen: it submits the current document into the workflow,
 * changes its status, and keeps references to the child controls the view hosts. Each control's
 * loaded command stores the control in a field only the first time, and later commands such as the
 * address copies, tab switching and printing use those fields, so they depend on the controls
 * having loaded first. Submit and status change both build rows of workflow activity and send them
 * through one asynchronous WorkFlowActivityInsert call. Before that call they set
 * strSubmitOperation and isBusy, which the shared WorkFlowActivityInsertCompleted callback can
 * then read. The address commands copy one address row into another and keep the target's own id
 * and type.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows.Input;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using FICModule.ChildWindow;
using System.Linq;
using Loding;
using Microsoft.Practices.Prism.Regions;

namespace FICModule.ViewModels
{   
    public partial class NewApplicationViewModel : VMbase,IConfirmNavigationRequest, INavigationAware
    {
        #region "Subit Status Commmand"

        /// <summary>
        /// Submits the document by writing new workflow activity rows, all built from the first
        /// loaded activity row. It has two outcomes: a submit row that is inactive plus a new
        /// active pending row, or a submit row that stays active plus a batch row. All rows go to
        /// the service in one insert call. Validation failures only show a message and nothing is
        /// sent.
        /// </summary>
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                // A null ActionId and an ActionId of 0 both count as no action chosen, and both
                // fall through to the "Select Action" message.
                if (!(ActionId == null || ActionId == 0))
                {
                    // CheckSubmitDocValidate runs only after an action is chosen; if it returns
                    // false this method sends nothing and shows no message of its own.
                    if (CheckSubmitDocValidate())
                    {
                        // A revert must name a target workflow, because the pending row built
                        // below reads WorkFlowId.Value for its WorkFlowId.
                        if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                        {
                            commonStatic.MessageBoxInformation("Select WorkFlow");
                        }
                        else
                        {
                            // object1 collects the rows in the order they are added, and the whole
                            // collection is sent in one WorkFlowActivityInsert call.
                            ObservableCollection<dbmlWorkFlowActivityView> object1 = new ObservableCollection<dbmlWorkFlowActivityView>();
                            dbmlWorkFlowActivityView objdbmlWorkFlowActivityView1 = new dbmlWorkFlowActivityView();
                            dbmlWorkFlowActivityView objdbmlWorkFlowActivityView2 = new dbmlWorkFlowActivityView();
                            dbmlWorkFlowActivityView objdbmlWorkFlowActivityView3 = new dbmlWorkFlowActivityView();

                            // Rows 1 and 3 start as copies of the first loaded activity row, so
                            // they carry fields that are not set below, such as DocId, DocumentNo
                            // and the dates. Row 2 starts empty and gets those fields from row 1
                            // by hand.
                            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView1);
                            GeneralColl<dbmlWorkFlowActivityView>.CopyObject(this.objdbmlWorkFlowActivityView.FirstOrDefault(), objdbmlWorkFlowActivityView3);

                            bool blnSubmitWithPending;
                            // The pending path is taken only when all three hold: the action is
                            // not reject, the current workflow's PropertyId is not the card
                            // instruction type, and the current workflow is not the transfer
                            // workflow. Otherwise only a revert takes it. Example: revert on the
                            // transfer workflow fails the test, then gets true from the else
                            // branch. If no workflow matches either lookup, FirstOrDefault returns
                            // null, the property read throws, and the catch below reports the
                            // error.
                            if (ActionId != CommonHardCodeFunctions.GetRejectStatus()
                                && objdbmlWorkFlow.Where(r => r.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()
                                && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != this.objdbmlWorkFlow.Where(r => r.PropertyId == CommonHardCodeFunctions.GetTransferWorkFlowTypeId()).FirstOrDefault().WorkFlowId)
                            {
                                blnSubmitWithPending = true;
                            }
                            else
                            {
                                // With reject, or on the card instruction or transfer workflows, a
                                // non-revert action takes the direct submit branch.
                                blnSubmitWithPending = ActionId == CommonHardCodeFunctions.GetRevertStatus();
                            }

                            if (blnSubmitWithPending)
                            {
                                // The ids are reset to 0 so the copied row carries neither the
                                // source row's activity id nor its audit id.
                                objdbmlWorkFlowActivityView1.WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityView1.AuditId = 0;
                                objdbmlWorkFlowActivityView1.OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityView1.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                // The submit row records the chosen target workflow in
                                // StatusWorkflowId. It is set as a nullable value here, while row
                                // 3 below uses WorkFlowId.Value.
                                objdbmlWorkFlowActivityView1.StatusWorkflowId = WorkFlowId;
                                objdbmlWorkFlowActivityView1.StatusPropertyId = ActionId.Value;
                                // The submit row is stored inactive; the pending row added after
                                // it, with Active true, is the row that stays active.
                                objdbmlWorkFlowActivityView1.Active = false;
                                objdbmlWorkFlowActivityView1.UserId = SecurityInfoClient.UserId;
                                objdbmlWorkFlowActivityView1.Remark = Remark;

                                objdbmlWorkFlowActivityView3.WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityView3.AuditId = 0;
                                objdbmlWorkFlowActivityView3.OfficeId = SecurityInfoClient.OfficeId;
                                // Row 3 is the pending row. It moves to the selected workflow,
                                // keeps the current user as PriorUserId, and has UserId set to 0.
                                objdbmlWorkFlowActivityView3.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                                objdbmlWorkFlowActivityView3.WorkFlowId = WorkFlowId.Value;
                                objdbmlWorkFlowActivityView3.StatusWorkflowId = WorkFlowId;
                                // A revert gets the revert pending status, and every other action
                                // on this path gets the plain pending status.
                                if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                                {
                                    objdbmlWorkFlowActivityView3.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                                }
                                else
                                {
                                    objdbmlWorkFlowActivityView3.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                                }
                                objdbmlWorkFlowActivityView3.Active = true;
                                objdbmlWorkFlowActivityView3.PriorUserId = SecurityInfoClient.UserId;
                                objdbmlWorkFlowActivityView3.UserId = 0;
                                objdbmlWorkFlowActivityView3.Remark = Remark;

                                // The submit row goes in ahead of the pending row in the
                                // collection that is sent.
                                object1.Add(objdbmlWorkFlowActivityView1);
                                object1.Add(objdbmlWorkFlowActivityView3);
                            }
                            else
                            {
                                // On the direct branch StatusWorkflowId is not set, so it keeps
                                // the value copied from the loaded row, and the submit row stays
                                // active.
                                objdbmlWorkFlowActivityView1.WorkFlowActivityId = 0;
                                objdbmlWorkFlowActivityView1.AuditId = 0;
                                objdbmlWorkFlowActivityView1.OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityView1.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                                objdbmlWorkFlowActivityView1.StatusPropertyId = ActionId.Value;
                                objdbmlWorkFlowActivityView1.Active = true;
                                objdbmlWorkFlowActivityView1.UserId = SecurityInfoClient.UserId;
                                objdbmlWorkFlowActivityView1.Remark = Remark;


                                object1.Add(objdbmlWorkFlowActivityView1);

                                //For BC Batch
                                objdbmlWorkFlowActivityView2.WorkFlowActivityId = 0;
                                // The batch row is filled from scratch. It gets a fixed workflow
                                // id, the create batch business process id, the add activity id
                                // and pending status.
                                objdbmlWorkFlowActivityView2.WorkFlowId = 277;
                                objdbmlWorkFlowActivityView2.AuditId = 0;
                                objdbmlWorkFlowActivityView2.BPId = CommonHardCodeFunctions.GetCreateBatchRCBPId();
                                objdbmlWorkFlowActivityView2.OfficeId = SecurityInfoClient.OfficeId;
                                objdbmlWorkFlowActivityView2.ActivityPropId = CommonHardCodeFunctions.GetAddActivityId();
                                objdbmlWorkFlowActivityView2.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                                objdbmlWorkFlowActivityView2.Active = true;
                                objdbmlWorkFlowActivityView2.Remark = Remark;
                                // The dates, document number and doc id come from row 1, which
                                // copied them from the loaded row. UserId comes from that row's
                                // PriorUserId.Value.
                                objdbmlWorkFlowActivityView2.StartDate = objdbmlWorkFlowActivityView1.StartDate;
                                objdbmlWorkFlowActivityView2.StartTime = objdbmlWorkFlowActivityView1.StartTime;
                                objdbmlWorkFlowActivityView2.UpdateDate = objdbmlWorkFlowActivityView1.UpdateDate;
                                objdbmlWorkFlowActivityView2.UpdateTime = objdbmlWorkFlowActivityView1.UpdateTime;
                                objdbmlWorkFlowActivityView2.DocumentNo = objdbmlWorkFlowActivityView1.DocumentNo;
                                objdbmlWorkFlowActivityView2.DocId = objdbmlWorkFlowActivityView1.DocId;
                                objdbmlWorkFlowActivityView2.UserId = objdbmlWorkFlowActivityView1.PriorUserId.Value;
                                object1.Add(objdbmlWorkFlowActivityView2);
                            }

                            //Send SMS
                            SendSMSSubmitDoc();
                            // The operation tag and the busy flag are set before the asynchronous
                            // call, so both are in place when WorkFlowActivityInsertCompleted
                            // runs.
                            strSubmitOperation = "submit";
                            isBusy = true;
                            AgentCommon.WorkFlowActivityInsert(object1, new EventHandler<WorkFlowActivityInsertCompletedEventArgs>(WorkFlowActivityInsertCompleted));

                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                // Any exception in building or sending the rows is shown through
                // ExceptionHandleClass, together with the assembly, class and method name found by
                // reflection.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }

        #endregion "Subit Status Commmand"

        #region "Change Status"

        /// <summary>
        /// Stores the change status window from the loaded event's OriginalSource. The null check
        /// on the field means only the first loaded event is kept.
        /// </summary>
        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null && objucChangeStatusWindow == null)
                objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
        }

        /// <summary>
        /// Shows or hides the change status dialog captured above. If it has not loaded yet, the
        /// call throws and the catch reports the error.
        /// </summary>
        private void ShowChangeStatusWindow(Boolean blnShow)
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }

        /// <summary>
        /// Changes the document's status. It requires a remark that is not blank and writes the
        /// first loaded activity row back as a change status activity.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                // A null remark, an empty remark and an all-space remark all lead to the "Remark
                // Required" message.
                if (!(HoldRemark == null || HoldRemark.Trim() == ""))
                {
                    ObservableCollection<dbmlWorkFlowActivityView> object1 = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // object1 becomes the view model's own collection rather than a copy. The
                    // edits below therefore change objdbmlWorkFlowActivityView in place, and every
                    // row in it is sent, not only the first.
                    object1 = objdbmlWorkFlowActivityView;

                    object1.FirstOrDefault().WorkFlowActivityId = 0;
                    object1.FirstOrDefault().AuditId = 0;
                    object1.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                    object1.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();

                    // With no hold action chosen (null or 0), the row keeps the status it was
                    // loaded with, and only the remark and audit fields change.
                    if (!(HoldActionId == null || HoldActionId == 0))
                    {
                        object1.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    }

                    object1.FirstOrDefault().Active = true;

                    object1.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    object1.FirstOrDefault().Remark = HoldRemark;

                    // The "changestatus" tag lets the shared completion callback tell this insert
                    // apart from a submit.
                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(object1, new EventHandler<WorkFlowActivityInsertCompletedEventArgs>(WorkFlowActivityInsertCompleted));
                }
                else
                {
                    commonStatic.MessageBoxInformation("Remark Required");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }

        #endregion "Change Status"

        #region "ucButtonControl"
        /// <summary>
        /// The command properties have private setters, so only this class can assign the commands
        /// the view binds to.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducButtonControl
        {
            get { return _cmducButtonControl; }
            private set { _cmducButtonControl = value; }
        }
        public RelayCommand<RoutedEventArgs> cmdLostFocus
        {
            get { return _cmdLostFocus; }
            private set { _cmdLostFocus = value; }
        }

        /// <summary>
        /// Stores the button control from the event source the first time it loads; later loaded
        /// events leave the field unchanged.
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

        #endregion "ucButtonControl"

        #region ucWorkFlow

        public RelayCommand<RoutedEventArgs> cmducWorkFlow
        {
            get { return _cmducWorkFlow; }
            private set { _cmducWorkFlow = value; }
        }

        /// <summary>
        /// On the first load the workflow control is stored and at once set up for this screen's
        /// business process id.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
        {
            if (obj != null && objucWorkFlow == null)
            {
                objucWorkFlow = (ucWorkFlow)obj.OriginalSource;
                objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
            }
        }

        #endregion ucWorkFlow

        #region ucRationCard
        public RelayCommand<Object> cmducRationCard
        {
            get { return _cmducRationCard; }
            private set { _cmducRationCard = value; }
        }

        /// <summary>
        /// These commands receive the control itself rather than routed event args, so obj is cast
        /// directly.
        /// </summary>
        private void oncmducRationCard(Object obj)
        {
            if (obj != null && objucRationCard == null)
            {
                objucRationCard = (ucRationCard)obj;
            }
        }

        #endregion ucRationCard

        #region ucMember

        public RelayCommand<Object> cmducMember
        {
            get { return _cmducMember; }
            private set { _cmducMember = value; }
        }

        private void oncmducMember(Object obj)
        {
            if (obj != null && objucMember == null)
            {
                // As with the other controls, only the first load is stored, and the visibility
                // settings below are applied just once.
                objucMember = (ucMember)obj;
                // These three is done because memberview an outsideandman view has been invoked from this application and
                // also singleapplication. In singleapplication, no membertype control and no surrender control. Here in this case, it is collapsed state.
                // To fix execption, set visible state from here and collapsed in singleapplication.
                objucMember.IsVisibleMemberTypePanel = System.Windows.Visibility.Visible;
                objucMember.IsVisibleSurrenderPanel = System.Windows.Visibility.Collapsed;
                objucMember.IsVisibleAndmanCtrl = System.Windows.Visibility.Collapsed;
                objucMember.IsVisibleOutSideAndmanCtrl = System.Windows.Visibility.Collapsed;
            }
        }

        #endregion ucMember

        #region ucPresentAddress

        public RelayCommand<Object> cmducPresentAddress
        {
            get { return _cmducPresentAddress; }
            private set { _cmducPresentAddress = value; }
        }

        /// <summary>
        /// Stores the present address control, the source for the present to permanent and present
        /// to previous copies.
        /// </summary>
        private void oncmducPresentAddress(Object obj)
        {
            if (obj != null && objucPresentAddress == null)
            {
                objucPresentAddress = (ucPresentAddress)obj;
            }
        }

        //// ucpresentAddress checkbox commands // used to copy present address to permanentAddress
        public ICommand cmdCheckedPresentToPermanent
        {
            get { return _cmdCheckedPresentToPermanent; }
            private set { _cmdCheckedPresentToPermanent = value; }
        }

        //// used to copy Present Address To PreviousAddress
        public ICommand cmdCheckedPresentToPrevious
        {
            get { return _cmdCheckedPresentToPrevious; }
            private set { _cmdCheckedPresentToPrevious = value; }
        }

        //// USe yto copy PermanentAddress to previousAddress
        public ICommand cmdCheckedPermanenetToPrevious
        {
            get { return _cmdCheckedPermanenetToPrevious; }
            private set { _cmdCheckedPermanenetToPrevious = value; }
        }

        /// <summary>
        /// When checked, copies the present address to the permanent one; when unchecked, clears
        /// the permanent address but keeps its id and type. Both address controls must already be loaded.
        /// </summary>
        private void oncmdCheckedPresentToPermanent(object obj)
        {
            try
            {
                if (obj != null)
                {
                    // obj is the checkbox's routed event, and its OriginalSource is the CheckEdit.
                    // IsChecked.Value throws if the box is indeterminate, and the empty catch
                    // below absorbs that and any null control reference.
                    if (((CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        // CopyObject copies every field, the present row's id and type included,
                        // so the next two lines restore the permanent id and type stored in the
                        // view model. Example: a present row with AddressId 12 is copied, then its
                        // AddressId is replaced with intPermanentAddressId.
                        GeneralColl<dbmlAddress>.CopyObject(this.objucPresentAddress.objdbmlAddressRow, this.objucPermanentAddress.objdbmlAddressRow);
                        // added . Becoz address id getting copied to perament address id. here address id and permanent address id to be 0 always.
                        objucPermanentAddress.objdbmlAddressRow.AddressId = intPermanentAddressId;
                        objucPermanentAddress.objdbmlAddressRow.AddressTypePropId = intPermanentTypePropId;
                    }
                    else
                        objucPermanentAddress.objdbmlAddressRow = new dbmlAddress { AddressId = objucPermanentAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucPermanentAddress.objdbmlAddressRow.AddressTypePropId };
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Same pattern as the permanent copy, but into the previous address panel. The id and type
        /// kept are intPretoPreAddressId and intPretoPreAddressTypePropId.
        /// </summary>
        private void oncmdCheckedPresentToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (((CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        // The present row overwrites the previous address row field by field.
                        // Unchecking later replaces the row with a new one that keeps only its id
                        // and type.
                        GeneralColl<dbmlAddress>.CopyObject(this.objucPresentAddress.objdbmlAddressRow, this.objucOldAddress.objdbmlAddressRow);
                        // added . Becoz address id getting copied to perament address id. here address id and permanent address id to be 0 always.
                        objucOldAddress.objdbmlAddressRow.AddressId = intPretoPreAddressId;
                        // Without this restore, the previous address would carry the present
                        // address's type.
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intPretoPreAddressTypePropId;
                    }
                    else
                        objucOldAddress.objdbmlAddressRow = new dbmlAddress { AddressId = objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Copies the permanent address into the previous address, so the permanent panel must hold
        /// the values wanted before the box is checked.
        /// </summary>
        private void oncmdCheckedPermanenetToPrevious(object obj)
        {
            try
            {
                if (obj != null)
                {
                    if (((CheckEdit)((RoutedEventArgs)obj).OriginalSource).IsChecked.Value)
                    {
                        int intOldAddressId = this.objucOldAddress.objdbmlAddressRow.AddressId;
                        int intOldAddressType = this.objucOldAddress.objdbmlAddressRow.AddressTypePropId;
                        //// assigning Values of PermanetnAddress to OldAddress
                        GeneralColl<dbmlAddress>.CopyObject(this.objucPermanentAddress.objdbmlAddressRow, this.objucOldAddress.objdbmlAddressRow);
                        // added . Becoz address id getting copied to perament address id. here address id and permanent address id to be 0 always.
                        objucOldAddress.objdbmlAddressRow.AddressId = intPretoPreAddressId;
                        // The id and type are restored from the same view model fields the present
                        // to previous copy uses, not from the locals read above.
                        objucOldAddress.objdbmlAddressRow.AddressTypePropId = intPretoPreAddressTypePropId;
                    }
                    else
                        objucOldAddress.objdbmlAddressRow = new dbmlAddress { AddressId = objucOldAddress.objdbmlAddressRow.AddressId, AddressTypePropId = objucOldAddress.objdbmlAddressRow.AddressTypePropId };
                }
            }
            catch (Exception ex)
            { }
        }

        /// <Summary>
        /// To get Values from "Permanenet Address" for copying to "PreviousAddress"
        /// </Summary>
        public RelayCommand<Object> cmducPermanentAddress
        {
            get { return _cmducPermanentAddress; }
            private set { _cmducPermanentAddress = value; }
        }

        /// <summary>
        /// Stores the permanent address control, which is both a copy target and a copy source.
        /// </summary>
        private void oncmducPermanentAddress(Object obj)
        {
            if (obj != null && objucPermanentAddress == null)
            {
                objucPermanentAddress = (ucPermanentAddress)obj;
            }
        }

        public RelayCommand<Object> cmducOldAddress
        {
            get { return _cmducOldAddress; }
            private set { _cmducOldAddress = value; }
        }

        /// <summary>
        /// The previous address panel is the same ucPermanentAddress control type, so its row has
        /// the same dbmlAddress shape and CopyObject can move rows between them.
        /// </summary>
        private void oncmducOldAddress(Object obj)
        {
            if (obj != null && objucOldAddress == null)
            {
                objucOldAddress = (ucPermanentAddress)obj;
            }
        }

        #endregion ucPresentAddress

        #region ucAttachment
        public RelayCommand<Object> cmducAttachment
        {
            get { return _cmducAttachment; }
            private set { _cmducAttachment = value; }
        }

        /// <summary>
        /// When it is first stored, the attachment control gets the business process id and loads
        /// that process's document list at once.
        /// </summary>
        private void oncmducAttachment(Object obj)
        {
            if (obj != null && objucAttachment == null)
            {
                objucAttachment = (ucAttachment)obj;
                objucAttachment.BpId = intBusinessProcessId;
                objucAttachment.LoadDocuments(intBusinessProcessId);
            }
        }

        #endregion ucAttachment

        #region ucMemberAttachment

        public RelayCommand<Object> cmducMemberAttachment
        {
            get { return _cmducMemberAttachment; }
            private set { _cmducMemberAttachment = value; }
        }

        private void oncmducMemberAttachment(Object obj)
        {
            if (obj != null && objucMemberAttachment == null)
            {
                // The member attachment control is only stored here; nothing in this file
                // configures it.
                objucMemberAttachment = (ucMemberAttachment)obj;
            }
        }

        #endregion

        #region ucFICInspection
        public RelayCommand<Object> cmducFICInspection
        {
            get { return _cmducFICInspection; }
            private set { _cmducFICInspection = value; }
        }

        /// <summary>
        /// strSMSTitle is handed to the inspection control once, at capture, and later reassigning
        /// the view model's field does not change the control's copy.
        /// </summary>
        private void oncmducFICInspection(Object obj)
        {
            if (obj != null && objucFICInspection == null)
            {
                objucFICInspection = (ucFICInspection)obj;
                objucFICInspection.strSMSTitle = strSMSTitle;
            }
        }

        #endregion ucFICInspection

        #region ucTrack
        public RelayCommand<Object> cmducTrack
        {
            get { return _cmducTrack; }
            private set { _cmducTrack = value; }
        }

        /// <summary>
        /// Storing the track control also starts an asynchronous fetch of the workflows for this
        /// business process, with isBusy set until WorkFlowGetByBPIdCompleted handles the result.
        /// </summary>
        private void oncmducTrack(Object obj)
        {
            if (obj != null && objucTrack == null)
            {
                objucTrack = (ucTrack)obj;
                isBusy = true;
                Agent.WorkFlowGetByBPId(intBusinessProcessId, new EventHandler<WorkFlowGetByBPIdCompletedEventArgs>(WorkFlowGetByBPIdCompleted));
            }
        }


        #endregion ucTrack
        #region RationCard Tab Control

        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged
        {
            get { return _cmdRCTabItemChanged; }
            private set { _cmdRCTabItemChanged = value; }
        }

        /// <summary>
        /// Reacts to the selected tab by its DXTabItem name. Track and attachments load data only
        /// once a ration card row has come back, meaning objdbmlRationCardSelfView is non-null and
        /// has at least one row; the other tabs only pass focus to their control if it has loaded.
        /// </summary>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                DXTabItem activeTabItem = (DXTabItem)obj.NewSelectedItem;
                if (activeTabItem.Name == "dxTabItmTrack" && objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    // The track tab loads history by the first returned row's AcknowledgementId.
                    objucTrack.LoadData(objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().AcknowledgementId.Value);
                }
                if (activeTabItem.Name == "dxTabItmAttachments" && objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    // Attachments are fetched for this business process and the saved
                    // RationCardId, and the control is enabled only after that call.
                    objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId);
                    objucAttachment.IsEnabled = true;
                }

                //To set WaterMark Text
                if (objucRationCard != null && activeTabItem.Name == "dxTabItmRationCard")
                {
                    // Focused is called so the control can set its watermark text, as the comment
                    // above says.
                    objucRationCard.Focused();
                }
                if (objucMember != null && activeTabItem.Name == "dxTabItmMembers")
                {
                    objucMember.Focused();
                }
                if (objucFICInspection != null && activeTabItem.Name == "dxTabItmInspection")
                {
                    objucFICInspection.Focused();
                }
            }

        }
        #endregion

        #region"Print Command"
        /// <summary>
        /// The setter raises PropertyChanged so bound print buttons update when the flag changes.
        /// </summary>
        public bool IsEnablebtnPrintACK
        {
            get
            {
                return _IsEnablebtnPrintACK;
            }
            set
            {
                _IsEnablebtnPrintACK = value;
                this.RaisePropertyChanged("IsEnablebtnPrintACK");
            }
        }

        /// <summary>
        /// Same notifying pattern as the acknowledgement flag, for the ration card print button.
        /// </summary>
        public bool IsEnablebtnPrintRC
        {
            get
            {
                return _IsEnablebtnPrintRC;
            }
            set
            {
                _IsEnablebtnPrintRC = value;
                this.RaisePropertyChanged("IsEnablebtnPrintRC");
            }
        }
        /// <summary>
        /// ICommand that will print the Acknowledge Of RationCard 
        /// </summary>
        public ICommand cmdPrintAcknowledgement
        {
            get { return _cmdPrintAcknowledgement; }
            private set { _cmdPrintAcknowledgement = value; }
        }

        /// <summary>
        /// Method To Print Acknowledge
        /// </summary>
        private void oncmdPrintAcknowledgement(object obj)
        {
            try
            {
                // A RationCardId of 0 means no saved card, so nothing is printed and no dialog
                // opens.
                if (objucRationCard.rowRationCard.RationCardId != 0)
                {
                    isBusy = true;
                    // The acknowledgement report is set up by report name, card id and business
                    // process id. isBusy is cleared right after the call returns, and then the
                    // viewer dialog opens.
                    objucReportViewerView.ReportSettingGetByHeaderIdBPId("rptFICAcknowledgement", objucRationCard.rowRationCard.RationCardId,intBusinessProcessId);
                    isBusy = false;
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // The busy flag is cleared before the error message, so a failed print does not
                // leave the screen busy.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        /// <summary>
        /// ICommand that will print the Original RationCard 
        /// </summary>
        public ICommand cmdPrintRationCard
        {
            get { return _cmdPrintRationCard; }
            private set { _cmdPrintRationCard = value; }
        }

        /// <summary>
        /// Method To Print Original RationCard
        /// </summary>
        private void oncmdPrintRationCard(object obj)
        {
            try
            {
                // The ration card control must be loaded and the card saved before the original
                // card report is prepared.
                if (objucRationCard != null && objucRationCard.rowRationCard.RationCardId != 0)
                {
                    // Unlike the acknowledgement, this report is set up by name and card id only,
                    // with no business process id.
                    objucReportViewerView.ReportSetting("rptFICPrintRationCard", objucRationCard.rowRationCard.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }

        /// <summary>
        /// ICommand that will print the preview of RationCard 
        /// </summary>
        public ICommand cmdPrintPreview
        {
            get { return _cmdPrintPreview; }
            private set { _cmdPrintPreview = value; }
        }

        /// <summary>
        /// Method To Print Preview of RationCard
        /// </summary>
        private void oncmdPrintPreview(object obj)
        {
            try
            {
                // Same guard as the original card print; only the report name differs.
                if (objucRationCard != null && objucRationCard.rowRationCard.RationCardId != 0)
                {
                    // The preview uses its own report name but the same card id and the same
                    // viewer dialog.
                    objucReportViewerView.ReportSetting("rptFICNewRationCard", objucRationCard.rowRationCard.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());

            }
        }
        ///<Summary>
        /// Usercontrol Ucreportviewer loaded command to access this object and do operations
        ///</Summary>
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad
        {
            get { return _cmdReportViewerLoad; }
            private set { _cmdReportViewerLoad = value; }
        }

        /// <summary>
        /// Stores the report viewer from the loaded event the first time only. All three print
        /// commands depend on it being loaded before they run.
        /// </summary>
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null && objucReportViewerView == null)
            {
                objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
            }

        }


        #endregion
    }
}
