/*
 * Submits the current partial-surrender document into its workflow, changes its status, and keeps
 * references to the user controls the view hosts. oncmdSubmitDoc checks the chosen action and
 * workflow, builds one, two or three activity records, and sends them in one
 * AgentCommon.WorkFlowActivityInsert call. oncmdDocStatusChange sends the activity collection
 * through the same call after editing its first record. Both set strSubmitOperation and isBusy
 * before calling, so the shared WorkFlowActivityInsertCompleted handler can tell which operation
 * finished. Each control command stores the first control it receives in a field and ignores later
 * calls, so the rest of the view model works with that one instance.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Common.ServiceAgent.CommonWCFAgent;
using Common;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;
using System.Collections.ObjectModel;
using Common.ServiceAgent.MasterWCFAgent;
using Common.CustomControls;
using System.Reflection;

namespace FICModule.ViewModels
{
    public partial class PartialSurrenderApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        // Method to Call Service and Submit Workflow
        private void oncmdSubmitDoc(object obj)
        {
            try
            {
                // A null or zero ActionId means no action was picked, which leads to the "Select
                // Action" message.
                if (ActionId != null && ActionId != 0)
                {
                    // A revert has to name the workflow it goes back to, so it stops here when
                    // none is selected.
                    if (ActionId == CommonHardCodeFunctions.GetRevertStatus() && (WorkFlowId == null || WorkFlowId == 0))
                        commonStatic.MessageBoxInformation("Select WorkFlow");
                    else
                    {
                        // Collects every record sent in the single insert call below.
                        ObservableCollection<dbmlWorkFlowActivityView> doc = new ObservableCollection<dbmlWorkFlowActivityView>();
                        dbmlWorkFlowActivityView dbml = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView dbmlPending = new dbmlWorkFlowActivityView();
                        dbmlWorkFlowActivityView dbmlRC = new dbmlWorkFlowActivityView();
                        // dbml and dbmlPending start from the current activity row, so they carry
                        // that document's fields; dbmlRC later reads DocId, DocumentNo, the dates
                        // and PriorUserId from dbml.
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), dbml);
                        GeneralColl<dbmlWorkFlowActivityView>.CopyObject(objdbmlWorkFlowActivityView.FirstOrDefault(), dbmlPending);
                        // Because && binds tighter than ||, this reads as (not reject AND current
                        // workflow is not the card-instruction type AND selected workflow differs
                        // from current) OR revert. Example: approve with current workflow 5 and
                        // selected 7 takes this branch and sends two records; selecting 5 again
                        // takes the else branch. A revert always takes this branch. If either
                        // workflow lookup finds no match, the null dereference is caught and
                        // reported below.
                        if (ActionId != CommonHardCodeFunctions.GetRejectStatus() && objdbmlWorkFlow.FirstOrDefault(t => t.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).PropertyId != CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()
                            && objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId != objdbmlWorkFlow.Where(t => t.WorkFlowId == WorkFlowId).FirstOrDefault().WorkFlowId || ActionId == CommonHardCodeFunctions.GetRevertStatus())
                        {
                            // Every record built here gets WorkFlowActivityId and AuditId reset to
                            // 0.
                            dbml.WorkFlowActivityId = 0;
                            dbml.AuditId = 0;
                            dbml.OfficeId = SecurityInfoClient.OfficeId;
                            dbml.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            dbml.StatusWorkflowId = WorkFlowId;
                            dbml.StatusPropertyId = ActionId.Value;
                            // The submit record is inactive and the pending record for the
                            // selected workflow is the active one.
                            dbml.Active = false;
                            dbml.UserId = SecurityInfoClient.UserId;
                            dbml.Remark = Remark;

                            dbmlPending.WorkFlowActivityId = 0;
                            dbmlPending.AuditId = 0;
                            dbmlPending.OfficeId = SecurityInfoClient.OfficeId;
                            dbmlPending.ActivityPropId = CommonHardCodeFunctions.GetPendingActivityId();
                            dbmlPending.WorkFlowId = WorkFlowId.Value;
                            dbmlPending.StatusWorkflowId = WorkFlowId;
                            // A revert gets the revert-pending status instead of the ordinary
                            // pending status.
                            if (ActionId == CommonHardCodeFunctions.GetRevertStatus())
                                dbmlPending.StatusPropertyId = CommonHardCodeFunctions.GetRevertPendingStatus();
                            else
                                dbmlPending.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                            dbmlPending.Active = true;
                            // The submitter is stored as PriorUserId, and UserId on the pending
                            // row is set to 0.
                            dbmlPending.PriorUserId = SecurityInfoClient.UserId;
                            dbmlPending.UserId = 0;
                            dbmlPending.Remark = Remark;

                            // The submit record goes into the collection before the pending
                            // record.
                            doc.Add(dbml);
                            doc.Add(dbmlPending);
                        }
                        else
                        {
                            // Same workflow, a reject, or a card-instruction workflow: one active
                            // submit record whose workflow fields stay as copied from the current
                            // row.
                            dbml.WorkFlowActivityId = 0;
                            dbml.AuditId = 0;
                            dbml.OfficeId = SecurityInfoClient.OfficeId;
                            dbml.ActivityPropId = CommonHardCodeFunctions.GetSubmitActivityId();
                            dbml.StatusPropertyId = ActionId.Value;
                            dbml.Active = true;
                            dbml.UserId = SecurityInfoClient.UserId;
                            dbml.Remark = Remark;
                            doc.Add(dbml);
                            // Partial surrender options, with or without HOF, also queue an added
                            // pending record for the RC update business process.
                            if (rowRCHeader != null && (rowRCHeader.OptionMCId == CommonHardCodeFunctions.GetSurrenderPartialTypeId() || rowRCHeader.OptionMCId == CommonHardCodeFunctions.GetSurrenderPartialWithHOFTypeId()))
                            {
                                dbmlRC.WorkFlowActivityId = 0;
                                dbmlRC.WorkFlowId = 410;
                                dbmlRC.StatusWorkflowId = 410;
                                dbmlRC.AuditId = 0;
                                dbmlRC.BPId = CommonHardCodeFunctions.GetRCUpdateBPId();
                                dbmlRC.OfficeId = SecurityInfoClient.OfficeId;
                                dbmlRC.ActivityPropId = CommonHardCodeFunctions.GetAddActivityId();
                                dbmlRC.StatusPropertyId = CommonHardCodeFunctions.GetPendingStatus();
                                dbmlRC.Active = true;
                                dbmlRC.Remark = Remark;
                                // Dates, document number and DocId come from dbml, so the RC
                                // record points at the same document as the submit record.
                                dbmlRC.StartDate = dbml.StartDate;
                                dbmlRC.StartTime = dbml.StartTime;
                                dbmlRC.UpdateDate = dbml.UpdateDate;
                                dbmlRC.UpdateTime = dbml.UpdateTime;
                                dbmlRC.DocumentNo = dbml.DocumentNo;
                                dbmlRC.DocId = dbml.DocId;
                                // The RC record is assigned to the prior user taken from the
                                // copied activity row.
                                dbmlRC.UserId = dbml.PriorUserId.Value;
                                doc.Add(dbmlRC);
                            }
                        }
                        // Tells WorkFlowActivityInsertCompleted that a submit finished rather than
                        // a status change.
                        strSubmitOperation = "submit";
                        // The SMS step runs before the insert request is issued.
                        SendSMSSubmitDoc();
                        // Busy is raised only once validation and record building succeeded; an
                        // exception above leaves it unchanged.
                        isBusy = true;
                        AgentCommon.WorkFlowActivityInsert(doc,
                            new EventHandler<WorkFlowActivityInsertCompletedEventArgs>
                                (WorkFlowActivityInsertCompleted));
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Select Action");
                }
            }
            catch (Exception ex)
            {
                // Any exception in this method, including null lookups, ends in a message box.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #region Change Status Window

        /// <summary>
        /// Keeps the first change-status control raised through the event; later events don't
        /// replace it.
        /// </summary>
        private void oncmducChangeStatusWindow(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucChangeStatusWindow == null)
                    objucChangeStatusWindow = (ucChangeStatusWindow)obj.OriginalSource;
            }
        }

        /// <summary>
        /// If the control hasn't been captured yet, the null reference is caught and shown.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// A status change requires a non-blank hold remark.
        /// </summary>
        private void oncmdDocStatusChange(object obj)
        {
            try
            {
                if (HoldRemark != null && HoldRemark.Trim() != "")
                {
                    ObservableCollection<dbmlWorkFlowActivityView> doc = new ObservableCollection<dbmlWorkFlowActivityView>();
                    // doc now refers to objdbmlWorkFlowActivityView itself, so the edits below go
                    // into the first row of that collection and the whole collection is sent.
                    doc = objdbmlWorkFlowActivityView;
                    doc.FirstOrDefault().WorkFlowActivityId = 0;
                    doc.FirstOrDefault().AuditId = 0;
                    doc.FirstOrDefault().OfficeId = Common.SecurityInfoClient.OfficeId;
                    doc.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetChangeStatusActivityId();
                    // Without a chosen hold action the first row keeps the status it already had.
                    if (HoldActionId != null && HoldActionId != 0)
                        doc.FirstOrDefault().StatusPropertyId = HoldActionId.Value;
                    doc.FirstOrDefault().Active = true;
                    doc.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                    doc.FirstOrDefault().Remark = HoldRemark;
                    // Lets the shared completion handler recognise a status change.
                    strSubmitOperation = "changestatus";
                    isBusy = true;
                    AgentCommon.WorkFlowActivityInsert(doc,
                        new EventHandler<WorkFlowActivityInsertCompletedEventArgs>
                            (WorkFlowActivityInsertCompleted));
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

        #region ucButtonControl Window
        /// <summary>
        /// Bindings can only read these commands; they are assigned inside the class.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmducButtonControl
        {
            get
            {
                return _cmducButtonControl;
            }
            private set
            {
                _cmducButtonControl = value;
            }
        }

        public RelayCommand<RoutedEventArgs> cmdLostFocus
        {
            get { return _cmdLostFocus; }
            private set { _cmdLostFocus = value; }
        }

        /// <summary>
        /// Keeps the first button control raised through the event.
        /// </summary>
        private void oncmducButtonControl(RoutedEventArgs obj)
        {
            if (obj != null)
            {
                if (objucButtonControl == null)
                {
                    objucButtonControl = (ucButtonControl)obj.OriginalSource;
                }
            }
        }

        private void oncmdLostFocus(RoutedEventArgs obj)
        {
        }
        #endregion

        #region ucWorkFlow Window
        public RelayCommand<RoutedEventArgs> cmducWorkFlow
        {
            get
            {
                return _cmducWorkFlow;
            }
            private set
            {
                _cmducWorkFlow = value;
            }
        }

        /// <summary>
        /// On first capture the workflow control is given the business process id so it can load
        /// that process's workflows.
        /// </summary>
        private void oncmducWorkFlow(RoutedEventArgs obj)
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
        #endregion

        #region ucAttachment Window
        public RelayCommand<object> cmducAttachment
        {
            get
            {
                return _cmducAttachment;
            }
            private set
            {
                _cmducAttachment = value;
            }
        }

        /// <summary>
        /// The command parameter is the attachment control itself, not event args; its BpId is set
        /// before its documents are loaded.
        /// </summary>
        private void oncmducAttachment(object obj)
        {
            if (obj != null)
            {
                if (objucAttachment == null)
                {
                    objucAttachment = (ucAttachment)obj;
                    objucAttachment.BpId = intBusinessProcessId;
                    objucAttachment.LoadDocuments(intBusinessProcessId);
                }
            }
        }
        #endregion

        #region ucTrack Window
        public RelayCommand<object> cmducTrack
        {
            get
            {
                return _cmducTrack;
            }
            private set
            {
                _cmducTrack = value;
            }
        }

        /// <summary>
        /// The track control is stored first, then workflows for the business process are
        /// requested; the result arrives in WorkFlowGetByBPIdCompleted.
        /// </summary>
        private void oncmducTrack(object obj)
        {
            if (obj != null)
            {
                if (objucTrack == null)
                {
                    objucTrack = (ucTrack)obj;
                    Agent.WorkFlowGetByBPId(intBusinessProcessId,
                        new EventHandler<WorkFlowGetByBPIdCompletedEventArgs>
                            (WorkFlowGetByBPIdCompleted));
                }
            }
        }
        #endregion

        /// <summary>
        /// Exposed as a plain ICommand rather than a RelayCommand, so bindings see only the
        /// interface.
        /// </summary>
        public ICommand cmdMouseDoubleClickMainMember
        {
            get
            {
                return _cmdMouseDoubleClickMainMember;
            }
            private set
            {
                _cmdMouseDoubleClickMainMember = value;
            }
        }
    }
}
