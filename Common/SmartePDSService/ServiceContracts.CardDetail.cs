using System.ServiceModel;

namespace Common.SmartePDSService
{
    // The operations that FICModule.ChildWindow.ucModificationType needs.
    public partial interface IMasterWCFService
    {
        /// <summary>
        /// The modification types offered under a business process: one row per type linked to
        /// that BP (BPId, ModificationTypeId, ModificationType = the type's name).
        /// </summary>
        [OperationContract]
        returndbmlBPModiTypeLinkView BPModiTypeLinkViewGetByBPId(int intBPId);
    }

    public partial interface IFICWCFService
    {
        /// <summary>The modification types recorded for a ration card (its RCModiTypeLink rows).</summary>
        [OperationContract]
        returndbmlRCModiTypeLink RCModiTypeLinkGetByRationCardId(int intRationCardId);
    }
}
