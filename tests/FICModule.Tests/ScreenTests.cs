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
    /// <summary>Each screen's main round trip, through the agent calls its view model makes.</summary>
    [Collection("Server")]
    public class ScreenTests
    {
        private readonly FICWCFagent AgentFIC = new FICWCFagent();
        private readonly MasterWCFagent Agent = new MasterWCFagent();

        [Fact]
        public void NewApplication_InsertEditAndDelete()
        {
            returndbmlRationCard request = Applications.New(CommonHardCodeFunctions.GetFreshRCBPId(), "Kavita Sharma");
            request.objdbmlAddress = new ObservableCollection<dbmlAddress>
            {
                new dbmlAddress { AddressTypePropId = CommonHardCodeFunctions.GetPresentAddressTypeId(), HouseNo = "5", DistrictId = 1 }
            };
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(request, (s, e) => saved = e.Result);

            Assert.Equal(1, saved.objdbmlStatus.StatusId);
            dbmlRationCardSelfView card = saved.objdbmlRationCardSelfView.Single();
            Assert.Equal(card.AcknowledgementId, saved.objdbmlRCHeader.Single().AcknowledgementNo);
            Assert.Equal(card.RationCardId, saved.objdbmlAddress.Single().DocId);
            dbmlWorkFlowActivityView activity = saved.objdbmlWorkFlowActivityView.Single();
            Assert.Equal(61, activity.WorkFlowId);
            Assert.Equal(CommonHardCodeFunctions.GetOpenStatus(), activity.StatusPropertyId);

            card.ApplicantName = "Kavita S. Sharma";
            returndbmlRationCard edited = null;
            AgentFIC.RationCardEdit(saved, (s, e) => edited = e.Result);
            Assert.Equal(1, edited.objdbmlStatus.StatusId);
            Assert.Equal("Kavita S. Sharma", AgentFIC.RationCardGetByRationCardId(card.RationCardId).objdbmlRationCardSelfView.Single().ApplicantName);

            returndbmlStatus deleted = null;
            AgentFIC.RationCardDelete(CommonHardCodeFunctions.GetFreshRCBPId(), card.AcknowledgementId.Value, (s, e) => deleted = e.Result);
            Assert.Equal(1, deleted.objdbmlStatus.StatusId);
            Assert.Equal((int)clsEmumenator.enumStatusId.INFORMATION, AgentFIC.RationCardGetByRationCardId(card.RationCardId).objdbmlStatus.StatusId);
        }

        [Fact]
        public void Modification_ApplicationOnActiveCardKeepsItsModificationTypes()
        {
            returndbmlRationCard active = AgentFIC.ActiveRationCardGetByManualRCNo("RC0000000003");
            Assert.Equal(1, active.objdbmlStatus.StatusId);

            returndbmlRationCard request = Applications.New(CommonHardCodeFunctions.GetModifyRCBPId(), null, active.objdbmlRationCardSelfView.Single().RationCardId);
            request.objdbmlRCModiTypeLink = new ObservableCollection<dbmlRCModiTypeLink>
            {
                new dbmlRCModiTypeLink { ModificationTypeId = CommonHardCodeFunctions.GetChangeAddressModiId() }
            };
            returndbmlRationCard saved = null;
            AgentFIC.RationCardInsert(request, (s, e) => saved = e.Result);

            returndbmlRationCard loaded = AgentFIC.RationCardGetByRationCardId(saved.objdbmlPKTable.PKTableId);
            Assert.Equal("RC0000000003", loaded.objdbmlRationCardSelfView.Single().ManualRCNo);
            Assert.Equal(CommonHardCodeFunctions.GetChangeAddressModiId(), loaded.objdbmlRCModiTypeLink.Single().ModificationTypeId);
        }

        [Fact]
        public void Split_SavesTheSecondCardAndReloadsItByAcknowledgement()
        {
            returndbmlRationCard request = Applications.New(16, "Ravi Lal");
            request.objdbmlRCHeader[0].Set1RCId = 2;
            request.objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>
            {
                new dbmlMemberDetailView { NameEnglish = "Ravi Lal", RelationHOFMCId = CommonHardCodeFunctions.GetRelationTypeHOFSelfId() }
            };
            returndbmlRationCard saved = null;
            AgentFIC.RationCardSplitInsert(request, (s, e) => saved = e.Result);

            dbmlRCHeader header = Agent.RCHeaderGetByAckId(saved.objdbmlRCHeader.Single().AcknowledgementNo).objdbmlRCHeader.Single();
            Assert.Equal(2, header.Set1RCId);
            int intNewCardId = System.Convert.ToInt32(header.RationCardId);
            Assert.Equal(intNewCardId, header.Set2RCId);
            Assert.Equal("Ravi Lal", Agent.RationCard2GetByRationCardId(intNewCardId).objdbmlRationCardSelfView.Single().ApplicantName);
            Assert.Equal("Ravi Lal", Agent.MemberDetailGetByRationCardId(intNewCardId).objdbmlMemberDetail.Single().NameEnglish);
        }

        [Fact]
        public void PartialSurrender_TakesAMemberOffTheCardAndBack()
        {
            Assert.Equal(1, AgentFIC.ActiveFICGetBySmartCardNo("5C0000000002").objdbmlStatus.StatusId);
            returndbmlRationCardComponent component = AgentFIC.RationCardComponentGetBySmartCardNo("5C0000000002");
            dbmlMemberDetailView member = component.objdbmlMemberDetailView.Single(m => m.NameEnglish == "Geeta Devi");
            member.SurrenderRefNo = "PS-1";

            Assert.Equal(1, AgentFIC.MemberDetailToTransferMemberDetail(member).objdbmlStatus.StatusId);
            AgentFIC.UpdateMemberSrNoByRationCardId(member.RationCardId);
            Assert.Equal(new[] { 1, 2, 3 }, AgentFIC.MemberDetailGetByRationCardId(member.RationCardId).objdbmlMemberDetail.Select(m => m.SrNo));

            returndbmlMemberDetail back = AgentFIC.TransferMemberDetailToMemberDetail(member);
            Assert.Equal(1, back.objdbmlStatus.StatusId);
            Assert.Equal(4, AgentFIC.MemberDetailGetByRationCardId(member.RationCardId).objdbmlMemberDetail.Count);
        }

        /// <summary>Also the insert and edit of the LPG, change-of-head and reactivation screens.</summary>
        [Fact]
        public void Duplicate_InsertThenTheCardShowsTheSavedApplication()
        {
            returndbmlRationCardComponent active = AgentFIC.RationCardComponentGetByManualRCNo("RC0000000001");
            returndbmlRationCard request = Applications.New(CommonHardCodeFunctions.GetDuplicateRCBPId(), null, active.objdbmlRationCardComponentView.Single().RationCardId);
            request.objdbmlMemberDetailView = active.objdbmlMemberDetailView;

            returndbmlRationCard saved = AgentFIC.DuplicateRationCardInsert(request);
            Assert.Equal(1, saved.objdbmlStatus.StatusId);

            returndbmlRationCardComponent loaded = null;
            AgentFIC.RationCardComponentGetByRationCardId(saved.objdbmlPKTable.PKTableId, (s, e) => loaded = e.Result);
            Assert.Equal("RC0000000001", loaded.objdbmlRationCardComponentView.Single().ManualRCNo);
            Assert.Equal(saved.objdbmlRCHeader.Single().AcknowledgementNo, loaded.objdbmlRCHeader.Single().AcknowledgementNo);
            Assert.Equal(3, loaded.objdbmlMemberDetailView.Count);
            Assert.Equal(41, loaded.objdbmlWorkFlowActivityView.Single().WorkFlowId);

            dbmlRCHeader header = loaded.objdbmlRCHeader.Single();
            header.ReceiptNo = "R-77";
            loaded.objdbmlWorkFlowActivityView[0].ActivityPropId = CommonHardCodeFunctions.GetEditActivityId();
            returndbmlRationCard edit = new returndbmlRationCard { objdbmlRCHeader = loaded.objdbmlRCHeader, objdbmlWorkFlowActivityView = loaded.objdbmlWorkFlowActivityView };
            Assert.Equal(1, AgentFIC.DuplicateRationCardEdit(edit).objdbmlStatus.StatusId);
            Assert.Equal("R-77", AgentFIC.RationCardComponentGetByRationCardId(saved.objdbmlPKTable.PKTableId).objdbmlRCHeader.Single().ReceiptNo);
        }

        /// <summary>Also the suspension screen, which has the same view model.</summary>
        [Fact]
        public void Deactivation_InsertLoadAndDeleteACard()
        {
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
            Assert.True(loaded.objdbmlRCDeactivation.Single().AcknowledgementId > 0);
            Assert.Equal(101, loaded.objdbmlWorkFlowActivityView.Single().WorkFlowId);
            dbmlRCDeactivationDetailView saved = loaded.objdbmlRCDeactivationDetailView.Single();
            Assert.Equal(501, saved.DeactivationReasonId);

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
            Assert.Equal(new[] { 198, 199 }, reasons.objdbmlProperties.Select(p => p.PropertyId));
        }

        [Fact]
        public void Reactivation_FindsOnlyADeactivatedCard()
        {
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
            Assert.All(rows, r => Assert.Contains("Lakshmi", ((edmxRCHeaderSearchView)r).HOFName));
            object row = rows.Single(r => ((edmxRCHeaderSearchView)r).AcknowledgementId == 3);
            Assert.Equal(3, (row as edmxRCHeaderView).Set1RCId);
            Assert.Equal(3, System.Convert.ToInt32((row as edmxRCHeaderOnlySearchBPView).Set1RCId));

            returndbmlRCHeaderSearchView byAck = AgentFIC.RCHeaderSearchViewGetByBPIdAcknowledgementIdOfficeId(CommonHardCodeFunctions.GetFreshRCBPId(), 2, 1);
            Assert.Equal("2", System.Convert.ToString(byAck.objdbmlRCHeaderView.Single().Set1RCId));
            Assert.Equal("Mohan Lal", byAck.objdbmlRCHeaderView.Single().HOFName);
        }

        [Fact]
        public void AddressLookups_DistrictsOfAState()
        {
            var districts = Applications.Rows<edmxDistrict>(Agent.DSDistrictGetByStateId(1));
            Assert.Equal(new[] { "North District", "South District" }, districts.Select(d => d.DistrictEnglish));
        }

        [Fact]
        public void WorkFlow_StagesAndTheRightsOfTheFirst()
        {
            returndbmlWorkFlow workflow = null;
            Agent.WorkFlowGetByBPId(CommonHardCodeFunctions.GetDuplicateRCBPId(), (s, e) => workflow = e.Result);
            Assert.Equal(new int?[] { 1, 2, 3, 4 }, workflow.objdbmlWorkFlow.Select(w => w.Sequence));
            dbmlWorkFlow first = workflow.objdbmlWorkFlow[0];
            Assert.Equal((int?)CommonHardCodeFunctions.GetCreateWorkFlowTypeId(), first.PropertyId);

            returndbmlBPWFElementLinkView rights = Agent.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(CommonHardCodeFunctions.GetDuplicateRCBPId(), first.WorkFlowId);
            Assert.Equal(new[] { CommonHardCodeFunctions.GetDuplicateAttacmentTabId(), CommonHardCodeFunctions.GetDuplicateFeeCollectionTabId() },
                rights.objdbmlBPWFElementLinkView.Select(r => r.ElementId));
        }

        [Fact]
        public void SignIn_BusinessProcessesWithTheirTitles()
        {
            ObservableCollection<dbmlBusinessProcessList> processes = Agent.BusinessProcessGetAll();
            dbmlBusinessProcessList duplicate = processes.Single(p => p.BusinessProcessId == CommonHardCodeFunctions.GetDuplicateRCBPId());
            Assert.Equal("Duplicate Ration Card", duplicate.ViewTitle);
            Assert.False(string.IsNullOrEmpty(duplicate.ViewTitleHindi));
            Assert.Contains(processes, p => p.BusinessProcessName == "Ration card suspension");
        }
    }
}
