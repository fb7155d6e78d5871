/*
 * Backs the ration-card modification screen with print commands, callbacks for the asynchronous
 * service agents, and Prism navigation handling. OnNavigatedTo reads the BusinessProcessId and
 * DocId parameters into intBusinessProcessId and intNavAckNo, picks the matching business process,
 * builds the title and commands, and sets which tabs show. WorkFlowGetByBPIdCompleted then loads
 * the active workflow and element rights, and fetches the card named by intNavAckNo, whose result
 * RationCardGetByRationCardIdCompleted turns into button rights and form contents. The save,
 * delete and workflow-activity callbacks share objreturndbmlRationCard,
 * objdbmlWorkFlowActivityView, the button control and the isBusy flag. The print commands need
 * objucReportViewerView, which is only set once cmdReportViewerLoad has run.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Navigation;
using System.Data;
using System.Windows.Input;
using System.Windows.Resources;
using System.Reflection;
using System.Windows.Controls;

using DevExpress.Xpf.Grid;

using GalaSoft.MvvmLight.Command;

using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

using Common;
using Common.CustomControls;
using Common.SmartePDSService;

using FICModule.Views;



namespace FICModule.ViewModels
{
    public partial class ModificationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Properties
        /// <summary>
        /// Index of the selected tab, bound to the view; OnNavigatedTo sets it to 1 for the fresh
        /// inter-island process. The change is raised by a literal name, so renaming the property
        /// means updating the string as well.
        /// </summary>
        public int intTabIndex
        {
            get { return _intTabIndex; }
            set
            {
                _intTabIndex = value;
                this.RaisePropertyChanged("intTabIndex");
            }
        }

        /// <summary>
        /// Visibility of the member tab, raised by its literal name so the binding refreshes.
        /// </summary>
        public Visibility IsVisibleMemberTab
        {
            get { return _IsVisibleMemberTab; }
            set
            {
                _IsVisibleMemberTab = value;
                this.RaisePropertyChanged("IsVisibleMemberTab");
            }
        }

        /// <summary>
        /// Visible for the modify-RC and modify-HOF processes and Collapsed for fresh inter-island;
        /// any other business process id leaves the value unchanged.
        /// </summary>
        public Visibility IsVisibleModificationTabPage
        {
            get { return _IsVisibleModificationTabPage; }
            set
            {
                _IsVisibleModificationTabPage = value;
                this.RaisePropertyChanged("IsVisibleModificationTabPage");
            }
        }

        /// <summary>
        /// Visibility of the ration card header tab, raised by its literal name on every set.
        /// </summary>
        public Visibility IsVisibleRationCardHeaderTabPage
        {
            get { return _IsVisibleRationCardHeaderTabPage; }
            set
            {
                _IsVisibleRationCardHeaderTabPage = value;
                this.RaisePropertyChanged("IsVisibleRationCardHeaderTabPage");
            }
        }
        #endregion Properties

        #region ICommands
        /// <summary>
        /// Command that prints the acknowledgement report for the loaded ration card.
        /// </summary>
        public ICommand cmdPrintAcknowledgement { get; private set; }
        /// <summary>
        /// Does nothing while RationCardId is 0, that is, while no card has been saved or loaded.
        /// Unlike the other print commands, it asks the viewer for settings by report name, card id
        /// and the current business process id.
        /// </summary>
        private void oncmdPrintAcknowledgement(object obj)
        {
            try
            {
                int intRationCardId = objucRationCard.rowRationCard.RationCardId;
                if (objucRationCard.rowRationCard.RationCardId != 0)
                {
                    objucReportViewerView.ReportSettingGetByHeaderIdBPId("rptFICAcknowledgement", objucRationCard.rowRationCard.RationCardId, intBusinessProcessId);
                    // The report settings are applied first so that the dialog opens on the report
                    // just chosen.
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // Every handler in this file reports failures this way: assembly name, declaring
                // type, method name and exception message go to a message box, and the exception
                // is not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }


        }

        /// <summary>
        /// Handles the viewer's Loaded event and keeps the first control that raises it; the print
        /// commands call into objucReportViewerView and depend on this capture.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdReportViewerLoad { get; private set; }
        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            if (obj != null && objucReportViewerView == null)
            {
                // The cast assumes the event's original source is the viewer control itself; later
                // loads are ignored once the field is set.
                objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
            }

        }

        public ICommand cmdPrintPreview { get; private set; }
        /// <summary>
        /// Prints the modification report for the current card, skipping when no card control is
        /// present or its id is 0.
        /// </summary>
        private void oncmdPrintPreview(object obj)
        {
            try
            {
                if (objucRationCard != null && objucRationCard.rowRationCard.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICModicationRationCard", objucRationCard.rowRationCard.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // Clears the busy indicator so that it does not stay on after a failed print.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public ICommand cmdPrintRationCard { get; private set; }
        /// <summary>
        /// Prints the ration card report itself, guarded the same way as the preview: a null card
        /// control or a 0 id does nothing.
        /// </summary>
        private void oncmdPrintRationCard(object obj)
        {
            try
            {
                if (objucRationCard != null && objucRationCard.rowRationCard.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICPrintRationCard", objucRationCard.rowRationCard.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // The busy flag is reset here as in the preview command before the error is shown.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion ICommands

        #region AgentEvents
        #region Save Events
        /// <summary>
        /// Completion of the insert call. StatusId 1 counts as success: the buttons move to the
        /// saved state, the result is kept, members are reloaded for the new card and
        /// SetSavedRationCard refreshes the form. Any other status shows the server's message. The
        /// finally block always clears isBusy, and the explicit clear before the information box
        /// turns the indicator off before that box is shown.
        /// </summary>
        private void RationCardInsertCompleted(object sender, RationCardInsertCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;
                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    // The result is stored before SetSavedRationCard runs, so that call and later
                    // edits see the newly saved card.
                    this.objreturndbmlRationCard = objreturndbmlRationCard;

                    if (this.objreturndbmlRationCard.objdbmlRationCardSelfView != null)
                    {
                        // Members are reloaded by the card id of the first row in the saved self
                        // view.
                        objucMember.MemberDetailGetByRationCardId(this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId);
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Completion of the edit call, handled like the insert except that members are not
        /// reloaded. On success the head-of-family row already in the member list gets its English
        /// and Hindi names from the saved applicant names, so the member tab matches the header
        /// without a round trip. The branch test reads the stored result as it was before this
        /// save, and the stored result is only replaced inside that branch.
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

                        //Update Head / Applicant Name
                        objucMember.objdbmlMemberDetail.FirstOrDefault(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).NameEnglish = this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantName;
                        // The head-of-family row is found again by the relation id from
                        // GetRelationTypeHOFSelfId, this time for the Hindi name.
                        objucMember.objdbmlMemberDetail.FirstOrDefault(itm => itm.RelationHOFMCId == CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).NameHindi = this.objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().ApplicantNameHindi;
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        #endregion Save Events

        #region Delete Events
        /// <summary>
        /// Completion of the delete call. On StatusId 1 the buttons move to the deleted state, the
        /// form and member photo are cleared, and the workflow panel is reset for the business
        /// process, leaving the screen ready for a new entry.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                returndbmlStatus objreturndbmlStatus = e.Result;
                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");

                    // The form is cleared before the workflow panel is reset, so the panel starts
                    // from an empty document.
                    ClearAll();

                    //Clear Member Photo
                    objucMember.ClearMemberPhoto();

                    // Only the business process id is passed here, since no document remains after
                    // the delete.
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }
        #endregion Delete Events

        #region Search Events
        /// <summary>
        /// Completion of the fetch by card id, reached from navigation with a DocId or from the
        /// workflow callback. The result is always stored on success. Button rights, element rights
        /// and SetSearchRationCard only run when the result carries at least one workflow activity,
        /// so a card without activities is kept but the form is not filled.
        /// </summary>
        private void RationCardGetByRationCardIdCompleted(object sender, RationCardGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                returndbmlRationCard objreturndbmlRationCard = e.Result;
                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    this.objreturndbmlRationCard = objreturndbmlRationCard;

                    //WorkFlow Events
                    if (this.objreturndbmlRationCard.objdbmlWorkFlowActivityView != null && this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.Count > 0)
                    {
                        // Page-load button rights come from the workflow id of the first activity
                        // row.
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        // This agent call returns its result directly rather than through a
                        // completion callback like the AgentFIC calls.
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, this.objreturndbmlRationCard.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
                        }

                        // The form is filled even when the rights lookup above failed, after its
                        // error message has been shown.
                        SetSearchRationCard();
                    }
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlRationCard.objdbmlStatus.Status);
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
        #endregion Search Events

        #region Change Status Events
        /// <summary>
        /// Completion of a workflow activity insert, used by submit, change-status and release. The
        /// new activity list is stored and element links refreshed before branching on
        /// strSubmitOperation, which is compared case-insensitively through ToLower. A value
        /// matching no case only stores the activity and refreshes the links.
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

                    if (objdbmlWorkFlowActivityView != null)
                    {
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                // Closes the submit window before the screen is locked.
                                ShowSubmitWindow(false);

                                objucButtonControl.EnableDisableActions("submit");

                                // A submitted application becomes read-only: header add/edit
                                // flags, every section control, the member grid and both
                                // attachment controls are disabled.
                                IsAddHeader = false;
                                IsEditHeader = false;
                                objucModificationType.IsEnabledControl = false;
                                objucRationCard.EnabledControl = false;
                                objucPresentAddress.EnabledControl = false;
                                objucPermanentAddress.EnabledControl = false;
                                objucOldAddress.EnabledControl = false;
                                objucMember.IsEnabledEdit = false;
                                objucMember.EnabledMemberHOFControl = false;
                                objucAttachment.IsEnabled = false;
                                objucMemberAttachment.IsEnabled = false;

                                // The workflow panel is refreshed from the first activity row's
                                // document id, workflow id, status property id and user id.
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, this.objdbmlWorkFlowActivityView.FirstOrDefault().DocId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;

                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                // In this branch rights are applied after the information box; the
                                // change-status and release branches apply them before it.
                                SetRightsAfterChangeStatus();
                                break;

                            case "changestatus":
                                ShowChangeStatusWindow(false);
                                // The status compared with GetHoldStatus decides between the hold
                                // and active button sets, e.g. a hold status gives
                                // "holdchangestatus".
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

                            // Release has no window to close; it resets the buttons and refreshes
                            // the workflow panel from the new activity.
                            case "release":
                                objucButtonControl.EnableDisableActions("release");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, this.objdbmlWorkFlowActivityView.FirstOrDefault().DocId, this.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, this.objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, this.objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Completion of a workflow activity edit, shown to the user as acceptance. The buttons
        /// move to the accepted state whenever the status is 1, but the links, workflow panel and
        /// rights are refreshed only when an activity list came back. The success message shows in
        /// both cases.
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
                        // The panel is refreshed from the first activity row, as in the insert
                        // callback.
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
        #endregion Change Status Events

        #region WorkFlow Events
        /// <summary>
        /// Completion of the workflow load for the business process. The workflow with
        /// WorkFlowStatus 1 drives page-load buttons and the element rights fetch, whose list is
        /// kept both as the current rights and for adding. isBusy is cleared on each path and the
        /// finally is empty, because the success path turns isBusy back on when it chains a card
        /// fetch, and a clearing finally would hide that pending call.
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
                        int intWorkFlowId = 0;
                        // The active workflow is the first row with WorkFlowStatus 1.
                        intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(items => items.WorkFlowStatus == 1).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);
                        returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);

                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;

                            // The search window is only considered when the user's rights include
                            // a row with PropertyId 21 and IsCardRightsForAdd also agrees.
                            if (objucButtonControl.objreturndbmlUserRightsView.objdbmlUserRightsView.Where(Item => Item.PropertyId == 21).Count() > 0)
                            {
                                if (IsCardRightsForAdd())
                                {
                                    // With no DocId pending the user picks a card through the
                                    // search window; with one, the card is loaded directly below.
                                    // Fresh inter-island passes false to the window, every other
                                    // process passes true.
                                    if (intNavAckNo == 0)
                                    {
                                        if (intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId())
                                        {
                                            ShowActiveRCSearchWindow(false);
                                        }
                                        else
                                        {
                                            ShowActiveRCSearchWindow(true);
                                        }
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
                    // A pending DocId from navigation is fetched now that the workflow and rights
                    // are in place.
                    if (intNavAckNo > 0)
                    {
                        isBusy = true;
                        AgentFIC.RationCardGetByRationCardId(intNavAckNo, RationCardGetByRationCardIdCompleted);
                        // Reset to 0 so that a later workflow reload does not fetch the same card
                        // again.
                        intNavAckNo = 0;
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
        #endregion WorkFlow Events
        #endregion Agent Events

        #region INavigationAware implementation
        /// <summary>
        /// Exposes the request that the view's interaction trigger uses to show the navigation
        /// confirmation.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return this.navigationInteractionRequest; }
        }

        /// <summary>
        /// When false, navigating away proceeds without asking the user.
        /// </summary>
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
        /// Prism calls this before leaving the view; passing true to the continuation allows the
        /// navigation and false cancels it. With ConfirmNavigation off it allows at once, otherwise
        /// the dialog's Confirmed value decides.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (!this.ConfirmNavigation)
            {
                continuationCallback(true);
            }
            else
            {
                // The continuation is called with the user's answer.
                this.navigationInteractionRequest.Raise(
                    new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    conf => { continuationCallback(conf.Confirmed); });
            }
        }

        /// <summary>
        /// Prism reuses this instance only when the requested BusinessProcessId equals
        /// CurrentItem's, e.g. current 5 and request "5" gives true, request "7" gives false. With
        /// no CurrentItem it returns false.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool boolNavigationStatus = false;
            // A missing parameter gives null, which Convert.ToInt32 turns into 0 below.
            string id = navigationContext.Parameters["BusinessProcessId"];

            if (this.CurrentItem != null && this.CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                boolNavigationStatus = true;
            }
            return boolNavigationStatus;
        }

        /// <summary>
        /// Nothing is saved or cleared when leaving, so the screen's state stays as it was.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Ignores navigation without a BusinessProcessId. An unparseable id leaves
        /// intBusinessProcessId at 0, and a missing DocId leaves intNavAckNo at 0. When objucTrack
        /// is already set, the card for a DocId is fetched here and intNavAckNo reset; otherwise
        /// the value waits for WorkFlowGetByBPIdCompleted to fetch it.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            var id = navigationContext.Parameters["BusinessProcessId"];

            if (string.IsNullOrEmpty(id) == false)
            {
                int intBusinessProcessId;
                int.TryParse(id, out intBusinessProcessId);
                this.intBusinessProcessId = intBusinessProcessId;

                // A non-numeric DocId makes Convert.ToInt32 throw, which this method does not
                // catch.
                int intNav = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 : Convert.ToInt32(navigationContext.Parameters["DocId"]);
                intNavAckNo = intNav;

                // The business process is looked up in the shared list by the same id, and its
                // SMSTitle is read in a second lookup.
                this.CurrentItem = commonStatic.dbmlBusinessProcessList.FirstOrDefault(itm => itm.BusinessProcessId == Convert.ToInt32(id));
                this.strSMSTitle = commonStatic.dbmlBusinessProcessList.FirstOrDefault(itm => itm.BusinessProcessId == Convert.ToInt32(id)).SMSTitle;

                // Both titles present gives "Hindi / English"; one present gives that one alone;
                // neither gives BusinessProcessName. For example, an empty Hindi title and an
                // English title "Modify" give "Modify".
                if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                {
                    ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                }
                else
                {
                    ViewTitle = !string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) ? Convert.ToString(CurrentItem.ViewTitleHindi) : !string.IsNullOrEmpty(CurrentItem.ViewTitle) ? Convert.ToString(CurrentItem.ViewTitle) : CurrentItem.BusinessProcessName;
                }

                // CurrentItem is announced before the commands are initialised.
                this.RaisePropertyChanged("CurrentItem");
                InitializeCommands();
                RaisePropertyChanged(string.Empty); // bindings made before this read the new commands

                //Setting for Tab Items
                if (this.intBusinessProcessId == CommonHardCodeFunctions.GetModifyRCBPId() || this.intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId())
                {
                    // Both modification processes show the modification tab.
                    IsVisibleModificationTabPage = System.Windows.Visibility.Visible;
                }
                else if (this.intBusinessProcessId == CommonHardCodeFunctions.GetFreshInterIslandBPId())
                {
                    // Fresh inter-island hides the modification tab and selects the tab at index
                    // 1.
                    IsVisibleModificationTabPage = System.Windows.Visibility.Collapsed;
                    this.intTabIndex = 1;
                }

                if (objucTrack != null)
                {
                    if (intNavAckNo > 0)
                    {
                        // Unlike the workflow callback, this fetch does not set isBusy before the
                        // call.
                        AgentFIC.RationCardGetByRationCardId(intNavAckNo, RationCardGetByRationCardIdCompleted);
                        intNavAckNo = 0;
                    }
                }
            }
        }
        #endregion INavigationAware implementation
    }
}
