using System.ServiceModel;

namespace Common.SmartePDSService
{
    // The operations that the custom controls of Common.CustomControls need (button rights, the
    // document track, the printed report).
    public partial interface IMasterWCFService
    {
        /// <summary>
        /// The rights of a user at one workflow stage of a business process: one row per
        /// activity the user may perform there (PropertyId = the activity id of
        /// CommonHardCodeFunctions: Accept, Add, ChangeStatus, Edit, Submit).
        /// </summary>
        [OperationContract]
        returndbmlUserRightsView UserRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int intBPId, int intWorkFlowId, int intOfficeId, int intUserId);

        /// <summary>
        /// The report's title and the stored fields of the card or application with that id, as
        /// plain text (replaces the report server).
        /// </summary>
        [OperationContract]
        string ReportRender(string reportName, int id, int bpId);
    }

    public partial interface ICommonWCFService
    {
        /// <summary>
        /// Every workflow activity (active and closed) of the application with that
        /// acknowledgement number, oldest first; intBPId 0 means any business process.
        /// </summary>
        [OperationContract]
        returndbmlWorkFlowActivity WorkFlowActivityViewGetByBPIdAcknowledgementNo(int intBPId, int intAcknowledgementNo);
    }
}
