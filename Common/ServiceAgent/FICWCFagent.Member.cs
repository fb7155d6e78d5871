/*
 * Blocking member-detail calls: read a card's members for transfer, and add a member.
 */
using Common.SmartePDSService;

namespace Common.ServiceAgent.FICWCFAgent
{
    public partial class FICWCFagent
    {
        public returndbmlMemberDetail TransferMemberDetailGetByRationCardId(int intRationCardId)
        {
            return Call(service => service.TransferMemberDetailGetByRationCardId(intRationCardId));
        }

        public returndbmlMemberDetail MemberDetailInsert(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            // Returns the server's reply unchecked; callers read its objdbmlStatus themselves.
            return Call(service => service.MemberDetailInsert(objdbmlMemberDetailView));
        }
    }
}
