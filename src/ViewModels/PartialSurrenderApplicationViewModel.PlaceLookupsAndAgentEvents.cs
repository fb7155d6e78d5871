/*
 * Handles the cascading place lookups (state, district, tehsil, village or town) on the ration
 * card header row, resets the member lists when the surrender member changes, and keeps the first
 * ration card detail child control it is given. It also holds the completion callbacks for the
 * asynchronous service calls: workflow activity insert and edit, workflow load, card delete, card
 * component load, property list and masters collection, plus Prism navigation confirmation and
 * targeting. The place handlers share rowRCHeader and the IsAddHeader/IsEditHeader flags. Each
 * change refreshes the next level's list and zeroes the lower-level ids, so the order is state,
 * then district, then tehsil, then village. The callbacks share isBusy, objucButtonControl,
 * objucWorkFlow and intBusinessProcessId, and they treat only a result whose
 * objdbmlStatus.StatusId is 1 as success.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using GalaSoft.MvvmLight;
using Common.CustomControls;
using System.Reflection;
using Common.SmartePDSService;
using GalaSoft.MvvmLight.Command;
using System.Windows.Controls;
using System.Data.Services.Client;
using Common.WCFDataServiceRefrence;
using Microsoft.Practices.Prism.Regions;
using System.Windows;
using FICModule.ChildWindow;
using System.Windows.Forms;
using DevExpress.Xpf.Editors;
using DevExpress.Data.Async.Helpers;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace FICModule.ViewModels
{
    public partial class PartialSurrenderApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Command ValueChanged State,District,Tehsil,VillageTown

        #region State

        /// <summary>
        /// Runs when the state lookup changes. It reloads the districts for the new state id and
        /// swaps the two panel visibility flags, but only while a header is being added or edited.
        /// It then zeroes the district, tehsil and village ids and blanks the tehsil and village
        /// names, so no lower-level choice made under the old state stays on the row.
        /// </summary>
        private void oncmdEditValueChangedState(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (e.NewValue != null && e.NewValue != e.OldValue)
                {
                    // The new value is cast straight to int, so the editor's edit value must be
                    // the numeric state id. Any other type throws here, and the catch block
                    // reports it.
                    RefreshDistrictByStateId((int)e.NewValue);
                    if (rowRCHeader != null)
                    {
                        if (IsAddHeader || IsEditHeader)
                        {
                            // Compares the id with the state id from CommonHardCodeFunctions. A
                            // match shows IsvisibleAndman and collapses IsvisibleOutsideAndman;
                            // any other id does the reverse. For example, picking a different
                            // state after a matching one switches back to the
                            // IsvisibleOutsideAndman panel.
                            if ((int)e.NewValue == CommonHardCodeFunctions.GetStateId())
                            {
                                IsvisibleOutsideAndman = Visibility.Collapsed;
                                IsvisibleAndman = Visibility.Visible;
                            }
                            else
                            {
                                IsvisibleOutsideAndman = Visibility.Visible;
                                IsvisibleAndman = Visibility.Collapsed;
                            }
                        }
                    }


                    #region Make Default Zero Value On Concerned Edits When FocusOut States

                    // This reset runs whenever a new state value arrives, whatever the add or edit
                    // mode. The district name is not blanked here; the district handler writes it
                    // when a new district is chosen.
                    rowRCHeader.DistrictId = Convert.ToInt32(0);
                    rowRCHeader.TehsilId = Convert.ToInt32(0);
                    rowRCHeader.VillageTownId = Convert.ToInt32(0);
                    rowRCHeader.Tehsil = string.Empty;
                    rowRCHeader.VillageTown = string.Empty;

                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions are caught and shown in a message box naming the assembly, class and
                // method, so they never leave the command.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Invoked with the editor's EditValueChangedEventArgs. The setter is private, so only this
        /// class assigns the command.
        /// </summary>
        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedState { get; private set; }

        #endregion State

        #region District

        /// <summary>
        /// Works only in add or edit mode with a header row present. It loads the tehsils for the
        /// new district id and copies the chosen district's English name onto the row, then zeroes
        /// the tehsil and village ids. That zeroing runs even when the new value is null or the
        /// same as the old one.
        /// </summary>
        private void oncmdEditValueChangedDistrict(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (rowRCHeader != null)
                    {
                        if (e.NewValue != null && e.NewValue != e.OldValue)
                        {
                            RefreshTehsilByDistrictId((int)e.NewValue);

                            #region Store District In rowRCHeader On Concerned DistrictId

                            // e.OriginalSource is cast directly, so the event has to come from an
                            // EPSLookUpEdit; any other source throws into the catch block.
                            // SelectedValue is read as a DevExpress async proxy whose OriginalRow
                            // holds the underlying entity.
                            Common.CustomControls.EPSLookUpEdit objLookUpEdit = (Common.CustomControls.EPSLookUpEdit)(e.OriginalSource);

                            if (objLookUpEdit != null && objLookUpEdit.SelectedValue != null)
                            {
                                // The 'as' cast gives null when the row is not an edmxDistrict,
                                // and then the district name on the row is left as it was.
                                edmxDistrict objEDistrict = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)objLookUpEdit.SelectedValue).OriginalRow as edmxDistrict;

                                if (objEDistrict != null)
                                {
                                    rowRCHeader.District = objEDistrict.DistrictEnglish;
                                }
                            }

                            #endregion
                        }

                        #region Make Default Zero Value On Concerned Edits When FocusOut District

                        // The tehsil and village ids are cleared, but the tehsil and village name
                        // fields keep their old text until new lookups write them.
                        rowRCHeader.TehsilId = Convert.ToInt32(0);
                        rowRCHeader.VillageTownId = Convert.ToInt32(0);

                        #endregion

                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedDistrict
        {
            get
            {
                return _cmdEditValueChangedDistrict;
            }
            private set
            {
                _cmdEditValueChangedDistrict = value;
            }
        }


        #endregion District

        #region cmdEditValueChangedTehsil

        /// <summary>
        /// Does the same job as the district handler one level down: it loads the villages for the
        /// new tehsil id, copies the tehsil name from the selected row, and then zeroes the village
        /// id.
        /// </summary>
        private void oncmdEditValueChangedTehsil(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (rowRCHeader != null)
                    {
                        if (e.NewValue != null && e.NewValue != e.OldValue)
                        {
                            RefreshVillageByTehsilId((int)e.NewValue);

                            #region Store Tehsil Name On Concerned Tehsil

                            // Uses the same direct cast and async proxy unwrapping as the district
                            // handler; a source that is not an EPSLookUpEdit ends in the catch
                            // block.
                            Common.CustomControls.EPSLookUpEdit objLookUpEdit = (Common.CustomControls.EPSLookUpEdit)(e.OriginalSource);

                            if (objLookUpEdit != null && objLookUpEdit.SelectedValue != null)
                            {
                                edmxTehsil objEDMXTehsil = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)objLookUpEdit.SelectedValue).OriginalRow as edmxTehsil;

                                if (objEDMXTehsil != null)
                                {
                                    rowRCHeader.Tehsil = objEDMXTehsil.Tehsil;
                                }
                            }

                            #endregion
                        }

                        #region Make Default Zero Value On Concerned Edits When FocusOut Tehsil

                        // Only the village id is cleared here. The village name stays until the
                        // village handler writes a new one, whereas a state change blanks both.
                        rowRCHeader.VillageTownId = Convert.ToInt32(0);

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedTehsil
        {
            get
            {
                return _cmdEditValueChangedTehsil;
            }
            private set
            {
                _cmdEditValueChangedTehsil = value;
            }
        }


        #endregion cmdEditValueChangedTehsil

        #region cmdEditValueChangedVillageTown

        /// <summary>
        /// The last level, so nothing further is loaded. It only copies the village or town name
        /// from the selected row. It does not compare new and old values, so it also runs when the
        /// value is cleared, but a null SelectedValue skips the copy.
        /// </summary>
        private void oncmdEditValueChangedVillageTown(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (rowRCHeader != null)
                    {
                        #region Store VillageTown Name On Concerned Tehsil

                        Common.CustomControls.EPSLookUpEdit objLookUpEdit = (Common.CustomControls.EPSLookUpEdit)(e.OriginalSource);

                        if (objLookUpEdit != null && objLookUpEdit.SelectedValue != null)
                        {
                            // A row that is not an edmxVillageTown gives null, and then the name
                            // on the row is left unchanged.
                            edmxVillageTown objEDMXVillageTown = ((ReadonlyThreadSafeProxyForObjectFromAnotherThread)objLookUpEdit.SelectedValue).OriginalRow as edmxVillageTown;

                            if (objEDMXVillageTown != null)
                            {
                                rowRCHeader.VillageTown = objEDMXVillageTown.VillageTown;

                            }
                        }

                        #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedVillageTown
        {
            get
            {
                return _cmdEditValueChangedVillageTown;
            }
            private set
            {
                _cmdEditValueChangedVillageTown = value;
            }
        }


        #endregion cmdEditValueChangedVillageTown

        #region cmdEditValueChangedSurrenderMember

        /// <summary>
        /// On a new surrender member value, the working main member list is refilled from its
        /// global copy through CopyCollection. In add mode the surrender list starts as a new,
        /// empty collection. In edit mode it is refilled from its own global copy, so earlier picks
        /// are replaced by the saved state.
        /// </summary>
        private void oncmdEditValueChangedSurrenderMember(DevExpress.Xpf.Editors.EditValueChangedEventArgs e)
        {
            try
            {
                if (e.NewValue != null && e.NewValue != e.OldValue)
                {
                    if (IsAddHeader)
                    {
                        // Each CopyCollection call gets the global collection first and the
                        // working collection second.
                        GeneralColl<dbmlMemberDetailView>.CopyCollection(objGlobaldbmlMainMemberDetail, objdbmlMainMemberDetail);
                        objdbmlSurrenderMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                    }
                    else
                    {
                        GeneralColl<dbmlMemberDetailView>.CopyCollection(objGlobaldbmlMainMemberDetail, objdbmlMainMemberDetail);
                        GeneralColl<dbmlMemberDetailView>.CopyCollection(objGlobaldbmlSurrenderMemberDetail, objdbmlSurrenderMemberDetail);
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }


        public RelayCommand<DevExpress.Xpf.Editors.EditValueChangedEventArgs> cmdEditValueChangedSurrenderMember
        {
            get
            {
                return _cmdEditValueChangedSurrenderMember;
            }
            private set
            {
                _cmdEditValueChangedSurrenderMember = value;
            }
        }

        #endregion cmdEditValueChangedSurrenderMember
        #endregion Command ValueChanged State,District,Tehsil,VillageTown

        #region Command CardDetail

        /// <summary>
        /// Keeps the ucRationCardDetail control passed in as the command parameter. It does so only
        /// while the field is null, so later calls keep the first instance. For the duplicate-card
        /// business process it also calls VisibilityFessDetail with the process id. There is no
        /// try/catch here, so a parameter of another type throws out of the command.
        /// </summary>
        private void onucRationCardDetail(Object obj)
        {
            if (obj != null)
            {
                if (objucRationCardDetail == null)
                {
                    objucRationCardDetail = (FICModule.ChildWindow.ucRationCardDetail)obj;
                    if (intBusinessProcessId == CommonHardCodeFunctions.GetDuplicateRCBPId())
                    {
                        objucRationCardDetail.VisibilityFessDetail(intBusinessProcessId);
                    }
                }
            }
        }


        /// <summary>
        /// Gets the child control as its parameter; the setter is private to this class.
        /// </summary>
        public RelayCommand<Object> ucRationCardDetail
        {
            get
            {
                return _ucRationCardDetail;
            }
            private set
            {
                _ucRationCardDetail = value;
            }
        }

        #endregion Command CardDetail

        #region WCF reference

        /// <summary>
        ///  Common for All Actions We Used Here
        /// </summary>
        private void WorkFlowActivityInsertCompleted(object sender, Common.SmartePDSService.WorkFlowActivityInsertCompletedEventArgs e)
        {
            try
            {
                // Shared completion for submit, change status and release. On success (result
                // present and StatusId 1) it stores the activity list, refreshes the workflow
                // element links and disables controls, then branches on strSubmitOperation. An
                // unknown operation reaches default, so only those common steps run.
                Common.SmartePDSService.returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    RefreshWorkFlowElementLink();
                    DisableControl();
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        #region Bind Popup Button
                        // strSubmitOperation must be set before the service call. It is
                        // lower-cased, so "Submit" and "submit" both match.
                        switch (strSubmitOperation.ToLower())
                        {
                            case "submit":
                                // Closes the submit popup before the buttons and the workflow
                                // control are updated.
                                ShowSubmitWindow(false);
                                #region Change Rights From 24_03_2017

                                objucButtonControl.EnableDisableActions("submit");

                                #endregion
                                // The first activity row supplies DocId, WorkFlowId,
                                // StatusPropertyId and UserId to the workflow control, so a
                                // successful result is expected to contain at least one row.
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                isBusy = false;
                                Common.commonStatic.MessageBoxInformation("Application Submitted Successfully!");
                                SetRightsAfterChangeStatus();
                                break;
                            case "changestatus":
                                ShowChangeStatusWindow(false);
                                // A hold status from CommonHardCodeFunctions selects the
                                // "holdchangestatus" button set; any other status selects
                                // "activechangestatus".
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
                                Common.commonStatic.MessageBoxInformation("Application Status Changed Successfully!");
                                break;
                            case "release":
                                // Release updates the buttons and the workflow control as submit
                                // does, but it has no popup to close.
                                objucButtonControl.EnableDisableActions("release");
                                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                                SetRightsAfterChangeStatus();
                                isBusy = false;
                                Common.commonStatic.MessageBoxInformation("Application Released Successfully!");
                                break;
                            default:
                                break;
                        }
                        #endregion
                    }
                }
                else
                {
                    // A failure reported by the service shows the Status text it returned.
                    Common.commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Runs on every path, errors included. The isBusy resets inside the branches clear
                // the busy state before each success message is shown.
                isBusy = false;
            }
        }

        /// <summary>
        /// Completion for the accept action. On success the "accept" button state is set and the
        /// success message appears even when the activity list is null. The element link refresh,
        /// the workflow control update and the rights reset happen only when the list is present.
        /// </summary>
        private void WorkFlowActivityEditCompleted(object sender, Common.SmartePDSService.WorkFlowActivityEditCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlWorkFlowActivity objreturndbmlWorkFlowActivity = e.Result;
                if (objreturndbmlWorkFlowActivity != null && objreturndbmlWorkFlowActivity.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlowActivityView = objreturndbmlWorkFlowActivity.objdbmlWorkFlowActivity;
                    objucButtonControl.EnableDisableActions("accept");
                    if (objdbmlWorkFlowActivityView != null)
                    {
                        RefreshWorkFlowElementLink();
                        // Reads the ids from the first activity row, as the insert callback does.
                        objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, objdbmlWorkFlowActivityView.FirstOrDefault().DocId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);
                        #region Change Rights From 24_03_2017
                        SetRightsAfterChangeStatus();
                        #endregion
                    }
                    isBusy = false;
                    Common.commonStatic.MessageBoxInformation("Application Accepted Successfully!");
                }
                else
                {
                    // Shows the failure Status text the service returned; isBusy is still cleared
                    // in finally.
                    Common.commonStatic.MessageBoxError(objreturndbmlWorkFlowActivity.objdbmlStatus.Status);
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
        /// Completion of the page-load workflow fetch. It stores the workflow list, finds the
        /// workflow with status 1, sets the buttons for that workflow and then fetches element
        /// rights. After that it either opens the search window or loads the card for a navigated
        /// acknowledgement number.
        /// </summary>
        private void WorkFlowGetByBPIdCompleted(object sender, Common.SmartePDSService.WorkFlowGetByBPIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlWorkFlow objreturndbmlWorkFlow = e.Result;
                if (objreturndbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objreturndbmlWorkFlow.objdbmlWorkFlow;

                    #region Enable Rights Based On User

                    if (objreturndbmlWorkFlow.objdbmlWorkFlow != null && objreturndbmlWorkFlow.objdbmlWorkFlow.Count > 0)
                    {
                        // Needs a workflow with status 1 (new); without one FirstOrDefault returns
                        // null and reading WorkFlowId throws.
                        int intWorkFlowId = objreturndbmlWorkFlow.objdbmlWorkFlow.Where(p => p.WorkFlowStatus == 1).FirstOrDefault().WorkFlowId;
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, intWorkFlowId);

                        // Agent returns this result directly rather than through a Completed
                        // event, so the element rights are ready before the next line runs.
                        returndbmlBPWFElementLinkView objdbmlBPWFElementLinkViewTemp = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, intWorkFlowId);
                        if (objdbmlBPWFElementLinkViewTemp != null && objdbmlBPWFElementLinkViewTemp.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkViewTemp.objdbmlBPWFElementLinkView;
                            // The same list is stored in both fields; the ForAdd copy keeps the
                            // add-mode rights apart from the general field, which the component
                            // callback later overwrites.
                            objdbmlBPWFElementLinkViewForAdd = objdbmlBPWFElementLinkViewTemp.objdbmlBPWFElementLinkView;
                            // The search window can open only if the user's rights include the
                            // Edit form operation and IsCardRightsForAdd returns true.
                            if (objucButtonControl.objreturndbmlUserRightsView.objdbmlUserRightsView.Where(Item => Item.PropertyId == (int)FICEnum.FormOperation.Edit).Count() != 0)
                            {
                                if (IsCardRightsForAdd())
                                {
                                    //If Refresh Pressed Or Start Page Load For Add Fields
                                    if (intNavAckNo == 0)
                                    {
                                        ShowActiveRCSearchWindow(true);
                                    }
                                }
                            }
                        }
                        else
                        {
                            commonStatic.MessageBoxError(objdbmlBPWFElementLinkViewTemp.objdbmlStatus.Status);
                        }
                    }

                    #endregion

                    isBusy = false;
                    // A positive acknowledgement number skips the search and loads the card
                    // directly. Together with the check above, the search window and the direct
                    // load never both happen on one load.
                    if (intNavAckNo > 0)
                    {
                        GetRCDeatilByAckId();
                    }
                }
                else
                {
                    isBusy = false;
                    Common.commonStatic.MessageBoxError(objreturndbmlWorkFlow.objdbmlStatus.Status);
                }

            }
            catch (Exception ex)
            {
                // isBusy is reset here because this method has no finally block.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Completion of the card delete. On StatusId 1 it sets the "delete" button state, clears
        /// the form through ClearAll, and resets the workflow control to the business process level
        /// with no document. Failures show the returned Status text.
        /// </summary>
        private void RationCardDeleteCompleted(object sender, Common.SmartePDSService.RationCardDeleteCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlStatus objreturndbmlStatus = e.Result;
                if (objreturndbmlStatus.objdbmlStatus.StatusId == 1)
                {
                    #region Enable Rights Based On User

                    objucButtonControl.EnableDisableActions("delete");
                    ClearAll(); //Clear All Theings After Delete
                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                    #endregion


                    isBusy = false;
                    Common.commonStatic.MessageBoxInformation("Data Deleted Successfully!");
                }
                else
                {
                    isBusy = false;
                    Common.commonStatic.MessageBoxError(objreturndbmlStatus.objdbmlStatus.Status);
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
        /// Completion of the card component load for one ration card. It stores the whole result in
        /// the field, and if activity rows exist it sets the buttons and element rights for the
        /// first row's WorkFlowId. SetSearchRationCard then runs in both cases to fill the form
        /// from the stored result.
        /// </summary>
        private void RationCardComponentGetByRationCardIdCompleted(object sender, Common.SmartePDSService.RationCardComponentGetByRationCardIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlRationCardComponent objreturndbmlRationCardComponent = e.Result;
                if (objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    // 'this.' is needed because the local variable has the same name as the field.
                    this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponent;


                    #region Enable Rights Based On User

                    if (objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView != null)
                    {
                        objucButtonControl.EnableDisableActionsPageLoad(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);

                        // The same direct Agent rights call as on page load, but keyed to the
                        // card's own workflow, so rights follow the card's current stage rather
                        // than the new-status workflow.
                        returndbmlBPWFElementLinkView objdbmlBPWFElementLinkViewTemp = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId);
                        if (objdbmlBPWFElementLinkViewTemp != null && objdbmlBPWFElementLinkViewTemp.objdbmlStatus.StatusId == 1)
                        {
                            objdbmlBPWFElementLinkView = objdbmlBPWFElementLinkViewTemp.objdbmlBPWFElementLinkView;
                        }
                        else
                        {
                            // A failed rights lookup shows the error but does not stop
                            // SetSearchRationCard from running afterwards.
                            commonStatic.MessageBoxError(objdbmlBPWFElementLinkViewTemp.objdbmlStatus.Status);
                        }

                    }

                    #endregion

                    SetSearchRationCard();
                    isBusy = false;
                }
                else
                {
                    isBusy = false;
                    Common.commonStatic.MessageBoxError(objreturndbmlRationCardComponent.objdbmlStatus.Status);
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
        /// Stores the property list used for surrender choices. Success is silent; only a failure
        /// shows the service's Status text.
        /// </summary>
        private void PropertiesGetByPropertyTypeIdCompleted(object sender, Common.SmartePDSService.PropertiesGetByPropertyTypeIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlProperties objreturndbmlProperties = e.Result;
                if (objreturndbmlProperties != null && objreturndbmlProperties.objdbmlStatus.StatusId == 1)
                {
                    objdbmlProertiesSurrenderList = objreturndbmlProperties.objdbmlProperties;
                }
                else
                {
                    isBusy = false;
                    Common.commonStatic.MessageBoxError(objreturndbmlProperties.objdbmlStatus.Status);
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
        /// Stores the masters collection returned for this business process in
        /// objMastersCollectionRelationType. As in the properties callback, only a failure shows a
        /// message.
        /// </summary>
        private void MastersCollectionGetByBusinessProcessIdCompleted(object sender, Common.SmartePDSService.MastersCollectionGetByBusinessProcessIdCompletedEventArgs e)
        {
            try
            {
                Common.SmartePDSService.returndbmlMastersCollection objreturndbmlMastersCollection = e.Result;
                if (objreturndbmlMastersCollection != null && objreturndbmlMastersCollection.objdbmlStatus.StatusId == 1)
                {
                    objMastersCollectionRelationType = objreturndbmlMastersCollection.objdbmlMastersCollection;
                }
                else
                {
                    isBusy = false;
                    Common.commonStatic.MessageBoxError(objreturndbmlMastersCollection.objdbmlStatus.Status);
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

        #endregion

        #region IConfirmNavigationRequest variable

        /// <summary>
        /// Exposes the interaction request that the view listens to, so ConfirmNavigationRequest
        /// can raise the confirmation prompt.
        /// </summary>
        public IInteractionRequest NavigationInteractionRequest
        {
            get
            {
                return navigationInteractionRequest;
            }
        }

        /// <summary>
        /// Raises PropertyChanged so bound controls see when navigation confirmation is switched on
        /// or off.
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

        #endregion

        #region IConfirmNavigationRequest Methods

        /// <summary>
        /// Prism calls this before leaving the view and waits for continuationCallback. When
        /// ConfirmNavigation is true, the user's answer to the prompt (c.Confirmed) decides;
        /// otherwise navigation goes ahead at once.
        /// </summary>
        public void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            if (ConfirmNavigation)
            {
                this.navigationInteractionRequest.Raise(
                    new Confirmation() { Content = "Proceed with navigation?", Title = "Confirm Navigation" },
                    c =>
                    {
                        continuationCallback(c.Confirmed);
                    });
            }
            else
            {
                continuationCallback(true);
            }
        }

        #endregion IConfirmNavigationRequest Methods

        #region INavigationAware methods

        /// <summary>
        /// Prism calls this to decide whether this instance can serve a navigation request. It can
        /// only if the base CurrentItem exists and its BusinessProcessId equals the
        /// "BusinessProcessId" parameter. For example, a parameter of "12" with
        /// CurrentItem.BusinessProcessId 12 returns true, and any other id returns false.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            bool result = false;
            string businessprocessid = navigationContext.Parameters["BusinessProcessId"];
            if (base.CurrentItem != null && base.CurrentItem.BusinessProcessId == Convert.ToInt32(businessprocessid))
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// Does nothing on leaving, so all view model state stays on the instance if Prism reuses
        /// it.
        /// </summary>
        public void OnNavigatedFrom(NavigationContext navigationContext)
        {

        }


        #endregion INavigationAware methods
    }
}
