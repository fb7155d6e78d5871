using System;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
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

        /// <summary>cwRationCardSearchView's date search: To is the date box's midnight, and an application made today is found.</summary>
        [Fact]
        public void DateSearch_IncludesTheToDay()
        {
            int intBPId = CommonHardCodeFunctions.GetFreshRCBPId();
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(intBPId, "Rekha Jain"), (s, e) => saved = e.Result);

            var rows = Applications.Rows<edmxRCHeaderSearchView>(AgentFIC.DSRCHeaderSearchViewGetByBPIdFromDateToDate(intBPId, DateTime.Today, DateTime.Today));
            Assert.Contains(rows, r => r.AcknowledgementId == saved.objdbmlRCHeader.Single().AcknowledgementNo);
        }

        [Fact]
        public void SurrenderReference_UsedByAnotherApplicationIsRefused()
        {
            dbmlStatus other = AgentFIC.CeckDuplicateSurrenderRefNo(0, "SR/2019/001", 1);
            Assert.Equal(0, other.StatusId);
            Assert.Contains("acknowledgement no. 1", other.Status);

            Assert.Equal(1, AgentFIC.CeckDuplicateSurrenderRefNo(1, "SR/2019/001", 1).StatusId);
        }

        /// <summary>
        /// A fresh card from create to approval with the rows NewApplicationViewModel builds: it
        /// passes create, mark, inspection, approve and final to the card-instruction stage, where
        /// oncmdSubmitDoc (NewApplicationViewModel.SubmitDocAndControls.cs) sends the approving row
        /// with the row that queues the card into the create batch at stage 277; the transfer stage
        /// it looks up is there. The card is active and the activity submitted, so the screen prints the card.
        /// </summary>
        [Fact]
        public void WorkFlow_NewApplicationFromCreateThroughEveryStageToApproval()
        {
            int intBPId = CommonHardCodeFunctions.GetFreshRCBPId();
            ObservableCollection<dbmlWorkFlow> stages = Applications.Stages(intBPId);
            int intTransferId = stages.First(w => w.PropertyId == CommonHardCodeFunctions.GetTransferWorkFlowTypeId()).WorkFlowId;
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(intBPId, "Neha Verma"), (s, e) => saved = e.Result);

            dbmlWorkFlowActivityView approved = Applications.Approve(intBPId, saved.objdbmlWorkFlowActivityView.Single(), CommonHardCodeFunctions.GetCreateBatchRCBPId(), 277);

            Assert.Equal(CommonHardCodeFunctions.GetSubmitStatus(), approved.StatusPropertyId);
            Assert.Equal(1, AgentFIC.ActiveRationCardGetByRCId(saved.objdbmlPKTable.PKTableId).objdbmlStatus.StatusId);
            returndbmlWorkFlowActivity history = AgentCommon.WorkFlowActivityViewGetByBPIdAcknowledgementNo(intBPId, saved.objdbmlRCHeader.Single().AcknowledgementNo);
            Assert.Equal(stages.Select(w => w.WorkFlowId).Where(i => i != intTransferId), history.objdbmlWorkFlowActivity.Select(a => a.WorkFlowId).Distinct());
        }

        /// <summary>
        /// A modification of the active card 3 approved with the rows ModificationViewModel builds:
        /// on stage 416 oncmdSubmitDoc (ModificationViewModel.SubmitDocAndControls.cs) sends the
        /// approving row with the row that queues the card into the card update at stage 410. The new card is the
        /// active card of the number; card 3 is closed, and its lookup answers information.
        /// </summary>
        [Fact]
        public void WorkFlow_ModificationApprovedOnStage416ReplacesTheCard()
        {
            int intBPId = CommonHardCodeFunctions.GetModifyRCBPId();
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(intBPId, null, 3), (s, e) => saved = e.Result);
            dbmlWorkFlowActivityView current = Applications.Walk(Applications.Stages(intBPId), saved.objdbmlWorkFlowActivityView.Single(), w => w.WorkFlowId == 416);

            dbmlWorkFlowActivityView approve = Applications.Submit(current, CommonHardCodeFunctions.GetApproveStatus(), true);
            Applications.Send(Applications.Activities(approve, Applications.Queue(approve, CommonHardCodeFunctions.GetRCUpdateBPId(), 410)));

            Assert.Equal(saved.objdbmlPKTable.PKTableId, AgentFIC.ActiveRationCardGetByManualRCNo("RC0000000003").objdbmlRationCardSelfView.Single().RationCardId);
            Assert.Equal((int)clsEmumenator.enumStatusId.INFORMATION, AgentFIC.ActiveRationCardGetByRCId(3).objdbmlStatus.StatusId);
        }

        /// <summary>
        /// RenewalAnnapurnaCardViewModel hands over even on its last stage, where BindWorkFlow
        /// keeps that stage: the forward there ends the workflow and approves the card. Its reject
        /// on the card-instruction stage is the single row that stays active, and rejects it.
        /// </summary>
        [Fact]
        public void WorkFlow_RenewalApprovedByHandOverToItsLastStageOrRejected()
        {
            ObservableCollection<dbmlWorkFlow> stages = Applications.Stages(19);
            int intLastId = stages.Last().WorkFlowId;
            dbmlWorkFlowActivityView[] last = new[] { "Anita Rao", "Sunil Rao" }.Select(name =>
            {
                returndbmlRationCard saved = null;
                AgentFIC.RationCardInsert(Applications.New(19, name), (s, e) => saved = e.Result);
                return Applications.Walk(stages, saved.objdbmlWorkFlowActivityView.Single(), w => w.WorkFlowId == intLastId);
            }).ToArray();

            Applications.Send(Applications.HandOver(last[0], CommonHardCodeFunctions.GetForwardStatus(), intLastId));
            Assert.Equal(CommonHardCodeFunctions.GetRejectStatus(), Applications.Send(Applications.Activities(Applications.Submit(last[1], CommonHardCodeFunctions.GetRejectStatus(), true))).StatusPropertyId);

            Assert.Equal(1, AgentFIC.ActiveRationCardGetByRCId(last[0].DocId).objdbmlStatus.StatusId);
            Assert.Equal(CommonHardCodeFunctions.GetRejectStatus(), AgentFIC.RationCardGetByRationCardId(last[1].DocId).objdbmlRationCardSelfView.Single().StatusPropertyId);
        }

        /// <summary>
        /// A deactivation of an approved card, approved with the single row that
        /// RationCardDeactivationViewModel sends on the card-instruction stage, closes the card.
        /// </summary>
        [Fact]
        public void WorkFlow_DeactivationApprovedClosesTheCard()
        {
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(CommonHardCodeFunctions.GetFreshRCBPId(), "Kiran Das"), (s, e) => saved = e.Result);
            Applications.Approve(CommonHardCodeFunctions.GetFreshRCBPId(), saved.objdbmlWorkFlowActivityView.Single(), CommonHardCodeFunctions.GetCreateBatchRCBPId(), 277);
            int intBPId = CommonHardCodeFunctions.GetRationCardDeActivationReasonBPId();
            returndbmlRationCardDeactivation request = new returndbmlRationCardDeactivation
            {
                objdbmlRCDeactivation = new ObservableCollection<dbmlRCDeactivation> { new dbmlRCDeactivation { BPId = intBPId, OfficeId = 1, CreateId = 1 } },
                objdbmlRCDeactivationDetailView = new ObservableCollection<dbmlRCDeactivationDetailView> { new dbmlRCDeactivationDetailView { RationCardId = saved.objdbmlPKTable.PKTableId, DeactivationReasonId = 501 } }
            };
            returndbmlRationCardDeactivation deactivation = AgentFIC.RCDeactivationInsert(request);

            dbmlWorkFlowActivityView current = Applications.Walk(Applications.Stages(intBPId), deactivation.objdbmlWorkFlowActivityView.Single(), w => w.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId());
            Applications.Send(Applications.Activities(Applications.Submit(current, CommonHardCodeFunctions.GetApproveStatus(), true)));

            Assert.Equal((int)clsEmumenator.enumStatusId.INFORMATION, AgentFIC.ActiveRationCardGetByRCId(saved.objdbmlPKTable.PKTableId).objdbmlStatus.StatusId);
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
