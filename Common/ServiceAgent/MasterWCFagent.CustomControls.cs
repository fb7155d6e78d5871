using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    // The calls of the custom controls (ucButtonControl, ucReportViewerView).
    public partial class MasterWCFagent
    {
        /// <summary>The signed-in user's rights at one workflow stage of a business process.</summary>
        public returndbmlUserRightsView UserRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int intBPId, int intWorkFlowId)
        {
            return Call(service => service.UserRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBPId, intWorkFlowId, SecurityInfoClient.OfficeId, SecurityInfoClient.UserId));
        }

        /// <summary>A named report for one card or application, as plain text.</summary>
        public string ReportRender(string reportName, int id, int bpId)
        {
            return Call(service => service.ReportRender(reportName, id, bpId));
        }
    }
}
