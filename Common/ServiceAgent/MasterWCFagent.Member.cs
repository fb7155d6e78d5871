/*
 * Fetches BPAddTypePropertyLinkView rows for one business process, blocking until the server
 * replies.
 */
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlBPAddTypePropertyLinkView BPAddTypePropertyLinkViewGetByBPId(int intBPId)
        {
            return Call(service => service.BPAddTypePropertyLinkViewGetByBPId(intBPId));
        }
    }
}
