/*
 * Handles the ration card header's lookups and searches in the new-application view model: the
 * surrender and active ration card search dialogs, the duplicate reference number check, the
 * cascading state, district, tehsil and village lookups, and the applicant SMS request. A grid
 * double-click unwraps the DevExpress thread-safe proxy row, starts an asynchronous AgentFIC load
 * of the picked card and hides the dialog. The manual and old number searches load the card on a
 * BackgroundWorker and fill objucRationCard when it completes. Lookup changes refresh the data
 * service query one level down, and the district and tehsil changes clear the header's lower ids.
 * Most handlers share objdbmlRCHeaderrow and the IsAddHeader/IsEditHeader flags, and report
 * exceptions through ExceptionHandleClass with the assembly, class and method names.
 */
#region USING DIRECTIVES
using Common;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using FICModule.ChildWindow;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
#endregion

namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region ACTIVE SURRENDER RC WINDOW

        /// <summary>
        /// Shows or hides the surrender search dialog held in objcwActiveSurrenderSearchView. An
        /// exception from either call, including a null dialog, is shown in a message box and not
        /// thrown, so callers carry on whether or not the dialog moved.
        /// </summary>
        private void ShowActiveRCSearchWindow(bool blnShow)
        {
            try
            {
                if (blnShow)
                {
                    objcwActiveSurrenderSearchView.ShowHandlerDialog();
                }
                else
                {
                    objcwActiveSurrenderSearchView.HideHandlerDialog();
                }
            }
            catch (Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name,
                   e.Message.ToString());
            }

        }

        /// <summary>
        /// Resolves the double-clicked row of the surrender search grid to an
        /// edmxRationCardToSurrenderView and asks AgentFIC for that card, with
        /// ActiveRationCardGetByRationCardIdCompleted as the callback. The dialog is hidden as soon
        /// as the request is sent. If the row can't be resolved the dialog is shown again. On an
        /// exception it is hidden before the message box appears.
        /// </summary>
        private void oncmdMouseDoubleClickActiveSurrender(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs eventArgs = obj as MouseButtonEventArgs;
                    // The event source must be the grid's TableView. Any other source gives null
                    // here, the next line throws, and the catch hides the dialog.
                    TableView view = eventArgs.Source as TableView;
                    int rowHandle = view.GetRowHandleByMouseEventArgs(eventArgs);
                    // A click on a header or on empty space gives InvalidRowHandle and does
                    // nothing. A negative focused handle is skipped as well, so only rows with a
                    // handle of 0 or more go on.
                    if (rowHandle != DataControlBase.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {
                            object focusedRow = view.FocusedRow;

                            // Rows from an asynchronous source arrive wrapped in
                            // ReadonlyThreadSafeProxyForObjectFromAnotherThread. The type name is
                            // checked before the cast so that another row type doesn't throw, and
                            // OriginalRow then gives the underlying entity.
                            if (focusedRow.GetType().Name.Contains("ReadonlyThreadSafeProxyForObjectFromAnotherThread"))
                            {
                                DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread rthreadfo = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)focusedRow;
                                edmxRationCardToSurrenderView obj2 = rthreadfo.OriginalRow as edmxRationCardToSurrenderView;
                                if (obj2 != null)
                                {
                                    // isBusy is raised before the asynchronous request. This
                                    // method never lowers it, so it stays true after the method
                                    // returns.
                                    isBusy = true;

                                    AgentFIC.ActiveRationCardGetByRationCardId(obj2.RationCardId
                                                                                , new EventHandler<RationCardGetByRationCardIdCompletedEventArgs>(ActiveRationCardGetByRationCardIdCompleted)
                                                                            );

                                    // The dialog closes right after the request is sent, without
                                    // waiting for the result to arrive.
                                    ShowActiveRCSearchWindow(false);
                                }
                                else
                                {
                                    ShowActiveRCSearchWindow(true);
                                }
                            }
                            else
                            {
                                ShowActiveRCSearchWindow(true);
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    e.Message.ToString());
            }

        }
    
        #endregion

        #region CHECK REFERENCE NO.

        /// <summary>
        /// CHECK REFERENCE NO.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdGotFocusCheckRefNo { get; private set; }

        /// <summary>
        /// Runs the duplicate reference check when the reference field gets focus. The guards match
        /// oncmdCheckReferenceNo: an empty or null SurrenderRefNo, or a district id of 0, shows a
        /// message and stops before the service is called. This handler has no try/catch, so
        /// anything thrown by the check reaches whoever raised the command. Nothing happens when no
        /// header row is loaded.
        /// </summary>
        private void oncmdGotFocusCheckRefNo(RoutedEventArgs obj)
        {
            if (obj == null) return;

            if (objdbmlRCHeaderrow != null)
            {
                // Both null and the empty string count as "no reference"; a value made only of
                // spaces passes and is sent as it is.
                if (objdbmlRCHeaderrow.SurrenderRefNo == null || objdbmlRCHeaderrow.SurrenderRefNo == string.Empty)
                {
                    commonStatic.MessageBoxInformation("Ration Card Header -> Please enter Reference No.");
                    return;
                }

                // A district id of 0 is taken to mean that no district has been picked yet.
                if (objdbmlRCHeaderrow.DistrictId.Value == 0)
                {
                    commonStatic.MessageBoxInformation("Ration Card Header -> Please select District.");
                    return;
                }

                ChekReferenceNo(objdbmlRCHeaderrow.AcknowledgementNo, objdbmlRCHeaderrow.SurrenderRefNo, objdbmlRCHeaderrow.DistrictId.Value);
            }
        }

        public ICommand cmdCheckReferenceNo { get; private set; }

        /// <summary>
        /// Button form of the reference check. It uses the same guards and call as the focus
        /// handler, but catches exceptions and reports them through ExceptionHandleClass.
        /// </summary>
        private void oncmdCheckReferenceNo(object obj)
        {
            try
            {
                if (obj == null) return;
                if (objdbmlRCHeaderrow != null)
                {
                    if (objdbmlRCHeaderrow.SurrenderRefNo == null || objdbmlRCHeaderrow.SurrenderRefNo == string.Empty)
                    {
                        commonStatic.MessageBoxInformation("Ration Card Header -> Please enter Reference No.");
                        return;
                    }

                    if (objdbmlRCHeaderrow.DistrictId.Value == 0)
                    {
                        commonStatic.MessageBoxInformation("Ration Card Header -> Please select District.");
                        return;
                    }

                    ChekReferenceNo(objdbmlRCHeaderrow.AcknowledgementNo, objdbmlRCHeaderrow.SurrenderRefNo, objdbmlRCHeaderrow.DistrictId.Value);
                }
            }
            catch (Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name,
                   e.Message.ToString());
            }
        }

        /// <summary>
        /// Makes a synchronous AgentFIC call with the acknowledgement number, the surrender
        /// reference number and the district id, and gets back a dbmlStatus. StatusId 1 shows
        /// "Available!". StatusId 0, or any other status, shows the Status text returned by the
        /// service. The method returns nothing, so callers get the result only through these
        /// message boxes.
        /// </summary>
        public void ChekReferenceNo(int intAckId, string strSurrenderNo, int intDistrictId)
        {

            dbmlStatus objDBStatus = AgentFIC.CeckDuplicateSurrenderRefNo(intAckId, strSurrenderNo, intDistrictId);

            if (objDBStatus != null && objDBStatus.StatusId == 1)
            {
                commonStatic.MessageBoxInformation("Available!");
            }
            else if (objDBStatus != null && objDBStatus.StatusId == 0)
            {
                commonStatic.MessageBoxInformation(objDBStatus.Status);
                return;
            }
            else commonStatic.MessageBoxInformation(objDBStatus.Status);
        }

        #endregion

        #region COMBO-EDITVALUE-CHANGED-LOAD

        /// <summary>
        /// Each Refresh method replaces one DSQuery property with a new DataServiceQuery from
        /// Agent. Only the state query is loaded without a filter here.
        /// </summary>
        private void RefreshState()
        {
            DSQueryState = Agent.DSStateGetAll() as System.Data.Services.Client.DataServiceQuery;
        }

        private void RefreshDistrict()
        {
            DSQueryDistrict = Agent.DSDistrictGetAll() as System.Data.Services.Client.DataServiceQuery;
        }

        /// <summary>
        /// Writes to the same DSQueryDistrict that RefreshDistrict fills with all districts, so the
        /// district list holds whichever query was assigned last.
        /// </summary>
        private void RefreshDistrictByStateId(int StateId)
        {
            DSQueryDistrict = Agent.DSDistrictGetByStateId(StateId) as System.Data.Services.Client.DataServiceQuery;
        }

        /// <summary>
        /// Tehsils are narrowed to the chosen district. This is the second step of the state,
        /// district, tehsil, village cascade.
        /// </summary>
        private void RefreshTehsilByDistrictId(int DistrictId)
        {
            DSQueryTehsil = Agent.DSTehsilGetByDistrictId(DistrictId) as System.Data.Services.Client.DataServiceQuery;
        }

        /// <summary>
        /// Villages and towns are narrowed to the chosen tehsil, the last step of the cascade.
        /// </summary>
        private void RefreshVillageByTehsilId(int TehsilId)
        {
            DSQueryVillage = Agent.DSVillageTownGetByTehsilId(TehsilId) as System.Data.Services.Client.DataServiceQuery;
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedState { get; private set; }

        /// <summary>
        /// Acts only when intBusinessProcessId is the against-surrender process; for any other
        /// process a state change is ignored. A non-null state reloads the district list. When a
        /// header is loaded, it also shows the IsvisibleOutsideRalritor section and collapses the
        /// IsvisibleRalritor section. In add or edit mode it applies AddSettingForOutSideRalritor
        /// and enables both the ration card control and the reference number field.
        /// </summary>
        private void oncmdEditValueChangedState(EditValueChangedEventArgs e)
        {
            try
            {
                if (intBusinessProcessId == CommonHardCodeFunctions.GetAgainstSurrenderBPId())
                {
                    if (e.NewValue != null)
                    {
                        // (int) unboxes NewValue. A value of any other type throws
                        // InvalidCastException, which the catch below reports.
                        RefreshDistrictByStateId((int)e.NewValue);
                        if (objdbmlRCHeaderrow != null)
                        {
                            IsvisibleOutsideRalritor = System.Windows.Visibility.Visible;
                            IsvisibleRalritor = System.Windows.Visibility.Collapsed;
                            if (IsAddHeader || IsEditHeader)
                            {
                                AddSettingForOutSideRalritor();
                                objucRationCard.IsEnabled = true;
                                EnabledControlRefNo = true;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedDistrict { get; private set; }

        /// <summary>
        /// In add or edit mode with a header loaded, a new district reloads the tehsil list and
        /// copies the chosen district's English name into the header's District text. TehsilId and
        /// VillageTownId are then set to 0 in every case, even when NewValue is null. This keeps a
        /// tehsil or village from the old district from staying on the header.
        /// </summary>
        private void oncmdEditValueChangedDistrict(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (objdbmlRCHeaderrow != null)
                    {
                        // The != compares the object references of the boxed values, not the ids
                        // themselves.
                        if (e.NewValue != null && (object)e.NewValue != e.OldValue)
                        {
                            RefreshTehsilByDistrictId((int)e.NewValue);

                            if (((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource) != null && ((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue != null)
                            { 
                                DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread rthreadde = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue;
                                edmxTehsil obj = rthreadde.OriginalRow as edmxTehsil;
                            }

                            // SelectedValue is cast straight to the thread-safe proxy, so a value
                            // of another type throws and ends in the catch. If OriginalRow is an
                            // edmxDistrict, its English name is stored.
                            if (((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource) != null && ((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue != null)
                            {
                                DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread rthreadde = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue;
                                edmxDistrict obj1 = rthreadde.OriginalRow as edmxDistrict;
                                if (obj1 != null)
                                {
                                    objdbmlRCHeaderrow.District = obj1.DistrictEnglish;
                                }
                            }
                        }
                        
                        // These resets run after the name copy and outside the NewValue check, so
                        // even clearing the district empties the lower levels.
                        objdbmlRCHeaderrow.TehsilId = 0;
                        objdbmlRCHeaderrow.VillageTownId = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedTehsil { get; private set; }

        /// <summary>
        /// Works like the district handler one level down. A new tehsil reloads the village list
        /// and copies the tehsil name into the header's Tehsil text, and then VillageTownId is
        /// reset to 0. The header's District and TehsilId are left as they are.
        /// </summary>
        private void oncmdEditValueChangedTehsil(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (objdbmlRCHeaderrow != null)
                    {
                        if (e.NewValue != null && (object)e.NewValue != e.OldValue)
                        {
                            RefreshVillageByTehsilId((int)e.NewValue);

                            if (((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource) != null && ((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue != null)
                            {
                                DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread rthreadve = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue;
                                edmxVillageTown obj = rthreadve.OriginalRow as edmxVillageTown;
                            }


                            // The name is copied only when the proxy's OriginalRow is an
                            // edmxTehsil; for any other row type the Tehsil text is left
                            // unchanged.
                            if (((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource) != null && ((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue != null)
                            {
                                DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread rthreadve = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue;
                                edmxTehsil obj1 = rthreadve.OriginalRow as edmxTehsil;
                                if (obj1 != null)
                                {
                                    objdbmlRCHeaderrow.Tehsil = obj1.Tehsil;
                                }
                            }
                        }

                        // Only the village level is cleared here, because the district stays the
                        // same when just the tehsil changes.
                        objdbmlRCHeaderrow.VillageTownId = 0;
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        public RelayCommand<EditValueChangedEventArgs> cmdEditValueChangedVillageTown { get; private set; }

        /// <summary>
        /// The last level of the cascade. There is nothing below to refresh or reset, so the
        /// handler only copies the chosen village or town name into the header's VillageTown text.
        /// It does not check NewValue; it reads SelectedValue straight from the lookup.
        /// </summary>
        private void oncmdEditValueChangedVillageTown(EditValueChangedEventArgs e)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (objdbmlRCHeaderrow != null)
                    {
                        if (((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource) != null && ((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue != null)
                        {
                            DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread rthreadve = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)((Common.CustomControls.ZALVATIALookUpEdit)e.OriginalSource).SelectedValue;
                            edmxVillageTown obj = rthreadve.OriginalRow as edmxVillageTown;

                            if (obj != null)
                            {
                                objdbmlRCHeaderrow.VillageTown = obj.VillageTown;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region ACTIVE SURRENDER RC DOUBLE CLICK

        public RelayCommand<KeyEventArgs> cmdKeyDownState { get; private set; }

        /// <summary>
        /// Pressing F6 on the state lookup in add or edit mode opens the surrender search dialog,
        /// but only when the header's StateId equals CommonHardCodeFunctions.GetStateId(). Other
        /// keys, and other states, do nothing.
        /// </summary>
        private void oncmdKeyDownState(KeyEventArgs obj)
        {
            try
            {
                if (IsAddHeader || IsEditHeader)
                {
                    if (objdbmlRCHeaderrow != null)
                    {
                        if (obj.Key == Key.F6)
                        {
                            if (objdbmlRCHeaderrow.StateId == CommonHardCodeFunctions.GetStateId())
                            {
                                // The state id is handed to the dialog before it is shown, so the
                                // dialog already has it when it opens.
                                objcwActiveSurrenderSearchView.intStateId = CommonHardCodeFunctions.GetStateId();
                                ShowActiveRCSearchWindow(true);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name,
                   e.Message.ToString());
            }
        }
        
        #endregion

        #region ACTIVE RATION CARD SEARCH

        /// <summary>
        /// Works like ShowActiveRCSearchWindow, but for the active ration card search dialog held
        /// in objcwActiveRationCardSearchView.
        /// </summary>
        private void ShowActiveSearchWindow(bool blnShow)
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
            catch (Exception e)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                   System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                   System.Reflection.MethodBase.GetCurrentMethod().Name,
                   e.Message.ToString());
            }
        }

        public ICommand cmdMouseDoubleClickActiveRC { get; private set; }

        /// <summary>
        /// Double-click on the active ration card search grid. The chosen card is requested through
        /// AgentFIC.RationCardGetByRationCardId, with RationCardGetByRationCardIdCompleted as the
        /// callback, and the dialog is hidden at once. Unlike the surrender handler, the focused
        /// row is cast to the proxy type without checking its type name. A row of another type
        /// therefore throws, and the catch hides the dialog and reports the error.
        /// </summary>
        private void oncmdMouseDoubleClickActiveRC(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    MouseButtonEventArgs eventArgs = obj as MouseButtonEventArgs;
                    TableView view = eventArgs.Source as TableView;
                    int rowHandle = view.GetRowHandleByMouseEventArgs(eventArgs);
                    if (rowHandle != DataControlBase.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {
                            object focusedRow = view.FocusedRow;

                            DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread rthreadfo = (DevExpress.Data.Async.Helpers.ReadonlyThreadSafeProxyForObjectFromAnotherThread)focusedRow;
                            edmxActiveRationCardView obj2 = rthreadfo.OriginalRow as edmxActiveRationCardView;
                            // If the proxy's OriginalRow is not an edmxActiveRationCardView, the
                            // dialog is shown again and nothing is loaded.
                            if (obj2 != null)
                            {
                                isBusy = true;

                                AgentFIC.RationCardGetByRationCardId(obj2.RationCardId
                                                                        , new EventHandler<RationCardGetByRationCardIdCompletedEventArgs>(RationCardGetByRationCardIdCompleted)
                                                                    );

                                ShowActiveSearchWindow(false);
                            }
                            else
                            {
                                ShowActiveSearchWindow(true);
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                ShowActiveSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    e.Message.ToString());
            }

        }

        #endregion

        #region ACTIVE RC SEARCH BY RC NO. , RC OLD NO.

        /// <summary>
        /// ACTIVE RC SEARCH BY RC NO.
        /// </summary>
        public RelayCommand<RoutedEventArgs> cmdActiveRCSearch { get; private set; }

        /// <summary>
        /// Keeps the active search dialog taken from the event's OriginalSource, but only while the
        /// field is still null; later events keep the first instance. The two search commands below
        /// do nothing until this field is set, so this command has to fire before any search.
        /// </summary>
        private void oncmdActiveRCSearch(RoutedEventArgs obj)
        {
            if (obj == null) return;

            if (objcwActiveRationCardSearchView == null)
                objcwActiveRationCardSearchView = (FICModule.ChildWindow.cwActiveRationCardSearchView)obj.OriginalSource;

        }

        public ICommand cmdActiveRationCardGetData { get; private set; }

        /// <summary>
        /// Runs the search by ration card number that is typed into the dialog. Null text shows a
        /// prompt. The exact text "0" makes the dialog list all active cards through
        /// ActiveRationCardViewGetAll. Any other text is trimmed and passed to
        /// RationCardGetbyManualRCNo. For example, " 0" is not equal to "0", so it is trimmed and
        /// searched as the number "0". isBusy is lowered on the first two paths only.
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
                    // Convert.ToString(0) gives "0", so this test matches only a single zero with
                    // no spaces around it.
                    if (objcwActiveRationCardSearchView.txtRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                        isBusy = false;
                    }
                    else
                    {
                        RationCardGetbyManualRCNo(objcwActiveRationCardSearchView.txtRationCardNo.Text.Trim());
                    }
                }
            }
            catch (Exception e)
            {
                ShowActiveSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    e.Message.ToString());
            }
        }

        public ICommand cmdActiveRCGetbyOldRc { get; private set; }

        /// <summary>
        /// Runs the same search by the old ration card number. Here both null and empty text are
        /// rejected. "0" lists all active cards, and any other text is trimmed and passed to
        /// RationCardGetbyOldRCNo.
        /// </summary>
        private void oncmdActiveRCGetbyOldRc(object obj)
        {
            try
            {
                if (objcwActiveRationCardSearchView != null)
                {
                    isBusy = true;
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == null || objcwActiveRationCardSearchView.txtOldRationCardNo.Text == string.Empty)
                    {
                        commonStatic.MessageBoxInformation("Please enter Old Ration card no.");
                        isBusy = false;
                        return;
                    }
                    if (objcwActiveRationCardSearchView.txtOldRationCardNo.Text == Convert.ToString(0))
                    {
                        objcwActiveRationCardSearchView.ActiveRationCardViewGetAll();
                        isBusy = false;
                    }
                    else
                    {
                        RationCardGetbyOldRCNo(objcwActiveRationCardSearchView.txtOldRationCardNo.Text.Trim());
                    }
                }
            }
            catch (Exception e)
            {
                ShowActiveSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name,
                    System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                    System.Reflection.MethodBase.GetCurrentMethod().Name,
                    e.Message.ToString());
            }
        }

        /// <summary>
        /// Clears the form and disables printing of the acknowledgement. It then calls
        /// AgentFIC.RationCardGetbyRationCardManualNo on a BackgroundWorker thread, and that call
        /// writes its results through ref parameters. RunWorkerCompleted runs on the thread that
        /// started the worker when that thread has a synchronization context, as a WPF UI thread
        /// does. That is why all control updates sit in the completed handler and not in DoWork.
        /// </summary>
        private void RationCardGetbyManualRCNo(string strManualRCNo)
        {
            ClearAll();
            IsEnablebtnPrintACK = false;
            // These locals are captured by both lambdas: DoWork passes them by ref to the service,
            // and the completed handler reads what was written into them. objreturndbmlRationCard
            // is a field that is filled the same way.
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCardComponent returndbmlRationCardComponentTemp = new returndbmlRationCardComponent();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate
            {
                    AgentFIC.RationCardGetbyRationCardManualNo(strManualRCNo
                                                                , ref objreturndbmlRationCard
                                                                , ref objreturndbmlStatusTemp
                                                                , ref returndbmlRationCardComponentTemp);
            };
            worker.RunWorkerCompleted += delegate
            {
                // StatusId 1 means a card was found. A null status, or any other status id, resets
                // the ration card control, shows Constants.DoesNotRecord and clears the form
                // again.
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.StatusId == 1)
                {
                    // OPEN FORM
                    objucRationCard.ResetControl(false);
                    // The control is reset and the dialog hidden before AddSetting and DataSet
                    // run. Header then loads the header rows, and after it the transaction,
                    // person, application summary and address sections are filled from the same
                    // result.
                    ShowActiveSearchWindow(false);
                    AddSetting();
                    DataSet();
                    Header(returndbmlRationCardComponentTemp.objreturndbmlRCHeader.objdbmlRCHeader);
                    objucRationCard.MjrTransactionGrid(returndbmlRationCardComponentTemp.objdbmldbmlTransactionView);
                    objucRationCard.grdDetail(returndbmlRationCardComponentTemp.objdbmlRationCardPersonView);
                    objucRationCard.ApplicationSummary(returndbmlRationCardComponentTemp.objreturndbmlApplicationSummary.objdbmlApplicationSummary);
                    objucRationCard.AddressDetails(returndbmlRationCardComponentTemp.objreturndbmlAddressDetails.objdbmlAddressDetail);
                    // The card id comes from the first transaction with reason 1; if there is
                    // none, the person grid check is skipped.
                    var objReasonTransaction = returndbmlRationCardComponentTemp.objdbmldbmlTransactionView.FirstOrDefault(r => r.ReasonId == 1);
                    if (objReasonTransaction != null && CommonFunctions.AllowUpdatePersonDetails(intBusinessProcessId, objReasonTransaction.RationCardId))
                        objucRationCard.PersonGridReadOnlyForSurrender();
                    // Only the first header row is read. If its status is the closed status,
                    // printing the acknowledgement is enabled. Header editing is enabled as well
                    // when CheckRecordIsToBeEditbyUserOnWorkFlow returns true for that card's id.
                    if (returndbmlRationCardComponentTemp.objreturndbmlRCHeader.objdbmlRCHeader.FirstOrDefault().RCHeaderStatusId == CommonHardCodeFunctions.GetCloseRCHeaderStatusId())
                    {
                        if (AgentFIC.CheckRecordIsToBeEditbyUserOnWorkFlow(returndbmlRationCardComponentTemp.objreturndbmlRCHeader.objdbmlRCHeader.FirstOrDefault().RationCardId))
                        {
                            EnableControlForAddHeader();
                        }
                        IsEnablebtnPrintACK = true;
                    }
                }
                else
                {
                    isBusy = false;
                    objucRationCard.Reset();
                    commonStatic.MessageBoxInformation(Constants.DoesNotRecord);
                    ClearAll();
                }
            };
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Same flow as RationCardGetbyManualRCNo, except that the card is looked up by its old
        /// number through RationCardGetbyRationCardOldNo. The two completed handlers are identical,
        /// so a change to how a loaded card fills the form belongs in both.
        /// </summary>
        private void RationCardGetbyOldRCNo(string strOldRCNo)
        {
            ClearAll();
            IsEnablebtnPrintACK = false;
            returndbmlStatus objreturndbmlStatusTemp = new returndbmlStatus();
            returndbmlRationCardComponent returndbmlRationCardComponentTemp = new returndbmlRationCardComponent();
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate
            {
                    AgentFIC.RationCardGetbyRationCardOldNo(strOldRCNo
                                                                , ref objreturndbmlRationCard
                                                                , ref objreturndbmlStatusTemp
                                                                , ref returndbmlRationCardComponentTemp);
            };
            worker.RunWorkerCompleted += delegate
            {
                // A status id other than 1, or a null status, ends with the control reset, the
                // DoesNotRecord message and a second ClearAll.
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.StatusId == 1)
                {
                    // OPEN FORM
                    objucRationCard.ResetControl(false);
                    ShowActiveSearchWindow(false);
                    AddSetting();
                    DataSet();
                    Header(returndbmlRationCardComponentTemp.objreturndbmlRCHeader.objdbmlRCHeader);
                    objucRationCard.MjrTransactionGrid(returndbmlRationCardComponentTemp.objdbmldbmlTransactionView);
                    objucRationCard.grdDetail(returndbmlRationCardComponentTemp.objdbmlRationCardPersonView);
                    objucRationCard.ApplicationSummary(returndbmlRationCardComponentTemp.objreturndbmlApplicationSummary.objdbmlApplicationSummary);
                    objucRationCard.AddressDetails(returndbmlRationCardComponentTemp.objreturndbmlAddressDetails.objdbmlAddressDetail);
                    // Skipped if no transaction has reason 1.
                    var objReasonTransaction = returndbmlRationCardComponentTemp.objdbmldbmlTransactionView.FirstOrDefault(r => r.ReasonId == 1);
                    if (objReasonTransaction != null && CommonFunctions.AllowUpdatePersonDetails(intBusinessProcessId, objReasonTransaction.RationCardId))
                        objucRationCard.PersonGridReadOnlyForSurrender();
                    // As in the manual-number search, a closed header enables acknowledgement
                    // printing, and header editing too if the workflow check allows this user.
                    if (returndbmlRationCardComponentTemp.objreturndbmlRCHeader.objdbmlRCHeader.FirstOrDefault().RCHeaderStatusId == CommonHardCodeFunctions.GetCloseRCHeaderStatusId())
                    {
                        if (AgentFIC.CheckRecordIsToBeEditbyUserOnWorkFlow(returndbmlRationCardComponentTemp.objreturndbmlRCHeader.objdbmlRCHeader.FirstOrDefault().RationCardId))
                        {
                            EnableControlForAddHeader();
                        }
                        IsEnablebtnPrintACK = true;
                    }
                }
                else
                {
                    isBusy = false;
                    objucRationCard.Reset();
                    commonStatic.MessageBoxInformation(Constants.DoesNotRecord);
                    ClearAll();
                }
            };
            worker.RunWorkerAsync();
        }

        #endregion

        #region SEND SMS

        /// <summary>
        /// Runs only for a saved card, where rowRationCard has RationCardId above 0 and a header is
        /// loaded. It first works out the workflow type and stores it in intWFTypeId. Forward or
        /// approve on the create workflow type requests the SMS log for
        /// GetSMSToApplicantForAckNoAndAppDate. Forward or approve on the card-instruction type
        /// requests it for GetSMSToApplicantForArroveApp. Reject on the card-instruction type
        /// requests it for GetSMSToApplicantForRejectApp. Every request goes to
        /// SMSLogGetByBPIdDocIdSMSNoCompleted.
        /// </summary>
        public void SendSMSSubmitDoc()
        {
            try
            {
                if (objdbmlRCHeaderrow != null && objucRationCard.rowRationCard != null && objucRationCard.rowRationCard.RationCardId > 0)
                {
                    // Takes the WorkFlowId of the first workflow activity, finds that workflow in
                    // objdbmlWorkFlow and reads its PropertyId. If there is no activity, no
                    // matching workflow or no PropertyId, this line throws and the catch shows the
                    // message.
                    intWFTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;

                    if (ActionId == CommonHardCodeFunctions.GetForwardStatus() || ActionId == CommonHardCodeFunctions.GetApproveStatus())
                    {
                        if (intWFTypeId == CommonHardCodeFunctions.GetCreateWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCard.rowRationCard.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate(), new EventHandler<SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs>(SMSLogGetByBPIdDocIdSMSNoCompleted));
                        }

                        // This is a separate if and not an else, so both requests would go out if
                        // the two workflow type ids were equal.
                        if (intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                        {
                            Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objucRationCard.rowRationCard.RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForArroveApp(), new EventHandler<SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs>(SMSLogGetByBPIdDocIdSMSNoCompleted));
                        }
                    }

                    else if (ActionId == CommonHardCodeFunctions.GetRejectStatus() && intWFTypeId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId())
                    {
                        // The reject path takes the card id from
                        // objreturndbmlRationCard.objdbmlRationCardSelfView, while the other two
                        // paths use objucRationCard.rowRationCard.
                        Agent.SMSLogGetByBPIdDocIdSMSNo(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId, CommonHardCodeFunctions.GetSMSToApplicantForRejectApp(), new EventHandler<SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs>(SMSLogGetByBPIdDocIdSMSNoCompleted));
                    }
                }
            }

            catch (Exception ex)
            {
                // Only the exception's message text is shown here, without the assembly, class and
                // method names that the other handlers report.
                commonStatic.MessageBoxInformation(ex.Message);
            }
        }

        #endregion
    }
}
