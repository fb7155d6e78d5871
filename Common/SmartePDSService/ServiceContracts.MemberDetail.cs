using System.ServiceModel;

namespace Common.SmartePDSService
{
    public partial interface IFICWCFService
    {
        /// <summary>Replaces the stored member row; the result holds the saved row.</summary>
        [OperationContract]
        returndbmlMemberDetail MemberDetailEdit(dbmlMemberDetailView objdbmlMemberDetailView);
    }
}
