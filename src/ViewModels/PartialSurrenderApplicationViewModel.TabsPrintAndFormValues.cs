/*
 * Backs the partial-surrender screen. Tab changes load attachments or tracking data, and the print
 * commands send the loaded card's RationCardId to the report viewer. Before saving, the header and
 * member lists are checked, and the header is copied into the rows that get saved. A found card is
 * loaded into the detail control and member collections, and its workflow state sets the buttons.
 * These members share objreturndbmlRationCardComponent, objucRationCardDetail, rowRCHeader and the
 * member collections. The viewer reference is filled only by the report viewer's load command, so
 * that command must run before any print.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Common;
using Common.CustomControls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Core;
using GalaSoft.MvvmLight.Command;
using Microsoft.Practices.Prism.Regions;

namespace FICModule.ViewModels
{
    public partial class PartialSurrenderApplicationViewModel : VMbase,
      IConfirmNavigationRequest, INavigationAware
    {
        #region Backend Service Proxy Class Declaration


        #endregion Backend Service Proxy Class Declaration

        #region DevAxTabItemChanged

        /// <summary>
        /// When the attachments tab is chosen, loads the documents for the first component row's
        /// RationCardId. When the track tab is chosen, loads tracking for the current AckNo. Each
        /// load runs only when its data exists, so opening a tab before a search does nothing. The
        /// direct cast expects NewSelectedItem to be a DXTabItem.
        /// </summary>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            if (obj != null)
            {
                var item = ((DXTabItem)obj.NewSelectedItem);

                if (item.Name == "dxTabItmAttachments" && objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                {
                    // Attachments are keyed by the business process id together with the first
                    // component row's RationCardId.
                    objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId);
                }

                // A null AckNo makes the lifted comparison false, so the cast below is reached
                // only with a positive value.
                if (item.Name == "dxTabItmTrack" && AckNo > 0 && AckNo != null)
                {
                    objucTrack.LoadData((int)AckNo);
                }
            }
        }

        #endregion DevAxTabItemChanged

        #region EnableDisableRegion

        /// <summary>
        /// Bound to the acknowledgement print button. The setter raises the change notice on every
        /// assignment, even when the value is the same. SetSearchRationCard sets it to true on each
        /// search.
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
        /// Bound to the surrender-certificate print button. SetSearchRationCard first resets it to
        /// false, then turns it on only for a card-instruction workflow in submit status.
        /// </summary>
        public bool IsEnablebtnPrintSurrCertificate
        {
            get
            {
                return _IsEnablebtnPrintSurrCertificate;
            }
            set
            {
                _IsEnablebtnPrintSurrCertificate = value;
                this.RaisePropertyChanged("IsEnablebtnPrintSurrCertificate");
            }
        }
        #endregion EnableDisableRegion

        #region PrintSettingRegion

        /// <summary>
        /// Gets the PrintAcknowledgement.
        /// </summary>
        public ICommand cmdPrintAcknowledgement
        {
            get;
            private set;
        }

        /// <summary>
        /// Prints the acknowledgement report for the card shown in the detail control. Nothing
        /// happens while its RationCardId is 0.
        /// </summary>
        private void oncmdPrintAcknowledgement(object obj)
        {
            try
            {
                int intRationCardId = objucRationCardDetail.rowRCComponentView.RationCardId;
                if (objucRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    // Unlike the other print commands, this report is looked up by both the card
                    // id and the business process id. It relies on objucReportViewerView having
                    // been captured by oncmdReportViewerLoad.
                    objucReportViewerView.ReportSettingGetByHeaderIdBPId("rptFICAcknowledgement", objucRationCardDetail.rowRCComponentView.RationCardId, intBusinessProcessId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a viewer that was never captured, is shown in a message
                // box with the assembly, class and method names and is not rethrown.
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Gets the PrintPreview.
        /// </summary>
        public ICommand cmdPrintPreview
        {
            get;
            private set;
        }

        /// <summary>
        /// Previews the surrender report for the loaded card. This handler is the only one that
        /// checks objucRationCardDetail for null before reading its row.
        /// </summary>
        private void oncmdPrintPreview(object obj)
        {
            try
            {
                if (objucRationCardDetail != null && objucRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICSurrenderRationCard", objucRationCardDetail.rowRCComponentView.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                // Only this print handler clears isBusy before reporting the error.
                isBusy = false;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Gets the MemberSurrenderCertificate.
        /// </summary>
        public ICommand cmdPrintSurrenderCertificate
        {
            get;
            private set;
        }

        /// <summary>
        /// Prints the surrender certificate for the loaded card. Its button is enabled through
        /// IsEnablebtnPrintSurrCertificate.
        /// </summary>
        private void oncmdPrintSurrenderCertificate(object obj)
        {
            try
            {
                int intRationCardId = objucRationCardDetail.rowRCComponentView.RationCardId;
                if (objucRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICSurrenderCertificate", objucRationCardDetail.rowRCComponentView.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Gets the PrintRationCard.
        /// </summary>
        public ICommand cmdPrintRationCard
        {
            get;
            private set;
        }

        /// <summary>
        /// Prints the ration card report, keyed by the same RationCardId as the other print
        /// commands.
        /// </summary>
        private void oncmdPrintRationCard(object obj)
        {
            try
            {
                int intRationCardId = objucRationCardDetail.rowRCComponentView.RationCardId;
                if (objucRationCardDetail.rowRCComponentView.RationCardId != 0)
                {
                    objucReportViewerView.ReportSetting("rptFICPrintRationCard", objucRationCardDetail.rowRCComponentView.RationCardId);
                    objucReportViewerView.ShowHandlerDialog();
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion PrintSettingRegion

        #region cmdRegion
        /// <summary>
        /// Bound to the report viewer's load event. It is the only place where
        /// objucReportViewerView is set.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<RoutedEventArgs> cmdReportViewerLoad
        {
            get;
            private set;
        }

        private void oncmdReportViewerLoad(RoutedEventArgs obj)
        {
            // Only the first load with arguments stores the reference, and later loads keep it.
            // The cast expects OriginalSource to be the ucReportViewerView itself.
            if (obj != null && objucReportViewerView == null)
            {
                //Fill ReportViewer Uc reference
                objucReportViewerView = (ucReportViewerView)obj.OriginalSource;
            }
        }
        #endregion

        #region CheckValidation

        /// <summary>
        /// Adds one line per failed rule to a single message, shows the whole message once, and
        /// returns false if any rule failed. Example: when the state matches GetStateId with
        /// DistrictId 0 and TehsilId null, two lines are added and the method returns false.
        /// </summary>
        private bool CheckValidate()
        {
            bool IsvalSave = true;
            string strCheckValidateMessage = string.Empty;

            // For the configured state, district, tehsil and village are all required. For any
            // other state, only district is required.
            if (rowRCHeader.StateId == Common.CommonHardCodeFunctions.GetStateId())
            {
                if (rowRCHeader.DistrictId == null || rowRCHeader.DistrictId == 0)
                {
                    strCheckValidateMessage += "Ration Card Header -> Select District \n";
                }
                if (rowRCHeader.TehsilId == null || rowRCHeader.TehsilId == 0)
                {
                    strCheckValidateMessage += "Ration Card Header -> Select Tehsil \n";
                }
                if (rowRCHeader.VillageTownId == null || rowRCHeader.VillageTownId == 0)
                {
                   strCheckValidateMessage += "Ration Card Header -> Select Village \n";
                }
            }
            else
            {
                if (rowRCHeader.DistrictId == null || rowRCHeader.DistrictId == 0)
                {
                    strCheckValidateMessage += "Ration Card Header -> Select District \n";
                }
            }

            // A missing OptionMCId adds only this message: a null value makes the lifted
            // comparison below false, so the type-specific checks are skipped.
            if (rowRCHeader.OptionMCId == null || rowRCHeader.OptionMCId == 0)
            {
                strCheckValidateMessage += "Ration Card Header -> Select Surrender Type \n";
            }

            if (rowRCHeader.OptionMCId > 0 && rowRCHeader.OptionMCId != null)
            {
                // For the partial-with-HOF type, the remaining main-member list is checked for the
                // HOF self relation, the HOF age and the husband count.
                if (rowRCHeader.OptionMCId == Common.CommonHardCodeFunctions.GetSurrenderPartialWithHOFTypeId())
                {
                    int intHOFSelfCount = 0;
                    if (objdbmlMainMemberDetail != null && objdbmlMainMemberDetail.Count > 0)
                    {
                        // Example: two remaining main members with the HOF self relation give a
                        // count of 2 and add the message. A count of 0 or 1 passes.
                        intHOFSelfCount = Convert.ToInt32(objdbmlMainMemberDetail.Where(itm => itm.RelationHOFMCId == Common.CommonHardCodeFunctions.GetRelationTypeHOFSelfId()).Count());
                        if (intHOFSelfCount > 1)
                        {
                            strCheckValidateMessage += "HOF More than One Not Allowed! \n ";
                        }
                    }

                    int intHOFAge = 0;
                    // Counts HOF-self members whose Age is below GetHOFAge(). A single such member
                    // is enough to add the message.
                    intHOFAge = Convert.ToInt32(objdbmlMainMemberDetail.Where(itm => (itm.RelationHOFMCId == Common.CommonHardCodeFunctions.GetRelationTypeHOFSelfId()) && (itm.Age < Common.CommonHardCodeFunctions.GetHOFAge())).Count());
                    if (intHOFAge > 0)
                    {
                        strCheckValidateMessage += "Age of HOF Should Not be Less Than 18! \n";
                    }

                    int intHOFHusbandCount = 0;
                    // More than one member with the HOF husband relation is rejected. One or none
                    // passes.
                    intHOFHusbandCount = Convert.ToInt32(objdbmlMainMemberDetail.Where(itm => (itm.RelationHOFMCId == Common.CommonHardCodeFunctions.GetRelationTypeHOFHusbandId())).Count());
                    if (intHOFHusbandCount > 1)
                    {
                        strCheckValidateMessage += "Husband More than One Not Allowed! \n ";
                    }
                }
                else if (rowRCHeader.OptionMCId == Common.CommonHardCodeFunctions.GetSurrenderPartialTypeId())
                {
                    // Partial surrender needs at least one member on the surrender side, whether
                    // that list is null or empty.
                    if (objdbmlSurrenderMemberDetail == null || objdbmlSurrenderMemberDetail.Count == 0)
                    {
                        strCheckValidateMessage += "At least one Member Transferred in Partial Surrender! \n ";
                    }
                }
                else if (rowRCHeader.OptionMCId == Common.CommonHardCodeFunctions.GetSurrenderCompleteTypeId())
                {
                    // Complete surrender requires the main list to be empty, meaning every member
                    // has been moved to the surrender side.
                    if (objdbmlMainMemberDetail != null && objdbmlMainMemberDetail.Count > 0)
                    {
                        strCheckValidateMessage += "All Member Transferred in Complete Surrender! \n ";
                    }
                }
            }

            // An empty message means every rule passed, and IsvalSave stays true.
            if (strCheckValidateMessage != null && strCheckValidateMessage != "")
            {
                IsvalSave = false;
                commonStatic.MessageBoxInformation(strCheckValidateMessage);
            }

            return IsvalSave;
        }

        #endregion CheckValidation

        #region ClearAllMethod
        /// <summary>
        /// Resets the application date, acknowledgement number, the detail control's rows, the
        /// member collections, attachments and tracking. The collections are replaced with new
        /// instances, so code still holding an old reference will not see later changes. Errors are
        /// shown in a message box, not thrown.
        /// </summary>
        private void ClearAll()
        {
            try
            {
                AppDate = null;
                AckNo = null;
                objucRationCardDetail.rowRationCard = new dbmlRationCardSelfView();
                objucRationCardDetail.rowRCHeader = new dbmlRCHeader();
                objucRationCardDetail.rowRCComponentView = new dbmlRationCardComponentView();
                objucRationCardDetail.listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
                objdbmlMainMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                objdbmlSurrenderMemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                rowRCHeader = new dbmlRCHeader();
  
                objucAttachment.ClearDocuments();
                objucTrack.DSQueryTrack = null;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }
        #endregion ClearAllMethod

        #region RuleRegion

        /// <summary>
        /// LoadPreRequiredData
        /// </summary>
        private void LoadPreRequiredData()
        {
            //FillComboBox
            objucRationCardDetail.LoadData();
            // DSClient is assigned before the district and state refreshes and the property load.
            DSClient = Agent.GetDataServiceClient();
            RefreshDistrict();
            RefreshState();
            // The surrender types come back through PropertiesGetByPropertyTypeIdCompleted, so
            // that list may still be empty when this method returns.
            Agent.PropertiesGetByPropertyTypeId(CommonHardCodeFunctions.GetSurrenderTypePropertiesTypeId(), PropertiesGetByPropertyTypeIdCompleted);
        }

        /// <summary>
        /// SetValueRationCard
        /// </summary>
        private void SetValueRationCard(int intStatusPropertyId)
        {
            // For a new header, fills the creation fields. The card starts with id 0 and SetRCId 1
            // and is linked to the searched card's RationCardId. The status, office and update
            // fields below are set both for a new card and for an update.
            if (IsAddHeader)
            {
                objucRationCardDetail.rowRationCard.RationCardId = 0;
                objucRationCardDetail.rowRationCard.SetRCId = 1;
                objucRationCardDetail.rowRationCard.BPId = intBusinessProcessId;
                // Requires the searched component list to have at least one row, because
                // FirstOrDefault's result is dereferenced directly.
                objucRationCardDetail.rowRationCard.LinkId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                objucRationCardDetail.rowRationCard.SurrenderFrom = "Update";

                objucRationCardDetail.rowRationCard.CreateId = SecurityInfoClient.UserId;
                objucRationCardDetail.rowRationCard.CreateDate = DateTime.Now;
                // The source card's SmartCardNo is carried over for every surrender type except
                // complete surrender.
                if (rowRCHeader.OptionMCId != Common.CommonHardCodeFunctions.GetSurrenderCompleteTypeId())
                {
                    objucRationCardDetail.rowRationCard.SmartCardNo = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().SmartCardNo;
                }
            }

            // The status id comes from the caller and is applied for both add and update.
            objucRationCardDetail.rowRationCard.StatusPropertyId = intStatusPropertyId;

            objucRationCardDetail.rowRationCard.OfficeId = SecurityInfoClient.OfficeId;

            objucRationCardDetail.rowRationCard.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetail.rowRationCard.UpdateDate = DateTime.Now;
        }

        /// <summary>
        /// SetValueRCHeader
        /// </summary>
        private void SetValueRCHeader()
        {
            // A new collection is created on each call, so it always holds exactly one header: the
            // detail control's row filled below.
            objdbmlRCHeader = new ObservableCollection<dbmlRCHeader>();

            if (IsAddHeader)
            {
                // A new header starts with AcknowledgementNo 0 and Set1RCId 0.
                objucRationCardDetail.rowRCHeader.AcknowledgementNo = 0;
                objucRationCardDetail.rowRCHeader.BPId = intBusinessProcessId;
                objucRationCardDetail.rowRCHeader.OfficeId = SecurityInfoClient.OfficeId;
                objucRationCardDetail.rowRCHeader.Set1RCId = 0;

                objucRationCardDetail.rowRCHeader.CreateId = SecurityInfoClient.UserId;
                objucRationCardDetail.rowRCHeader.CreateDate = DateTime.Now;
            }


            objucRationCardDetail.rowRCHeader.UpdateId = SecurityInfoClient.UserId;
            objucRationCardDetail.rowRCHeader.UpdateDate = DateTime.Now;

            objucRationCardDetail.rowRCHeader.StateId = rowRCHeader.StateId;
            objucRationCardDetail.rowRCHeader.DistrictId = rowRCHeader.DistrictId;

            // A null TehsilId or VillageTownId is stored as 0. Example: a card outside the
            // configured state passes validation with only a district, so its tehsil and village
            // are saved as 0. DistrictId is copied without this conversion.
            if (rowRCHeader.TehsilId == null)
            {
                objucRationCardDetail.rowRCHeader.TehsilId = 0;
            }
            else
            {
                objucRationCardDetail.rowRCHeader.TehsilId = rowRCHeader.TehsilId;
            }
            if (rowRCHeader.VillageTownId == null)
            {
                objucRationCardDetail.rowRCHeader.VillageTownId = 0;
            }
            else
            {
                objucRationCardDetail.rowRCHeader.VillageTownId = rowRCHeader.VillageTownId;
            }

            // The display names are copied alongside the ids, so both reach the saved header.
            objucRationCardDetail.rowRCHeader.District = rowRCHeader.District;

            objucRationCardDetail.rowRCHeader.Tehsil = rowRCHeader.Tehsil;

            objucRationCardDetail.rowRCHeader.VillageTown = rowRCHeader.VillageTown;

            objucRationCardDetail.rowRCHeader.OptionMCId = rowRCHeader.OptionMCId;

            objucRationCardDetail.rowRCHeader.Remark = rowRCHeader.Remark;

            // The collection holds the detail control's row itself, so later edits to that row
            // show up in objdbmlRCHeader.
            objdbmlRCHeader.Add(objucRationCardDetail.rowRCHeader);
        }
        /// <summary>
        /// SetActiveRationCard
        /// </summary>
        private void SetActiveRationCard()
        {
            // Prepares a new application from the searched card. It copies the first component row
            // and the members into the detail control, the main list and its global copy, then
            // loads attachments. AppDate is set to the server date and AckNo to 0. Unlike
            // SetSearchRationCard, it does not copy the header, surrender members or workflow.
            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                int intDocumentId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                // CopyObject fills the existing row rather than replacing it, so bindings to that
                // row object stay attached.
                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetail.rowRCComponentView);
                objucRationCardDetail.rowRCComponentView = objucRationCardDetail.rowRCComponentView;

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetail.listMemberDetailView);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlMainMemberDetail);
                // The global list is copied from objdbmlMainMemberDetail, so the line above must
                // run first or the global copy would come out empty or stale.
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlMainMemberDetail, objGlobaldbmlMainMemberDetail);

                objucAttachment.DocId = intDocumentId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocumentId);

                AppDate = Agent.GetServerDate();
                AckNo = 0;
                objucTrack.DSQueryTrack = null;   
            }
        }

        /// <summary>
        /// SetSearchRationCard
        /// </summary>
        private void SetSearchRationCard()
        {
            // Order matters here. ClearAll empties the state first, then the print buttons and
            // controls are reset. LoadPreRequiredData runs only on the first search, because
            // IsLoadPreData is cleared afterwards.
            ClearAll();
            IsEnablebtnPrintACK = true;
            IsEnablebtnPrintSurrCertificate = false;
            DisableControl();
            if (IsLoadPreData)
            {
                LoadPreRequiredData();
                IsLoadPreData = false;
            }

            if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView != null && objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
            {
                int intDocumentId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;
                GeneralColl<dbmlRationCardComponentView>.CopyObject(objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault(), objucRationCardDetail.rowRCComponentView);
                objucRationCardDetail.rowRCComponentView = objucRationCardDetail.rowRCComponentView;

                GeneralColl<dbmlRCHeader>.CopyObject(objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault(), objucRationCardDetail.rowRCHeader);
                objucRationCardDetail.rowRCHeader = objucRationCardDetail.rowRCHeader;
                // rowRCHeader is pointed at the same header object the detail control holds, so
                // validation and SetValueRCHeader read the values loaded here.
                rowRCHeader = objucRationCardDetail.rowRCHeader;

                // The configured state shows one set of location controls, and every other state
                // shows the other set.
                if (rowRCHeader.StateId == Common.CommonHardCodeFunctions.GetStateId())
                {
                    IsvisibleOutsideAndman = Visibility.Collapsed;
                    IsvisibleAndman = Visibility.Visible;
                }
                else
                {
                    IsvisibleOutsideAndman = Visibility.Visible;
                    IsvisibleAndman = Visibility.Collapsed;
                }

                // Location lists are refreshed in cascade: state, district, tehsil, then village.
                // Each step runs only when the parent id is positive, so a card with TehsilId 0
                // gets no village list.
                if (rowRCHeader != null && rowRCHeader.StateId > 0)
                {
                    RefreshDistrictByStateId(Convert.ToInt32(rowRCHeader.StateId));
                }

                if (rowRCHeader != null && rowRCHeader.DistrictId > 0)
                {
                    RefreshTehsilByDistrictId(Convert.ToInt32(rowRCHeader.DistrictId));
                }

                if (rowRCHeader != null && rowRCHeader.TehsilId > 0)
                {
                    RefreshVillageByTehsilId(Convert.ToInt32(rowRCHeader.TehsilId));
                }

                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objucRationCardDetail.listMemberDetailView);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlMainMemberDetail);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlMainMemberDetail, objGlobaldbmlMainMemberDetail);
                // Surrender members come from the transfer list, and the global surrender copy is
                // taken from the list just filled.
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlTransferMemberDetailView, objdbmlSurrenderMemberDetail);
                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlSurrenderMemberDetail, objGlobaldbmlSurrenderMemberDetail);

                objucAttachment.DocId = intDocumentId;
                objucAttachment.GetDocumentsByBPIdDocId(intBusinessProcessId, intDocumentId);

                objdbmlWorkFlowActivityView = objreturndbmlRationCardComponent.objdbmlWorkFlowActivityView;
                // Configures the workflow control from the first activity row. The searched card
                // is expected to have at least one activity.
                objucWorkFlow.SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intDocumentId, objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId, objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId, objdbmlWorkFlowActivityView.FirstOrDefault().UserId);

                objucTrack.DSQueryTrack = null;
                AppDate = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().ApplicationDate;
                AckNo = objreturndbmlRationCardComponent.objdbmlRCHeader.FirstOrDefault().AcknowledgementNo;

                // Finds the workflow definition in objdbmlWorkFlow whose WorkFlowId matches the
                // current activity. Its PropertyId is used just below.
                var dbmlWorkFlow = objdbmlWorkFlow.Where(itm => itm.WorkFlowId == objdbmlWorkFlowActivityView.FirstOrDefault().WorkFlowId).FirstOrDefault();

                // The surrender certificate can be printed only when the workflow is the
                // card-instruction type and the activity is in submit status.
                if (dbmlWorkFlow.PropertyId == Common.CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId() && objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetSubmitStatus())
                {
                    IsEnablebtnPrintSurrCertificate = true;
                }

                // Chooses the button set. For the current user: open status gives "Acceptsearch"
                // and, with the matching rights, member editing and attachment editing; hold gives
                // "holdchangestatus"; any other status gives "submitsearch". An unassigned
                // activity (UserId 0) gives "Pendingsearch", and another user's activity gives
                // "Othersearch".
                if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == SecurityInfoClient.UserId)
                {
                    if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetOpenStatus())
                    {
                        if (IsCardMemberSurrenderAfterSearchRights())
                        {
                            IsEditSurrenderMember = true;
                        }

                        if (IsCardAttachmentRights())
                        {
                            objucAttachment.EnabledControl = true;
                        }
                        objucButtonControl.EnableDisableActions("Acceptsearch");
                    }
                    else if (objdbmlWorkFlowActivityView.FirstOrDefault().StatusPropertyId == Common.CommonHardCodeFunctions.GetHoldStatus())
                    {
                        objucButtonControl.EnableDisableActions("holdchangestatus");
                    }
                    else
                    {
                        objucButtonControl.EnableDisableActions("submitsearch");
                    }

                }
                else if (objdbmlWorkFlowActivityView.FirstOrDefault().UserId == 0)
                {
                    objucButtonControl.EnableDisableActions("Pendingsearch");
                }
                else
                {
                    objucButtonControl.EnableDisableActions("Othersearch");
                }
            }
        }
        #endregion RuleRegion
    }
}
