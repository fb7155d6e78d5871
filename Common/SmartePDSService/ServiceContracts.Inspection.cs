/*
 * Adds inspection operations to the FIC contract: reading an inspection view by card, business
 * process and acknowledgement ids, saving one, and listing an office's inspectors.
 */
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace Common.SmartePDSService
{
    public partial interface IFICWCFService
    {
        [OperationContract]
        returndbmlInspectionView InspectionViewGetByRCIdBPIdAckId(int intRationCardId, int intBPId, int intAcknowledgementId);

        [OperationContract]
        returndbmlInspectionView InspectionSave(dbmlInspectionView objdbmlInspectionView);

        [OperationContract]
        ObservableCollection<dbmlInspector> InspectorGetByOfficeId(int intOfficeId);
    }
}
