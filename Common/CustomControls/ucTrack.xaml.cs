/*
 * Fills grdTrack with an application's workflow history, one TrackRow per activity.
 * SetObjdbmlusertrostruct stores the business process id and then calls LoadData, which asks
 * CommonWCFAgent for that process's activities under the acknowledgement number. LoadData
 * therefore uses whatever intBPId the last SetObjdbmlusertrostruct left, which is 0 before the
 * first call. Each activity is mapped by ToTrackRow, whose stage names come from StageName.
 * StageName keeps the stage list of one business process at a time, fetched through
 * MasterWCFagent. Both public methods re-run themselves on the UI thread when called from another
 * thread.
 */
using System;
using System.Collections.Generic;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>The workflow history of the open application: one line per workflow activity.</summary>
    public partial class ucTrack : UserControl
    {
        private CommonWCFAgent AgentCommon = new CommonWCFAgent();
        private MasterWCFagent Agent = new MasterWCFagent();
        /// <summary>
        /// Only stored; setting it to null is the one way it changes the grid.
        /// </summary>
        private DataServiceQuery _DSQueryTrack;
        /// <summary>
        /// Business process passed to the history query, set only by SetObjdbmlusertrostruct.
        /// </summary>
        private int intBPId;
        /// <summary>
        /// Business process whose stages are in lstWorkFlow; 0 until the first activity with
        /// another BPId is mapped.
        /// </summary>
        private int intWorkFlowBPId;
        private List<dbmlWorkFlow> lstWorkFlow = new List<dbmlWorkFlow>();

        public ucTrack()
        {
            InitializeComponent();
        }

        /// <summary>The query behind the history; setting it to null empties the history.</summary>
        public DataServiceQuery DSQueryTrack
        {
            get { return _DSQueryTrack; }
            set
            {
                _DSQueryTrack = value;
                if (value == null)
                {
                    grdTrack.ItemsSource = null;
                }
            }
        }

        /// <summary>Shows the history of the application with that acknowledgement number.</summary>
        public void LoadData(int intAcknowledgementNo)
        {
            if (!Dispatcher.CheckAccess())
            {
                // Invoke is synchronous, so the caller waits until the grid has been filled on the
                // UI thread.
                Dispatcher.Invoke(new Action(() => LoadData(intAcknowledgementNo)));
                return;
            }
            try
            {
                // Clearing first means a failed or empty query leaves an empty grid rather than
                // the previous application's rows.
                grdTrack.ItemsSource = null;
                returndbmlWorkFlowActivity objret = AgentCommon.WorkFlowActivityViewGetByBPIdAcknowledgementNo(intBPId, intAcknowledgementNo);
                // StatusId 1 is SUCCESS in clsEmumenator.enumStatusId; a success with a null
                // activity list leaves the grid empty.
                if (objret != null && objret.objdbmlStatus != null && objret.objdbmlStatus.StatusId == 1)
                {
                    if (objret.objdbmlWorkFlowActivity != null)
                    {
                        grdTrack.ItemsSource = objret.objdbmlWorkFlowActivity.Select(ToTrackRow).ToList();
                    }
                }
                else if (objret != null && objret.objdbmlStatus != null)
                {
                    // A non-success status shows its text, while a null result or null status
                    // shows nothing at all.
                    commonStatic.MessageBoxError(objret.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }

        /// <summary>Shows the history of an application of that business process (the shop does not change it).</summary>
        public void SetObjdbmlusertrostruct(int intBusinessProcessId, int intAppId, int intShopId)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => SetObjdbmlusertrostruct(intBusinessProcessId, intAppId, intShopId)));
                return;
            }
            intBPId = intBusinessProcessId;
            LoadData(intAppId);
        }

        private TrackRow ToTrackRow(dbmlWorkFlowActivityView objActivity)
        {
            // User 0 shows as blank and a missing StartDate as an empty Date; WorkFlowText shows
            // activity and status ids that have no name as their number.
            return new TrackRow
            {
                Stage = StageName(objActivity.BPId, objActivity.WorkFlowId),
                Activity = WorkFlowText.ActivityName(objActivity.ActivityPropId),
                Status = WorkFlowText.StatusName(objActivity.StatusPropertyId),
                User = objActivity.UserId == 0 ? string.Empty : Convert.ToString(objActivity.UserId),
                Date = objActivity.StartDate.HasValue ? objActivity.StartDate.Value.ToString(SecurityInfoClient.DateFormat) : string.Empty,
                Time = objActivity.StartTime,
                Remark = objActivity.Remark
            };
        }

        /// <summary>The stage's name, from the stages of its business process (loaded once per process).</summary>
        private string StageName(int intActivityBPId, int intWorkFlowId)
        {
            // The stage list is fetched again only when the activity's process differs from the
            // last one. An activity whose BPId is 0 matches the field's starting value, so no
            // fetch is made for it.
            if (intActivityBPId != intWorkFlowBPId)
            {
                intWorkFlowBPId = intActivityBPId;
                // The list is emptied before the request, so stages of the previous process are
                // never matched against the new one.
                lstWorkFlow = new List<dbmlWorkFlow>();
                Agent.WorkFlowGetByBPId(intActivityBPId, (sender, e) =>
                {
                    // On an error or an empty result the list stays empty, and because
                    // intWorkFlowBPId is already updated, later activities of the same process do
                    // not fetch it again.
                    if (e.Error == null && e.Result != null && e.Result.objdbmlWorkFlow != null)
                    {
                        lstWorkFlow = e.Result.objdbmlWorkFlow.ToList();
                    }
                });
            }
            dbmlWorkFlow objWorkFlow = lstWorkFlow.FirstOrDefault(itm => itm.WorkFlowId == intWorkFlowId);
            // When no stage in lstWorkFlow has the id, the WorkFlowId itself is shown, for example
            // "12".
            return objWorkFlow != null ? WorkFlowText.StageName(objWorkFlow) : Convert.ToString(intWorkFlowId);
        }
    }

    /// <summary>One line of ucTrack.</summary>
    internal class TrackRow
    {
        public string Stage { get; set; }

        public string Activity { get; set; }

        public string Status { get; set; }

        public string User { get; set; }

        public string Date { get; set; }

        /// <summary>
        /// StartTime is copied as it comes, with no formatting, unlike Date.
        /// </summary>
        public string Time { get; set; }

        public string Remark { get; set; }
    }
}
