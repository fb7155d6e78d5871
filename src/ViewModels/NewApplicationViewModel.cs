#region Using Directives
using System;
using System.Linq;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Common;
using System.Collections.ObjectModel;
using Common.ServiceAgent.MasterWCFAgent;
using System.Windows.Controls;
using System.Windows;
using Common.SmartePDSService;
using Common.ServiceAgent.FICWCFAgent;
using FICModule.ChildWindow;
using System.Windows.Resources;
using Common.CustomControls;
#endregion
namespace FICModule.ViewModels
{
    public partial class NewApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Batch Create
        private void oncmdCreateBatch(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null)
                {
                    isBusy = true;
                    // The 1203 passed here is the only difference from the update call in
                    // oncmdUpdateBatch, which passes 1258. The acknowledgement id goes through
                    // Convert.ToInt32, so a null becomes 0.
                    returndbmlStatus r = AgentFIC.BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(objucRationCard.rowRationCard.RationCardId, 1203, Convert.ToInt32(objucRationCard.rowRationCard.AcknowledgementId), objucRationCard.rowRationCard.CreateId);
                    // A null status shows no message, and isBusy stays true in that case.
                    if (r.objdbmlStatus != null)
                    {
                        // Status 9 is reported as already created, and status 1 as saved. Any
                        // other status shows the text sent back by the service.
                        if (r.objdbmlStatus.StatusId == 9)
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Already Created.");
                        }
                        else if (r.objdbmlStatus.StatusId == 1)
                        {
                            isBusy = false;
                            // The card is reloaded so the screen shows the state after batching.
                            // The reload finishes asynchronously, so the success box may appear
                            // before it completes.
                            AgentFIC.RationCardGetByRationCardId(objucRationCard.rowRationCard.RationCardId,new EventHandler<RationCardGetByRationCardIdCompletedEventArgs>(RationCardGetByRationCardIdCompleted));
                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation(r.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                // isBusy is cleared first so the screen is not left locked after an exception.
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region Batch Update
        private void oncmdUpdateBatch(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null)
                {
                    isBusy = true;
                    // This is the same batch link call as in oncmdCreateBatch but with 1258. No
                    // reload follows a successful result here.
                    returndbmlStatus r = AgentFIC.BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(objucRationCard.rowRationCard.RationCardId, 1258, Convert.ToInt32(objucRationCard.rowRationCard.AcknowledgementId), objucRationCard.rowRationCard.CreateId);
                    // A null status shows no message, and isBusy stays true in that case.
                    if (r.objdbmlStatus != null)
                    {
                        if (r.objdbmlStatus.StatusId == 9)
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Already Created.");
                        }
                        else if (r.objdbmlStatus.StatusId == 1)
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation("Data Saved Successfully!");
                        }
                        else
                        {
                            isBusy = false;
                            commonStatic.MessageBoxInformation(r.objdbmlStatus.Status);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #region Properties
        public ICommand cmdUpdateBatch { get; private set; }
       
        #endregion
        #endregion
        #region initialize
        #region Properties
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
        #endregion
        #endregion
        /// <summary>
        /// Resets the screen for a new card outside the normal Add command. The header keys are
        /// cleared, each child control gets a fresh row, and the present address is seeded with the
        /// office's state, district and tehsil.
        /// </summary>
        private void AddSettingForOutSideAndman()
        {
            // Acknowledgement number 0 marks the header as not yet issued. The surrender and
            // location fields are cleared so nothing carries over from a previous record.
            objdbmlRCHeaderrow.AcknowledgementNo = 0;
            objdbmlRCHeaderrow.SurrenderRefNo = null;
            objdbmlRCHeaderrow.DistrictId = null;
            objdbmlRCHeaderrow.District = null;
            objdbmlRCHeaderrow.Tehsil = null;
            objdbmlRCHeaderrow.TehsilId = null;
            objdbmlRCHeaderrow.VillageTown = null;
            objdbmlRCHeaderrow.VillageTownId = null;
            objdbmlRCHeaderrow.SurrenderDate = null;
            objucRationCard.rowRationCard = new dbmlRationCardSelfView
            {
            };
            CopyAddessChecked = false;
            CopyAddessChecked2 = false;
            CopyAddessChecked3 = false;
            objucRationCard.objdbmlAddressRow = new dbmlAddress();
            objucMember.rowMemberDetail = new dbmlMemberDetailView();
            objucMember.objdbmlMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
            objucPresentAddress.objdbmlAddressRow = new dbmlAddress();
            objucPermanentAddress.objdbmlAddressRow = new dbmlAddress();
            objucOldAddress.objdbmlAddressRow = new dbmlAddress();
            objucFICInspection.objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
            EnabledControl = true;
            objucPresentAddress.EnabledControl = true;
            objucPermanentAddress.EnabledControl = true;
            objucOldAddress.EnabledControl = true;
            objucMember.IsEnabledEdit = false;
            objucAttachment.EnabledControl = false;
            objucMemberAttachment.EnabledControl = false;
            objreturndbmlRationCard = null;
            objucRationCard.blnIsEdit = true;
            objucPresentAddress.blnIsEdit = true;
            // A persist id of -1 is set on the card, present address and member controls, the same
            // as Add and Edit do before a fresh entry.
            objucRationCard.intPersistId = -1;
            objucPresentAddress.intPersistId = -1;
            objucMember.intPersistId = -1;
            // The office location is written only after the new address row is created above;
            // doing it earlier would have it overwritten.
            objucPresentAddress.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
            objucPresentAddress.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
            objucPresentAddress.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;
            objucPresentAddress.objdbmlAddressRow.DistrictId = SecurityInfoClient.DistrictId;
            objucPresentAddress.objdbmlAddressRow.District = SecurityInfoClient.DistrictEnglish;
            objucPresentAddress.objdbmlAddressRow.DistrictHindi = SecurityInfoClient.DistrictHindi;
            objucPresentAddress.objdbmlAddressRow.TehsilId = SecurityInfoClient.TehsilId;
            objucPresentAddress.objdbmlAddressRow.Tehsil = SecurityInfoClient.TehsilEnglish;
            objucPresentAddress.objdbmlAddressRow.TehsilHindi = SecurityInfoClient.TehsilHindi;
            IsEnabledCopyAddressess = true;
            objucPresentAddress.blnIsSearchedAddress = false;
            // Pre-required data loads only once. The flag is cleared afterwards so later adds skip
            // the load.
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }
        }
        #region oncmdAdd
        private void oncmdAdd(object obj)
        {
            try
            {
                // Without add rights the command does nothing and shows no message.
                if (IsCardRightsForAdd())
                {
                    IsEnableCreateBatch = false;
                    objucMember.ClearMemberPhoto();
                    // The form is cleared before the location defaults are filled in further down,
                    // so those defaults survive the clear.
                    ClearAll();
                    intTabIndex = 0;
                    objdbmlRCHeaderrow.AcknowledgementNo = 0;
                    
                    IsEnablebtnPrintACK = false;
                    IsEnablebtnPrintRC = false;
                    objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                    objucRationCard.VisibilityLookupBtn(true);
                    objucButtonControl.EnableDisableActions("add");
                    if (IsLoadPreData)
                    {
                        LoadPreRequiredData();
                        IsLoadPreData = false;
                    }
                    EnabledControl = true;
                    IsAddHeader = true;
                    IsEditHeader = false;
                    objucRationCard.EnabledControl = true;
                    Visibilitylkpbtn = Visibility.Visible;
                    objucPresentAddress.EnabledControl = true;
                    objucPermanentAddress.EnabledControl = true;
                    objucOldAddress.EnabledControl = true;
                    objucMember.IsEnabledEdit = false;
                    objucAttachment.EnabledControl = false;
                    objucMemberAttachment.EnabledControl = false;
                    objucFICInspection.IsEnabledEdit = false;
                    objucFICInspection.IsEnabledSMSEdit = false;
                    objreturndbmlRationCard = null;

                    objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                    // The application date comes from the server, not the local clock.
                    AppDate = Agent.GetServerDate();
                    Messenger.Default.Send("ADD", "UserViewFocus");
                    // The fresh card process focuses the card control. Every other process focuses
                    // the state lookup instead.
                    if (intBusinessProcessId != CommonHardCodeFunctions.GetFreshRCBPId())
                    {
                        Messenger.Default.Send("lkpState", "UserViewFocus");
                    }
                    else
                    {
                        objucRationCard.Focused();
                    }
                    objucRationCard.IsVisibleMemberPanel = Visibility.Hidden;
                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.blnIsEdit = true;
                    objucRationCard.intPersistId = -1;
                    objucPresentAddress.intPersistId = -1;
                    objucMember.intPersistId = -1;
                    // These lines repeat the office location defaults from
                    // AddSettingForOutSideAndman, because ClearAll above empties the present
                    // address.
                    objucPresentAddress.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
                    objucPresentAddress.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
                    objucPresentAddress.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;
                    objucPresentAddress.objdbmlAddressRow.DistrictId = SecurityInfoClient.DistrictId;
                    objucPresentAddress.objdbmlAddressRow.District = SecurityInfoClient.DistrictEnglish;
                    objucPresentAddress.objdbmlAddressRow.DistrictHindi = SecurityInfoClient.DistrictHindi;
                    objucPresentAddress.objdbmlAddressRow.TehsilId = SecurityInfoClient.TehsilId;
                    objucPresentAddress.objdbmlAddressRow.Tehsil = SecurityInfoClient.TehsilEnglish;
                    objucPresentAddress.objdbmlAddressRow.TehsilHindi = SecurityInfoClient.TehsilHindi;
                    IsEnabledCopyAddressess = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region oncmdEdit
        private void oncmdEdit(object obj)
        {
            int WorkFlowTypeId;
            try
            {

                /*Only for Correction in RC FOR Approval Review Rule*/
                if (intBusinessProcessId == CommonHardCodeFunctions.GetRCCorrectionBPId())
                {
                    objucButtonControl.EnableDisableActionsTemp("edit");
                    EnabledControl = true;
                    objucRationCard.EnabledControl = true;
                    objucRationCard.blnIsEdit = true;
                    objucPresentAddress.EnabledControl = true;
                    objucPermanentAddress.EnabledControl = true;
                    objucOldAddress.EnabledControl = true;
                    objucPresentAddress.blnIsEdit = true;
                }
            
            // Card rights and address rights each unlock only their own controls. With neither
            // right, only the correction branch above has any effect.
            if (IsCardRCRights() || IsCardAddressRights())
            {
                EnabledControlRefNo = true;
                EnabledControl = true;
                Visibilitylkpbtn = Visibility.Visible;
                objucRationCard.blnIsSearchedRC = false;
                    objucPresentAddress.blnIsSearchedAddress = false;
                IsEnablebtnPrintACK = false;
                    IsAddHeader = false;
                IsEditHeader = true;
                objucRationCard.VisibilityLookupBtn(true);
                if (IsCardRCRights())
                {
                    objucRationCard.EnabledControl = true;
                    objucRationCard.blnIsEdit = true;
                }
                if (IsCardAddressRights())
                {
                    objucPresentAddress.EnabledControl = true;
                    objucPermanentAddress.EnabledControl = true;
                    objucOldAddress.EnabledControl = true;
                    objucPresentAddress.blnIsEdit = true;
                    IsEnabledCopyAddressess = true;
                }

                // Inspection rights set the inspect-by control both ways, so it is also turned off
                // again when the right is missing.
                if (IsCardInspectionRights())
                {
                    objucFICInspection.EnabledControlInspectBy = true;
                }
                else
                {
                    objucFICInspection.EnabledControlInspectBy = false;
                }
                objucButtonControl.EnableDisableActions("edit");
                Messenger.Default.Send("ADD", "UserViewFocus");
                objucRationCard.Focused();
                objucRationCard.intPersistId = -1;
                objucPresentAddress.intPersistId = -1;
                objucMember.intPersistId = -1;
                    if (objdbmlWorkFlow != null && objdbmlWorkFlow.Count >0 && objdbmlWorkFlowActivityView!=null && objdbmlWorkFlowActivityView.Count>0)
                    {
                        // Looks up the workflow that owns the first activity row and reads its
                        // type from PropertyId. The two count checks above guard FirstOrDefault on
                        // the activity list; the workflow lookup itself has no such guard, so a
                        // missing match or a null PropertyId throws and lands in the catch below.
                        WorkFlowTypeId = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault().PropertyId.Value;
                        // Only the mark workflow type moves the screen to tab index 4; every other
                        // type leaves the current tab as it is.
                        if (WorkFlowTypeId == CommonHardCodeFunctions.GetMarkWorkFlowTypeId())
                        {
                            intTabIndex = 4;
                        }
                    }
            }
        }
            catch(Exception ex)
        {
            ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
        }
        }
        #endregion
        #region oncmdDelete
        private void oncmdDelete(object obj)
        {
            try
            {
                // The delete call reads AcknowledgementId.Value, so a row without an
                // acknowledgement id throws and goes to the catch.
                if (objucRationCard != null && objucRationCard.rowRationCard != null)
                {
                    if (commonStatic.MessageBoxConfirmation("Do you want to Delete.") == MessageBoxResult.Yes)
                    {
                        isBusy = true;
                        // isBusy is cleared only in the completion handler, which is not set in
                        // this method.
                        AgentFIC.RationCardDelete(intBusinessProcessId, objucRationCard.rowRationCard.AcknowledgementId.Value, new EventHandler<RationCardDeleteCompletedEventArgs>(RationCardDeleteCompleted));
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region oncmdSave
        private void oncmdSave(object obj)
        {
            try
            {
                if (objucRationCard.rowRationCard != null)
                {
                    if (objucPresentAddress.objdbmlAddressRow != null)
                    {
                        // Nothing is built or sent unless CheckValidate passes. The card row and
                        // the present address must also be non-null first.
                        if (CheckValidate())
                        {
                            returndbmlRationCard objreturndbmlRationCard = new returndbmlRationCard();
                            ObservableCollection<dbmlRationCardSelfView> objdbmlRCSelfView = new ObservableCollection<dbmlRationCardSelfView>();
                            ObservableCollection<dbmlAddress> objdbmlAddress = new ObservableCollection<dbmlAddress>();
                            ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityViews = new ObservableCollection<dbmlWorkFlowActivityView>();
                            SetValueRCHeader();
                            SetValueRationCard(CommonHardCodeFunctions.GetOpenStatus());
                            // The card takes its district, tehsil and village ids from the present
                            // address. This must run after SetValueRationCard so these three
                            // values are the last ones written.
                            objucRationCard.rowRationCard.DistrictId = objucPresentAddress.objdbmlAddressRow.DistrictId;
                            objucRationCard.rowRationCard.TehsilId = objucPresentAddress.objdbmlAddressRow.TehsilId;
                            objucRationCard.rowRationCard.VillageTownId = objucPresentAddress.objdbmlAddressRow.VillageTownId;
                            objdbmlRCSelfView.Add(objucRationCard.rowRationCard);
                            // The addresses are added in a fixed order: present, permanent, old.
                            // Any code that reads this list by position depends on that order.
                            objdbmlAddress.Add(objucPresentAddress.objdbmlAddressRow);
                            objdbmlAddress.Add(objucPermanentAddress.objdbmlAddressRow);
                            objdbmlAddress.Add(objucOldAddress.objdbmlAddressRow);
                            objreturndbmlRationCard.objdbmlRationCardSelfView = objdbmlRCSelfView;
                            objreturndbmlRationCard.objdbmlAddress = objdbmlAddress;

                            // The header row is appended to objdbmlRCHeader, which belongs to the
                            // class and is not cleared here, so each save adds another entry to
                            // it.
                            objdbmlRCHeader.Add(objdbmlRCHeaderrow);
                            objreturndbmlRationCard.objdbmlRCHeader = objdbmlRCHeader;
                            if (commonStatic.MessageBoxConfirmation("Do You Want to Save") == MessageBoxResult.Yes)
                            {
                                // IsAddHeader is set by Add and IsEditHeader by Edit. If neither
                                // is set, the confirmation still appears but nothing is sent.
                                if (IsAddHeader)
                                {
                                    isBusy = true;
                                    AgentFIC.RationCardInsert(objreturndbmlRationCard, new EventHandler<RationCardInsertCompletedEventArgs>(RationCardInsertCompleted));
                                }
                                else if (IsEditHeader)
                                {
                                    isBusy = true;
                                    // The correction process is handled apart here, in the same
                                    // way that Edit and Search give it their own path.
                                    if(intBusinessProcessId== CommonHardCodeFunctions.GetRCCorrectionBPId())
                                    {
                                        // In the correction process the edit is sent with an empty
                                        // activity list, so no workflow activity row goes with it.
                                        objreturndbmlRationCard.objdbmlWorkFlowActivityView = new ObservableCollection<dbmlWorkFlowActivityView>();
                                    }
                                    else
                                    {
                                        // This takes the screen's own activity collection, not a
                                        // copy, so the edits to its first row below also change
                                        // what the screen holds.
                                        objdbmlWorkFlowActivityViews = objdbmlWorkFlowActivityView;
                                        // The first activity row is reset before it is sent: its
                                        // activity and audit ids are set to zero, and the current
                                        // office, the edit activity, active flag and current user
                                        // are stamped on it. The shown code edits only the first
                                        // row.
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().WorkFlowActivityId = 0;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().AuditId = 0;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().OfficeId = SecurityInfoClient.OfficeId;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().Active = true;
                                        objdbmlWorkFlowActivityViews.FirstOrDefault().UserId = SecurityInfoClient.UserId;
                                        objreturndbmlRationCard.objdbmlWorkFlowActivityView = objdbmlWorkFlowActivityViews;
                                    }
                                    AgentFIC.RationCardEdit(objreturndbmlRationCard, new EventHandler<RationCardEditCompletedEventArgs>(RationCardEditCompleted));
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion
        #region oncmdSearch
        private void oncmdSearch(object obj)
        {
            try
            {
                  /*Only for Correction in RC FOR Approval Review Rule*/
                  if(intBusinessProcessId== CommonHardCodeFunctions.GetRCCorrectionBPId())
                    {
                    ShowActiveSearchWindow(true);
                    }
                else
                {
                    // The process id must be set before the window opens so the search is filtered
                    // by it.
                    objcwRationCardSearchView.BPId = intBusinessProcessId;
                    ShowHOFSearchWindow(true);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(System.Reflection.Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region CloseCommand
        public ICommand CloseCommand { get; private set; }
        #endregion       
        #region cmdGDLoadHOFSearch
        public RelayCommand<RoutedEventArgs> cmdGDLoadHOFSearch { get; private set; }
        #endregion
        #region cmdMouseDoubleClickHOF
        public ICommand cmdMouseDoubleClickHOF { get; private set; }
        #endregion
        #region cmducSubmitWindow
        public RelayCommand<RoutedEventArgs> cmducSubmitWindow { get; private set; }
        #endregion
        #region cmdSubmitDoc
        public ICommand cmdSubmitDoc { get; private set; }
        #endregion
        #region cmducChangeStatusWindow
        public RelayCommand<RoutedEventArgs> cmducChangeStatusWindow { get; private set; }
        #endregion       
        #region cmdDocStatusChange
        public ICommand cmdDocStatusChange { get; private set; }
        #endregion
    }
}
