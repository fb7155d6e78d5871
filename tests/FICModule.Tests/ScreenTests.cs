/*
 * Drives each screen's save, load, edit and approval round trips against the server through the
 * FIC and master agents, and asserts on the returned status ids and on rows read back. Requests
 * come from the Applications helpers, which build them as the view models do, and workflow
 * activities move with Applications.Walk, Submit, HandOver, Queue and Approve. The private helpers
 * chain together: ApproveNew saves a request through Save and approves it, and CompleteSurrender
 * uses it twice, once for a fresh card and once for that card's complete surrender.
 * AgainstSurrender then builds a new application linked to that surrender's card. The tests belong
 * to the "Server" xUnit collection, and many assert fixed names, counts and ids, so they depend on
 * the rows the server already holds.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using Xunit;

namespace FICModule.Tests
{
    /// <summary>Each screen's main round trip, through the agent calls its view model makes.</summary>
    [Collection("Server")]
    public class ScreenTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets its own agents.
        /// </summary>
        private readonly FICWCFagent AgentFIC = new FICWCFagent();
        private readonly MasterWCFagent Agent = new MasterWCFagent();

        /// <summary>
        /// Insert, edit and delete of a fresh application. The edit sends the saved response back
        /// whole, and the delete is keyed by process and acknowledgement rather than by card id.
        /// </summary>
        [Fact]
        public void NewApplication_InsertEditAndDelete()
        {
            returndbmlRationCard request = Applications.New(CommonHardCodeFunctions.GetFreshRCBPId(), "Kavita Sharma");
            // The address has no DocId. The assertion below expects the insert to give it the new
            // card's id, which ties the address to the card.
            request.objdbmlAddress = new ObservableCollection<dbmlAddress>
            {
                new dbmlAddress { AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId(), HouseNo = "5", DistrictId = 1 }
            };
            returndbmlRationCard saved = null;
            // The result is read right after this call, so the test relies on the callback having
            // run before the call returns.
            AgentFIC.RationCardInsert(request, (s, e) => saved = e.Result);

            Assert.Equal(1, saved.objdbmlStatus.StatusId);
            dbmlRationCardSelfView card = saved.objdbmlRationCardSelfView.Single();
            // The card row and its header must carry the same acknowledgement number, so either
            // one finds the other.
            Assert.Equal(card.AcknowledgementId, saved.objdbmlRCHeader.Single().AcknowledgementNo);
            Assert.Equal(card.RationCardId, saved.objdbmlAddress.Single().DocId);
            dbmlWorkFlowActivityView activity = saved.objdbmlWorkFlowActivityView.Single();
            // 61 is the workflow stage id the test expects a fresh insert to open on, with an
            // open-status activity.
            Assert.Equal(61, activity.WorkFlowId);
            Assert.Equal(CommonHardCodeFunctions.GetOpenStatus(), activity.StatusPropertyId);

            card.ApplicantName = "Kavita S. Sharma";
            returndbmlRationCard edited = null;
            // The whole saved response goes back, with only the applicant name on the card row
            // changed. The reload below proves that the name was stored.
            AgentFIC.RationCardEdit(saved, (s, e) => edited = e.Result);
            Assert.Equal(1, edited.objdbmlStatus.StatusId);
            Assert.Equal("Kavita S. Sharma", AgentFIC.RationCardGetByRationCardId(card.RationCardId).objdbmlRationCardSelfView.Single().ApplicantName);

            returndbmlStatus deleted = null;
            // The delete takes the BP id and the card's acknowledgement id. .Value throws if the
            // saved card came back without an acknowledgement id.
            AgentFIC.RationCardDelete(CommonHardCodeFunctions.GetFreshRCBPId(), card.AcknowledgementId.Value, (s, e) => deleted = e.Result);
            Assert.Equal(1, deleted.objdbmlStatus.StatusId);
            // After the delete, the lookup by card id answers with the INFORMATION status instead
            // of success.
            Assert.Equal((int)clsEmumenator.enumStatusId.INFORMATION, AgentFIC.RationCardGetByRationCardId(card.RationCardId).objdbmlStatus.StatusId);
        }

        /// <summary>
        /// A modification is a new application linked by LinkId to an active card, with its
        /// modification types sent alongside.
        /// </summary>
        [Fact]
        public void Modification_ApplicationOnActiveCardKeepsItsModificationTypes()
        {
            returndbmlRationCard active = AgentFIC.ActiveRationCardGetByManualRCNo("RC0000000003");
            Assert.Equal(1, active.objdbmlStatus.StatusId);

            // The applicant name is null; LinkId is the active card's id, which is the only thing
            // tying the application to that card.
            returndbmlRationCard request = Applications.New(CommonHardCodeFunctions.GetModifyRCBPId(), null, active.objdbmlRationCardSelfView.Single().RationCardId);
            request.objdbmlRCModiTypeLink = new ObservableCollection<dbmlRCModiTypeLink>
            {
                new dbmlRCModiTypeLink { ModificationTypeId = CommonHardCodeFunctions.GetChangeAddressModiId() }
            };
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(request, (s, e) => saved = e.Result);

            // The reload uses the new application's primary key. ManualRCNo was never set on the
            // request, so its value here must come from the linked card.
            returndbmlRationCard loaded = AgentFIC.RationCardGetByRationCardId(saved.objdbmlPKTable.PKTableId);
            Assert.Equal("RC0000000003", loaded.objdbmlRationCardSelfView.Single().ManualRCNo);
            Assert.Equal(CommonHardCodeFunctions.GetChangeAddressModiId(), loaded.objdbmlRCModiTypeLink.Single().ModificationTypeId);
        }

        /// <summary>
        /// NewAnnapurnaCardViewModel (and the other Annapurna screens) builds its header only in
        /// add mode: Edit → Save sends the add's header (acknowledgement 0) after Add + Save, and
        /// none after a reopen; either edit saves the application of the card it sends.
        /// </summary>
        [Fact]
        public void AnnapurnaEdit_WithoutTheApplicationsHeaderSavesTheCardsApplication()
        {
            // Applications.New fills in this request's header, which the first edit below sends
            // unchanged instead of the saved header.
            returndbmlRationCard request = Applications.New(18, "Savitri Bai");
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(request, (s, e) => saved = e.Result);
            int intRationCardId = saved.objdbmlPKTable.PKTableId;

            returndbmlRationCard edited = null;
            // Applications.Edit turns the first activity of saved into an edit activity in place,
            // and reuses saved's card rows and activity list.
            AgentFIC.RationCardEdit(Applications.Edit(request.objdbmlRCHeader, saved), (s, e) => edited = e.Result);
            Assert.True(edited.objdbmlStatus.StatusId == 1, edited.objdbmlStatus.Status);

            // A reopened card is edited with no header at all. The name check below shows that the
            // edit still reaches the card's application.
            returndbmlRationCard reopened = AgentFIC.RationCardGetByRationCardId(intRationCardId);
            reopened.objdbmlRationCardSelfView[0].ApplicantName = "Savitri Bai Patil";
            AgentFIC.RationCardEdit(Applications.Edit(null, reopened), (s, e) => edited = e.Result);
            Assert.True(edited.objdbmlStatus.StatusId == 1, edited.objdbmlStatus.Status);
            Assert.Equal("Savitri Bai Patil", AgentFIC.RationCardGetByRationCardId(intRationCardId).objdbmlRationCardSelfView.Single().ApplicantName);
        }

        /// <summary>
        /// ModificationViewModel (1011): a reopened approved application still offers Edit; its
        /// Save records an edit activity, and the approved card stays active.
        /// </summary>
        [Fact]
        public void Modification_EditAfterApprovalKeepsTheCardActive()
        {
            // The application is linked to card 5 and then walked to stage 416, where it is
            // approved.
            int intBPId = CommonHardCodeFunctions.GetModifyRCBPId();
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(Applications.New(intBPId, null, 5), (s, e) => saved = e.Result);
            // Walk accepts any pending activity and forwards stage by stage until it reaches stage
            // 416. The approving row stays active because no pending row follows it.
            dbmlWorkFlowActivityView approve = Applications.Submit(Applications.Walk(Applications.Stages(intBPId), saved.objdbmlWorkFlowActivityView.Single(), w => w.WorkFlowId == 416), CommonHardCodeFunctions.GetApproveStatus(), true);
            // The approving row and the row that queues the card into the card update at stage 410
            // go in one call. Send fails the test unless the status is 1.
            Applications.Send(Applications.Activities(approve, Applications.Queue(approve, CommonHardCodeFunctions.GetRCUpdateBPId(), 410)));

            returndbmlRationCard reopened = AgentFIC.RationCardGetByRationCardId(saved.objdbmlPKTable.PKTableId);
            returndbmlRationCard edited = null;
            // The reopened header and card go back through Edit, which makes the reopened first
            // activity an edit activity of user 1.
            AgentFIC.RationCardEdit(Applications.Edit(reopened.objdbmlRCHeader, reopened), (s, e) => edited = e.Result);
            Assert.True(edited.objdbmlStatus.StatusId == 1, edited.objdbmlStatus.Status);
            // A lookup of the application's own id as an active card still succeeds after the
            // edit.
            Assert.Equal(1, AgentFIC.ActiveRationCardGetByRCId(saved.objdbmlPKTable.PKTableId).objdbmlStatus.StatusId);
        }

        /// <summary>
        /// SplitFICApplicationViewModel: oncmdSave in add mode (Applications.Split), the reloads of
        /// GetRCDeatilByAckId (by the header's RationCardId) and RationCardGetbyAcknowledgementNo
        /// (card 1 by Set2RCId), and the approval on the last stage, where oncmdSubmitDoc hands
        /// over to that same stage (BindWorkFlow keeps it).
        /// </summary>
        [Fact]
        public void Split_StoresBothCardsAndApprovalActivatesThemAndClosesTheCardSplit()
        {
            // The source card must be active. Its last member is the one moved to the new card.
            returndbmlRationCard source = AgentFIC.ActiveRationCardGetByManualRCNo("RC0000000002");
            int intSourceId = source.objdbmlRationCardSelfView.Single().RationCardId;
            dbmlMemberDetailView moved = source.objdbmlMemberDetailView.Last();
            // The names left behind are taken before Split runs, because Split rewrites those same
            // member objects (card -1, MemberDetailId 0).
            string[] left = source.objdbmlMemberDetailView.Where(m => m != moved).Select(m => m.NameEnglish).ToArray();
            // RationCardGetbyRCId: the active check, then the card and its component by the card's id.
            Assert.Equal(1, AgentFIC.ActiveFICGetByRCId(intSourceId).objdbmlStatus.StatusId);
            // The card's numeric id is passed to the smart-card-number lookups. The assertions
            // expect both lookups to find the card and its members under that id.
            Assert.Equal(intSourceId, AgentFIC.RationCardGetBySmartCardNoWeb(intSourceId).objdbmlRationCardSelfView.Single().RationCardId);
            Assert.Equal(source.objdbmlMemberDetailView.Select(m => m.NameEnglish), AgentFIC.RationCardComponentGetBySmartCardNo(intSourceId).objdbmlMemberDetailView.Select(m => m.NameEnglish));
            returndbmlRationCard saved = null;
            // Split puts a copy of the source card (-1) and the new card (-2) in one request, with
            // the members divided between them.
            AgentFIC.RationCardSplitInsert(Applications.Split(source, moved), (s, e) => saved = e.Result);

            // The header is reloaded by acknowledgement number. Its RationCardId must name the new
            // card, because card2 and its members are fetched with that id.
            dbmlRCHeader header = Agent.RCHeaderGetByAckId(saved.objdbmlRCHeader.First().AcknowledgementNo).objdbmlRCHeader.Single();
            returndbmlRationCard card2 = Agent.RationCard2GetByRationCardId(header.RationCardId);
            // The new card fetched through the header's RationCardId is the card recorded as
            // Set3RCId.
            Assert.Equal(header.Set3RCId, card2.objdbmlRationCard[0].RationCardId);
            Assert.Equal(moved.NameEnglish, Agent.MemberDetailGetByRationCardId(header.RationCardId).objdbmlMemberDetail.Single().NameEnglish);
            // Set2RCId is the copy of the split card, and it must hold the remaining members in
            // their original order.
            Assert.Equal(left, AgentFIC.RationCardComponentGetByRationCardId(header.Set2RCId.Value).objdbmlMemberDetailView.Select(m => m.NameEnglish));

            ObservableCollection<dbmlWorkFlow> stages = Applications.Stages(Applications.SplitBPId);
            // The stages are ordered by Sequence, because Walk moves from a stage to the one with
            // Sequence + 1. The last one is the stage where the approval happens.
            int intLastId = stages.OrderBy(w => w.Sequence).Last().WorkFlowId;
            // Walk throws if it runs past the final sequence, so the end test must match a stage
            // it actually reaches.
            dbmlWorkFlowActivityView current = Applications.Walk(stages, card2.objdbmlWorkFlowActivityView.Single(), w => w.WorkFlowId == intLastId);
            // The approval is a hand-over to the same last stage. The asserts that follow expect
            // it to close the source card and activate both new cards.
            Applications.Send(Applications.HandOver(current, CommonHardCodeFunctions.GetApproveStatus(), intLastId));
            Assert.Equal((int)clsEmumenator.enumStatusId.INFORMATION, AgentFIC.ActiveRationCardGetByRCId(intSourceId).objdbmlStatus.StatusId);
            Assert.Equal(left, AgentFIC.ActiveRationCardGetByRCId(header.Set2RCId.Value).objdbmlMemberDetailView.Select(m => m.NameEnglish));
            Assert.Equal(moved.NameEnglish, AgentFIC.ActiveRationCardGetByRCId(header.Set3RCId.Value).objdbmlMemberDetailView.Single().NameEnglish);
        }

        /// <summary>
        /// PartialSurrenderApplicationViewModel: oncmdSave in add mode (SetValueRCHeader,
        /// SetValueRationCard, the members staying with Num 1 and the surrendered with Num 2), the
        /// reload by RationCardComponentGetByRationCardId and the approval on the card-instruction
        /// stage, with the row that queues the card into the card update at stage 410.
        /// </summary>
        [Fact]
        public void PartialSurrender_StoresTheSurrenderedAsTransferMembersAndApprovalTakesThemOffTheCard()
        {
            // The card is found by its smart card number. The same number is looked up again after
            // approval to check who remains on it.
            returndbmlRationCardComponent active = AgentFIC.RationCardComponentGetBySmartCardNo("5C0000000002");
            dbmlRationCardComponentView card = active.objdbmlRationCardComponentView.Single();
            dbmlMemberDetailView surrendered = active.objdbmlMemberDetailView.Last();
            foreach (dbmlMemberDetailView member in active.objdbmlMemberDetailView)
            {
                // Num marks each member: 1 stays on the card and 2 is surrendered. With the last
                // member surrendered, every other member is 1.
                member.Num = member == surrendered ? 2 : 1;
            }
            // Taken before the save, so it records the members expected to stay, in their order.
            string[] staying = active.objdbmlMemberDetailView.Where(m => m.Num == 1).Select(m => m.NameEnglish).ToArray();
            // BP 17 (PartialSurrenderBPId), linked to the card and marked as an update of it
            // rather than a new card.
            returndbmlRationCard request = Applications.New(Applications.PartialSurrenderBPId, null, card.RationCardId);
            request.objdbmlRationCardSelfView[0].SurrenderFrom = "Update";
            request.objdbmlRationCardSelfView[0].SmartCardNo = card.SmartCardNo;
            request.objdbmlRCHeader[0].OptionMCId = CommonHardCodeFunctions.GetSurrenderPartialTypeId();
            request.objdbmlRCHeader[0].StateId = CommonHardCodeFunctions.GetStateId();
            // The same member objects are sent, Num values included, so the server can tell the
            // staying members from the surrendered ones.
            request.objdbmlMemberDetailView = active.objdbmlMemberDetailView;
            // This save goes through DuplicateRationCardInsert and takes the new application's id
            // from its primary-key table.
            int intRationCardId = AgentFIC.DuplicateRationCardInsert(request).objdbmlPKTable.PKTableId;

            returndbmlRationCardComponent loaded = null;
            AgentFIC.RationCardComponentGetByRationCardId(intRationCardId, (s, e) => loaded = e.Result);
            // After the reload, the Num 1 members are the card's members and the surrendered one
            // is the only transfer member.
            Assert.Equal(staying, loaded.objdbmlMemberDetailView.Select(m => m.NameEnglish));
            Assert.Equal(surrendered.NameEnglish, loaded.objdbmlTransferMemberDetailView.Single().NameEnglish);

            // Approve walks to the card-instruction stage and sends the approving row together
            // with the row that queues the card into the card update at stage 410.
            Applications.Approve(Applications.PartialSurrenderBPId, loaded.objdbmlWorkFlowActivityView.Single(), CommonHardCodeFunctions.GetRCUpdateBPId(), 410);
            // After approval, the card under the same smart card number lists only the staying
            // members.
            Assert.Equal(staying, AgentFIC.RationCardComponentGetBySmartCardNo("5C0000000002").objdbmlMemberDetailView.Select(m => m.NameEnglish));
            Assert.DoesNotContain(surrendered.MemberId, AgentFIC.MemberDetailGetByRationCardId(card.RationCardId).objdbmlMemberDetail.Select(m => m.MemberId));
            // A partial surrender must not appear in the state's list of cards to surrender.
            Assert.DoesNotContain(SurrenderList(CommonHardCodeFunctions.GetStateId()), r => r.RationCardId == intRationCardId);
        }

        /// <summary>
        /// NewApplicationViewModel under BP 1 from a complete surrender (431, every member Num 2)
        /// of an approved fresh card, whose smart card number stays behind. The surrender's card is
        /// in the F6 list (cwActiveSurrenderSearchView) once approved. The double-click loads it
        /// (ActiveRationCardGetByRationCardId), its header gives the surrender reference, and Save
        /// links the new card to it and sends no members; the reload shows the surrendered
        /// members. Approval makes them the active new card's and closes the surrender's card.
        /// </summary>
        [Fact]
        public void AgainstSurrender_NewCardTakesTheMembersOfACompleteSurrender()
        {
            // The home state id is used for the surrender and for the list that the new card is
            // chosen from.
            int intStateId = CommonHardCodeFunctions.GetStateId();
            // The returned id is the surrender's card, not the fresh card it surrendered.
            int intSurrenderId = CompleteSurrender(intStateId, "Kamala Nair", "Vijay Nair");

            // Single throws unless the surrender's card appears in the state's list exactly once,
            // so this line also proves it is listed.
            returndbmlRationCard loaded = AgentFIC.ActiveRationCardGetByRCId(SurrenderList(intStateId).Single(r => r.RationCardId == intSurrenderId).RationCardId);
            // The smart card number stays with the fresh card, so the surrender's card comes back
            // without one.
            Assert.Null(loaded.objdbmlRationCardSelfView.Single().SmartCardNo);
            // The new card is saved with no members. The reload below expects it to list the
            // surrendered members anyway.
            returndbmlRationCard saved = Save(AgainstSurrender(loaded));
            string[] names = { "Kamala Nair", "Vijay Nair" };
            // The members are listed in the order the fresh card was created with: head first,
            // then the rest.
            Assert.Equal(names, Agent.MemberDetailGetByRationCardId(saved.objdbmlPKTable.PKTableId).objdbmlMemberDetail.Select(m => m.NameEnglish));

            // The approval uses the against-surrender process and queues the card into the create
            // batch at stage 277.
            Applications.Approve(CommonHardCodeFunctions.GetAgainstSurrenderBPId(), saved.objdbmlWorkFlowActivityView.Single(), CommonHardCodeFunctions.GetCreateBatchRCBPId(), 277);
            Assert.Equal(names, AgentFIC.ActiveRationCardGetByRCId(saved.objdbmlPKTable.PKTableId).objdbmlMemberDetailView.Select(m => m.NameEnglish));
            // The surrender's card is closed, and it leaves the state's list.
            Assert.Equal((int)clsEmumenator.enumStatusId.INFORMATION, AgentFIC.ActiveRationCardGetByRCId(intSurrenderId).objdbmlStatus.StatusId);
            Assert.DoesNotContain(SurrenderList(intStateId), r => r.RationCardId == intSurrenderId);
        }

        /// <summary>
        /// The approval of a complete surrender to another state closes its card, which no BP 1
        /// takes (F6 searches the home state only). A BP 1 from a home-state surrender that was
        /// rejected at the card-instruction stage leaves the surrender's reference free again.
        /// </summary>
        [Fact]
        public void CompleteSurrender_ToAnotherStateIsClosedAndARejectedNewCardFreesTheReference()
        {
            // Adding 1 only gives a state id other than the home one. The surrender goes to that
            // state, and its card is closed once approved.
            int intOtherStateCardId = CompleteSurrender(CommonHardCodeFunctions.GetStateId() + 1, "Meena Joshi");
            Assert.Equal((int)clsEmumenator.enumStatusId.INFORMATION, AgentFIC.ActiveRationCardGetByRCId(intOtherStateCardId).objdbmlStatus.StatusId);

            int intSurrenderId = CompleteSurrender(CommonHardCodeFunctions.GetStateId(), "Ravi Joshi");
            // A new card against a home-state surrender, saved and then rejected below at the
            // card-instruction stage.
            returndbmlRationCard rejected = Save(AgainstSurrender(AgentFIC.ActiveRationCardGetByRCId(intSurrenderId)));
            dbmlWorkFlowActivityView current = Applications.Walk(Applications.Stages(CommonHardCodeFunctions.GetAgainstSurrenderBPId()), rejected.objdbmlWorkFlowActivityView.Single(),
                w => w.PropertyId == CommonHardCodeFunctions.GetCardInstructionWorkFlowTypeId());
            // A reject is a single active submit row with no pending row after it.
            Applications.Send(Applications.Activities(Applications.Submit(current, CommonHardCodeFunctions.GetRejectStatus(), true)));

            // A fresh request built from the same surrender carries the same reference number as
            // the rejected one.
            returndbmlRationCard request = AgainstSurrender(AgentFIC.ActiveRationCardGetByRCId(intSurrenderId));
            // With id 0 the duplicate check answers 1, meaning no open application holds the
            // reference after the reject. The Save below then succeeds.
            Assert.Equal(1, AgentFIC.CeckDuplicateSurrenderRefNo(0, request.objdbmlRCHeader[0].SurrenderRefNo, 1).StatusId);
            Save(request);
        }

        /// <summary>
        /// An approved fresh card of the members (the first its head, with a smart card number) and
        /// its complete surrender (431, every member Num 2) to the state, approved. Returns the
        /// surrender's card.
        /// </summary>
        private int CompleteSurrender(int intStateId, params string[] names)
        {
            // The first name is both the applicant and the head of family.
            returndbmlRationCard fresh = Applications.New(CommonHardCodeFunctions.GetFreshRCBPId(), names[0]);
            // Every member after the first gets relation 425, and the first gets the self relation
            // of the head.
            fresh.objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>(names.Select(name => new dbmlMemberDetailView
            {
                NameEnglish = name, RelationHOFMCId = name == names[0] ? CommonHardCodeFunctions.GetRelationTypeHOFSelfId() : 425
            }));
            // The fresh card keeps this smart card number, and the surrender's card does not
            // inherit it.
            fresh.objdbmlRationCardSelfView[0].SmartCardNo = "5C00000000A1";
            // The fresh card is approved into the create batch at stage 277. Its id becomes the
            // surrender's LinkId.
            int intFreshId = ApproveNew(fresh, CommonHardCodeFunctions.GetCreateBatchRCBPId(), 277);

            // The surrender uses BP 17 like a partial surrender. The complete option and the
            // all-Num-2 members are what make it complete.
            returndbmlRationCard surrender = Applications.New(Applications.PartialSurrenderBPId, null, intFreshId);
            surrender.objdbmlRCHeader[0].StateId = intStateId;
            surrender.objdbmlRCHeader[0].OptionMCId = CommonHardCodeFunctions.GetSurrenderCompleteTypeId();
            // The members come from the active fresh card, so they already carry that card's ids.
            surrender.objdbmlMemberDetailView = AgentFIC.ActiveRationCardGetByRCId(intFreshId).objdbmlMemberDetailView;
            foreach (dbmlMemberDetailView member in surrender.objdbmlMemberDetailView)
            {
                member.Num = 2;
            }
            // The surrender is approved into the card update at stage 410. The surrender's own
            // card id is returned.
            return ApproveNew(surrender, CommonHardCodeFunctions.GetRCUpdateBPId(), 410);
        }

        /// <summary>BP 1 as NewApplicationViewModel saves it from the surrender's card loaded by the F6 double-click: linked to it, with its reference and no members.</summary>
        private static returndbmlRationCard AgainstSurrender(returndbmlRationCard loaded)
        {
            // The new card is linked to the surrender's card and copies its applicant name. No
            // members are added.
            returndbmlRationCard request = Applications.New(CommonHardCodeFunctions.GetAgainstSurrenderBPId(), loaded.objdbmlRationCardSelfView.Single().ApplicantName, loaded.objdbmlRationCardSelfView.Single().RationCardId);
            // The state is always the home state, whatever the loaded card's state.
            request.objdbmlRCHeader[0].StateId = CommonHardCodeFunctions.GetStateId();
            // The reference is the surrender's first header acknowledgement number as text. This
            // is the value the duplicate-reference check compares.
            request.objdbmlRCHeader[0].SurrenderRefNo = loaded.objdbmlRCHeader.First().AcknowledgementNo.ToString();
            return request;
        }

        /// <summary>
        /// Inserts the request and fails the test with the server's status text unless the status
        /// is 1.
        /// </summary>
        private returndbmlRationCard Save(returndbmlRationCard request)
        {
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(request, (s, e) => saved = e.Result);
            Assert.True(saved.objdbmlStatus.StatusId == 1, saved.objdbmlStatus.Status);
            return saved;
        }

        /// <summary>
        /// Saves the request and then approves it under the BP recorded on the saved card row.
        /// Returns the saved primary key.
        /// </summary>
        private int ApproveNew(returndbmlRationCard request, int intQueueBPId, int intQueueWorkFlowId)
        {
            returndbmlRationCard saved = Save(request);
            Applications.Approve(saved.objdbmlRationCardSelfView.Single().BPId, saved.objdbmlWorkFlowActivityView.Single(), intQueueBPId, intQueueWorkFlowId);
            return saved.objdbmlPKTable.PKTableId;
        }

        /// <summary>
        /// Reads the data-service query of the state's cards to surrender into a list, so it can be
        /// queried repeatedly.
        /// </summary>
        private List<edmxRationCardToSurrenderView> SurrenderList(int intStateId)
        {
            return Applications.Rows<edmxRationCardToSurrenderView>(AgentFIC.DSRationCardToSurrenderViewGetByStateId(intStateId));
        }

        /// <summary>Also the insert and edit of the LPG, change-of-head and reactivation screens.</summary>
        [Fact]
        public void Duplicate_InsertThenTheCardShowsTheSavedApplication()
        {
            // The existing card is read with its members. Its id becomes the duplicate
            // application's LinkId.
            returndbmlRationCardComponent active = AgentFIC.RationCardComponentGetByManualRCNo("RC0000000001");
            returndbmlRationCard request = Applications.New(CommonHardCodeFunctions.GetDuplicateRCBPId(), null, active.objdbmlRationCardComponentView.Single().RationCardId);
            request.objdbmlRationCardSelfView[0].SmartCardNo = string.Empty; // DuplicateViewModel.SetValueRationCard
            request.objdbmlMemberDetailView = active.objdbmlMemberDetailView;

            // This overload returns its result directly instead of through a callback.
            returndbmlRationCard saved = AgentFIC.DuplicateRationCardInsert(request);
            Assert.Equal(1, saved.objdbmlStatus.StatusId);

            returndbmlRationCardComponent loaded = null;
            AgentFIC.RationCardComponentGetByRationCardId(saved.objdbmlPKTable.PKTableId, (s, e) => loaded = e.Result);
            dbmlRationCardSelfView card = loaded.objdbmlRationCardSelfView.Single();
            // The reload shows the linked card's numbers, mobile and category, even though the
            // request sent an empty smart card number.
            Assert.Equal(new object[] { "RC0000000001", "5C0000000001", "9800000001", 611 }, new object[] { card.ManualRCNo, card.SmartCardNo, card.ZZMobileNo, card.CategoryMCId });
            Assert.Equal("12", loaded.objreturndbmlAddressDetails.objdbmlAddressDetail.Single().HouseNo);
            Assert.Equal(saved.objdbmlRCHeader.Single().AcknowledgementNo, loaded.objdbmlRCHeader.Single().AcknowledgementNo);
            Assert.Equal(3, loaded.objdbmlMemberDetailView.Count);
            // 41 is the workflow stage id expected for a new duplicate application.
            Assert.Equal(41, loaded.objdbmlWorkFlowActivityView.Single().WorkFlowId);

            dbmlRCHeader header = loaded.objdbmlRCHeader.Single();
            header.ReceiptNo = "R-77";
            loaded.objdbmlWorkFlowActivityView[0].ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
            // The edit sends only the header and the activity list, with the first activity turned
            // into an edit. The receipt number is the only field changed.
            returndbmlRationCard edit = new returndbmlRationCard { objdbmlRCHeader = loaded.objdbmlRCHeader, objdbmlWorkFlowActivityView = loaded.objdbmlWorkFlowActivityView };
            Assert.Equal(1, AgentFIC.DuplicateRationCardEdit(edit).objdbmlStatus.StatusId);
            Assert.Equal("R-77", AgentFIC.RationCardComponentGetByRationCardId(saved.objdbmlPKTable.PKTableId).objdbmlRCHeader.Single().ReceiptNo);
        }

        /// <summary>
        /// NewApplicationViewModel under the correction process: RationCardGetbyManualRCNo finds
        /// the card with the grids it shows, and checks that the user may edit the card's closed
        /// application.
        /// </summary>
        [Fact]
        public void Correction_FindsTheCardWithItsGridsAndTheUserMayEditIt()
        {
            returndbmlRationCard card = null;
            returndbmlStatus status = null;
            returndbmlRationCardComponent component = null;
            // The lookup fills three out-parameters: the card, a status and the component with the
            // grids.
            AgentFIC.RationCardGetbyRationCardManualNo("RC0000000003", ref card, ref status, ref component);

            Assert.Equal(1, status.StatusId);
            Assert.Equal(new[] { "Lakshmi Devi", "Suresh Kumar" }, component.objdbmlRationCardPersonView.Select(m => m.NameEnglish));
            Assert.Equal("41", component.objreturndbmlAddressDetails.objdbmlAddressDetail.Single().HouseNo);
            dbmlRCHeader header = component.objreturndbmlRCHeader.objdbmlRCHeader.First();
            Assert.Equal(header.AcknowledgementNo, component.objreturndbmlApplicationSummary.objdbmlApplicationSummary.First().AcknowledgementNo);
            // The card's application header is closed, yet the next line expects the user to be
            // allowed to edit it.
            Assert.Equal(CommonHardCodeFunctions.GetCloseRCHeaderStatusId(), header.RCHeaderStatusId);
            Assert.True(AgentFIC.CheckRecordIsToBeEditbyUserOnWorkFlow(header.RationCardId));
        }

        /// <summary>NewApplicationViewModel.oncmdCreateBatch: a link made before reads as "Already Created." (status 9).</summary>
        [Fact]
        public void CreateBatch_TheSameLinkTwiceIsAlreadyCreated()
        {
            int intBPId = CommonHardCodeFunctions.GetCreateBatchRCBPId();
            // The same link inserted twice: status 1 the first time and 9 the second.
            Assert.Equal(1, AgentFIC.BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(4, intBPId, 4, 1).objdbmlStatus.StatusId);
            Assert.Equal(9, AgentFIC.BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(4, intBPId, 4, 1).objdbmlStatus.StatusId);
        }

        /// <summary>Also the suspension screen, which has the same view model.</summary>
        [Fact]
        public void Deactivation_InsertLoadAndDeleteACard()
        {
            // The lookup returns the card as a detail row ready to deactivate. Only the reason is
            // filled in before the save.
            returndbmlRationCardDeactivation found = AgentFIC.GetRationCardToDeactivateGetByManualRCNo("RC0000000005");
            dbmlRCDeactivationDetailView detail = found.objdbmlRCDeactivationDetailView.Single();
            detail.DeactivationReasonId = 501;
            returndbmlRationCardDeactivation request = new returndbmlRationCardDeactivation
            {
                objdbmlRCDeactivation = new ObservableCollection<dbmlRCDeactivation>
                {
                    new dbmlRCDeactivation { BPId = CommonHardCodeFunctions.GetRationCardDeActivationReasonBPId(), OfficeId = 1, CreateId = 1, StatusPropertyId = CommonHardCodeFunctions.GetOpenStatus() }
                },
                objdbmlRCDeactivationDetailView = found.objdbmlRCDeactivationDetailView
            };
            int intDeactivationId = AgentFIC.RCDeactivationInsert(request).objdbmlPKTable.PKTableId;

            returndbmlRationCardDeactivation loaded = null;
            AgentFIC.RCDeactivationGetByDeativationId(intDeactivationId, (s, e) => loaded = e.Result);
            // An acknowledgement id is given on insert, and the workflow opens at stage 101.
            Assert.True(loaded.objdbmlRCDeactivation.Single().AcknowledgementId > 0);
            Assert.Equal(101, loaded.objdbmlWorkFlowActivityView.Single().WorkFlowId);
            dbmlRCDeactivationDetailView saved = loaded.objdbmlRCDeactivationDetailView.Single();
            Assert.Equal(501, saved.DeactivationReasonId);

            // Deleting the only detail row leaves the deactivation with no details when it is
            // reloaded.
            Assert.Equal(1, AgentFIC.RCDeactivationDetailDelete(saved.DeactivationDetailId).StatusId);
            AgentFIC.RCDeactivationGetByDeativationId(intDeactivationId, (s, e) => loaded = e.Result);
            Assert.Empty(loaded.objdbmlRCDeactivationDetailView);
        }

        [Fact]
        public void LPGLinking_GasCompaniesAndTheirAgencies()
        {
            returndbmlGasCompany companies = null;
            returndbmlGasAgency agencies = null;
            Agent.GasCompanyGetAll((s, e) => companies = e.Result);
            Agent.GasAgencyGetAll((s, e) => agencies = e.Result);

            Assert.Equal(3, companies.objdbmlGasCompany.Count);
            Assert.Equal(4, agencies.objdbmlGasAgency.Count);
            // Every agency must point at one of the three companies, ids 1 to 3.
            Assert.All(agencies.objdbmlGasAgency, a => Assert.InRange(a.GasCompanyId, 1, 3));
        }

        [Fact]
        public void ChangeHeadOfFamily_RelationsAndReasons()
        {
            returndbmlMastersCollection relations = null;
            returndbmlProperties reasons = null;
            Agent.MastersCollectionGetByBusinessProcessId(CommonHardCodeFunctions.GetRelationTypeId(), (s, e) => relations = e.Result);
            Agent.PropertiesGetByPropertyTypeId(CommonHardCodeFunctions.GetHOFChangReasonPropertiesTypeId(), (s, e) => reasons = e.Result);

            Assert.Equal(7, relations.objdbmlMastersCollection.Count);
            // The reasons are checked by id and in this order.
            Assert.Equal(new[] { 198, 199 }, reasons.objdbmlProperties.Select(p => p.PropertyId));
        }

        [Fact]
        public void Reactivation_FindsOnlyADeactivatedCard()
        {
            // A deactivated card is found, while an active card gets status 0 with a message.
            returndbmlRationCardComponent closed = AgentFIC.RationCardComponentToReactivateGetByManualRCNo("RC0000000004");
            Assert.Equal(4, closed.objdbmlRationCardComponentView.Single().RationCardId);

            returndbmlRationCardComponent active = AgentFIC.RationCardComponentToReactivateGetByManualRCNo("RC0000000001");
            Assert.Equal(0, active.objdbmlStatus.StatusId);
            Assert.Contains("not deactivated", active.objdbmlStatus.Status);
        }

        [Fact]
        public void SearchDialog_ByHeadOfFamilyAndByAcknowledgement()
        {
            // cwRationCardSearchView's queries; its hosts read the chosen row as the view they name:
            // NewAnnapurnaCardViewModel as edmxRCHeaderView, NewApplicationViewModel (search
            // process) as edmxRCHeaderOnlySearchBPView.
            var rows = Applications.Rows<object>(AgentFIC.DSRCHeaderSearchViewGetByHOFNameNew("Lakshmi"));
            // The rows arrive typed as object, and each one must cast to the search view. The cast
            // throws for a row of any other type.
            Assert.All(rows, r => Assert.Contains("Lakshmi", ((edmxRCHeaderSearchView)r).HOFName));
            object row = rows.Single(r => ((edmxRCHeaderSearchView)r).AcknowledgementId == 3);
            // as yields null unless the row's runtime type is or derives from the named view. A
            // null here throws, so these lines also check that the row can be read as both host
            // views.
            Assert.Equal(3, (row as edmxRCHeaderView).Set1RCId);
            // Convert.ToInt32 lets the value be compared as an int whatever the property's
            // declared type.
            Assert.Equal(3, System.Convert.ToInt32((row as edmxRCHeaderOnlySearchBPView).Set1RCId));

            returndbmlRCHeaderSearchView byAck = AgentFIC.RCHeaderSearchViewGetByBPIdAcknowledgementIdOfficeId(CommonHardCodeFunctions.GetFreshRCBPId(), 2, 1);
            // The search by acknowledgement takes the BP, acknowledgement 2 and office 1, and must
            // find exactly one row.
            Assert.Equal("2", System.Convert.ToString(byAck.objdbmlRCHeaderView.Single().Set1RCId));
            Assert.Equal("Mohan Lal", byAck.objdbmlRCHeaderView.Single().HOFName);
        }

        [Fact]
        public void AddressLookups_DistrictsOfAState()
        {
            var districts = Applications.Rows<edmxDistrict>(Agent.DSDistrictGetByStateId(1));
            // The district names are checked in order, so both the filter and the order are part
            // of the test.
            Assert.Equal(new[] { "North District", "South District" }, districts.Select(d => d.DistrictEnglish));
        }

        [Fact]
        public void WorkFlow_StagesAndTheRightsOfTheFirst()
        {
            returndbmlWorkFlow workflow = null;
            Agent.WorkFlowGetByBPId(CommonHardCodeFunctions.GetDuplicateRCBPId(), (s, e) => workflow = e.Result);
            // The stage sequences must be exactly 1 to 4, in order. Walk relies on these steps of
            // 1.
            Assert.Equal(new int?[] { 1, 2, 3, 4 }, workflow.objdbmlWorkFlow.Select(w => w.Sequence));
            dbmlWorkFlow first = workflow.objdbmlWorkFlow[0];
            Assert.Equal((int?)CommonHardCodeFunctions.GetCreateWorkFlowTypeId(), first.PropertyId);

            // The rights of the first stage must be the attachment tab and then the fee-collection
            // tab, in that order.
            returndbmlBPWFElementLinkView rights = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(CommonHardCodeFunctions.GetDuplicateRCBPId(), first.WorkFlowId);
            Assert.Equal(new[] { CommonHardCodeFunctions.GetDuplicateAttacmentTabId(), CommonHardCodeFunctions.GetDuplicateFeeCollectionTabId() },
                rights.objdbmlBPWFElementLinkView.Select(r => r.ElementId));
        }

        [Fact]
        public void SignIn_BusinessProcessesWithTheirTitles()
        {
            ObservableCollection<dbmlBusinessProcessList> processes = Agent.BusinessProcessGetAll();
            // Single throws unless the process list contains the duplicate process exactly once.
            dbmlBusinessProcessList duplicate = processes.Single(p => p.BusinessProcessId == CommonHardCodeFunctions.GetDuplicateRCBPId());
            Assert.Equal("Duplicate Ration Card", duplicate.ViewTitle);
            Assert.False(string.IsNullOrEmpty(duplicate.ViewTitleHindi));
            Assert.Contains(processes, p => p.BusinessProcessName == "Ration card suspension");
        }
    }
}
