using System.ServiceModel;

namespace Common.SmartePDSService
{
    public partial interface IMasterWCFService
    {
        /// <summary>The member add types allowed for a business process (ucMember's member type).</summary>
        [OperationContract]
        returndbmlBPAddTypePropertyLinkView BPAddTypePropertyLinkViewGetByBPId(int intBPId);
    }

    public partial interface IFICWCFService
    {
        /// <summary>The members transferred out of a card (in objdbmlMemberDetail).</summary>
        [OperationContract]
        returndbmlMemberDetail TransferMemberDetailGetByRationCardId(int intRationCardId);

        /// <summary>
        /// Adds a member to its card (RationCardId), giving it a MemberDetailId (and a
        /// UniqueMemberId when it has none); the result holds the saved row.
        /// </summary>
        [OperationContract]
        returndbmlMemberDetail MemberDetailInsert(dbmlMemberDetailView objdbmlMemberDetailView);
    }
}
