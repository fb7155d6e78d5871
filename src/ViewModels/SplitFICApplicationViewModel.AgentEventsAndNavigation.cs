/*
 * Loads a saved split ration-card application by acknowledgement number, runs the print and
 * report-viewer commands, handles the completion callbacks for the save, delete and workflow
 * services, and takes part in Prism navigation. OnNavigatedTo reads BusinessProcessId and DocId
 * into intBusinessProcessId and intNavAckNo, sets the title, builds the commands, and calls
 * GetRCDeatilByAckId when an acknowledgement number is present. WorkFlowGetByBPIdCompleted also
 * loads when intNavAckNo is above 0. The insert and edit handlers copy the saved acknowledgement
 * number into intNavAckNo and reload the screen through the same method. The workflow activity
 * handlers store objdbmlWorkFlowActivityView before calling RefreshWorkFlowElementLink, which
 * reads it. isBusy is the shared busy flag that these paths set and clear.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using GalaSoft.MvvmLight.Command;
using Common;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using System.ComponentModel;
using Common.SmartePDSService;
using System.Windows.Input;

namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Private Methods

        /// <summary>
        /// Runs the fetches on a BackgroundWorker so the screen stays usable while they run. It
        /// gets the header by intNavAckNo, then the split card and its members by the first header
        /// row's RationCardId, and sets the controls from them. The completed handler then fills
        /// the screen with SearchNavToLoad and merges the member lists. Each step runs only when
        /// the earlier result is non-null and has StatusId 1, so a failed lookup leaves the fields
        /// as they were.
        /// </summary>
        private void GetRCDeatilByAckId()
        {
            try
            {
                // These locals start as empty results and are captured by the DoWork closure,
                // which replaces them.
                returndbmlRCHeader objreturndbmlRCHeaderTemp = new returndbmlRCHeader();
                returndbmlBPWFElementLinkView objreturndbmlBPWFElementLinkView = new returndbmlBPWFElementLinkView();
                returndbmlRationCard objreturndbmlRationCard2Temp = new returndbmlRationCard();
                returndbmlMemberDetail objreturndbmlMemberDetailCard2 = new returndbmlMemberDetail();

                // Set before the worker starts. The completed handler clears it on both the error
                // path and the normal path.
                isBusy = true;
                var Trackworker = new BackgroundWorker();
                Trackworker.DoWork += (s, e) =>
                {
                    // intNavAckNo is read when DoWork runs, not when the worker is created, so a
                    // value changed before then is the one used.
                    objreturndbmlRCHeaderTemp = Agent.RCHeaderGetByAckId(intNavAckNo);

                    // StatusId 1 is the success value that every handler in this file checks. A
                    // null result or any other status skips the whole load, but the completed
                    // handler still runs.
                    if (objreturndbmlRCHeaderTemp != null && objreturndbmlRCHeaderTemp.objdbmlStatus.StatusId == 1)
                    {
                        if (objreturndbmlRCHeaderTemp.objdbmlRCHeader != null && objreturndbmlRCHeaderTemp.objdbmlRCHeader.Count > 0)
                        {
                            objdbmlRCHeader = objreturndbmlRCHeaderTemp.objdbmlRCHeader;

                            // Both lookups key on the first header row's RationCardId. If that id
                            // is a nullable value holding null, Convert.ToInt32 turns it into 0
                            // rather than throwing.
                            objreturndbmlRationCard2Temp = Agent.RationCard2GetByRationCardId(Convert.ToInt32(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().RationCardId));
                            objreturndbmlMemberDetailCard2 = Agent.MemberDetailGetByRationCardId(Convert.ToInt32(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().RationCardId));

                            #region Service Methods

                            // Sets the "save" button state first. The "Edit" call further down
                            // overrides it when the member detail loads, so the last call made
                            // decides the final state.
                            objucButtonControl.EnableDisableActions("save");
                            // The workflow control and the tracking control are both keyed on the
                            // first header row's AppId; the tracking control also takes its
                            // ShopId.
                            objucWorkFlow.SetWorkFlowByQaryStr(Convert.ToInt32(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().AppId));
                            objucTrack.SetObjdbmlusertrostruct(intBusinessProcessId, Convert.ToInt32(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().AppId), Convert.ToInt32(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().ShopId));
                            if (objreturndbmlRationCard2Temp != null && objreturndbmlRationCard2Temp.objdbmlStatus.StatusId == 1)
                            {
                                // Takes row 0, so a successful status is expected to come with at
                                // least one ration-card row. An empty list throws here and reaches
                                // the completed handler as e.Error.
                                objucRationCard2.rowRationCard = objreturndbmlRationCard2Temp.objdbmlRationCard[0];
                                objreturndbmlRationCard = objreturndbmlRationCard2Temp;
                                // This is the activity list that RefreshWorkFlowElementLink and
                                // the workflow handlers later read.
                                objdbmlWorkFlowActivityView = objreturndbmlRationCard2Temp.objdbmlWorkFlowActivityView;
                            }

                            if (objreturndbmlMemberDetailCard2 != null && objreturndbmlMemberDetailCard2.objdbmlStatus.StatusId == 1)
                            {
                                objdbmlCard2MemberDetail = objreturndbmlMemberDetailCard2.objdbmlMemberDetail;
                                if (objdbmlCard2MemberDetail == null)
                                    objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();

                                // Members still on the main card are filled from the header's
                                // Set2RCId, while the split card's members came from the
                                // service call above. Both collections are replaced with empty
                                // ones rather than left null, because the completed handler joins
                                // them.
                                objdbmlCard1MemberDetail = objucMember2.FillMainMemberGrid(objdbmlRCHeader[0].Set2RCId.Value);
                                if (objdbmlCard1MemberDetail == null)
                                    objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();

                                objucButtonControl.EnableDisableActions("Edit");

                                // Only one member grid is editable at a time. While the main card
                                // still lists members (for example 3), the main grid is enabled
                                // and the split grid is locked. When the count is 0, the split
                                // grid and the head-of-family controls are enabled instead.
                                if (objdbmlCard1MemberDetail.Count > 0)
                                {
                                    IsEnabledMainMemberGrid = true;
                                    IsEnabledSplitMemberGrid = false;
                                }
                                else
                                {
                                    IsEnabledMainMemberGrid = false;
                                    IsEnabledSplitMemberGrid = true;
                                    objucMember2.EnabledMemberHOFControl = true;
                                    objucMember2.IsEnabledHOF = true;
                                }
                            }

                            // Element rights are fetched for the header's WorkFlowId, and on
                            // success only the inspection control's grid buttons are updated.
                            // Unlike RefreshWorkFlowElementLink, this call does not store the
                            // returned list.
                            objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, Convert.ToInt32(objreturndbmlRCHeaderTemp.objdbmlRCHeader.FirstOrDefault().WorkFlowId));
                            if (objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                            {
                                objucFICInspection2.SetGridButtonVisibility();
                            }

                            #endregion

                            // Runs last so that the rights reflect the header, card and workflow
                            // data loaded above.
                            SetRightsAfterChangeStatus();
                        }
                    }
                };
                Trackworker.RunWorkerCompleted += (s, e) =>
                {
                    isBusy = false;
                    // If DoWork threw, the error is shown and the rest is skipped, including
                    // SearchNavToLoad and the member merge.
                    if (e.Error != null)
                    {
                        ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, e.Error.Message.ToString());
                        return;
                    }
                    // The saved application is then loaded as a search fills the screen (card 1
                    // from Set2RCId, card 2 with its addresses, members and acknowledgement).
                    SearchNavToLoad();

                    #region Completed Method
                    // For an application opened by acknowledgement number whose main card still
                    // has members, a notification is raised and the handler returns early. The
                    // address locking and the AllMember merge below are not applied in that case.
                    if (intNavAckNo > 0)
                    {
                        if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                        {
                            NotificationRequestRaise(new Notification
                            {
                                Content = new NotificationWindow { DataContext = "jkfa" },
                                Title = "Title of this Notification",
                            });
                            return;
                        }
                    }

                    // The split card's addresses are locked once a present address exists or the
                    // present-address control reports the navigation state.
                    if ((objucPresentAddress2.objdbmlAddress != null && objucPresentAddress2.objdbmlAddress.Count > 0) || objucPresentAddress2.IsNavigationState)
                    {
                        objucPresentAddress2.EnabledControl = false;
                        objucPermanentAddress2.EnabledControl = false;
                    }

                    // Main-card members come first and split-card members follow. For example, 2
                    // and 3 members give 5 entries in that order. Concat needs both collections to
                    // be non-null; DoWork replaces nulls with empty collections, and the delete
                    // handler resets both to empty.
                    objucMember2.AllMember = new ObservableCollection<dbmlMemberDetailView>(objdbmlCard1MemberDetail.Concat(objdbmlCard2MemberDetail));
                    #endregion
                };
                // RunWorkerAsync returns at once. The surrounding catch covers only the setup, and
                // exceptions inside DoWork arrive as e.Error instead.
                Trackworker.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Takes the WorkFlowId from the first activity row, so callers must first set
        /// objdbmlWorkFlowActivityView to a non-empty collection. If it is empty, FirstOrDefault
        /// returns null and the property read throws.
        /// </summary>
        private void RefreshWorkFlowElementLink()
        {
            var WorkFlowId = objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId;
            var objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, WorkFlowId);
            // A success stores the element-rights list. A failed result shows its status text. A
            // null result is passed over without a message. The button actions are refreshed in
            // all three cases.
            if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
            {
                objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
            }
            else if (objreturndbmlBPWFElementLinkView != null)
            {
                commonStatic.MessageBoxError(objreturndbmlBPWFElementLinkView.objdbmlStatus.Status);
            }
            objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
        }

        #endregion

        #region Print

        /// <summary>
        /// Turned on by the insert and edit handlers after a successful save.
        /// </summary>
        public bool IsEnablebtnPrintACK
        {
            get { return _IsEnablebtnPrintACK; }
            set
            {
                _IsEnablebtnPrintACK = value;
                this.RaisePropertyChanged("IsEnablebtnPrintACK");
            }
        }

        public bool IsEnablebtnPrintRC
        {
            get { return _IsEnablebtnPrintRC; }
            set
            {
                _IsEnablebtnPrintRC = value;
                this.RaisePropertyChanged("IsEnablebtnPrintRC");
            }
        }

        public ICommand cmdPrintAcknowledgement { get; private set; }
        /// <summary>
        /// Shows the acknowledgement report for the current split card, passing
        /// intBusinessProcessId along with the card id.
        /// </summary>
        private void oncmdPrintAcknowledgement(object obj)
        {
            try
            {
                // This guard checks the row and its id for null only, so an id of 0 still reaches
                // the report. The two commands below also reject 0.
                if (objucRationCard2.rowRationCard != null && objucRationCard2.rowRationCard.RationCardId != null)
                {
                    objucReportViewerView.ReportSettingGetByHeaderIdBPId("rptFICAcknowledgement", objucRationCard2.rowRationCard.RationCardId, intBusinessProcessId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public ICommand cmdPrintPreview { get; private set; }
        /// <summary>
        /// Shows the split-card report. The dialog opens only when the card id is present and not
        /// 0.
        /// </summary>
        private void oncmdPrintPreview(object obj)
        {
            try
            {
                // Only objucRationCard2 itself is null-checked, not its row. An exception from
                // reading the row goes to the catch below.
                if (objucRationCard2 != null && objucRationCard2.rowRationCard.RationCardId != null && objucRationCard2.rowRationCard.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICSplit_SeperateRationCard", objucRationCard2.rowRationCard.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        public ICommand cmdPrintRationCard { get; private set; }
        /// <summary>
        /// Shows the printed ration-card report and uses the same id guard as the print preview.
        /// </summary>
        private void oncmdPrintRationCard(object obj)
        {
            try
            {
                if (objucRationCard2 != null && objucRationCard2.rowRationCard.RationCardId != null && objucRationCard2.rowRationCard.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICPrintRationCard", objucRationCard2.rowRationCard.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion

        #region Report Viewer Method
        public RelayCommand<System.Windows.RoutedEventArgs> cmdReportViewerLoad { get; private set; }
        /// <summary>
        /// Captures the report viewer from the event's OriginalSource the first time it loads.
        /// Later loads keep that first instance, because the field is set only while it is null.
        /// </summary>
        private void oncmdReportViewerLoad(System.Windows.RoutedEventArgs obj)
        {
            if (obj != null && objucReportViewerView == null)
            {
                // Throws InvalidCastException if the source is not a ucReportViewerView. This
                // method has no catch.
                objucReportViewerView = (Common.CustomControls.ucReportViewerView)obj.OriginalSource;
            }
        }
        #endregion

        #region Service Method

        /// <summary>
        /// When the insert succeeds, the acknowledgement number from the first returned header
        /// becomes intNavAckNo and GetRCDeatilByAckId reloads the screen from stored data. The
        /// success message appears while that reload is still running in the background.
        /// </summary>
        private void RationCardSplitInsertCompleted(object sender, RationCardSplitInsertCompletedEventArgs e)
        {
            try
            {
                var objreturndbmlRationCard = e.Result;

                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    if (objreturndbmlRationCard.objdbmlRCHeader != null && objreturndbmlRationCard.objdbmlRCHeader.Count > 0)
                    {
                        // After this assignment, the acknowledgement checks in
                        // GetRCDeatilByAckId's completed handler and in WorkFlowGetByBPIdCompleted
                        // treat the screen as an existing application.
                        intNavAckNo = objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo;
                        GetRCDeatilByAckId();
                    }
                    IsEnablebtnPrintACK = true;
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
                // Runs on success, failure and exception alike.
                isBusy = false;
            }
        }

        /// <summary>
        /// Works like the insert handler: it reloads by the returned acknowledgement number,
        /// enables acknowledgement printing and reports success.
        /// </summary>
        private void RationCardSplitEditCompleted(object sender, RationCardSplitEditCompletedEventArgs e)
        {
            try
            {
                var objreturndbmlRationCard = e.Result;

                if (objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("save");
                    if (objreturndbmlRationCard.objdbmlRCHeader != null && objreturndbmlRationCard.objdbmlRCHeader.Count > 0)
                    {
                        intNavAckNo = objreturndbmlRationCard.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo;
                        GetRCDeatilByAckId();
                    }
                    isBusy = false;
                    IsEnablebtnPrintACK = true;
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

        /// <summary>
        /// When the delete succeeds, the button state is reset, every field and the member photo
        /// are cleared, both member lists are emptied, and the workflow control goes back to the
        /// business process's starting workflow.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                var objreturndbmlStatus = e.Result;
                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                {
                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll();
                    objucMember2.ClearMemberPhoto();
                    // Fresh empty collections ensure that a later AllMember merge does not pick up
                    // members of the deleted application.
                    objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                    objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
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
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodInfo.GetCurrentMethod().ReflectedType.Name.ToString(), MethodInfo.GetCurrentMethod().Name, ex.Message.ToString());

            }
            finally
            {
                isBusy = false;
            }
        }

        /// <summary>
        /// Stores the new activity rows and then refreshes the rights, in that order, because
        /// RefreshWorkFlowElementLink reads the rows just stored. It then acts on
        /// strSubmitOperation.
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                var objreturndbmlWorkFlowActivity = e.Result;

                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    RefreshWorkFlowElementLink();

                    if (objdbmlWorkFlowActivityView != null)
                    {
                        // The value is lowercased, so "Submit" and "SUBMIT" both match. Any other
                        // value skips all three branches, leaving only the rights refresh above
                        // applied.
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                // A submit closes the submit window and locks every editing
                                // control on both grids, the card, the addresses, members,
                                // attachments and inspection. It then points the workflow control
                                // at the new activity's document, workflow, status and user.
                                ShowSubmitWindow(false);
                                objucButtonControl.EnableDisableActions("submit");
                                IsAddHeader = false;
                                IsEditHeader = false;

                                IsEnabledMainMemberGrid = false;
                                IsEnabledSplitMemberGrid = false;
                                objucRationCard2.EnabledControl = false;
                                objucPresentAddress2.EnabledControl = false;
                                objucPermanentAddress2.EnabledControl = false;
                                objucOldAddress2.EnabledControl = false;
                                objucMember2.IsEnabledEdit = false;
                                objucMember2.EnabledMemberHOFControl = false;
                                objucAttachment2.IsEnabled = false;
                                objucFICInspection2.IsEnabledEdit = false;
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                SetRightsAfterChangeStatus();
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                break;
                            case "changestatus":
                                ShowChangeStatusWindow(false);
                                // When the first row's status equals the hold status from
                                // CommonHardCodeFunctions, the buttons take the held layout; any
                                // other status gets the active layout.
                                if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == CommonHardCodeFunctions.GetHoldStatus())
                                    objucButtonControl.EnableDisableActions("holdchangestatus");
                                else
                                    objucButtonControl.EnableDisableActions("activechangestatus");
                                SetRightsAfterChangeStatus();
                                isBusy = false;
                                commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                                break;
                            case "release":
                                // A release does not close a window. It only updates the buttons,
                                // the workflow control and the rights.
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

        /// <summary>
        /// On success, the buttons are set for "accept". The rights and the workflow control are
        /// updated only when activity rows came back, but the success message is shown either way.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                var objreturndbmlWorkFlowActivity = e.Result;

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

        /// <summary>
        /// Handles the workflow list for the business process. It finds the workflow whose status
        /// is the start status from CommonHardCodeFunctions, and loads its button actions and
        /// element rights for both the current and the add lists. Afterwards it loads the saved
        /// application if an acknowledgement number was given.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                var objreturndbmlWorkFlow = e.Result;
                
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Expects a row with the start status. Without one, FirstOrDefault returns
                        // null, the WorkFlowId read throws, and the catch shows the message.
                        var WorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(o => o.StatusPropertyId == CommonHardCodeFunctions.GetFIC_StatusStart()).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, WorkFlowId);
                        var objreturndbmlBPWFElementLinkView = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, WorkFlowId);
                        if (objreturndbmlBPWFElementLinkView != null && objreturndbmlBPWFElementLinkView.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            objdbmlBPWFElementLinkViewForAdd = objreturndbmlBPWFElementLinkView.objdbmlBPWFElementLinkView;
                            // The active ration-card search opens only for a new application
                            // (intNavAckNo 0), when the user rights include an entry with
                            // PropertyId 21 and IsCardRightsForAdd returns true.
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

                    // OnNavigatedTo loads only when objucTrack already exists. This path loads
                    // once the workflow data has arrived.
                    if (intNavAckNo > 0)
                    {
                        GetRCDeatilByAckId();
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
            { }
        }
        #endregion



        #region IConfirmNavigationRequest and INavigationAware Members

        /// <summary>
        /// Exposes the same request object that ConfirmNavigationRequest raises.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get { return navigationInteractionRequest; }
        }

        public bool ConfirmNavigation
        {
            get { return _confirmNavigation; }
            set
            {
                _confirmNavigation = value;
                this.RaisePropertyChanged(() => this.ConfirmNavigation);
            }
        }

        /// <summary>
        /// Prism calls this before leaving the view. Each branch calls the callback once: with the
        /// user's answer when ConfirmNavigation is true, and with true straight away otherwise.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (ConfirmNavigation)
            {
                navigationInteractionRequest.Raise(
                    new Confirmation { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    c => { continuationCallback(c.Confirmed); });
            }
            else
            {
                continuationCallback(true);
            }
        }

        /// <summary>
        /// This instance is reused only when the BusinessProcessId parameter equals CurrentItem's.
        /// A null CurrentItem returns false, so Prism creates a new view instead. A non-numeric
        /// parameter throws from Convert.ToInt32.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            var isNavigationTarget = false;
            var id = navigationContext.Parameters["BusinessProcessId"];
            if (this.CurrentItem != null && this.CurrentItem.BusinessProcessId == Convert.ToInt32(id))
            {
                isNavigationTarget = true;
            }

            return isNavigationTarget;
        }

        /// <summary>
        /// Nothing is saved or cleared when leaving, so the view model keeps its state.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }

        /// <summary>
        /// Does nothing when BusinessProcessId is missing or empty. For BusinessProcessId "12" with
        /// an empty DocId, the process becomes 12 and intNavAckNo becomes 0, so no load starts
        /// here.
        /// </summary>
        public void OnNavigatedTo(NavigationContext navigationContext)
        {
            int n;
            var id = navigationContext.Parameters["BusinessProcessId"];

            {
                if (!string.IsNullOrEmpty(id))
                {
                    // A non-numeric id makes TryParse set n to 0, and 0 is then used as the
                    // process id.
                    int.TryParse(id, out n);
                    intBusinessProcessId = n;

                    // A DocId that is absent or empty means a new application (0). A present but
                    // non-numeric value throws from Convert.ToInt32.
                    intNavAckNo = string.IsNullOrEmpty(navigationContext.Parameters["DocId"]) ? 0 :
                        Convert.ToInt32(navigationContext.Parameters["DocId"]);

                    // The id must exist in commonStatic.dbmlBusinessProcessList. If it does not,
                    // FirstOrDefault returns null and the SMSTitle read on the next line throws.
                    CurrentItem = commonStatic.dbmlBusinessProcessList.Where(o => o.BusinessProcessId == n).FirstOrDefault();
                    strSMSTitle = commonStatic.dbmlBusinessProcessList.Where(o => o.BusinessProcessId == n).FirstOrDefault().SMSTitle;
                    // When both titles are set, the result is "ViewTitleHindi / ViewTitle".
                    // Otherwise whichever one is set is used, and BusinessProcessName is the
                    // fallback. For example, "A" and "B" give "A / B".
                    if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi) && !string.IsNullOrEmpty(CurrentItem.ViewTitle))
                    {
                        this.ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi) + " / " + Convert.ToString(CurrentItem.ViewTitle);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(CurrentItem.ViewTitleHindi))
                        {
                            this.ViewTitle = Convert.ToString(CurrentItem.ViewTitleHindi);
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(CurrentItem.ViewTitle))
                            {
                                this.ViewTitle = Convert.ToString(CurrentItem.ViewTitle);
                            }
                            else
                            {
                                this.ViewTitle = CurrentItem.BusinessProcessName;
                            }
                        }
                    }
                    this.RaisePropertyChanged("CurrentItem");

                    // Commands are rebuilt on every navigation, after intBusinessProcessId and
                    // intNavAckNo have been set.
                    InitializeCommands();
                    RaisePropertyChanged(string.Empty); // bindings made before this read the new commands

                    // Loads only for an existing application (intNavAckNo above 0), and only once
                    // the tracking control exists, because GetRCDeatilByAckId calls into it.
                    if (objucTrack != null && intNavAckNo > 0)
                    {
                        GetRCDeatilByAckId();
                    }
                }
            }
        }

        #endregion
    }
}
