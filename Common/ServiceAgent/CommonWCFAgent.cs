/*
 * Builds the agent for the CommonWCFService contract and posts workflow-activity edits and
 * inserts, whose results reach the caller through a callback.
 */
using System;
using System.Collections.ObjectModel;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommonWCFAgent
{
    /// <summary>The workflow activities of the server.</summary>
    public partial class CommonWCFAgent : WCFAgentBase<ICommonWCFService>
    {
        /// <summary>
        /// The name becomes BaseAddress + "CommonWCFService.svc" when the first call builds the
        /// channel factory.
        /// </summary>
        public CommonWCFAgent()
            : base("CommonWCFService")
        {
        }

        public void WorkFlowActivityEdit(ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView, EventHandler<WorkFlowActivityEditCompletedEventArgs> callback)
        {
            // The request runs before this method returns; only the callback is deferred to the
            // caller's dispatcher, with this agent as sender and null user state.
            Call(service => service.WorkFlowActivityEdit(objdbmlWorkFlowActivityView), (result, error) => callback(this, new WorkFlowActivityEditCompletedEventArgs(result, error, null)));
        }

        public void WorkFlowActivityInsert(ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView, EventHandler<WorkFlowActivityInsertCompletedEventArgs> callback)
        {
            Call(service => service.WorkFlowActivityInsert(objdbmlWorkFlowActivityView), (result, error) => callback(this, new WorkFlowActivityInsertCompletedEventArgs(result, error, null)));
        }
    }
}
