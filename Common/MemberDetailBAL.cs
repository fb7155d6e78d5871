using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;

namespace Common
{
    /// <summary>
    /// Saves a member row of the split screen through the server, then reads the card's members
    /// back, so that the screen continues from what the server stored.
    /// </summary>
    public class MemberDetailBAL
    {
        private readonly FICWCFagent AgentFIC = new FICWCFagent();

        /// <summary>The document type of the files that go with the saved member.</summary>
        public int intBusinessProcessTypePropIdStatic { get; set; }

        public returndbmlMemberDetail dbmlMemberDetailUpdateRowBAL(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            return AgentFIC.MemberDetailEdit(objdbmlMemberDetailView);
        }

        /// <summary>
        /// The card's members as the server now holds them, for the saved result; serverHost is the
        /// server that the agents call (CommonServerHost.ServerHost()).
        /// </summary>
        public returndbmlMemberDetail dbmlMemberDetailUpdateRowBALCache(returndbmlMemberDetail objreturndbmlMemberDetail, object serverHost)
        {
            if (objreturndbmlMemberDetail == null || objreturndbmlMemberDetail.objdbmlStatus == null || objreturndbmlMemberDetail.objdbmlStatus.StatusId != 1
                || objreturndbmlMemberDetail.objdbmlMemberDetailView == null || objreturndbmlMemberDetail.objdbmlMemberDetailView.Count == 0)
            {
                return objreturndbmlMemberDetail;
            }
            returndbmlMemberDetail objStored = AgentFIC.MemberDetailGetByRationCardId(objreturndbmlMemberDetail.objdbmlMemberDetailView[0].RationCardId);
            objStored.BusinessProcessId = objreturndbmlMemberDetail.BusinessProcessId;
            return objStored;
        }
    }

    public static class CommonServerHost
    {
        /// <summary>The address of the ration-card server that the agents call.</summary>
        public static object ServerHost()
        {
            return ServiceAgent.ServiceSettings.BaseAddress;
        }
    }

    public static class DataUploadClass
    {
        /// <summary>
        /// Sends on the documents waiting for a business process. The attachment controls store
        /// each file on the server as it is attached, so no document waits here.
        /// </summary>
        public static void UploadDocumentToFTPBAL(int intBusinessProcessId, int intTypePropId)
        {
        }
    }
}
