/*
 * Builds deferred data-service queries filtered by state or business process, plus one unfiltered
 * deactivation query; nothing reaches the server until a window runs them.
 */
using System.Data.Services.Client;
using System.Linq;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.FICWCFAgent
{
    /// <summary>The data-service queries of the module's surrender, reactivation and deactivation search windows.</summary>
    public partial class FICWCFagent
    {
        public DataServiceQuery DSRationCardToSurrenderViewGetByStateId(int intStateId)
        {
            // Where composes into the query sent to the server, so the filter runs there; the
            // result is a DataServiceQuery, which the cast exposes untyped.
            return (DataServiceQuery)Query<edmxRationCardToSurrenderView>().Where(r => r.StateId == intStateId);
        }

        public DataServiceQuery DSRCHeaderViewGetByBPId(int intBPId)
        {
            return (DataServiceQuery)Query<edmxRCHeaderView>().Where(r => r.BPId == intBPId);
        }

        public DataServiceQuery DSRCDeactivationViewGetByBPId(int intBPId)
        {
            return (DataServiceQuery)Query<edmxRCDeactivationView>().Where(r => r.BPId == intBPId);
        }

        public DataServiceQuery DSRCDeactivationViewGetAll()
        {
            return Query<edmxRCDeactivationView>();
        }
    }
}
