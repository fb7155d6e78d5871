/*
 * Looks up a ration card by its id on a background worker for the split screen, then loads the
 * card into the form in add mode on the UI thread once the lookup completes. The DoWork handler
 * fills three shared fields: the status result, the ration card and its component data. The
 * completed handlers read only those fields, so they must run after DoWork has finished. On
 * success, the first card's members are copied into a fresh collection and stamped as new entries
 * for the current user, and the second card's controls are reset and locked. The two completed
 * handlers follow near-identical steps, and only the RCId one hides the second card's lookup
 * button.
 */
#region Using.
using System;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using DevExpress.Xpf.Grid;

using Microsoft.Practices.Prism.Events;

using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;

using Common;
using Common.CustomControls;
using Common.SmartePDSService;
using FICModule.ChildWindow;
using FICModule.Views;

using Microsoft.Practices.Prism.Regions;
#endregion

namespace FICModule.ViewModels
{
    public partial class SplitFICApplicationViewModel : VMbase, IConfirmNavigationRequest, INavigationAware
    {
        #region BackgroundWorker.
        /// <summary>
        /// Runs on the worker thread. The card and its component are fetched only when the status
        /// lookup by intRCId reports StatusId 1; otherwise those two fields keep whatever values
        /// they held before this run.
        /// </summary>
        private void SplitFICApplicationSearchViewModel_WCFGetSplitFICApplicationDetailsRCId(object o, DoWorkEventArgs ea)
        {
            // Any exception here clears the results, so the completed handler reports an error
            // instead of showing an earlier search. It has to re-check every result for null and status before using it.
            try
            {
                objreturndbmlStatusTemp = AgentFIC.ActiveFICGetByRCId(intRCId);
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
                {
                    objreturndbmlRationCard1Temp = AgentFIC.ActiveRationCardGetByRCId(intRCId);
                    objreturndbmlRationCardComponent = AgentFIC.RationCardComponentGetByRCNo(intRCId);
                }
                else
                {
                    // If the status lookup returns null, this line throws, and the catch below
                    // clears the results so the completed handler reports the error.
                    commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                }
            }
            catch
            {
                // Clearing all three fields sends the completed handler into its error branch,
                // where the RCId handler shows its general message for a null status.
                objreturndbmlStatusTemp = null;
                objreturndbmlRationCard1Temp = null;
                objreturndbmlRationCardComponent = null;
            }
        }

        /// <summary>
        /// Reads the fields set by DoWork. For example, status 1 with an empty component list shows
        /// "Record not found.", while status 1 with a card or component whose own StatusId is not 1
        /// changes nothing and shows no message.
        /// </summary>
        private void SplitFICApplicationSearchViewModel_WCFGetSplitFICApplicationDetailsRCId(object o, RunWorkerCompletedEventArgs ea)
        {
            // Cleared first so every path below, including those that show no message, ends the
            // busy state.
            isBusy = false;
            if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCard1Temp != null && objreturndbmlRationCard1Temp.objdbmlStatus.StatusId == 1 && objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                    {
                        // Reached only when a record exists, so the "Record not found." path never
                        // calls ShowActiveRCSearchWindow.
                        ShowActiveRCSearchWindow(false);

                        // To Display Card 1 Member Details.
                        objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                        // Both member collections are replaced on each successful search, so
                        // members from an earlier search do not carry over.
                        objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                        
                        // The fetched card becomes the working card only here, after all three
                        // status checks have passed.
                        objreturndbmlRationCard = objreturndbmlRationCard1Temp;

                        if (objreturndbmlRationCardComponent.objdbmlMemberDetailView != null)
                        {
                            // When the component has no member list, Card 1 stays empty and the
                            // member check further down shows the card's status as an error.
                            GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlCard1MemberDetail);
                            objdbmlCard1MemberDetail = objdbmlCard1MemberDetail;
                        }

                        if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1
                            && objreturndbmlRationCard1Temp != null && objreturndbmlRationCard1Temp.objdbmlStatus.StatusId == 1)
                        {
                            // IsLoadPreData is cleared after loading, so LoadPreRequiredData runs
                            // once per time the flag is set rather than on every search.
                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }

                            // Pash Rationcard Details.
                            SetRationCardComponent();
                        }
                        else
                        {
                            // Error Section.
                            commonStatic.MessageBoxError(objreturndbmlRationCard1Temp.objdbmlStatus.Status);
                        }

                        // Make Blank Card2 Member View.
                        if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                        {
                            // Marks the second card's ration card, member and address controls as
                            // filled from a search.
                            objucRationCard2.blnIsSearchedRC = true;
                            objucMember2.blnIsSearchedMember = true;
                            objucPresentAddress2.blnIsSearchedAddress = true;

                            // To Intiantiate New Entry.
                            foreach (dbmlMemberDetailView objDbmlView in objdbmlCard1MemberDetail)
                            {
                                // Each member in objdbmlCard1MemberDetail gets RationCardId -1 and
                                // is stamped with SecurityInfoClient.UserId. DateTime.Now.Date
                                // drops the time, so a search at 15:40 stores midnight of that
                                // day.
                                objDbmlView.RationCardId = -1;
                                objDbmlView.CreateId = SecurityInfoClient.UserId;
                                objDbmlView.CreateDate = DateTime.Now.Date;
                                objDbmlView.UpdateId = SecurityInfoClient.UserId;
                                objDbmlView.UpdateDate = DateTime.Now.Date;
                            }

                            // Assign Work Flow Associated at Add Mode.
                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                            
                            // Views registered for the "UserViewFocus" token receive "ADD", as the
                            // two views in this document do through doFocus.
                            Messenger.Default.Send<string>("ADD", "UserViewFocus");
                            objucButtonControl.EnableDisableActions("add");
                        }
                        else
                        {
                            // Error Section.
                            commonStatic.MessageBoxError(objreturndbmlRationCard1Temp.objdbmlStatus.Status);
                        }

                        // These header and grid settings run whether or not Card 1 had members.
                        IsAddHeader = true;
                        IsEditHeader = false;

                        // To Control Member Grid.
                        IsEnabledMainMemberGrid = true;
                        IsEnabledSplitMemberGrid = true;

                        // Disables the second card's controls; its member panel is set to Hidden,
                        // which keeps its layout space, unlike Collapsed.
                        objucRationCard2.EnabledControl = false;
                        objucRationCard2.VisibilityLookupBtn(false);
                        objucPresentAddress2.EnabledControl = false;
                                            
                        objucPermanentAddress2.EnabledControl = false;
                        objucOldAddress2.EnabledControl = false;
                        objucMember2.IsEnabledEdit = false;
                        objucAttachment2.EnabledControl = false;
                        objucMemberAttachment.EnabledControl = false;
                        objucFICInspection2.IsEnabledEdit = false;

                        objucRationCard2.IsVisibleMemberPanel = Visibility.Hidden;

                        objucRationCard2.blnIsEdit = true;
                        objucPresentAddress2.blnIsEdit = true;

                        // The second card's ration card, address and member controls get persist
                        // id -1, the same value given to the members' RationCardId.
                        objucRationCard2.intPersistId = -1;
                        objucPresentAddress2.intPersistId = -1;
                        objucMember2.intPersistId = -1;
                    }
                    else
                    {
                        commonStatic.MessageBoxInformation("Record not found.");
                    }
                }
            }
            else
            {
                // Status 0 is shown as information and any other status as an error. If the status
                // object itself is null, a general error is shown.
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 0)
                {
                    commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlStatusTemp != null ? objreturndbmlStatusTemp.objdbmlStatus.Status : "Unable to load the ration card details.");
                }
            }
        }

        /// <summary>
        /// Follows the same steps as the RCId handler on the same three fields, except that it
        /// never calls VisibilityLookupBtn, so the second card's lookup button keeps its current
        /// visibility.
        /// </summary>
        private void SplitFICApplicationSearchViewModel_WCFGetSplitFICApplicationDetails(object o, RunWorkerCompletedEventArgs ea)
        {
            // Cleared before any check so the busy state ends on every path.
            isBusy = false;
            if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1)
            {
                if (objreturndbmlRationCard1Temp != null && objreturndbmlRationCard1Temp.objdbmlStatus.StatusId == 1 && objreturndbmlRationCardComponent != null && objreturndbmlRationCardComponent.objdbmlStatus.StatusId == 1)
                {
                    // An empty component list means no record, and the user sees "Record not
                    // found." with the search window left as it was.
                    if (objreturndbmlRationCardComponent.objdbmlRationCardComponentView.Count > 0)
                    {
                        ShowActiveRCSearchWindow(false);

                        // To Display Card 1 Member Details.
                        objdbmlCard1MemberDetail = new ObservableCollection<dbmlMemberDetailView>();
                        objdbmlCard2MemberDetail = new ObservableCollection<dbmlMemberDetailView>();

                        objreturndbmlRationCard = objreturndbmlRationCard1Temp;

                        if (objreturndbmlRationCardComponent.objdbmlMemberDetailView != null)
                        {
                            // The members are copied into the new collection so that Card 1 is a
                            // separate ObservableCollection from the component's list.
                            GeneralColl<dbmlMemberDetailView>.CopyCollection(objreturndbmlRationCardComponent.objdbmlMemberDetailView, objdbmlCard1MemberDetail);
                            objdbmlCard1MemberDetail = objdbmlCard1MemberDetail;
                        }

                        if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 1
                            && objreturndbmlRationCard1Temp != null && objreturndbmlRationCard1Temp.objdbmlStatus.StatusId == 1)
                        {
                            // The flag prevents LoadPreRequiredData from running again on later
                            // searches.
                            if (IsLoadPreData)
                            {
                                LoadPreRequiredData();
                                IsLoadPreData = false;
                            }

                            // Pass Rationcard Details.
                            SetRationCardComponent();
                        }
                        else
                        {
                            // Error Section.
                            commonStatic.MessageBoxError(objreturndbmlRationCard1Temp.objdbmlStatus.Status);
                        }

                        // Make Blank Card2 Member View.
                        if (objdbmlCard1MemberDetail != null && objdbmlCard1MemberDetail.Count > 0)
                        {
                            objucRationCard2.blnIsSearchedRC = true;
                            objucMember2.blnIsSearchedMember = true;
                            objucPresentAddress2.blnIsSearchedAddress = true;

                            // To Intiantiate New Entry.
                            foreach (dbmlMemberDetailView objDbmlView in objdbmlCard1MemberDetail)
                            {
                                // Uses the same stamping as the RCId handler: RationCardId -1, the
                                // current user id, and today's date with no time part.
                                objDbmlView.RationCardId = -1;
                                objDbmlView.CreateId = SecurityInfoClient.UserId;
                                objDbmlView.CreateDate = DateTime.Now.Date;
                                objDbmlView.UpdateId = SecurityInfoClient.UserId;
                                objDbmlView.UpdateDate = DateTime.Now.Date;
                            }

                            // Assign Work Flow Associated at Add Mode.
                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);

                            // Sends "ADD" on the "UserViewFocus" token, so views that registered
                            // doFocus can react to add mode.
                            Messenger.Default.Send<string>("ADD", "UserViewFocus");
                            objucButtonControl.EnableDisableActions("add");
                        }
                        else
                        {
                            // Error Section.
                            commonStatic.MessageBoxError(objreturndbmlRationCard1Temp.objdbmlStatus.Status);
                        }

                        IsAddHeader = true;
                        IsEditHeader = false;

                        // To Control Member Grid.
                        IsEnabledMainMemberGrid = true;
                        IsEnabledSplitMemberGrid = true;

                        // The second card's ration card, address, member, attachment and
                        // inspection controls are disabled, while both member grids stay enabled.
                        objucRationCard2.EnabledControl = false;
                        objucPresentAddress2.EnabledControl = false;

                        objucPermanentAddress2.EnabledControl = false;
                        objucOldAddress2.EnabledControl = false;
                        objucMember2.IsEnabledEdit = false;
                        objucAttachment2.EnabledControl = false;
                        objucMemberAttachment.EnabledControl = false;
                        objucFICInspection2.IsEnabledEdit = false;

                        objucRationCard2.IsVisibleMemberPanel = Visibility.Hidden;

                        objucRationCard2.blnIsEdit = true;
                        objucPresentAddress2.blnIsEdit = true;

                        objucRationCard2.intPersistId = -1;
                        objucPresentAddress2.intPersistId = -1;
                        objucMember2.intPersistId = -1;
                    }
                    else
                    {
                        commonStatic.MessageBoxInformation("Record not found.");
                    }
                }
            }
            else
            {
                // StatusId 0 is shown as information and any other value as an error.
                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == 0)
                {
                    commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                }
                else
                {
                    commonStatic.MessageBoxError(objreturndbmlStatusTemp.objdbmlStatus.Status);
                }
            }
        }
        #endregion
    }
}
