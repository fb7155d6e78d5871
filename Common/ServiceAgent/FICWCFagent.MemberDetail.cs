/*
 * Sends an edited member row; MemberDetailBAL.dbmlMemberDetailUpdateRowBAL calls this and passes
 * the reply on.
 */
using Common.SmartePDSService;

namespace Common.ServiceAgent.FICWCFAgent
{
    public partial class FICWCFagent
    {
        public returndbmlMemberDetail MemberDetailEdit(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            return Call(service => service.MemberDetailEdit(objdbmlMemberDetailView));
        }
    }
}
