/*
 * Looks up an active FIC record on a background worker, either by smart card number or by RC id. A
 * successful lookup switches the view model into add mode for the ration card that was found. Both
 * searches run only when no header is being edited, the user may add records, and no add is
 * already open. The work thread first asks AgentFIC for a status and fetches the ration card
 * component only when that status is SUCCESS. Both results go into locals captured by the worker's
 * lambdas, and the completion handler reads them to pick between entering add mode and one of
 * several message boxes.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Microsoft.Practices.Unity;
using DevExpress.Xpf.Editors.Settings;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using System.Windows.Controls;
using System.ComponentModel;
using DevExpress.Xpf.Grid;
using GalaSoft.MvvmLight.Messaging;
using Loding;
using FICModule.Views;
using DevExpress.Xpf.Core;
using System.Windows.Threading;
using Common;
using Common.SmartePDSService;
using System.Windows.Resources;

namespace FICModule.ViewModels
{
    public partial class PartialSurrenderApplicationViewModel : VMbase, IConfirmNavigationRequest
    {
        #region Search Active FIC By Smart Card

        /// <summary>
        /// Replaced with a fresh BackgroundWorker on each smart card search, so handlers attached
        /// by earlier searches are not attached to the new worker and do not run again.
        /// </summary>
        BackgroundWorker bwSearchFICBySmartCard = new BackgroundWorker();

        /// <summary>
        /// The search needs three checks to pass: no header edit in progress, the add operation is
        /// allowed, and no add already open. If the add operation is not allowed, the user gets a
        /// popup and PopulateFur is called. If a header edit is in progress, the user is warned to
        /// update or cancel it first. If an add is already open, nothing happens.
        /// </summary>
        public void SearchFICBySmartCard()
        {
            if (!IsEditHeader)
            {
                if (IsAllowOperation)
                {
                    if (IsAddHeader == false)
                    {
                        // Shows the search-by prompt, which is expected to set SearchByIndex and
                        // strSearchBy; the smart card lookup runs only when SearchByIndex comes
                        // back as 1.
                        ShowSearchByWindow();

                        if (SearchByIndex == 1)
                        {
                            #region SearchFICBySmartCard
                            // SearchByIndex is reset so the next prompt starts from 0, and
                            // strSearchBy is copied into a local so the worker keeps the number
                            // entered now.
                            SearchByIndex = 0;
                            // These locals are written by DoWork and read by RunWorkerCompleted;
                            // each call gets its own pair, so one search's results stay apart from
                            // another's.
                            returndbmlStatus objreturndbmlStatusTemp = null;
                            returndbmlRationCardComponent objreturndbmlRationCardComponentTemp = null;
                            string strSmartCardNo = strSearchBy;

                            bwSearchFICBySmartCard = new BackgroundWorker();
                            bwSearchFICBySmartCard.WorkerSupportsCancellation = true;
                            bwSearchFICBySmartCard.WorkerReportsProgress = true;
                            bwSearchFICBySmartCard.DoWork += (o, ea) =>
                            {
                                try
                                {
                                    // Two-step lookup: the active FIC status is fetched first, and
                                    // the ration card component is requested only when the status
                                    // is SUCCESS. Any exception is caught and dropped, so a
                                    // failing status call leaves both results null and the
                                    // completion handler shows "Record not found.".
                                    objreturndbmlStatusTemp = AgentFIC.ActiveFICGetBySmartCardNo(strSmartCardNo);

                                    if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.SUCCESS)
                                    {
                                        objreturndbmlRationCardComponentTemp = AgentFIC.RationCardComponentGetBySmartCardNo(strSmartCardNo);
                                    }
                                    else { commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status); }


                                }
                                catch { }
                            };

                            // The completion handler picks one of four outcomes. Both results
                            // SUCCESS with at least one component view row enters add mode. A
                            // SUCCESS status with an empty component list shows an information
                            // box. A failed or null component result shows an error box. A
                            // non-SUCCESS status shows an information box for INFORMATION and an
                            // error box otherwise.
                            bwSearchFICBySmartCard.RunWorkerCompleted += (o, ea) =>
                            {
                                if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.SUCCESS)
                                {
                                    if (objreturndbmlRationCardComponentTemp != null && objreturndbmlRationCardComponentTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.SUCCESS)
                                    {
                                        if (objreturndbmlRationCardComponentTemp.objdbmlRationCardComponentView.Count > 0)
                                        {
                                            this.ShowActiveRCSearchWindow(false);
                                            // The found component result is stored on the view
                                            // model before DisableControl, the workflow setup and
                                            // SetActiveRationCard run. The flags below then mark
                                            // the form as an open add that is not being edited.
                                            this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponentTemp;
                                            this.DisableControl();
                                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                            EnabledControl = true;
                                            IsAddHeader = true;
                                            EnabledControlSurrenderType = true;
                                            IsEditHeader = false;
                                            if (IsLoadPreData)
                                            {
                                                // Pre-required data loads only on the first
                                                // successful search, because IsLoadPreData is
                                                // cleared right after the load.
                                                LoadPreRequiredData();
                                                IsLoadPreData = false;
                                            }
                                            SetActiveRationCard();
                                            // Sends "ADD" on the "UserViewFocus" token through the
                                            // MVVM Light messenger, then switches the button bar
                                            // into its add state.
                                            Messenger.Default.Send<string>("ADD", "UserViewFocus");
                                            objucButtonControl.EnableDisableActions("add");
                                        }
                                        else
                                        {
                                            commonStatic.MessageBoxInformation("Record not found.");
                                        }
                                    }
                                    else { commonStatic.MessageBoxError(objreturndbmlRationCardComponentTemp != null ? objreturndbmlRationCardComponentTemp.objdbmlStatus.Status : "Record not found."); }
                                }
                                else
                                {
                                    // The status call returned without SUCCESS. An INFORMATION
                                    // status shows its own text as information. Any other status
                                    // shows its text as an error, and a null result shows "Record
                                    // not found.".
                                    if (objreturndbmlStatusTemp != null && objreturndbmlStatusTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.INFORMATION)
                                    {
                                        commonStatic.MessageBoxInformation(objreturndbmlStatusTemp.objdbmlStatus.Status);
                                    }

                                    else { commonStatic.MessageBoxError(objreturndbmlStatusTemp != null ? objreturndbmlStatusTemp.objdbmlStatus.Status : "Record not found."); }
                                }
                            };
                            bwSearchFICBySmartCard.RunWorkerAsync();
                        #endregion
                        }
                    }
                }
                else
                {
                    // Reached when IsAllowOperation is false: after the popup, PopulateFur runs
                    // and the method returns without starting a search.
                    commonStatic.MessageBoxPopup("User not allow to add new record");
                    PopulateFur();
                    return;
                }
            }
            else
            {
                // Reached when IsEditHeader is true: an open header edit blocks any new search
                // until it is updated or cancelled.
                commonStatic.MessageBoxWarning(Lables.PleaseUpdateOrCancelPreviousRecord);
            }
        }
        #endregion

        #region Search Active FIC By RC No

        /// <summary>
        /// Like the smart card worker, this field gets a new BackgroundWorker for every RC id
        /// search.
        /// </summary>
        BackgroundWorker bwSeachFICByRCID = new BackgroundWorker();

        /// <summary>
        /// Same guards and outcomes as the smart card search, but with no search-by prompt: the
        /// caller supplies the RC id directly.
        /// </summary>
        private void SearchFICByRCId(int intRCNo)
        {
            if (!IsEditHeader)
            {
                if (IsAllowOperation)
                {
                    if (IsAddHeader == false)
                    {
                            #region Search Active FIC By RC No
                            returndbmlStatus objreturndbmlStatusRCTemp = null;
                            returndbmlRationCardComponent objreturndbmlRationCardComponentRCTemp = null;
                            // The id is copied into a local that the DoWork lambda captures.
                            int intRCId = intRCNo;
                            bwSeachFICByRCID = new BackgroundWorker();
                            bwSeachFICByRCID.WorkerSupportsCancellation = true;
                            bwSeachFICByRCID.WorkerReportsProgress = true;
                            bwSeachFICByRCID.DoWork += (o, ea) =>
                            {
                                try
                                {
                                    // The same id is used for both calls: the active FIC status by
                                    // RC id, then the component by RC number once the status is
                                    // SUCCESS. Exceptions here are also caught and dropped,
                                    // leaving whichever results were already assigned.
                                    objreturndbmlStatusRCTemp = AgentFIC.ActiveFICGetByRCId(intRCId);

                                    if (objreturndbmlStatusRCTemp != null && objreturndbmlStatusRCTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.SUCCESS)
                                    {
                                        objreturndbmlRationCardComponentRCTemp = AgentFIC.RationCardComponentGetByRCNo(intRCId);
                                    }
                                    else { commonStatic.MessageBoxInformation(objreturndbmlStatusRCTemp.objdbmlStatus.Status); }

                                }
                                catch { }
                            };

                            // Uses the same decision order as the smart card handler: status
                            // result, then component result, then the count of component view
                            // rows.
                            bwSeachFICByRCID.RunWorkerCompleted += (o, ea) =>
                            {
                                if (objreturndbmlStatusRCTemp != null && objreturndbmlStatusRCTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.SUCCESS)
                                {
                                    if (objreturndbmlRationCardComponentRCTemp != null && objreturndbmlRationCardComponentRCTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.SUCCESS)
                                    {
                                        if (objreturndbmlRationCardComponentRCTemp.objdbmlRationCardComponentView.Count > 0)
                                        {
                                            this.ShowActiveRCSearchWindow(false);
                                            // After the component result is stored, the same
                                            // add-mode sequence as the smart card search follows,
                                            // including the one-time pre-required data load.
                                            this.objreturndbmlRationCardComponent = objreturndbmlRationCardComponentRCTemp;
                                            this.DisableControl();
                                            objucWorkFlow.SetWorkFlowByBPId(intBusinessProcessId);
                                            EnabledControl = true;
                                            IsAddHeader = true;
                                            EnabledControlSurrenderType = true;
                                            IsEditHeader = false;
                                            if (IsLoadPreData)
                                            {
                                                LoadPreRequiredData();
                                                IsLoadPreData = false;
                                            }
                                            SetActiveRationCard();
                                            Messenger.Default.Send<string>("ADD", "UserViewFocus");
                                            // The button bar goes into its add state last, after
                                            // the focus message, as in the smart card path.
                                            objucButtonControl.EnableDisableActions("add");
                                        }
                                        else
                                        {
                                            commonStatic.MessageBoxInformation("Record not found.");
                                        }
                                    }
                                    else { commonStatic.MessageBoxError(objreturndbmlRationCardComponentRCTemp != null ? objreturndbmlRationCardComponentRCTemp.objdbmlStatus.Status : "Record not found."); }
                                }
                                else
                                {
                                    // An INFORMATION status is shown as information with the
                                    // service's own text. Any other non-SUCCESS or null status is
                                    // shown as an error.
                                    if (objreturndbmlStatusRCTemp != null && objreturndbmlStatusRCTemp.objdbmlStatus.StatusId == (int)clsEmumenator.enumStatusId.INFORMATION)
                                    {
                                        commonStatic.MessageBoxInformation(objreturndbmlStatusRCTemp.objdbmlStatus.Status);
                                    }

                                    else { commonStatic.MessageBoxError(objreturndbmlStatusRCTemp != null ? objreturndbmlStatusRCTemp.objdbmlStatus.Status : "Record not found."); }
                                }
                            };

                            bwSeachFICByRCID.RunWorkerAsync();
                        #endregion
                    }
                }
                else
                {
                    // Blocks the RC id search when the add operation is not allowed, using the
                    // same popup and PopulateFur call as the smart card search.
                    commonStatic.MessageBoxPopup("User not allow to add new record");
                    PopulateFur();
                    return;
                }
            }
            else
            {
                // An open header edit blocks this search too, with the same update-or-cancel
                // warning.
                commonStatic.MessageBoxWarning(Lables.PleaseUpdateOrCancelPreviousRecord);
            }
        }
        #endregion
    }
}
