/*
 * Adds photo calls to the FIC contract: reading a photo by unique member id, and a save that
 * answers with a bare status.
 */
using System.ServiceModel;

namespace Common.SmartePDSService
{
    public partial interface IFICWCFService
    {
        [OperationContract]
        dbmlPhoto PhotoGetByUniqueMemberId(int intUniqueMemberId);

        [OperationContract]
        dbmlStatus PhotoSave(dbmlPhoto objdbmlPhoto);
    }
}
