/*
 * Moves family members between two ration card grids and saves those moves, and also stores the
 * user controls of the split view model. Each cmduc handler keeps a reference to the first control
 * passed to it and seeds that control with the view model's shared state: intBusinessProcessId,
 * strSMSTitle and the workflow lookup. Double-clicking a row in the first card's grid moves that
 * member into objdbmlCard2MemberDetail, and double-clicking a row in the second card's grid moves
 * it back. In IsAddHeader mode the move changes only the in-memory collections. In IsEditHeader
 * mode a copy of the member is saved through objBAL on a BackgroundWorker. Both double-click
 * handlers depend on the address, ration card and member controls having been stored first,
 * because they use those fields directly.
 */
#region Using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using FICModule.Views;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using FICModule.ChildWindow;
using GalaSoft.MvvmLight.Command;
using Loding;
using Common.ServiceAgent.MasterWCFAgent;
using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using Microsoft.Practices.Prism.Regions;
using System.Net.NetworkInformation;
#endregion
namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region Commands

        /// <summary>
        /// Copies every field of the permanent address row into the old address row while keeping
        /// the old row's own identity. The copy only happens when a command parameter is supplied.
        /// Any exception here is swallowed, so the user gets no message if it fails.
        /// </summary>
        private void oncmdCheckedPermanenetToPrevious3(object obj)
        {

            try
            {
                if (obj != null)
                {
                    // The old row's AddressId and AddressTypePropId are saved before the copy
                    // because CopyObject overwrites them with the permanent row's values.
                    int opAddressId = objucOldAddress2.objdbmlAddressRow.AddressId;
                    int opAddressTypePropId = objucOldAddress2.objdbmlAddressRow.AddressTypePropId;

                    GeneralColl<dbmlAddress>.CopyObject(objucPermanentAddress2.objdbmlAddressRow, objucOldAddress2.objdbmlAddressRow);

                    // Puts back the saved identity after the copy. For example, if the old row had
                    // AddressId 15 and type 3, it keeps 15 and 3 and takes every other field from
                    // the permanent address.
                    objucOldAddress2.objdbmlAddressRow.AddressId = opAddressId;
                    objucOldAddress2.objdbmlAddressRow.AddressTypePropId = opAddressTypePropId;
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// The view binds to this command to pass in the permanent address control of the second
        /// card. The backing field is assigned privately, so only this class can replace the
        /// command.
        /// </summary>
        public RelayCommand<object> cmducPermanentAddress2
        {
            get { return _cmducPermanentAddress2; }
            private set { _cmducPermanentAddress2 = value; }
        }

        private void oncmducPermanentAddress2(object obj)
        {
            // The null check on objucPermanentAddress2 means the first control passed in is kept
            // and any later one is ignored. The address copy and the member-move code both use
            // this stored reference.
            if (obj != null && objucPermanentAddress2 == null)
            {
                objucPermanentAddress2 = (ucPermanentAddress)obj;
            }
        }

        public RelayCommand<object> cmducOldAddress2
        {
            get { return _cmducOldAddress2; }
            private set { _cmducOldAddress2 = value; }
        }

        private void oncmducOldAddress2(object obj)
        {
            // Stores the control that holds the second card's old address. It is the target of the
            // permanent-to-old copy and of the present-address copy made when a new head of family
            // is chosen.
            if (obj != null && objucOldAddress2 == null)
            {
                objucOldAddress2 = (ucPermanentAddress)obj;
            }
        }

        /*ucAttachment Commands*/
        public RelayCommand<object> cmducAttachment2
        {
            get { return _cmducAttachment2; }
            private set { _cmducAttachment2 = value; }
        }

        /// <summary>
        /// ucAttachment 
        /// </summary>
        /// <param name="obj"></param>
        private void oncmducAttachment2(object obj)
        {
            // Handles only the first attachment control passed in. The control gets the current
            // business process id before its documents are loaded, so the load and BpId refer to
            // the same process.
            if (obj != null && objucAttachment2 == null)
            {
                objucAttachment2 = (ucAttachment)obj;
                objucAttachment2.BpId = intBusinessProcessId;
                objucAttachment2.LoadDocuments(intBusinessProcessId);
            }
        }

        /// <summary>
        /// ucFICInspection
        /// </summary>
        public RelayCommand<object> cmducFICInspection2
        {
            get { return _cmducFICInspection2; }
            private set { _cmducFICInspection2 = value; }
        }

        /// <summary>
        /// ucFICInspection 
        /// </summary>
        /// <param name="obj"></param>
        private void oncmducFICInspection2(object obj)
        {
            // Passes the view model's strSMSTitle to the inspection control once, when the control
            // is first stored.
            if (obj != null && objucFICInspection2 == null)
            {
                objucFICInspection2 = (ucFICInspection)obj;
                objucFICInspection2.strSMSTitle = strSMSTitle;
            }
        }

        /// <summary>
        /// ucMemberAttachment
        /// </summary>
        public RelayCommand<object> cmducMemberAttachment
        {
            get { return _cmducMemberAttachment; }
            private set { _cmducMemberAttachment = value; }
        }

        /// <summary>
        /// ucMemberAttachment 
        /// </summary>
        /// <param name="obj"></param>
        private void oncmducMemberAttachment(object obj)
        {
            // Keeps the first member attachment control passed in. No other setup is done on it
            // here.
            if (obj != null && objucMemberAttachment == null)
            {
                objucMemberAttachment = (ucMemberAttachment)obj;
            }
        }

        /// <summary>
        /// ucTrack
        /// </summary>
        public RelayCommand<object> cmducTrack
        {
            get { return _cmducTrack; }
            private set { _cmducTrack = value; }
        }

        /// <summary>
        /// ucTrack 
        /// </summary>
        /// <param name="obj"></param>
        private void oncmducTrack(object obj)
        {
            // When the track control is first stored, the workflow for the current business
            // process is requested through Agent. The result comes back through
            // WorkFlowGetByBPIdCompleted rather than being returned here.
            if (obj != null && objucTrack == null)
            {
                objucTrack = (ucTrack)obj;
                Agent.WorkFlowGetByBPId(intBusinessProcessId, WorkFlowGetByBPIdCompleted);
            }
        }

        /// <summary>
        /// Double-click command for the first card's member grid. It is exposed as ICommand, and
        /// its handler takes the raw MouseButtonEventArgs from the grid.
        /// </summary>
        public ICommand cmdMouseDoubleClickMainMember
        {
            get { return _cmdMouseDoubleClickMainMember; }
            private set { _cmdMouseDoubleClickMainMember = value; }
        }

        /// <summary>
        /// Moves the double-clicked member from the first card (objdbmlCard1MemberDetail) to the
        /// second card (objdbmlCard2MemberDetail). A head-of-family member is refused. In add mode
        /// the move is local, and if the second card is still empty the moved member can become its
        /// head. In edit mode the move is saved to the server instead. Whatever the outcome, the
        /// active RC search window is hidden at the end.
        /// </summary>
        private void oncmdMouseDoubleClickMainMember(MouseButtonEventArgs obj)
        {
            try
            {
                if (obj != null)
                {
                    /*
                     * Method Use To Swipe Member From RC1 To RC2
                     * Take Value From Double Click On Grid Row
                     * 
                     * Conditions
                     * If Member Is Head Member Then Show Error
                     * if Member Is Any Other Then Do Something
                     */

                    var e = obj as MouseButtonEventArgs;
                    // The event source is expected to be a TableView. Any other source gives null,
                    // and the resulting exception is reported by the catch below.
                    TableView view = e.Source as TableView;
                    // GetRowHandleByMouseEventArgs returns InvalidRowHandle when the click is not
                    // on a row, for example on a header. In that case nothing is moved.
                    int rowHandle = view.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != GridControl.InvalidRowHandle)
                    {
                        // DevExpress gives group rows negative handles, so this check lets only
                        // data rows through. The member is read from the focused row, not from the
                        // clicked handle.
                        if (view.FocusedRowHandle >= 0)
                        {
                            dbmlMemberDetailView objdbmlMemberDetailViewTemp = view.FocusedRow as dbmlMemberDetailView;

                            // These three search flags are raised on the second card's controls
                            // while members and addresses are changed. Only the card and
                            // present-address flags are lowered again at the end of this method.
                            objucRationCard2.blnIsSearchedRC = true;
                            objucMember2.blnIsSearchedMember = true;
                            objucPresentAddress2.blnIsSearchedAddress = true;

                            if (objdbmlMemberDetailViewTemp != null)
                            {
                                // When the first card has no members loaded, nothing is moved and
                                // no message is shown.
                                if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                                {
                                    //Check if Member if HOF or Self
                                    if (objdbmlMemberDetailViewTemp.RelationHOFMCId != CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                    {
                                        if (IsAddHeader)
                                        {
                                            // If the second card has no members yet, the first
                                            // member moved into it can become its head of family,
                                            // but only if the user confirms. If the user declines,
                                            // nothing moves.
                                            if (objdbmlCard2MemberDetail.Count == 0)
                                            {
                                                if (commonStatic.MessageBoxConfirmation("Do You Want to Consider Head of Family to this Member?") == MessageBoxResult.Yes)
                                                {
                                                    // Takes a snapshot of the first card's row so that
                                                    // its district, tehsil, religion, caste and category
                                                    // can be copied into the new card without aliasing
                                                    // the source row.
                                                    dbmlRationCardSelfView objOldRC = new dbmlRationCardSelfView();
                                                    GeneralColl<dbmlRationCardSelfView>.CopyObject(objucRationCardDetail.rowRationCard, objOldRC);

                                                    // The new card row is given RationCardId -2 and the
                                                    // APL FIC type. Its applicant name in both languages
                                                    // comes from the member being moved.
                                                    objucRationCard2.rowRationCard.RationCardId = -2;
                                                    objucRationCard2.rowRationCard.RCTypeMCId = CommonHardCodeFunctions.GetFICTypeAPLId();
                                                    objucRationCard2.rowRationCard.ApplicantNameHindi = objdbmlMemberDetailViewTemp.NameHindi;
                                                    objucRationCard2.rowRationCard.ApplicantName = objdbmlMemberDetailViewTemp.NameEnglish;
                                                    objucRationCard2.rowRationCard.DistrictId = objOldRC.DistrictId;
                                                    objucRationCard2.rowRationCard.TehsilId = objOldRC.TehsilId;
                                                    objucRationCard2.rowRationCard.ReligionMCId = objOldRC.ReligionMCId;
                                                    objucRationCard2.rowRationCard.CastMCId = objOldRC.CastMCId;
                                                    objucRationCard2.rowRationCard.CategoryMCId = objOldRC.CategoryMCId;

                                                    objucRationCard2.rowRationCard.CastMCId = objOldRC.CastMCId;
                                                    objucRationCard2.rowRationCard.CategoryMCId = objOldRC.CategoryMCId;
                                                    objucRationCard2.rowRationCard.ReligionMCId = objOldRC.ReligionMCId;

                                                    // Removes the matching member from the first card's
                                                    // collection by MemberId. The same object is then
                                                    // changed and added to the second card.
                                                    objdbmlCard1MemberDetail.Remove(objdbmlCard1MemberDetail.Where(sr => sr.MemberId == objdbmlMemberDetailViewTemp.MemberId).ToList().FirstOrDefault());
                                                    objdbmlMemberDetailViewTemp.RationCardId = -2;
                                                    // The serial number is one more than the largest
                                                    // SrNo already on the second card, or 1 if that card
                                                    // is empty. For example, existing numbers 1, 2 and 3
                                                    // give 4. Convert.ToInt32 is applied to each SrNo
                                                    // before taking the maximum.
                                                    int Sr = 0;

                                                    if (objdbmlCard2MemberDetail != null && objdbmlCard2MemberDetail.Count > 0)
                                                    {
                                                        Sr = objdbmlCard2MemberDetail.Max(srno => Convert.ToInt32(srno.SrNo));
                                                    }

                                                    objdbmlMemberDetailViewTemp.SrNo = Sr + 1;
                                                    objdbmlMemberDetailViewTemp.RationCardId = -2;
                                                    // Because this member heads the new card, its
                                                    // relation is changed to the HOF/Self id and its
                                                    // displayed relation text to "Self".
                                                    objdbmlMemberDetailViewTemp.RelationHOFMCId = CommonHardCodeFunctions.GetRelationTypeHOFSelfId();
                                                    objdbmlMemberDetailViewTemp.ZZRelation = "Self";

                                                    objdbmlCard2MemberDetail.Add(objdbmlMemberDetailViewTemp);

                                                    // Both collections are replaced by the result of
                                                    // ReSerializeMembersSrNo, because the first card has
                                                    // just lost a member and the second has gained one.
                                                    objdbmlCard1MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard1MemberDetail);
                                                    objdbmlCard2MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard2MemberDetail);
                                                    // The second card's member list is copied into the
                                                    // member control's own collection, which is what
                                                    // that control shows.
                                                    GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlCard2MemberDetail, objucMember2.objdbmlMemberDetail);

                                                    // When the loaded card has addresses, its permanent
                                                    // address is copied into the new card's permanent
                                                    // control. Its present address goes into the old
                                                    // address control, not the present one.
                                                    if (objreturndbmlRationCard.objdbmlAddress != null && objreturndbmlRationCard.objdbmlAddress.Count > 0)
                                                    {
                                                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPermanentAddressTypeId()), objucPermanentAddress2.objdbmlAddressRow);
                                                        // Reassigns the row to itself, so objdbmlAddressRow
                                                        // is set again after its contents were changed in
                                                        // place by CopyObject.
                                                        objucPermanentAddress2.objdbmlAddressRow = objucPermanentAddress2.objdbmlAddressRow;

                                                        GeneralColl<dbmlAddress>.CopyObject(objreturndbmlRationCard.objdbmlAddress.FirstOrDefault(itm => itm.AddressTypePropId == CommonHardCodeFunctions.GetPresentAddressTypeId()), objucOldAddress2.objdbmlAddressRow);
                                                        objucOldAddress2.objdbmlAddressRow = objucOldAddress2.objdbmlAddressRow;
                                                    }

                                                    // Switches the button control to its "add" action
                                                    // state, because the second card is now a new card
                                                    // being created.
                                                    objucButtonControl.EnableDisableActions("add");

                                                    // The new card's present address starts in the
                                                    // logged-in user's state, district and tehsil. The
                                                    // street-level fields below are cleared so the user
                                                    // must enter them.
                                                    objucPresentAddress2.objdbmlAddressRow.StateId = SecurityInfoClient.StateId;
                                                    objucPresentAddress2.objdbmlAddressRow.StateHindi = SecurityInfoClient.StateHindi;
                                                    objucPresentAddress2.objdbmlAddressRow.State = SecurityInfoClient.StateEnglish;
                                                    objucPresentAddress2.objdbmlAddressRow.DistrictId = SecurityInfoClient.DistrictId;
                                                    objucPresentAddress2.objdbmlAddressRow.District = SecurityInfoClient.DistrictEnglish;
                                                    objucPresentAddress2.objdbmlAddressRow.DistrictHindi = SecurityInfoClient.DistrictHindi;
                                                    objucPresentAddress2.objdbmlAddressRow.TehsilId = SecurityInfoClient.TehsilId;
                                                    objucPresentAddress2.objdbmlAddressRow.Tehsil = SecurityInfoClient.TehsilEnglish;
                                                    objucPresentAddress2.objdbmlAddressRow.TehsilHindi = SecurityInfoClient.TehsilHindi;
                                                    objucPresentAddress2.objdbmlAddressRow.Locality = null;
                                                    objucPresentAddress2.objdbmlAddressRow.LocalityHindi = null;
                                                    objucPresentAddress2.objdbmlAddressRow.HouseNo = null;
                                                    objucPresentAddress2.objdbmlAddressRow.HouseNoHindi = null;
                                                    objucPresentAddress2.objdbmlAddressRow.WardNo = null;
                                                    objucPresentAddress2.objdbmlAddressRow.Pincode = null;

                                                    // Sets the present address row again after its
                                                    // fields were edited, in the same way as the
                                                    // permanent and old address rows above.
                                                    objucPresentAddress2.objdbmlAddressRow = objucPresentAddress2.objdbmlAddressRow;

                                                    // Makes the new card, its three address controls and
                                                    // the copy-address option editable, including the
                                                    // card lookup button.
                                                    objucRationCard2.EnabledControl = true;
                                                    objucRationCard2.VisibilityLookupBtn(true);
                                                    objucPresentAddress2.EnabledControl = true;
                                                    objucPermanentAddress2.EnabledControl = true;
                                                    objucOldAddress2.EnabledControl = true;
                                                    IsEnabledCopyAddressess2 = true;
                                                }
                                            }
                                            else
                                            {
                                                    // The second card already has members, so this
                                                    // member is moved with no prompt. Its existing
                                                    // relation to the head of family is kept.
                                                    objdbmlCard1MemberDetail.Remove(
                                                        objdbmlCard1MemberDetail
                                                           .FirstOrDefault(member => member.MemberId == objdbmlMemberDetailViewTemp.MemberId)
                                                    );
                                                // Marks the moved member with the same RationCardId
                                                // value, -2, that the new card row was given above.
                                                objdbmlMemberDetailViewTemp.RationCardId = -2;
                                                int Sr = 0;

                                                if (objdbmlCard2MemberDetail != null && objdbmlCard2MemberDetail.Count > 0)
                                                {
                                                    Sr = objdbmlCard2MemberDetail.Max(srno => Convert.ToInt32(srno.SrNo));
                                                }

                                                objdbmlMemberDetailViewTemp.SrNo = Sr + 1;

                                                // The member is added to the second card after its
                                                // SrNo is set. Both collections are then
                                                // re-serialized and the member control refreshed,
                                                // just as in the head-of-family path.
                                                objdbmlCard2MemberDetail.Add(objdbmlMemberDetailViewTemp);

                                                objdbmlCard2MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard2MemberDetail);
                                                objdbmlCard1MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard1MemberDetail);
                                                GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlCard2MemberDetail, objucMember2.objdbmlMemberDetail);
                                            }
                                        }
                                        else if(IsEditHeader)
                                        {
                                            // In edit mode only a member still in the first card's
                                            // local collection can be split. Otherwise the "New
                                            // Added Members Can Not be Split" message is shown.
                                            if (objdbmlCard1MemberDetail.Where(member => member.MemberId == objdbmlMemberDetailViewTemp.MemberId).ToList().Count > 0)
                                            {
                                                // A copy is edited and saved so that the member row
                                                // shown in the grid is left unchanged. In this mode
                                                // neither local collection is changed.
                                                dbmlMemberDetailView objMemberDetailTemp = new dbmlMemberDetailView();
                                                GeneralColl<dbmlMemberDetailView>.CopyObject(objdbmlMemberDetailViewTemp,objMemberDetailTemp);

                                              // The saved member is pointed at the RationCardId of
                                              // the first row in objreturndbmlRationCard's self
                                              // view. If that list is empty, the null result
                                              // throws and the outer catch reports it.
                                              objMemberDetailTemp.RationCardId = objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId; ;

                                                // The SrNo is set to one more than the current
                                                // maximum on the second card, as in add mode, but it
                                                // is only written to the copy being saved.
                                                int Sr = 0;

                                                if (objdbmlCard2MemberDetail!=null && objdbmlCard2MemberDetail.Count>0)
                                                {
                                                    Sr = objdbmlCard2MemberDetail.Max(srno => Convert.ToInt32(srno.SrNo));
                                                }

                                                objMemberDetailTemp.SrNo = Sr + 1;

                                                // The copy is stamped with the current user's id and
                                                // today's date, with no time part, before it is
                                                // saved.
                                                objMemberDetailTemp.UpdateId = SecurityInfoClient.UserId;
                                                objMemberDetailTemp.UpdateDate = DateTime.Now.Date;

                                                returndbmlMemberDetail objreturndbmlMemberDetailTemp = new returndbmlMemberDetail();

                                                // isBusy is set before the worker starts and cleared
                                                // in its completion handler, on success and on
                                                // error.
                                                isBusy = true;
                                                BackgroundWorker objBackGroundworkerAddSplitedMember = new BackgroundWorker();

                                                // DoWork runs off the UI thread. The update call,
                                                // the cache update against the server host and the
                                                // document upload run in that order, and each one
                                                // uses the result of the previous call.
                                                objBackGroundworkerAddSplitedMember.DoWork += (snder, eve) =>
                                                {
                                                    
                                                    objreturndbmlMemberDetailTemp = objBAL.dbmlMemberDetailUpdateRowBAL(objMemberDetailTemp);
                                                  
                                                    objreturndbmlMemberDetailTemp = objBAL.dbmlMemberDetailUpdateRowBALCache(objreturndbmlMemberDetailTemp, Common.CommonServerHost.ServerHost());
                                                   
                                                    // Uploads the documents for the business process id
                                                    // returned by the cache update, using the BAL's
                                                    // static process type id.
                                                    Common.DataUploadClass.UploadDocumentToFTPBAL(objreturndbmlMemberDetailTemp.BusinessProcessId, objBAL.intBusinessProcessTypePropIdStatic);
                                                };
                                                // RunWorkerCompleted is raised back on the UI
                                                // thread. An exception thrown in DoWork reaches here
                                                // as events.Error, closes the loader and is
                                                // reported, and edit mode is left on.
                                                objBackGroundworkerAddSplitedMember.RunWorkerCompleted += (sender1, events) =>
                                                {
                                                    isBusy = false;
                                                    if (events.Error != null)
                                                    {
                                                        WindowLoader.CloseLoder();
                                                        ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, events.Error.Message.ToString());
                                                        return;
                                                    }
                                                    
                                                    // On success an information message is shown,
                                                    // IsEditHeader is cleared so further double-clicks
                                                    // no longer save, and the loader window is closed.
                                                    commonStatic.MessageBoxInformation("پریوار مُکھیا الگ سے جڑ گیا");
                                                    IsEditHeader = false;
                                                    WindowLoader.CloseLoder();
                                                };
                                                objBackGroundworkerAddSplitedMember.RunWorkerAsync();
                                            }
                                            else
                                            {
                                                commonStatic.MessageBoxInformation("New Added Members Can Not be Split");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        commonStatic.MessageBoxInformation("HOF Can Not be Split!");
                                    }

                                }
                            }

                            // Both search flags are lowered whether or not a member moved, but
                            // objucMember2.blnIsSearchedMember stays true.
                            objucRationCard2.blnIsSearchedRC = false;
                            objucPresentAddress2.blnIsSearchedAddress = false;
                        }
                    }
                }
                // Runs on every path that does not throw, including when no command parameter is
                // given, so the RC search window ends up hidden.
                ShowActiveRCSearchWindow(false);
            }
            catch (Exception ee)
            {
                // The search window is hidden here as well, so the catch path leaves the UI in the
                // same state as the normal path.
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }
        
        /// <summary>
        /// cmdMouseDoubleClickSplitMember Method
        /// </summary>
        public ICommand cmdMouseDoubleClickSplitMember
        {
            get { return _cmdMouseDoubleClickSplitMember; }
            private set { _cmdMouseDoubleClickSplitMember = value; }
        }

        /// <summary>
        /// cmdMouseDoubleClickSplitMember Method
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdMouseDoubleClickSplitMember(MouseButtonEventArgs obj)
        {
            // Moves the double-clicked member from the second card back to the first card. It has
            // the same structure as the main-member handler, except that there is no
            // head-of-family prompt.
            try
            {
                if (obj != null)
                {
                    /*
                     * Method Use To Swipe Member From RC2 To RC1
                     * Take Value From Double Click On Grid Row
                     * 
                     * Conditions
                     * If Member Is Head Member Then Show Error
                     * if Member Is Any Other Then Do Something
                     */

                    var e = obj as MouseButtonEventArgs;
                    // This handler also expects a TableView source and a data row (non-negative
                    // handle) before it reads the focused member.
                    TableView view = e.Source as TableView;
                    int rowHandle = view.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle != GridControl.InvalidRowHandle)
                    {
                        if (view.FocusedRowHandle >= 0)
                        {
                            dbmlMemberDetailView objdbmlMemberDetailViewTemp = view.FocusedRow as dbmlMemberDetailView;

                            if (objdbmlMemberDetailViewTemp != null)
                            {
                                // The search flags are raised here only when the second card has
                                // members, so an empty second card leaves them unchanged.
                                if (objdbmlCard2MemberDetail != null && objdbmlCard2MemberDetail.Count > 0)
                                {
                                    objucRationCard2.blnIsSearchedRC = true;
                                    objucMember2.blnIsSearchedMember = true;
                                    objucPresentAddress2.blnIsSearchedAddress = true;

                                    //Check if Member if HOF or Self
                                    if (objdbmlMemberDetailViewTemp.RelationHOFMCId != CommonHardCodeFunctions.GetRelationTypeHOFSelfId())
                                    {
                                        // In add mode the member goes back to the first card
                                        // locally. The member control is refreshed from the second
                                        // card's reduced collection.
                                        if (IsAddHeader)
                                        {
                                            objdbmlCard2MemberDetail.Remove(objdbmlCard2MemberDetail.Where(sr => sr.MemberId == objdbmlMemberDetailViewTemp.MemberId).ToList().FirstOrDefault());
                                            // The returning member gets RationCardId -1, while
                                            // members moved to the second card get -2.
                                            objdbmlMemberDetailViewTemp.RationCardId = -1;
                                            int Sr = 0;

                                            // The serial number is one more than the highest SrNo
                                            // on the first card, or 1 if that card is empty. For
                                            // example, numbers 1 to 5 give 6.
                                            if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                                            {
                                                Sr = objdbmlCard1MemberDetail.Max(srno => Convert.ToInt32(srno.SrNo));
                                            }

                                            objdbmlMemberDetailViewTemp.SrNo = Sr + 1;

                                            objdbmlCard1MemberDetail.Add(objdbmlMemberDetailViewTemp);

                                            objdbmlCard2MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard2MemberDetail);
                                            objdbmlCard1MemberDetail = objUtility.ReSerializeMembersSrNo(objdbmlCard1MemberDetail);
                                            // Only the second card's list is copied into the
                                            // member control. The first card's grid takes its new
                                            // collection from objdbmlCard1MemberDetail.
                                            GeneralColl<dbmlMemberDetailView>.CopyCollection(objdbmlCard2MemberDetail, objucMember2.objdbmlMemberDetail);
                                        }
                                        else if (IsEditHeader)
                                        {
                                            // In edit mode the member must still be in the second
                                            // card's local collection. Otherwise the same "cannot
                                            // be split" message is shown.
                                            if (objdbmlCard2MemberDetail.Where(member => member.MemberId == objdbmlMemberDetailViewTemp.MemberId).ToList().Count > 0)
                                            {
                                                dbmlMemberDetailView objMemberDetailTemp = new dbmlMemberDetailView();
                                                GeneralColl<dbmlMemberDetailView>.CopyObject(objdbmlMemberDetailViewTemp, objMemberDetailTemp);

                                                // The saved copy takes its RationCardId from the
                                                // first row of objreturndbmlRationCardComponent's
                                                // component view, not from the self view used in the
                                                // other direction.
                                                objMemberDetailTemp.RationCardId = objreturndbmlRationCardComponent.objdbmlRationCardComponentView.FirstOrDefault().RationCardId;

                                                int Sr = 0;

                                                if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                                                {
                                                    Sr = objdbmlCard1MemberDetail.Max(srno => Convert.ToInt32(srno.SrNo));
                                                }

                                                objMemberDetailTemp.SrNo = Sr + 1;

                                                objMemberDetailTemp.UpdateId = SecurityInfoClient.UserId;
                                                objMemberDetailTemp.UpdateDate = DateTime.Now.Date;

                                                returndbmlMemberDetail objreturndbmlMemberDetailTemp = new returndbmlMemberDetail();

                                                // This save runs on a background worker, with the
                                                // same sequence and error handling as the save in
                                                // the main-member handler.
                                                isBusy = true;
                                                BackgroundWorker objBackGroundworkerAddSplitedMember = new BackgroundWorker();

                                                objBackGroundworkerAddSplitedMember.DoWork += (snder, eve) =>
                                                {
                                                    objreturndbmlMemberDetailTemp = objBAL.dbmlMemberDetailUpdateRowBAL(objMemberDetailTemp);
                                                    objreturndbmlMemberDetailTemp = objBAL.dbmlMemberDetailUpdateRowBALCache(objreturndbmlMemberDetailTemp, Common.CommonServerHost.ServerHost());
                                                    Common.DataUploadClass.UploadDocumentToFTPBAL(objreturndbmlMemberDetailTemp.BusinessProcessId, objBAL.intBusinessProcessTypePropIdStatic);
                                                };
                                                objBackGroundworkerAddSplitedMember.RunWorkerCompleted += (sender, events) =>
                                                {
                                                    isBusy = false;
                                                    if (events.Error != null)
                                                    {
                                                        WindowLoader.CloseLoder();
                                                        ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                                                            MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, events.Error.Message.ToString());
                                                        return;
                                                    }
                                                    // When the save succeeds, this information message
                                                    // is shown and edit mode is cleared. When it fails,
                                                    // the error branch above returns before reaching
                                                    // this point.
                                                    commonStatic.MessageBoxInformation("نئے جڑے ارکان کو الگ نہیں کیا جاسکتا");
                                                    IsEditHeader = false;
                                                    WindowLoader.CloseLoder();
                                                };
                                                objBackGroundworkerAddSplitedMember.RunWorkerAsync();
                                            }
                                            else
                                            {
                                                commonStatic.MessageBoxInformation("New Added Members Can Not be Split");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        commonStatic.MessageBoxInformation("HOF Can Not be Split!");
                                    }

                                    // Search flags are lowered only inside the branch that raised
                                    // them, that is, when the second card had members.
                                    objucRationCard2.blnIsSearchedRC = false;
                                    objucPresentAddress2.blnIsSearchedAddress = false;
                                }
                            }
                        }
                    }
                }

                // The RC search window is hidden at the end whether or not a member was moved.
                ShowActiveRCSearchWindow(false);
            }
            catch (Exception ee)
            {
                ShowActiveRCSearchWindow(false);
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ee.Message.ToString());
            }
        }

        /// <summary>
        /// cmdRCTabItemChanged Method 
        /// </summary>
        public RelayCommand<TabControlSelectionChangedEventArgs> cmdRCTabItemChanged
        {
            get { return _cmdRCTabItemChanged; }
            private set { _cmdRCTabItemChanged = value; }
        }

        /// <summary>
        /// cmdRCTabItemChanged Method 
        /// </summary>
        /// <param name="obj"></param>
        private void oncmdRCTabItemChanged(TabControlSelectionChangedEventArgs obj)
        {
            // Reacts to tab changes by loading data for the track and attachments tabs when they
            // are selected. The new item is cast straight to DXTabItem, so any other item type
            // throws, and nothing here catches it.
            if (obj != null)
            {
                DevExpress.Xpf.Core.DXTabItem objTab = (DevExpress.Xpf.Core.DXTabItem)obj.NewSelectedItem;

                // Tracking data is loaded only when the track tab is selected and the second
                // card's row has an AcknowledgementId greater than zero. objucTrack must already
                // have been stored by its cmducTrack handler.
                if (objTab.Name == "dxTabItmTrack" && objucRationCard2 != null && objucRationCard2.rowRationCard != null &&
                    objucRationCard2.rowRationCard.AcknowledgementId != null && objucRationCard2.rowRationCard.AcknowledgementId > 0)
                {
                    objucTrack.LoadData((int)objucRationCard2.rowRationCard.AcknowledgementId);
                }

                // The attachments tab loads documents for the current business process and the
                // RationCardId of the first self-view row. The control is enabled only after that
                // call, and only when at least one row exists.
                if (objTab.Name == "dxTabItmAttachments2" && objreturndbmlRationCard != null && objreturndbmlRationCard.objdbmlRationCardSelfView.Count > 0)
                {
                    objucAttachment2.GetDocumentsByBPIdDocId(intBusinessProcessId, objreturndbmlRationCard.objdbmlRationCardSelfView.FirstOrDefault().RationCardId);
                    objucAttachment2.IsEnabled = true;
                }
            }
        }

        #endregion End Commands
    }
}
