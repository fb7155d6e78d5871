/*
 * Shows a business process's stages as WorkFlowStage items sorted by Sequence, with at most the
 * matching stage marked as current, plus a status line naming who holds the document. All three
 * public methods end in LoadWorkFlow or ShowStages. LoadWorkFlow keeps one process's stage list in
 * objdbmlWorkFlow, keyed by intBPId, and fetches it through MasterWCFagent only when the process
 * changes or no list is held. SetWorkFlowByQaryStr depends on intBPId from an earlier call to look
 * up the application's history, then marks the stage of its current activity. WorkFlowText turns
 * the ids defined in CommonHardCodeFunctions into names and is also used by ucTrack and by
 * WorkFlowStageNameConverter. Each public method re-runs itself on the UI thread through
 * Dispatcher.Invoke when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// Shows the workflow stages of the screen's business process in their order, the stage where
    /// the open document is marked, with the document's status and who holds it.
    /// </summary>
    public partial class ucWorkFlow : UserControl
    {
        private MasterWCFagent Agent = new MasterWCFagent();
        private CommonWCFAgent AgentCommon = new CommonWCFAgent();
        /// <summary>
        /// Business process of the held stages; SetWorkFlowByQaryStr also uses it as the process to
        /// query.
        /// </summary>
        private int intBPId;
        /// <summary>
        /// Null means no stage list is held, either because none has been asked for or because the
        /// last fetch is pending or failed.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow;

        public ucWorkFlow()
        {
            InitializeComponent();
        }

        /// <summary>Shows the stages of the business process, none marked (no document open).</summary>
        public void SetWorkFlowByBPId(int intBusinessProcessId)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => SetWorkFlowByBPId(intBusinessProcessId)));
                return;
            }
            try
            {
                // Workflow id 0 marks no stage, unless some stage itself has WorkFlowId 0.
                LoadWorkFlow(intBusinessProcessId, 0);
                txtStatus.Text = string.Empty;
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>Shows the stages of the business process with the document's stage marked.</summary>
        public void SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(int intBusinessProcessId, int intDocId, int intWorkFlowId, int intDocStatusId, int intUserId)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBusinessProcessId, intDocId, intWorkFlowId, intDocStatusId, intUserId)));
                return;
            }
            try
            {
                LoadWorkFlow(intBusinessProcessId, intWorkFlowId);
                // The status line is set at once, even when the stages are still being fetched and
                // appear later.
                txtStatus.Text = StatusText(intDocStatusId, intUserId);
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>
        /// Marks the stage of the application whose number came with the navigation, from its
        /// workflow history, in the business process last shown.
        /// </summary>
        public void SetWorkFlowByQaryStr(int intAppId)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => SetWorkFlowByQaryStr(intAppId)));
                return;
            }
            try
            {
                // intBPId is whatever the last LoadWorkFlow set, 0 if no stages were ever asked
                // for.
                returndbmlWorkFlowActivity objret = AgentCommon.WorkFlowActivityViewGetByBPIdAcknowledgementNo(intBPId, intAppId);
                if (objret != null && objret.objdbmlStatus != null && objret.objdbmlStatus.StatusId == 1
                    && objret.objdbmlWorkFlowActivity != null && objret.objdbmlWorkFlowActivity.Count > 0)
                {
                    // The last activity with Active set wins, else the last one overall, in the
                    // order the service returned them. For example, with activities A (active), B
                    // and C, A is picked; with none active, C is.
                    dbmlWorkFlowActivityView objCurrent = objret.objdbmlWorkFlowActivity.LastOrDefault(itm => itm.Active) ?? objret.objdbmlWorkFlowActivity.Last();
                    // A process already shown is kept; only when intBPId is 0 does the activity's
                    // own BPId decide which stages load.
                    SetWorkFlowByBPIdDocIdWorkFlowIdDocStatusIdUserId(intBPId != 0 ? intBPId : objCurrent.BPId, objCurrent.DocId, objCurrent.WorkFlowId, objCurrent.StatusPropertyId, objCurrent.UserId);
                }
                else
                {
                    // With no usable history the stages held are shown with none marked, and
                    // nothing happens if none are held.
                    ShowStages(0);
                    txtStatus.Text = string.Empty;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>
        /// Shows the stages with the given stage marked: at once when the business process's
        /// stages are loaded, else once they arrive (they are loaded once per business process).
        /// </summary>
        private void LoadWorkFlow(int intBusinessProcessId, int intCurrentWorkFlowId)
        {
            // The same process with a list already held needs no request; only the marked stage
            // changes.
            if (objdbmlWorkFlow != null && intBPId == intBusinessProcessId)
            {
                ShowStages(intCurrentWorkFlowId);
                return;
            }
            // Until a load succeeds no stage is shown, and the next call tries again.
            intBPId = intBusinessProcessId;
            // Dropping the old list and items before the request keeps the previous process's
            // stages from showing while the new ones load.
            objdbmlWorkFlow = null;
            icWorkFlow.ItemsSource = null;
            Agent.WorkFlowGetByBPId(intBusinessProcessId, (sender, e) =>
            {
                returndbmlWorkFlow objret = e.Result;
                // intCurrentWorkFlowId is captured, so the stage marked is the one asked for when
                // the request was sent. A null list becomes an empty one, so it counts as loaded
                // and is not fetched again.
                if (objret != null && objret.objdbmlStatus != null && objret.objdbmlStatus.StatusId == 1)
                {
                    objdbmlWorkFlow = objret.objdbmlWorkFlow ?? new ObservableCollection<dbmlWorkFlow>();
                    ShowStages(intCurrentWorkFlowId);
                }
                else if (objret != null && objret.objdbmlStatus != null)
                {
                    // On failure objdbmlWorkFlow stays null, so the next call for this process
                    // asks again. A null result or status shows no message.
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                }
            });
        }

        private void ShowStages(int intCurrentWorkFlowId)
        {
            if (objdbmlWorkFlow == null)
            {
                return;
            }
            // Sequence is nullable, and OrderBy puts stages with no Sequence before numbered ones.
            // For example, sequences 2, null and 1 show as null, 1, 2.
            icWorkFlow.ItemsSource = objdbmlWorkFlow
                .OrderBy(itm => itm.Sequence)
                .Select(itm => new WorkFlowStage { Title = WorkFlowText.StageName(itm), IsCurrent = itm.WorkFlowId == intCurrentWorkFlowId })
                .ToList();
        }

        private static string StatusText(int intDocStatusId, int intUserId)
        {
            string strHolder;
            // The holder is "not accepted yet" for user 0, "with you" for the logged-in
            // SecurityInfoClient.UserId, and otherwise the user's number. For example, the result
            // can be "Status: Submitted (with you)".
            if (intUserId == 0)
            {
                strHolder = "not accepted yet";
            }
            else if (intUserId == SecurityInfoClient.UserId)
            {
                strHolder = "with you";
            }
            else
            {
                strHolder = "with user " + intUserId;
            }
            return "Status: " + WorkFlowText.StatusName(intDocStatusId) + " (" + strHolder + ")";
        }
    }

    /// <summary>One stage as ucWorkFlow shows it.</summary>
    internal class WorkFlowStage
    {
        public string Title { get; set; }

        public bool IsCurrent { get; set; }
    }

    /// <summary>
    /// The names of the workflow ids (stage types, statuses, activities) of CommonHardCodeFunctions
    /// (set by index, so that two equal ids cannot break the type).
    /// </summary>
    internal static class WorkFlowText
    {
        /// <summary>
        /// Index initializers let a later equal key overwrite an earlier one instead of throwing.
        /// The nullable getters are unwrapped with .Value, so each must return a value, or the
        /// static initialisation, and with it every WorkFlowText call, fails.
        /// </summary>
        private static readonly Dictionary<int, string> StageTypes = new Dictionary<int, string>
        {
            [CommonHardCodeFunctions.GetCreateWorkFlowTypeId()] = "Create",
            [CommonHardCodeFunctions.GetInspectionWorkFlowTypeId()] = "Inspection",
            [CommonHardCodeFunctions.GetMarkWorkFlowTypeId()] = "Mark",
            [CommonHardCodeFunctions.GetApproveWorkTypeFlowId()] = "Approve",
            [CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()] = "Card Instruction",
            [CommonHardCodeFunctions.GetFinalWorkFlowTypeId()] = "Final",
            [CommonHardCodeFunctions.GetTransferWorkFlowTypeId().Value] = "Transfer"
        };

        private static readonly Dictionary<int, string> Statuses = new Dictionary<int, string>
        {
            [CommonHardCodeFunctions.GetApproveStatus().Value] = "Approved",
            [CommonHardCodeFunctions.GetForwardStatus().Value] = "Forwarded",
            [CommonHardCodeFunctions.GetHoldStatus()] = "Hold",
            [CommonHardCodeFunctions.GetOpenStatus()] = "Open",
            [CommonHardCodeFunctions.GetPendingStatus()] = "Pending",
            [CommonHardCodeFunctions.GetRejectStatus().Value] = "Rejected",
            [CommonHardCodeFunctions.GetReleaseStatus()] = "Released",
            [CommonHardCodeFunctions.GetRevertPendingStatus()] = "Revert Pending",
            [CommonHardCodeFunctions.GetRevertStatus().Value] = "Reverted",
            [CommonHardCodeFunctions.GetSubmitStatus()] = "Submitted"
        };

        private static readonly Dictionary<int, string> Activities = new Dictionary<int, string>
        {
            [CommonHardCodeFunctions.GetAcceptActivityId()] = "Accept",
            [CommonHardCodeFunctions.GetAddActivityId()] = "Add",
            [CommonHardCodeFunctions.GetChangeStatusActivityId()] = "Change Status",
            [CommonHardCodeFunctions.GetEditActivityId()] = "Edit",
            [CommonHardCodeFunctions.GetPendingActivityId()] = "Pending",
            [CommonHardCodeFunctions.GetReleaseActivityId()] = "Release",
            [CommonHardCodeFunctions.GetSubmitActivityId()] = "Submit"
        };

        /// <summary>"2. Inspection": the stage's order and the name of its type.</summary>
        public static string StageName(dbmlWorkFlow objWorkFlow)
        {
            if (objWorkFlow == null)
            {
                return string.Empty;
            }
            string strName;
            // PropertyId holds the stage type; a missing or unnamed type falls back to the stage's
            // id. For example, Sequence 3 with WorkFlowId 17 of an unknown type gives "3. Stage
            // 17".
            if (!objWorkFlow.PropertyId.HasValue || !StageTypes.TryGetValue(objWorkFlow.PropertyId.Value, out strName))
            {
                strName = "Stage " + objWorkFlow.WorkFlowId;
            }
            return objWorkFlow.Sequence.HasValue ? objWorkFlow.Sequence + ". " + strName : strName;
        }

        public static string StatusName(int intStatusId)
        {
            string strName;
            // An id with no name is shown as its number, for example 99 gives "99".
            return Statuses.TryGetValue(intStatusId, out strName) ? strName : Convert.ToString(intStatusId);
        }

        public static string ActivityName(int intActivityId)
        {
            string strName;
            return Activities.TryGetValue(intActivityId, out strName) ? strName : Convert.ToString(intActivityId);
        }
    }

    /// <summary>Shows a dbmlWorkFlow by its stage name (the stage lists of the submit window).</summary>
    internal class WorkFlowStageNameConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The as cast turns null or any other type into null, which StageName shows as an
            // empty string.
            return WorkFlowText.StageName(value as dbmlWorkFlow);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The converter works one way only, so a two-way binding that writes back through it
            // throws.
            throw new NotSupportedException();
        }
    }
}
