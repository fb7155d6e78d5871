using System;
using System.Collections.ObjectModel;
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

        /// <summary>
        /// A fresh card from create to approval with the rows NewApplicationViewModel builds: it
        /// passes create, mark, inspection, approve and final to the card-instruction stage, where
        /// oncmdSubmitDoc (NewApplicationViewModel.3.cs) sends the approving row with the row that
        /// queues the card into the create batch at stage 277; the transfer stage it looks up is
        /// there. The card is active and the activity submitted, so the screen prints the card.
        /// </summary>
        [Fact]
        public void WorkFlow_NewApplicationFromCreateThroughEveryStageToApproval()
        {
            int intBPId = CommonHardCodeFunctions.GetFreshRCBPId();
            ObservableCollection<dbmlWorkFlow> stages = Stages(intBPId);
            int intTransferId = stages.First(w => w.PropertyId == CommonHardCodeFunctions.GetTransferWorkFlowTypeId()).WorkFlowId;
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(intBPId, "Neha Verma"), (s, e) => saved = e.Result);

            dbmlWorkFlowActivityView approved = Approve(Walk(stages, saved.objdbmlWorkFlowActivityView.Single(), w => w.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()));

            Assert.Equal(CommonHardCodeFunctions.GetSubmitStatus(), approved.StatusPropertyId);
            Assert.Equal(1, AgentFIC.ActiveRationCardGetByRCId(saved.objdbmlPKTable.PKTableId).objdbmlStatus.StatusId);
            returndbmlWorkFlowActivity history = AgentCommon.WorkFlowActivityViewGetByBPIdAcknowledgementNo(intBPId, saved.objdbmlRCHeader.Single().AcknowledgementNo);
            Assert.Equal(stages.Select(w => w.WorkFlowId).Where(i => i != intTransferId), history.objdbmlWorkFlowActivity.Select(a => a.WorkFlowId).Distinct());
        }

        /// <summary>
        /// A modification of the active card 3 approved with the rows ModificationViewModel builds:
        /// on stage 416 oncmdSubmitDoc (ModificationViewModel.3.cs) sends the approving row with
        /// the row that queues the card into the card update at stage 410. The new card is the
        /// active card of the number; card 3 is closed, and its lookup answers information.
        /// </summary>
        [Fact]
        public void WorkFlow_ModificationApprovedOnStage416ReplacesTheCard()
        {
            int intBPId = CommonHardCodeFunctions.GetModifyRCBPId();
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(intBPId, null, 3), (s, e) => saved = e.Result);
            dbmlWorkFlowActivityView current = Walk(Stages(intBPId), saved.objdbmlWorkFlowActivityView.Single(), w => w.WorkFlowId == 416);

            dbmlWorkFlowActivityView approve = Applications.Submit(current, CommonHardCodeFunctions.GetApproveStatus(), true);
            Send(Applications.Activities(approve, Applications.Queue(approve, CommonHardCodeFunctions.GetRCUpdateBPId(), 410)));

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
            ObservableCollection<dbmlWorkFlow> stages = Stages(19);
            int intLastId = stages.Last().WorkFlowId;
            dbmlWorkFlowActivityView[] last = new[] { "Anita Rao", "Sunil Rao" }.Select(name =>
            {
                returndbmlRationCard saved = null;
                AgentFIC.RationCardInsert(Applications.New(19, name), (s, e) => saved = e.Result);
                return Walk(stages, saved.objdbmlWorkFlowActivityView.Single(), w => w.WorkFlowId == intLastId);
            }).ToArray();

            Send(Applications.HandOver(last[0], CommonHardCodeFunctions.GetForwardStatus(), intLastId));
            Assert.Equal(CommonHardCodeFunctions.GetRejectStatus(), Send(Applications.Activities(Applications.Submit(last[1], CommonHardCodeFunctions.GetRejectStatus(), true))).StatusPropertyId);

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
            Approve(Walk(Stages(CommonHardCodeFunctions.GetFreshRCBPId()), saved.objdbmlWorkFlowActivityView.Single(), w => w.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId()));
            int intBPId = CommonHardCodeFunctions.GetRationCardDeActivationReasonBPId();
            returndbmlRationCardDeactivation request = new returndbmlRationCardDeactivation
            {
                objdbmlRCDeactivation = new ObservableCollection<dbmlRCDeactivation> { new dbmlRCDeactivation { BPId = intBPId, OfficeId = 1, CreateId = 1 } },
                objdbmlRCDeactivationDetailView = new ObservableCollection<dbmlRCDeactivationDetailView> { new dbmlRCDeactivationDetailView { RationCardId = saved.objdbmlPKTable.PKTableId, DeactivationReasonId = 501 } }
            };
            returndbmlRationCardDeactivation deactivation = AgentFIC.RCDeactivationInsert(request);

            dbmlWorkFlowActivityView current = Walk(Stages(intBPId), deactivation.objdbmlWorkFlowActivityView.Single(), w => w.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId());
            Send(Applications.Activities(Applications.Submit(current, CommonHardCodeFunctions.GetApproveStatus(), true)));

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

        private ObservableCollection<dbmlWorkFlow> Stages(int intBPId)
        {
            returndbmlWorkFlow workflow = null;
            Agent.WorkFlowGetByBPId(intBPId, (s, e) => workflow = e.Result);
            return workflow.objdbmlWorkFlow;
        }

        /// <summary>
        /// Takes the document from its current activity to the first stage that ends it, as the
        /// screens do: oncmdAccept takes a pending activity, and oncmdSubmitDoc forwards it to the
        /// stage BindWorkFlow picks, the first of the next sequence. Returns the activity there.
        /// </summary>
        private dbmlWorkFlowActivityView Walk(ObservableCollection<dbmlWorkFlow> stages, dbmlWorkFlowActivityView current, Func<dbmlWorkFlow, bool> ends)
        {
            while (true)
            {
                if (current.UserId == 0)
                {
                    current = Send(Applications.Activities(Applications.Accept(current)), true);
                }
                dbmlWorkFlow stage = stages.Single(w => w.WorkFlowId == current.WorkFlowId);
                if (ends(stage))
                {
                    return current;
                }
                current = Send(Applications.HandOver(current, CommonHardCodeFunctions.GetForwardStatus(), stages.First(w => w.Sequence == stage.Sequence + 1).WorkFlowId));
            }
        }

        /// <summary>NewApplicationViewModel's approving rows: the submit row and the create-batch row 277.</summary>
        private dbmlWorkFlowActivityView Approve(dbmlWorkFlowActivityView current)
        {
            dbmlWorkFlowActivityView approve = Applications.Submit(current, CommonHardCodeFunctions.GetApproveStatus(), true);
            return Send(Applications.Activities(approve, Applications.Queue(approve, CommonHardCodeFunctions.GetCreateBatchRCBPId(), 277)));
        }

        /// <summary>Sends the rows as the screens do and returns the document's current activity.</summary>
        private dbmlWorkFlowActivityView Send(ObservableCollection<dbmlWorkFlowActivityView> rows, bool blnEdit = false)
        {
            returndbmlWorkFlowActivity moved = null;
            if (blnEdit)
            {
                AgentCommon.WorkFlowActivityEdit(rows, (s, e) => moved = e.Result);
            }
            else
            {
                AgentCommon.WorkFlowActivityInsert(rows, (s, e) => moved = e.Result);
            }
            Assert.True(moved.objdbmlStatus.StatusId == 1, moved.objdbmlStatus.Status);
            return moved.objdbmlWorkFlowActivity.Single();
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
