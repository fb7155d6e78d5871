// Stand-in for the ration-card server (its WCF services and data service; not available here): the ration-card operations (IFICWCFService).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Common;
using Common.SmartePDSService;
using RationCardServer.Store;

namespace RationCardServer
{
    /// <summary>
    /// The ration-card operations (IFICWCFService) over the in-memory tables: applications and
    /// their cards, members, deactivations and searches. Other files may add operations to this
    /// partial class; they work on the same store, inside lock (store.SyncRoot).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class FICWCFService : IFICWCFService
    {
        private readonly RationCardStore store;

        public FICWCFService(RationCardStore store)
        {
            this.store = store;
        }

        #region Active cards

        public returndbmlStatus ActiveFICGetByRCId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                return ActiveFIC(store.FindCard(intRationCardId), intRationCardId.ToString());
            }
        }

        public returndbmlStatus ActiveFICGetBySmartCardNo(string strSmartCardNo)
        {
            lock (store.SyncRoot)
            {
                return ActiveFIC(store.FindCardByNo("SmartCardNo", strSmartCardNo), strSmartCardNo);
            }
        }

        private returndbmlStatus ActiveFIC(Row card, string strWhat)
        {
            returndbmlStatus result = Results.Status(RationCardStore.CheckActive(card, strWhat), true);
            if (result.StatusId == (int)clsEmumenator.enumStatusId.SUCCESS)
            {
                result.objdbmlMemberDetail = Row.ToList<dbmlMemberDetailView>(store.Members(card.Int("RationCardId")));
            }
            return result;
        }

        public returndbmlRationCard ActiveRationCardGetByManualRCNo(string strManualRCNo)
        {
            lock (store.SyncRoot)
            {
                return Results.RationCard(store, store.FindCardByNo("ManualRCNo", strManualRCNo), strManualRCNo, true);
            }
        }

        public returndbmlRationCard ActiveRationCardGetByOldRCNo(string strOldRCNo)
        {
            lock (store.SyncRoot)
            {
                return Results.RationCard(store, store.FindCardByNo("OldRCNo", strOldRCNo), strOldRCNo, true);
            }
        }

        public returndbmlRationCard ActiveRationCardGetByRCId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                return Results.RationCard(store, store.FindCard(intRationCardId), intRationCardId.ToString(), true);
            }
        }

        public returndbmlRationCard RationCardGetBySmartCardNoWeb(string strSmartCardNo)
        {
            lock (store.SyncRoot)
            {
                return Results.RationCard(store, store.FindCardByNo("SmartCardNo", strSmartCardNo), strSmartCardNo, true);
            }
        }

        public returndbmlRationCard RationCardGetByManualRCNoForInterIslandSurrender(string strManualRCNo)
        {
            return ActiveRationCardGetByManualRCNo(strManualRCNo);
        }

        public returndbmlRationCard RationCardInterIslandSurrenderViewGetByManualRCNo(string strManualRCNo)
        {
            return ActiveRationCardGetByManualRCNo(strManualRCNo);
        }

        public returndbmlRationCard RationCardGetByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                return Results.RationCard(store, store.FindCard(intRationCardId), intRationCardId.ToString(), false);
            }
        }

        /// <summary>Refused when another card that is not closed already has the BPL survey number.</summary>
        public returndbmlStatus RationCardGetByRCIdBPLSurveyNo(int intRCId, int intBPLSurveyNo)
        {
            lock (store.SyncRoot)
            {
                Row other = store.Table(RationCardStore.RationCard).FirstOrDefault(c => c.Int("RationCardId") != intRCId && c.Int("RCId") != intRCId
                    && !RationCardStore.IsClosed(c) && c.Is("BPLSurveyNo", intBPLSurveyNo.ToString()));
                return Results.Status(other == null ? null
                    : "BPL survey no. " + intBPLSurveyNo + " is already on ration card " + other.Str("ManualRCNo") + ".");
            }
        }

        #endregion

        #region Card components

        public returndbmlRationCardComponent RationCardComponentGetByManualRCNo(string strManualRCNo)
        {
            lock (store.SyncRoot)
            {
                return Component(store.FindCardByNo("ManualRCNo", strManualRCNo), strManualRCNo, true);
            }
        }

        public returndbmlRationCardComponent RationCardComponentGetByOldRCNo(string strOldRCNo)
        {
            lock (store.SyncRoot)
            {
                return Component(store.FindCardByNo("OldRCNo", strOldRCNo), strOldRCNo, true);
            }
        }

        public returndbmlRationCardComponent RationCardComponentGetBySmartCardNo(string strSmartCardNo)
        {
            lock (store.SyncRoot)
            {
                return Component(store.FindCardByNo("SmartCardNo", strSmartCardNo), strSmartCardNo, true);
            }
        }

        public returndbmlRationCardComponent RationCardComponentGetByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                return Component(store.FindCard(intRationCardId), intRationCardId.ToString(), false);
            }
        }

        /// <summary>Only a deactivated (closed) card can be found for reactivation.</summary>
        public returndbmlRationCardComponent RationCardComponentToReactivateGetByManualRCNo(string strManualRCNo)
        {
            lock (store.SyncRoot)
            {
                List<Row> cards = store.Table(RationCardStore.RationCard).Where(c => c.Is("ManualRCNo", strManualRCNo)).ToList();
                Row closed = cards.LastOrDefault(RationCardStore.IsClosed);
                if (cards.Count == 0 || cards.Any(RationCardStore.IsActive) || closed == null)
                {
                    return new returndbmlRationCardComponent
                    {
                        objdbmlStatus = Results.Failure(cards.Count == 0 ? "Ration card " + strManualRCNo + " not found." : "Ration card " + strManualRCNo + " is not deactivated.")
                    };
                }
                return Component(closed, strManualRCNo, false);
            }
        }

        private returndbmlRationCardComponent Component(Row card, string strWhat, bool blnActiveOnly)
        {
            string error = blnActiveOnly ? RationCardStore.CheckActive(card, strWhat) : (card == null ? "Ration card " + strWhat + " not found." : null);
            if (error != null)
            {
                return new returndbmlRationCardComponent { objdbmlStatus = Results.Information(error) };
            }
            int intRationCardId = card.Int("RationCardId");
            List<Row> headers = store.HeadersOfCard(intRationCardId);
            Row transaction = new Row();
            transaction["RationCardId"] = intRationCardId;
            transaction["ReasonId"] = 1;
            returndbmlRationCardComponent result = new returndbmlRationCardComponent();
            result.objdbmlStatus = Results.Success();
            result.objdbmlRationCardComponentView = Row.ToList<dbmlRationCardComponentView>(new[] { store.ComponentRow(card) });
            result.objdbmlRationCardSelfView = Row.ToList<dbmlRationCardSelfView>(new[] { card });
            result.objdbmlRCHeader = Row.ToList<dbmlRCHeader>(headers);
            result.objdbmlMemberDetailView = Row.ToList<dbmlMemberDetailView>(store.Members(intRationCardId));
            result.objdbmlRationCardPersonView = new ObservableCollection<dbmlMemberDetailView>(result.objdbmlMemberDetailView);
            result.objdbmlTransferMemberDetailView = Row.ToList<dbmlMemberDetailView>(store.TransferMembers(intRationCardId));
            result.objdbmlWorkFlowActivityView = Row.ToList<dbmlWorkFlowActivityView>(store.ActiveActivities(card.Int("BPId"), intRationCardId));
            result.objdbmldbmlTransactionView = Row.ToList<dbmldbmlTransactionView>(new[] { transaction });
            result.objreturndbmlRCHeader = new returndbmlRCHeader { objdbmlStatus = Results.Success(), objdbmlRCHeader = Row.ToList<dbmlRCHeader>(headers) };
            result.objreturndbmlAddressDetails = new returndbmlAddressDetails { objdbmlAddressDetail = Row.ToList<dbmlAddress>(store.Addresses(intRationCardId)) };
            result.objreturndbmlApplicationSummary = new returndbmlApplicationSummary { objdbmlApplicationSummary = Row.ToList<dbmlRCHeader>(headers) };
            return result;
        }

        #endregion

        #region Applications

        public returndbmlRationCard RationCardInsert(returndbmlRationCard objreturndbmlRationCard)
        {
            return SaveApplication(objreturndbmlRationCard, true, false);
        }

        public returndbmlRationCard RationCardEdit(returndbmlRationCard objreturndbmlRationCard)
        {
            return SaveApplication(objreturndbmlRationCard, false, false);
        }

        public returndbmlRationCard DuplicateRationCardInsert(returndbmlRationCard objreturndbmlRationCard)
        {
            return SaveApplication(objreturndbmlRationCard, true, false);
        }

        public returndbmlRationCard DuplicateRationCardEdit(returndbmlRationCard objreturndbmlRationCard)
        {
            return SaveApplication(objreturndbmlRationCard, false, false);
        }

        /// <summary>Saves a split: the card split (Set1RCId), its copy (-1, Set2RCId) and the new card (-2, Set3RCId).</summary>
        public returndbmlRationCard RationCardSplitInsert(returndbmlRationCard objreturndbmlRationCard)
        {
            return SaveApplication(objreturndbmlRationCard, true, true);
        }

        public returndbmlRationCard RationCardSplitEdit(returndbmlRationCard objreturndbmlRationCard)
        {
            return SaveApplication(objreturndbmlRationCard, false, true);
        }

        /// <summary>
        /// Inserts or edits an application from what the screen sends: the header (the last one
        /// of the list, the screens append to it), the cards (a split's two; an edit's one),
        /// addresses, members, modification types and workflow activities.
        /// </summary>
        private returndbmlRationCard SaveApplication(returndbmlRationCard objreturndbmlRationCard, bool blnInsert, bool blnSplit)
        {
            if (objreturndbmlRationCard == null)
            {
                return Results.RationCardFailure("Nothing to save.");
            }
            lock (store.SyncRoot)
            {
                Row header = objreturndbmlRationCard.objdbmlRCHeader == null ? null : Row.From(objreturndbmlRationCard.objdbmlRCHeader.LastOrDefault());
                List<Row> cards = Row.FromAll(objreturndbmlRationCard.objdbmlRationCardSelfView);
                List<Row> addresses = Row.FromAll(objreturndbmlRationCard.objdbmlAddress);
                List<Row> members = Row.FromAll(objreturndbmlRationCard.objdbmlMemberDetailView);
                List<Row> activities = Row.FromAll(objreturndbmlRationCard.objdbmlWorkFlowActivityView);
                List<Row> modiTypes = Row.FromAll(objreturndbmlRationCard.objdbmlRCModiTypeLink);
                string error;
                int intRationCardId = blnInsert
                    ? store.InsertApplication(header, cards, addresses, members, activities, modiTypes, blnSplit, out error)
                    : store.EditApplication(header, cards.FirstOrDefault(), addresses, members, activities, modiTypes, blnSplit, out error);
                return error != null ? Results.RationCardFailure(error) : Results.RationCard(store, store.FindCard(intRationCardId));
            }
        }

        public returndbmlStatus RationCardDelete(int intBusinessProcessId, int intAcknowledgementId)
        {
            lock (store.SyncRoot)
            {
                return Results.Status(store.DeleteApplication(intBusinessProcessId, intAcknowledgementId));
            }
        }

        /// <summary>Refused when the reference number is on another application of the same district that was not rejected.</summary>
        public dbmlStatus CeckDuplicateSurrenderRefNo(int intAcknowledgementId, string strSurrenderRefNo, int intDistrictId)
        {
            lock (store.SyncRoot)
            {
                Row used = store.Table(RationCardStore.RCHeader).FirstOrDefault(h => h.Int("AcknowledgementNo") != intAcknowledgementId
                    && h.Int("DistrictId") == intDistrictId && h.Is("SurrenderRefNo", strSurrenderRefNo)
                    && !store.Table(RationCardStore.RationCard).Any(c => c.Int("AcknowledgementId") == h.Int("AcknowledgementNo") && c.Int("StatusPropertyId") == CommonHardCodeFunctions.GetRejectStatus()));
                return Results.Of(used == null ? null
                    : "Surrender reference no. " + strSurrenderRefNo + " is already used by acknowledgement no. " + used.Int("AcknowledgementNo") + ".");
            }
        }

        /// <summary>The status NewApplicationViewModel's batch commands read as "Already Created.".</summary>
        private const int AlreadyCreatedStatusId = 9;

        /// <summary>Links the application to a batch; a link made before is reported as already created.</summary>
        public returndbmlStatus BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(int intDocId, int intBPId, int intAcknowledgementNo, int intUserId)
        {
            lock (store.SyncRoot)
            {
                if (store.Find(RationCardStore.RCHeader, "AcknowledgementNo", intAcknowledgementNo) == null)
                {
                    return Results.Status("Application with acknowledgement no. " + intAcknowledgementNo + " not found.");
                }
                if (store.Table(RationCardStore.BatchDocLink).Any(l => l.Int("DocId") == intDocId && l.Int("BPId") == intBPId && l.Int("AcknowledgementNo") == intAcknowledgementNo))
                {
                    dbmlStatus created = new dbmlStatus { StatusId = AlreadyCreatedStatusId, Status = "Already created." };
                    return new returndbmlStatus { objdbmlStatus = created, StatusId = created.StatusId };
                }
                Row link = new Row();
                link["DocId"] = intDocId;
                link["BPId"] = intBPId;
                link["AcknowledgementNo"] = intAcknowledgementNo;
                link["CreateId"] = intUserId;
                link["CreateDate"] = DateTime.Now;
                store.Insert(RationCardStore.BatchDocLink, "BatchDocLinkId", link);
                return Results.Status(null);
            }
        }

        /// <summary>True when the user has rights in the office on the stage the card's workflow stands at.</summary>
        public bool CheckRecordIsToBeEditbyUserOnWorkFlow(int intRationCardId, int intOfficeId, int intUserId)
        {
            lock (store.SyncRoot)
            {
                Row card = store.FindCard(intRationCardId);
                Row current = card == null ? null : store.ActiveActivities(card.Int("BPId"), intRationCardId).LastOrDefault();
                return current != null && store.Table(RationCardStore.ElementRights).Any(r => r.Int("WorkFlowId") == current.Int("WorkFlowId")
                    && r.Int("OfficeId") == intOfficeId && r.Int("UserId") == intUserId);
            }
        }

        public returndbmlRCHeader RCHeaderGetByAcknowledgementNo(int intAcknowledgementNo)
        {
            lock (store.SyncRoot)
            {
                return Results.RCHeader(store, intAcknowledgementNo);
            }
        }

        #endregion

        #region Members

        public returndbmlMemberDetail MemberDetailGetByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                return Results.MemberDetail(store, intRationCardId);
            }
        }

        /// <summary>Takes a member off its card into the surrendered members, with the surrender details given.</summary>
        public returndbmlMemberDetail MemberDetailToTransferMemberDetail(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            return MoveMember(objdbmlMemberDetailView, RationCardStore.Member, RationCardStore.TransferMember);
        }

        /// <summary>Puts a surrendered member back on its card.</summary>
        public returndbmlMemberDetail TransferMemberDetailToMemberDetail(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            return MoveMember(objdbmlMemberDetailView, RationCardStore.TransferMember, RationCardStore.Member);
        }

        private returndbmlMemberDetail MoveMember(dbmlMemberDetailView objdbmlMemberDetailView, string strFrom, string strTo)
        {
            lock (store.SyncRoot)
            {
                Row stored = objdbmlMemberDetailView == null ? null : store.Find(strFrom, "MemberDetailId", objdbmlMemberDetailView.MemberDetailId);
                if (stored == null)
                {
                    return new returndbmlMemberDetail
                    {
                        objdbmlStatus = Results.Failure("Member " + (objdbmlMemberDetailView == null ? 0 : objdbmlMemberDetailView.MemberDetailId) + " not found.")
                    };
                }
                store.Table(strFrom).Remove(stored);
                stored.Merge(objdbmlMemberDetailView);
                store.Table(strTo).Add(stored);
                return new returndbmlMemberDetail
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlMemberDetail = Row.ToList<dbmlMemberDetailView>(new[] { stored }),
                    objdbmlMemberDetailView = Row.ToList<dbmlMemberDetailView>(new[] { stored })
                };
            }
        }

        /// <summary>Numbers the card's members 1, 2, ... in their order.</summary>
        public returndbmlStatus UpdateMemberSrNoByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                if (store.FindCard(intRationCardId) == null)
                {
                    return Results.Status("Ration card " + intRationCardId + " not found.");
                }
                int intSrNo = 1;
                foreach (Row member in store.Members(intRationCardId))
                {
                    member["SrNo"] = intSrNo++;
                }
                return Results.Status(null);
            }
        }

        #endregion

        #region Deactivations

        /// <summary>The active card as a row of a deactivation's list; refused when it is in an open deactivation.</summary>
        public returndbmlRationCardDeactivation GetRationCardToDeactivateGetByManualRCNo(string strManualRCNo)
        {
            lock (store.SyncRoot)
            {
                Row card = store.FindCardByNo("ManualRCNo", strManualRCNo);
                string error = RationCardStore.CheckActive(card, strManualRCNo) ?? OpenDeactivationOf(card);
                if (error != null)
                {
                    return DeactivationFailure(error);
                }
                return new returndbmlRationCardDeactivation
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlRCDeactivationDetailView = Row.ToList<dbmlRCDeactivationDetailView>(new[] { store.DeactivationDetailRow(card) })
                };
            }
        }

        /// <summary>Why the card cannot go into a deactivation (it is in one that is still open), or null.</summary>
        private string OpenDeactivationOf(Row card)
        {
            foreach (Row detail in store.Where(RationCardStore.RCDeactivationDetail, "RationCardId", card.Int("RationCardId")))
            {
                Row deactivation = store.Find(RationCardStore.RCDeactivation, "DeactivationId", detail.Int("DeactivationId"));
                int intStatusId = deactivation == null ? 0 : deactivation.Int("StatusPropertyId");
                if (deactivation != null && intStatusId != CommonHardCodeFunctions.GetApproveStatus() && intStatusId != CommonHardCodeFunctions.GetRejectStatus())
                {
                    return "Ration card " + card.Str("ManualRCNo") + " is already in deactivation no. " + deactivation.Str("DeactivationNo") + ".";
                }
            }
            return null;
        }

        /// <summary>
        /// Stores a new deactivation (or suspension) with its cards: new ids, an acknowledgement
        /// and a deactivation number, and the first stage of its workflow open for its creator.
        /// </summary>
        public returndbmlRationCardDeactivation RCDeactivationInsert(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation)
        {
            lock (store.SyncRoot)
            {
                Row header = objreturndbmlRationCardDeactivation == null || objreturndbmlRationCardDeactivation.objdbmlRCDeactivation == null
                    ? null : Row.From(objreturndbmlRationCardDeactivation.objdbmlRCDeactivation.FirstOrDefault());
                List<Row> details = header == null ? new List<Row>() : Row.FromAll(objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView);
                if (header == null || details.Count == 0)
                {
                    return DeactivationFailure(header == null ? "The deactivation has no header." : "No card selected.");
                }
                Row stage = store.Stages(header.Int("BPId")).FirstOrDefault();
                if (stage == null)
                {
                    return DeactivationFailure("No workflow is defined for business process " + header.Int("BPId") + ".");
                }
                List<Row> cards = new List<Row>();
                foreach (Row detail in details)
                {
                    Row card = store.FindCard(detail.Int("RationCardId")) ?? store.FindCardByNo("ManualRCNo", detail.Str("ManualRCNo"));
                    string error = RationCardStore.CheckActive(card, detail.Str("ManualRCNo")) ?? OpenDeactivationOf(card);
                    if (error != null)
                    {
                        return DeactivationFailure(error);
                    }
                    cards.Add(card);
                }

                int intAckNo = store.NextAcknowledgementNo();
                header = store.Insert(RationCardStore.RCDeactivation, "DeactivationId", header.Copy());
                int intDeactivationId = header.Int("DeactivationId");
                header["AcknowledgementId"] = intAckNo;
                header["DeactivationNo"] = "D" + intDeactivationId.ToString("000000");
                header["DeactivationDate"] = header.Date("ApplicationDate") ?? DateTime.Now;
                header["StatusPropertyId"] = CommonHardCodeFunctions.GetOpenStatus();
                for (int i = 0; i < details.Count; i++)
                {
                    AddDeactivationDetail(details[i], intDeactivationId, cards[i]);
                }
                store.AddStartActivity(stage, intDeactivationId, intAckNo, header.Int("CreateId"), header.Int("OfficeId"));
                return Deactivation(header);
            }
        }

        public returndbmlRationCardDeactivation RCDeactivationGetByDeativationId(int intDeactivationId)
        {
            lock (store.SyncRoot)
            {
                Row deactivation = store.Find(RationCardStore.RCDeactivation, "DeactivationId", intDeactivationId);
                return deactivation == null ? DeactivationFailure("Deactivation " + intDeactivationId + " not found.") : Deactivation(deactivation);
            }
        }

        /// <summary>Adds cards to a saved deactivation; a card already on it is refused.</summary>
        public returndbmlRationCardDeactivation RCDeactivationDetailInsert(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation)
        {
            lock (store.SyncRoot)
            {
                List<Row> details = objreturndbmlRationCardDeactivation == null ? new List<Row>() : Row.FromAll(objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView);
                if (details.Count == 0)
                {
                    return DeactivationFailure("No card selected.");
                }
                List<Row> cards = new List<Row>();
                foreach (Row detail in details)
                {
                    int intDeactivationId = detail.Int("DeactivationId");
                    Row card = store.FindCard(detail.Int("RationCardId")) ?? store.FindCardByNo("ManualRCNo", detail.Str("ManualRCNo"));
                    string error = store.Find(RationCardStore.RCDeactivation, "DeactivationId", intDeactivationId) == null
                        ? "Deactivation " + intDeactivationId + " not found."
                        : RationCardStore.CheckActive(card, detail.Str("ManualRCNo")) ?? OpenDeactivationOf(card);
                    if (error != null)
                    {
                        return DeactivationFailure(error);
                    }
                    cards.Add(card);
                }
                List<Row> saved = new List<Row>();
                for (int i = 0; i < details.Count; i++)
                {
                    saved.Add(AddDeactivationDetail(details[i], details[i].Int("DeactivationId"), cards[i]));
                }
                return new returndbmlRationCardDeactivation
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlRCDeactivationDetailView = Row.ToList<dbmlRCDeactivationDetailView>(saved)
                };
            }
        }

        private Row AddDeactivationDetail(Row detail, int intDeactivationId, Row card)
        {
            Row row = store.DeactivationDetailRow(card);
            foreach (string column in new[] { "DeactivationReasonId", "Remark", "ZZReason" })
            {
                row[column] = detail.Get(column);
            }
            row["DeactivationId"] = intDeactivationId;
            return store.Insert(RationCardStore.RCDeactivationDetail, "DeactivationDetailId", row);
        }

        /// <summary>Replaces the reason and remark of saved cards of a deactivation.</summary>
        public returndbmlRationCardDeactivation RCDeactivationDetailEdit(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation)
        {
            lock (store.SyncRoot)
            {
                List<Row> details = objreturndbmlRationCardDeactivation == null ? new List<Row>() : Row.FromAll(objreturndbmlRationCardDeactivation.objdbmlRCDeactivationDetailView);
                Row missing = details.FirstOrDefault(d => store.Find(RationCardStore.RCDeactivationDetail, "DeactivationDetailId", d.Int("DeactivationDetailId")) == null);
                if (details.Count == 0 || missing != null)
                {
                    return DeactivationFailure(missing == null ? "No card selected." : "Deactivation card row " + missing.Int("DeactivationDetailId") + " not found.");
                }
                List<Row> saved = new List<Row>();
                foreach (Row detail in details)
                {
                    Row stored = store.Find(RationCardStore.RCDeactivationDetail, "DeactivationDetailId", detail.Int("DeactivationDetailId"));
                    foreach (string column in new[] { "DeactivationReasonId", "Remark", "ZZReason" })
                    {
                        stored[column] = detail.Get(column);
                    }
                    saved.Add(stored);
                }
                return new returndbmlRationCardDeactivation
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlRCDeactivationDetailView = Row.ToList<dbmlRCDeactivationDetailView>(saved)
                };
            }
        }

        public dbmlStatus RCDeactivationDetailDelete(int intDeactivationDetailId)
        {
            lock (store.SyncRoot)
            {
                Row stored = store.Find(RationCardStore.RCDeactivationDetail, "DeactivationDetailId", intDeactivationDetailId);
                if (stored == null)
                {
                    return Results.Failure("Deactivation card row " + intDeactivationDetailId + " not found.");
                }
                store.Table(RationCardStore.RCDeactivationDetail).Remove(stored);
                return Results.Success();
            }
        }

        private returndbmlRationCardDeactivation Deactivation(Row deactivation)
        {
            int intDeactivationId = deactivation.Int("DeactivationId");
            return new returndbmlRationCardDeactivation
            {
                objdbmlStatus = Results.Success(),
                objdbmlPKTable = new dbmlPKTable { PKTableId = intDeactivationId },
                objdbmlRCDeactivation = Row.ToList<dbmlRCDeactivation>(new[] { deactivation }),
                objdbmlRCDeactivationDetailView = Row.ToList<dbmlRCDeactivationDetailView>(store.Where(RationCardStore.RCDeactivationDetail, "DeactivationId", intDeactivationId)),
                objdbmlWorkFlowActivityView = Row.ToList<dbmlWorkFlowActivityView>(store.ActiveActivities(deactivation.Int("BPId"), intDeactivationId))
            };
        }

        private static returndbmlRationCardDeactivation DeactivationFailure(string strError)
        {
            return new returndbmlRationCardDeactivation { objdbmlStatus = Results.Failure(strError) };
        }

        #endregion

        #region Header searches

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdAcknowledgementIdOfficeId(int intBPId, int intAcknowledgementId, int intOfficeId)
        {
            return HeaderSearch(h => h.Int("BPId") == intBPId && h.Int("AcknowledgementNo") == intAcknowledgementId && h.Int("OfficeId") == intOfficeId);
        }

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdFromDtToDt(int intBPId, DateTime dtFrom, DateTime dtTo)
        {
            return HeaderSearch(h => h.Int("BPId") == intBPId && h.Date("ApplicationDate") != null
                && h.Date("ApplicationDate").Value.Date >= dtFrom.Date && h.Date("ApplicationDate").Value.Date <= dtTo.Date);
        }

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdManualRCNoOfficeId(int intBPId, string strManualRCNo, int intOfficeId)
        {
            return HeaderSearch(h => h.Int("BPId") == intBPId && h.Is("ManualRCNo", strManualRCNo) && h.Int("OfficeId") == intOfficeId);
        }

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdOldRCNoOfficeId(int intBPId, string strOldRCNo, int intOfficeId)
        {
            return HeaderSearch(h => h.Int("BPId") == intBPId && h.Is("OldRCNo", strOldRCNo) && h.Int("OfficeId") == intOfficeId);
        }

        public returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdAcknowledgementId(int intAcknowledgementId, int intOfficeId)
        {
            return HeaderOnlySearch(h => h.Int("AcknowledgementNo") == intAcknowledgementId && h.Int("OfficeId") == intOfficeId);
        }

        public returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdManualRCNo(string strManualRCNo, int intOfficeId)
        {
            return HeaderOnlySearch(h => h.Is("ManualRCNo", strManualRCNo) && h.Int("OfficeId") == intOfficeId);
        }

        public returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdOldRCNo(string strOldRCNo, int intOfficeId)
        {
            return HeaderOnlySearch(h => h.Is("OldRCNo", strOldRCNo) && h.Int("OfficeId") == intOfficeId);
        }

        /// <summary>The headers (joined with their cards) that match, possibly none.</summary>
        private returndbmlRCHeaderSearchView HeaderSearch(Func<Row, bool> match)
        {
            lock (store.SyncRoot)
            {
                returndbmlRCHeaderSearchView result = new returndbmlRCHeaderSearchView { objdbmlStatus = Results.Success() };
                Row.SetList(result, "objdbmlRCHeaderView", store.HeaderSearchRows().Where(match));
                return result;
            }
        }

        private returndbmlRCHeaderOnlySearchBPView HeaderOnlySearch(Func<Row, bool> match)
        {
            lock (store.SyncRoot)
            {
                returndbmlRCHeaderOnlySearchBPView result = new returndbmlRCHeaderOnlySearchBPView { objdbmlStatus = Results.Success() };
                Row.SetList(result, "objdbmlRCHeaderView", store.HeaderSearchRows().Where(match));
                return result;
            }
        }

        #endregion
    }
}
