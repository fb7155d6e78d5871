using System.Linq;
using Common;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Xunit;

namespace FICModule.Tests
{
    /// <summary>The rules and error paths the screens rest on.</summary>
    [Collection("Server")]
    public class RuleTests
    {
        private readonly FICWCFagent AgentFIC = new FICWCFagent();
        private readonly MasterWCFagent Agent = new MasterWCFagent();
        private readonly CommonWCFAgent AgentCommon = new CommonWCFAgent();

        [Fact]
        public void MissingId_GivesTheFailureStatusAndAMessage()
        {
            returndbmlRationCardDeactivation result = null;
            AgentFIC.RCDeactivationGetByDeativationId(99999, (s, e) => result = e.Result);

            Assert.Equal((int)clsEmumenator.enumStatusId.FAILURE, result.objdbmlStatus.StatusId);
            Assert.Contains("99999", result.objdbmlStatus.Status);
        }

        [Fact]
        public void SurrenderReference_UsedByAnotherApplicationIsRefused()
        {
            dbmlStatus other = AgentFIC.CeckDuplicateSurrenderRefNo(0, "SR/2019/001", 1);
            Assert.Equal(0, other.StatusId);
            Assert.Contains("acknowledgement no. 1", other.Status);

            Assert.Equal(1, AgentFIC.CeckDuplicateSurrenderRefNo(1, "SR/2019/001", 1).StatusId);
        }

        [Fact]
        public void WorkFlowActivity_ApprovalOnTheFinalStageMakesTheCardActive()
        {
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(CommonHardCodeFunctions.GetFreshRCBPId(), "Neha Verma"), (s, e) => saved = e.Result);
            int intRationCardId = saved.objdbmlPKTable.PKTableId;
            Assert.Equal(0, AgentFIC.ActiveRationCardGetByRCId(intRationCardId).objdbmlStatus.StatusId);

            dbmlWorkFlowActivityView current = saved.objdbmlWorkFlowActivityView.Single();
            dbmlWorkFlowActivityView close = new dbmlWorkFlowActivityView { BPId = current.BPId, DocId = intRationCardId, WorkFlowId = current.WorkFlowId, StatusPropertyId = CommonHardCodeFunctions.GetSubmitStatus(), Active = false, UserId = 1 };
            dbmlWorkFlowActivityView approve = new dbmlWorkFlowActivityView { BPId = current.BPId, DocId = intRationCardId, WorkFlowId = 63, StatusPropertyId = CommonHardCodeFunctions.GetApproveStatus().Value, Active = true, UserId = 1 };
            returndbmlWorkFlowActivity moved = null;
            AgentCommon.WorkFlowActivityInsert(Applications.Activities(close, approve), (s, e) => moved = e.Result);

            Assert.Equal(63, moved.objdbmlWorkFlowActivity.Single().WorkFlowId);
            Assert.Equal(1, AgentFIC.ActiveRationCardGetByRCId(intRationCardId).objdbmlStatus.StatusId);
        }

        [Fact]
        public void Attachments_ListedByProcessDocumentAndTypeUntilRemoved()
        {
            int intBPId = CommonHardCodeFunctions.GetModifyRCBPId();
            int intDocTypeId = (int)DocType.HeaderMaster;
            dbmlDocument file = new dbmlDocument { BPId = intBPId, DocId = 2, DocTypeId = intDocTypeId, FileName = "surrender.pdf", DocumentData = new byte[] { 1, 2, 3 }, UserId = 1 };
            Assert.Equal(1, AgentCommon.AttachedDocumentInsert(file).StatusId);

            dbmlDocument saved = AgentCommon.AttachedDocumentGetByBPIdDocIdDocTypeId(intBPId, 2, intDocTypeId).Single();
            Assert.Equal(new byte[] { 1, 2, 3 }, saved.DocumentData);
            Assert.Empty(AgentCommon.AttachedDocumentGetByBPIdDocIdDocTypeId(intBPId, 2, -6));
            Assert.Empty(AgentCommon.AttachedDocumentGetByBPIdDocIdDocTypeId(CommonHardCodeFunctions.GetFreshRCBPId(), 2, intDocTypeId));

            Assert.Equal(1, AgentCommon.AttachedDocumentDelete(saved.AttachedDocumentId).StatusId);
            Assert.Empty(AgentCommon.AttachedDocumentGetByBPIdDocIdDocTypeId(intBPId, 2, intDocTypeId));
        }

        [Fact]
        public void SMS_TheTemplateComesOnlyUntilTheMessageIsLogged()
        {
            int intSMSNo = CommonHardCodeFunctions.GetSMSToApplicantForAckNoAndAppDate();
            returndbmlSMS first = null;
            Agent.SMSLogGetByBPIdDocIdSMSNo(CommonHardCodeFunctions.GetLPGLinkBPId(), 3, intSMSNo, (s, e) => first = e.Result);
            dbmlSMS template = first.objdbmlSMS.Single();

            first.objdbmlSMSLog.Add(new dbmlSMSLog { BPId = CommonHardCodeFunctions.GetLPGLinkBPId(), DocId = 3, SMSNo = System.Convert.ToInt32(template.SMSNo), MobileNo = 9800000003, SMSMSG = "Received" });
            Assert.Equal(1, Agent.SMSLogInsert(first).StatusId);

            returndbmlSMS again = null;
            Agent.SMSLogGetByBPIdDocIdSMSNo(CommonHardCodeFunctions.GetLPGLinkBPId(), 3, intSMSNo, (s, e) => again = e.Result);
            Assert.Empty(again.objdbmlSMS);
            Assert.Single(again.objdbmlSMSLog);
        }
    }
}
