using Common.SmartePDSService;

namespace Common.ServiceAgent.FICWCFAgent
{
    // The calls of FICModule.ChildWindow.ucModificationType.
    public partial class FICWCFagent
    {
        /// <summary>The modification types recorded for a ration card.</summary>
        public returndbmlRCModiTypeLink RCModiTypeLinkGetByRationCardId(int intRationCardId)
        {
            return Call(service => service.RCModiTypeLinkGetByRationCardId(intRationCardId));
        }
    }
}
