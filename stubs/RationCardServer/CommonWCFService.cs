// Stand-in for the ration-card server (its WCF services and data service; not available here): the workflow-activity operations (ICommonWCFService).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ServiceModel;
using Common.SmartePDSService;
using RationCardServer.Store;

namespace RationCardServer
{
    /// <summary>
    /// The workflow activities (ICommonWCFService): each insert or edit records the activities and
    /// moves the status of the documents they belong to. Other files may add operations to this
    /// partial class.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class CommonWCFService : ICommonWCFService
    {
        private readonly RationCardStore store;

        public CommonWCFService(RationCardStore store)
        {
            this.store = store;
        }

        public returndbmlWorkFlowActivity WorkFlowActivityEdit(ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView)
        {
            return Record(objdbmlWorkFlowActivityView, true);
        }

        public returndbmlWorkFlowActivity WorkFlowActivityInsert(ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView)
        {
            return Record(objdbmlWorkFlowActivityView, false);
        }

        /// <summary>Records the activities; the result holds the current activities of the first row's document.</summary>
        private returndbmlWorkFlowActivity Record(ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView, bool blnEdit)
        {
            lock (store.SyncRoot)
            {
                List<Row> activities = Row.FromAll(objdbmlWorkFlowActivityView);
                string error = store.RecordActivities(activities, blnEdit);
                returndbmlWorkFlowActivity result = new returndbmlWorkFlowActivity { objdbmlStatus = Results.Of(error) };
                if (error == null)
                {
                    result.objdbmlWorkFlowActivity = Row.ToList<dbmlWorkFlowActivityView>(store.ActiveActivities(activities[0].Int("BPId"), activities[0].Int("DocId")));
                }
                return result;
            }
        }
    }
}
