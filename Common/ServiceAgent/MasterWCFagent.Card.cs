/*
 * Reads the FPS records of one office in a blocking call.
 */
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        public returndbmlFPS FPSGetByOfficeId(int intOfficeId)
        {
            return Call(service => service.FPSGetByOfficeId(intOfficeId));
        }
    }
}
