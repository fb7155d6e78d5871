using Common.SmartePDSService;

namespace Common.ServiceAgent.CommonWCFAgent
{
    // The calls of the custom controls (ucTrack, ucWorkFlow).
    public partial class CommonWCFAgent
    {
        /// <summary>The workflow history of an application, by its acknowledgement number.</summary>
        public returndbmlWorkFlowActivity WorkFlowActivityViewGetByBPIdAcknowledgementNo(int intBPId, int intAcknowledgementNo)
        {
            return Call(service => service.WorkFlowActivityViewGetByBPIdAcknowledgementNo(intBPId, intAcknowledgementNo));
        }
    }
}
