using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    // The calls of FICModule.ChildWindow.ucModificationType.
    public partial class MasterWCFagent
    {
        /// <summary>The modification types offered under a business process.</summary>
        public returndbmlBPModiTypeLinkView BPModiTypeLinkViewGetByBPId(int intBPId)
        {
            return Call(service => service.BPModiTypeLinkViewGetByBPId(intBPId));
        }
    }
}
