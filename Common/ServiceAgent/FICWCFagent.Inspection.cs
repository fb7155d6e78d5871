/*
 * Blocking calls that read an application's inspection by card, business process and
 * acknowledgement, save an inspection, and list an office's inspectors.
 */
using System.Collections.ObjectModel;
using Common.SmartePDSService;

namespace Common.ServiceAgent.FICWCFAgent
{
    /// <summary>The inspection of an application and the inspectors of an office.</summary>
    public partial class FICWCFagent
    {
        public returndbmlInspectionView InspectionViewGetByRCIdBPIdAckId(int intRationCardId, int intBPId, int intAcknowledgementId)
        {
            // The three ids go to the server in this order: card, business process,
            // acknowledgement.
            return Call(service => service.InspectionViewGetByRCIdBPIdAckId(intRationCardId, intBPId, intAcknowledgementId));
        }

        public returndbmlInspectionView InspectionSave(dbmlInspectionView objdbmlInspectionView)
        {
            // Returns the saved inspection view from the server rather than a bare status.
            return Call(service => service.InspectionSave(objdbmlInspectionView));
        }

        public ObservableCollection<dbmlInspector> InspectorGetByOfficeId(int intOfficeId)
        {
            return Call(service => service.InspectorGetByOfficeId(intOfficeId));
        }
    }
}
