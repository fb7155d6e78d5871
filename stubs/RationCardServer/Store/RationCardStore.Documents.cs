// Stand-in for the ration-card server (its WCF services and data service; not available here): the applications, cards, deactivations and workflow moves on its tables.
using System;
using System.Collections.Generic;
using System.Linq;
using Common;

namespace RationCardServer.Store
{
    // The documents: applications (a header, the card it makes, its addresses, members and
    // modification types), deactivations, and the workflow activities that move them. Each
    // method that can refuse returns the message why (null when it went through) and changes
    // nothing when it refuses.
    public partial class RationCardStore
    {
        // Header columns that only the server sets; an edit keeps the stored values.
        private static readonly string[] ServerHeaderColumns = { "AcknowledgementNo", "AcknowledgementId", "AppId", "BPId", "Set1RCId", "Set2RCId", "Set3RCId", "RationCardId", "WorkFlowId", "RCHeaderStatusId" };

        // Card columns that only the server sets, or that only the workflow moves.
        private static readonly string[] ServerCardColumns = { "RationCardId", "AcknowledgementId", "BPId", "LinkId", "StatusPropertyId" };

        private static readonly int ApproveStatus = CommonHardCodeFunctions.GetApproveStatus().Value;
        private static readonly int CloseStatus = CommonHardCodeFunctions.GetCloseRCHeaderStatusId();

        #region Business processes and workflow

        public Row FindBusinessProcess(int intBPId)
        {
            return Find(BusinessProcess, "BusinessProcessId", intBPId);
        }

        /// <summary>True when the documents of the business process are deactivations, not cards.</summary>
        public bool IsDeactivationProcess(int intBPId)
        {
            Row process = FindBusinessProcess(intBPId);
            return process != null && process.Is("DocTable", RCDeactivation);
        }

        /// <summary>The stages of a business process in their order.</summary>
        public List<Row> Stages(int intBPId)
        {
            return Where(WorkFlow, "BPId", intBPId).OrderBy(s => s.Int("Sequence")).ToList();
        }

        public List<Row> ActiveActivities(int intBPId, int intDocId)
        {
            return Table(WorkFlowActivity).Where(a => a.Int("BPId") == intBPId && a.Int("DocId") == intDocId && a.Bool("Active")).ToList();
        }

        /// <summary>Opens a new document on the first stage of its business process, owned by its creator.</summary>
        public void AddStartActivity(Row stage, int intDocId, int intAcknowledgementNo, int intUserId, int intOfficeId)
        {
            DateTime now = DateTime.Now;
            Row activity = new Row();
            activity["BPId"] = stage.Int("BPId");
            activity["DocId"] = intDocId;
            activity["DocumentNo"] = intAcknowledgementNo.ToString();
            activity["WorkFlowId"] = stage.Int("WorkFlowId");
            activity["StatusPropertyId"] = CommonHardCodeFunctions.GetOpenStatus();
            activity["ActivityPropId"] = CommonHardCodeFunctions.GetAddActivityId();
            activity["Active"] = true;
            activity["UserId"] = intUserId;
            activity["OfficeId"] = intOfficeId;
            activity["StartDate"] = now;
            activity["StartTime"] = now.ToString("HH:mm:ss");
            activity["UpdateDate"] = now;
            activity["UpdateTime"] = now.ToString("HH:mm:ss");
            Insert(WorkFlowActivity, "WorkFlowActivityId", activity);
            activity["AuditId"] = activity["WorkFlowActivityId"];
        }

        /// <summary>
        /// Records workflow activities as the screens send them: an insert (a hand-over pair, a
        /// submit that ends the workflow with the row it queues into the create batch or the card
        /// update, a status change) closes the current activities of each document named and adds
        /// the rows under new ids; an edit (an accept) replaces the stored rows of the same ids.
        /// Each document's status then moves (MoveStatus).
        /// </summary>
        public string RecordActivities(List<Row> activities, bool blnEdit)
        {
            if (activities.Count == 0)
            {
                return "No workflow activity was given.";
            }
            foreach (Row activity in activities)
            {
                int intBPId = activity.Int("BPId");
                int intDocId = activity.Int("DocId");
                if (!DocumentExists(intBPId, intDocId))
                {
                    return "Document " + intDocId + " of business process " + intBPId + " not found.";
                }
                int intWorkFlowId = activity.Int("WorkFlowId");
                if (intWorkFlowId != 0 && !Stages(intBPId).Any(s => s.Int("WorkFlowId") == intWorkFlowId))
                {
                    return "Workflow stage " + intWorkFlowId + " is not a stage of business process " + intBPId + ".";
                }
                if (blnEdit && Find(WorkFlowActivity, "WorkFlowActivityId", activity.Int("WorkFlowActivityId")) == null)
                {
                    return "Workflow activity " + activity.Int("WorkFlowActivityId") + " not found.";
                }
            }

            var documents = activities.Select(a => new { BPId = a.Int("BPId"), DocId = a.Int("DocId") }).Distinct().ToList();
            if (blnEdit)
            {
                foreach (Row activity in activities)
                {
                    Row stored = Find(WorkFlowActivity, "WorkFlowActivityId", activity.Int("WorkFlowActivityId"));
                    foreach (KeyValuePair<string, object> column in activity)
                    {
                        stored[column.Key] = column.Value;
                    }
                    stored["UpdateDate"] = DateTime.Now;
                }
            }
            else
            {
                foreach (var document in documents)
                {
                    foreach (Row current in ActiveActivities(document.BPId, document.DocId))
                    {
                        current["Active"] = false;
                    }
                }
                foreach (Row activity in activities)
                {
                    Row stored = Insert(WorkFlowActivity, "WorkFlowActivityId", activity.Copy());
                    stored["AuditId"] = stored["WorkFlowActivityId"];
                    stored["UpdateDate"] = DateTime.Now;
                }
            }
            foreach (var document in documents)
            {
                MoveStatus(document.BPId, document.DocId, activities.FirstOrDefault(a => a.Int("BPId") == document.BPId && a.Int("DocId") == document.DocId && EndsWorkFlow(a)));
            }
            return null;
        }

        /// <summary>
        /// True for a submit that ends its document's workflow: the single row that stays active (a
        /// reject, or the stage where the screen ends the workflow), or the closed row whose
        /// pending row waits on its own stage when that stage is the last (the screens that hand
        /// over even there keep the document on it).
        /// </summary>
        private bool EndsWorkFlow(Row activity)
        {
            if (activity.Int("ActivityPropId") != CommonHardCodeFunctions.GetSubmitActivityId())
            {
                return false;
            }
            List<Row> stages = Stages(activity.Int("BPId"));
            return activity.Bool("Active") || (activity.Int("StatusWorkflowId") == activity.Int("WorkFlowId")
                && stages.Any(s => s.Int("WorkFlowId") == activity.Int("WorkFlowId") && s.Int("Sequence") == stages.Last().Int("Sequence")));
        }

        private bool DocumentExists(int intBPId, int intDocId)
        {
            return IsDeactivationProcess(intBPId)
                ? Find(RCDeactivation, "DeactivationId", intDocId) != null
                : FindCard(intDocId) != null;
        }

        /// <summary>
        /// The document made by a business process takes the status of its current activity while
        /// its workflow runs. The submit that ends the workflow (ending) rejects the document, or
        /// approves it: its current activity then stands submitted (status 22, on which the
        /// screens print the card), an approved deactivation closes its cards, and the cards of an
        /// approved application (those under its acknowledgement, so both cards of a split) are
        /// the active cards (their requested shop becomes their shop; the card of a complete
        /// surrender to another state is closed instead): the application is closed,
        /// and so are the cards they were made from (LinkId), which lose the members the
        /// application surrendered. A new card against surrender takes the transfer members of
        /// the card it was made from, which is closed only when it holds no members of its own.
        /// Once the application was approved or rejected, only a submit that ends a workflow
        /// moves its cards again.
        /// </summary>
        private void MoveStatus(int intBPId, int intDocId, Row ending)
        {
            Row current = ActiveActivities(intBPId, intDocId).LastOrDefault();
            if (current == null)
            {
                return;
            }
            int intRejectStatus = CommonHardCodeFunctions.GetRejectStatus().Value;
            bool blnApproved = ending != null && ending.Int("StatusPropertyId") != intRejectStatus;
            if (ending != null)
            {
                current["StatusPropertyId"] = blnApproved ? CommonHardCodeFunctions.GetSubmitStatus() : intRejectStatus;
            }
            int intStatusId = ending == null ? current.Int("StatusPropertyId") : blnApproved ? ApproveStatus : intRejectStatus;
            if (IsDeactivationProcess(intBPId))
            {
                Row deactivation = Find(RCDeactivation, "DeactivationId", intDocId);
                deactivation["StatusPropertyId"] = intStatusId;
                if (blnApproved)
                {
                    foreach (Row detail in Where(RCDeactivationDetail, "DeactivationId", intDocId))
                    {
                        Row card = FindCard(detail.Int("RationCardId"));
                        if (card != null)
                        {
                            card["StatusPropertyId"] = CloseStatus;
                        }
                    }
                }
                return;
            }
            // The rows that queue a card into the create batch or the card update name a card that
            // another process made; the cards of an application approved or rejected (or closed
            // since) move only at the end of a workflow.
            Row document = FindCard(intDocId);
            if (document.Int("BPId") != intBPId || (ending == null && (IsActive(document) || IsClosed(document) || document.Int("StatusPropertyId") == intRejectStatus)))
            {
                return;
            }
            int intAckNo = document.Int("AcknowledgementId");
            List<Row> headers = Where(RCHeader, "AcknowledgementNo", intAckNo);
            if (blnApproved && headers.Any(h => h.Int("OptionMCId") == CommonHardCodeFunctions.GetSurrenderCompleteTypeId() && h.Int("StateId") != CommonHardCodeFunctions.GetStateId()))
            {
                intStatusId = CloseStatus;
            }
            List<Row> cards = Table(RationCard).Where(c => c.Int("BPId") == intBPId && c.Int("AcknowledgementId") == intAckNo).ToList();
            foreach (Row card in cards)
            {
                card["StatusPropertyId"] = intStatusId;
            }
            if (!blnApproved)
            {
                return;
            }
            foreach (Row header in headers)
            {
                header["RCHeaderStatusId"] = CloseStatus;
            }
            foreach (Row card in cards)
            {
                if (card.Int("RequestedFPSId") != 0)
                {
                    card["FPSId"] = card["RequestedFPSId"];
                }
                Row linked = FindCard(card.Int("LinkId"));
                if (linked != null && !cards.Contains(linked))
                {
                    bool blnAgainstSurrender = intBPId == CommonHardCodeFunctions.GetAgainstSurrenderBPId();
                    if (blnAgainstSurrender)
                    {
                        TransferMembersToTake(linked.Int("RationCardId")).ForEach(m => m["TakenByRationCardId"] = card.Int("RationCardId"));
                    }
                    if (!blnAgainstSurrender || Members(linked.Int("RationCardId")).Count == 0)
                    {
                        linked["StatusPropertyId"] = CloseStatus;
                    }
                }
            }
            // The members the application surrendered (its transfer members) leave the card it was made from.
            List<int> surrendered = TransferMembers(intDocId).Select(m => m.Int("MemberId")).ToList();
            Table(Member).RemoveAll(m => m.Int("RationCardId") == document.Int("LinkId") && surrendered.Contains(m.Int("MemberId")));
        }

        #endregion

        #region Cards

        public Row FindCard(int intRationCardId)
        {
            return Find(RationCard, "RationCardId", intRationCardId);
        }

        /// <summary>An active card is one whose application was approved and that is not closed since.</summary>
        public static bool IsActive(Row card)
        {
            return card.Int("StatusPropertyId") == ApproveStatus;
        }

        public static bool IsClosed(Row card)
        {
            return card.Int("StatusPropertyId") == CloseStatus;
        }

        /// <summary>The card with this number in the column: the active one if any, else the latest.</summary>
        public Row FindCardByNo(string strColumn, string strNumber)
        {
            List<Row> cards = Table(RationCard).Where(c => c.Is(strColumn, strNumber)).ToList();
            return cards.FirstOrDefault(IsActive) ?? cards.LastOrDefault();
        }

        /// <summary>Why the card cannot be used as an active card, or null when it can.</summary>
        public static string CheckActive(Row card, string strWhat)
        {
            if (card == null)
            {
                return "Ration card " + strWhat + " not found.";
            }
            return IsActive(card) ? null : "Ration card " + strWhat + " is not active.";
        }

        public List<Row> Members(int intRationCardId)
        {
            return NameRelations(Where(Member, "RationCardId", intRationCardId).OrderBy(m => m.Int("SrNo")).ToList());
        }

        /// <summary>Each member names the relation of its own RelationHOFMCId, from the relation masters.</summary>
        private List<Row> NameRelations(List<Row> members)
        {
            foreach (Row member in members)
            {
                Row relation = Table(MastersCollection).FirstOrDefault(r => r.Int("BusinessProcessId") == CommonHardCodeFunctions.GetRelationTypeId() && r.Int("MastersCollectionId") == member.Int("RelationHOFMCId"));
                member["ZZRelation"] = relation == null ? null : relation.Get("Name");
            }
            return members;
        }

        public List<Row> Addresses(int intRationCardId)
        {
            return Where(Address, "DocId", intRationCardId);
        }

        /// <summary>The application headers that made or split the card.</summary>
        public List<Row> HeadersOfCard(int intRationCardId)
        {
            return Table(RCHeader)
                .Where(h => h.Int("Set1RCId") == intRationCardId || h.Int("Set2RCId") == intRationCardId || h.Int("Set3RCId") == intRationCardId)
                .OrderBy(h => h.Int("AcknowledgementNo")).ToList();
        }

        public List<Row> ModificationTypes(int intAcknowledgementNo)
        {
            return Where(RCModiTypeLink, "AcknowledgementNo", intAcknowledgementNo);
        }

        public List<Row> TransferMembers(int intRationCardId)
        {
            return NameRelations(Where(TransferMember, "RationCardId", intRationCardId).OrderBy(m => m.Int("SrNo")).ToList());
        }

        /// <summary>The transfer members of the card that no new card against surrender has taken yet.</summary>
        public List<Row> TransferMembersToTake(int intRationCardId)
        {
            return TransferMembers(intRationCardId).Where(m => m.Int("TakenByRationCardId") == 0).ToList();
        }

        /// <summary>
        /// Stores a new application: its cards under new ids, open until its workflow approves
        /// them, each with what the card it is linked to has and the request leaves unset (its
        /// addresses too, when the request sends none; not the smart card number a complete
        /// surrender leaves out; and, for a new card against surrender that sends no members, the
        /// transfer members that card has left to take), or else a new number; its header under a
        /// new acknowledgement number, naming its card in Set1RCId (a split: the card split in
        /// Set1RCId, its two cards in the Set2RCId/Set3RCId their SetRCId names); the addresses
        /// and members of each card (a split's marked with the card's -1/-2, a member with Num 2
        /// as a member surrendered out of the card); its modification types; and its workflow,
        /// on its last card: the activities it brings, or else the first stage of its business
        /// process, open for its creator. Returns the id of that last card.
        /// </summary>
        public int InsertApplication(Row header, List<Row> cards, List<Row> addresses, List<Row> members, List<Row> activities, List<Row> modiTypes, bool blnSplit, out string error)
        {
            error = null;
            if (header == null)
            {
                error = "The application has no header.";
                return 0;
            }
            int intBPId = header.Int("BPId") != 0 ? header.Int("BPId") : (cards.Count == 0 ? 0 : cards[0].Int("BPId"));
            Row stage = Stages(intBPId).FirstOrDefault();
            if (stage == null && activities.Count == 0)
            {
                error = "No workflow is defined for business process " + intBPId + ".";
                return 0;
            }
            Row strange = activities.FirstOrDefault(a => a.Int("WorkFlowId") != 0 && !Stages(intBPId).Any(s => s.Int("WorkFlowId") == a.Int("WorkFlowId")));
            if (strange != null)
            {
                error = "Workflow stage " + strange.Int("WorkFlowId") + " is not a stage of business process " + intBPId + ".";
                return 0;
            }
            if (cards.Count == 0 && FindCard(header.Int("Set1RCId")) == null)
            {
                error = "The application names no ration card.";
                return 0;
            }
            if (blnSplit && FindCard(header.Int("Set1RCId")) == null)
            {
                error = "Ration card " + header.Int("Set1RCId") + " to split not found.";
                return 0;
            }

            DateTime now = DateTime.Now;
            int intAckNo = NextAcknowledgementNo();
            int intUserId = header.Int("CreateId") != 0 ? header.Int("CreateId") : header.Int("UpdateId");
            int intRationCardId = header.Int("Set1RCId");
            header = header.Copy();
            Dictionary<int, int> cardIds = new Dictionary<int, int>();
            foreach (Row sent in cards)
            {
                Row card = sent.Copy();
                Row linked = blnSplit ? null : FindCard(card.Int("LinkId"));
                if (linked != null)
                {
                    foreach (KeyValuePair<string, object> column in linked)
                    {
                        if ((string.IsNullOrEmpty(card.Str(column.Key)) || card.Str(column.Key) == "0") && column.Key != "ApplicationDate"
                            && !(column.Key == "SmartCardNo" && header.Int("OptionMCId") == CommonHardCodeFunctions.GetSurrenderCompleteTypeId()))
                        {
                            card[column.Key] = column.Value;
                        }
                    }
                    addresses = addresses.Count > 0 ? addresses : Addresses(linked.Int("RationCardId"));
                    if (members.Count == 0 && intBPId == CommonHardCodeFunctions.GetAgainstSurrenderBPId())
                    {
                        members = TransferMembersToTake(linked.Int("RationCardId")).Select(m => m.Copy()).ToList();
                        members.ForEach(m => { m["Num"] = 1; m["MemberDetailId"] = 0; });
                    }
                }
                card["BPId"] = intBPId;
                card["AcknowledgementId"] = intAckNo;
                card["StatusPropertyId"] = CommonHardCodeFunctions.GetOpenStatus();
                if (card.Date("ApplicationDate") == null || card.Date("ApplicationDate") == DateTime.MinValue)
                {
                    card["ApplicationDate"] = now;
                }
                intRationCardId = Insert(RationCard, "RationCardId", card).Int("RationCardId");
                if (card.Int("RCId") == 0)
                {
                    card["RCId"] = intRationCardId;
                }
                if (string.IsNullOrEmpty(card.Str("ManualRCNo")))
                {
                    card["ManualRCNo"] = "RC" + intRationCardId.ToString("0000000000");
                }
                cardIds[sent.Int("RationCardId")] = intRationCardId;
                header[blnSplit ? "Set" + card.Int("SetRCId") + "RCId" : "Set1RCId"] = intRationCardId;
            }

            header["BPId"] = intBPId;
            header["AcknowledgementNo"] = intAckNo;
            header["AcknowledgementId"] = intAckNo;
            header["AppId"] = intAckNo.ToString();
            header["RationCardId"] = intRationCardId;
            header["WorkFlowId"] = stage == null ? null : stage.Str("WorkFlowId");
            header["RCHeaderStatusId"] = CommonHardCodeFunctions.GetOpenStatus();
            if (header.Date("CreateDate") == null || header.Date("CreateDate") == DateTime.MinValue)
            {
                header["CreateDate"] = now;
            }
            Table(RCHeader).Add(header);

            Func<int, int> cardOf = intSentId => cardIds.ContainsKey(intSentId) ? cardIds[intSentId] : intRationCardId;
            foreach (IGrouping<int, Row> ofCard in addresses.GroupBy(a => cardOf(a.Int("DocId"))))
            {
                AddAddresses(ofCard.ToList(), ofCard.Key, intBPId);
            }
            foreach (IGrouping<int, Row> ofCard in members.GroupBy(m => cardOf(m.Int("RationCardId"))))
            {
                AddMembers(ofCard.ToList(), ofCard.Key);
            }
            AddModificationTypes(modiTypes, intAckNo, intBPId);
            if (activities.Count > 0)
            {
                foreach (Row activity in activities)
                {
                    activity["BPId"] = intBPId;
                    activity["DocId"] = intRationCardId;
                }
                error = RecordActivities(activities, false);
            }
            else
            {
                AddStartActivity(stage, intRationCardId, intAckNo, intUserId, header.Int("OfficeId"));
            }
            return intRationCardId;
        }

        /// <summary>
        /// Replaces the stored rows of an application with the ones given (the header when given;
        /// the card, addresses, members and modification types when given), and records the
        /// workflow activities it brings. An edit without a header, or with acknowledgement no. 0
        /// (the screens build a header only in add mode), is the application of the card it sends.
        /// Returns the card id.
        /// </summary>
        public int EditApplication(Row header, Row card, List<Row> addresses, List<Row> members, List<Row> activities, List<Row> modiTypes, bool blnSplit, out string error)
        {
            error = null;
            int intAckNo = header != null && header.Int("AcknowledgementNo") != 0 ? header.Int("AcknowledgementNo") : card == null ? 0 : card.Int("AcknowledgementId");
            Row stored = Find(RCHeader, "AcknowledgementNo", intAckNo);
            if (stored == null)
            {
                error = "Application with acknowledgement no. " + intAckNo + " not found.";
                return 0;
            }
            int intBPId = stored.Int("BPId");
            int intRationCardId = stored.Int(blnSplit ? "Set3RCId" : "Set1RCId");
            Row storedCard = card == null ? null : FindCard(card.Int("RationCardId")) ?? FindCard(intRationCardId);
            if (card != null && storedCard == null)
            {
                error = "Ration card " + card.Int("RationCardId") + " not found.";
                return 0;
            }
            foreach (Row activity in activities)
            {
                activity["BPId"] = intBPId;
                activity["DocId"] = intRationCardId;
            }
            if (activities.Count > 0)
            {
                error = RecordActivities(activities, false);
                if (error != null)
                {
                    return 0;
                }
            }

            foreach (KeyValuePair<string, object> column in header ?? new Row())
            {
                if (!ServerHeaderColumns.Contains(column.Key))
                {
                    stored[column.Key] = column.Value;
                }
            }
            stored["UpdateDate"] = DateTime.Now;
            if (storedCard != null)
            {
                foreach (KeyValuePair<string, object> column in card)
                {
                    if (!ServerCardColumns.Contains(column.Key))
                    {
                        storedCard[column.Key] = column.Value;
                    }
                }
            }
            if (addresses.Count > 0)
            {
                Table(Address).RemoveAll(a => a.Int("DocId") == intRationCardId);
                AddAddresses(addresses, intRationCardId, intBPId);
            }
            if (members.Count > 0)
            {
                Table(Member).RemoveAll(m => m.Int("RationCardId") == intRationCardId);
                AddMembers(members, intRationCardId);
            }
            if (modiTypes.Count > 0)
            {
                Table(RCModiTypeLink).RemoveAll(l => l.Int("AcknowledgementNo") == intAckNo);
                AddModificationTypes(modiTypes, intAckNo, intBPId);
            }
            return intRationCardId;
        }

        /// <summary>
        /// Deletes an application with the cards it made and their rows, or a deactivation
        /// with its cards list, by business process and acknowledgement number.
        /// </summary>
        public string DeleteApplication(int intBPId, int intAcknowledgementNo)
        {
            if (IsDeactivationProcess(intBPId))
            {
                Row deactivation = Table(RCDeactivation).FirstOrDefault(d => d.Int("AcknowledgementId") == intAcknowledgementNo && d.Int("BPId") == intBPId);
                if (deactivation == null)
                {
                    return "Deactivation with acknowledgement no. " + intAcknowledgementNo + " not found.";
                }
                int intDeactivationId = deactivation.Int("DeactivationId");
                Table(RCDeactivation).Remove(deactivation);
                Table(RCDeactivationDetail).RemoveAll(d => d.Int("DeactivationId") == intDeactivationId);
                Table(WorkFlowActivity).RemoveAll(a => a.Int("BPId") == intBPId && a.Int("DocId") == intDeactivationId);
                return null;
            }

            Row header = Table(RCHeader).FirstOrDefault(h => h.Int("AcknowledgementNo") == intAcknowledgementNo && (intBPId == 0 || h.Int("BPId") == intBPId));
            if (header == null)
            {
                return "Application with acknowledgement no. " + intAcknowledgementNo + " not found.";
            }
            Table(RCHeader).Remove(header);
            Table(RCModiTypeLink).RemoveAll(l => l.Int("AcknowledgementNo") == intAcknowledgementNo);
            foreach (Row card in Table(RationCard).Where(c => c.Int("AcknowledgementId") == intAcknowledgementNo).ToList())
            {
                int intRationCardId = card.Int("RationCardId");
                Table(RationCard).Remove(card);
                Table(Member).RemoveAll(m => m.Int("RationCardId") == intRationCardId);
                Table(TransferMember).RemoveAll(m => m.Int("RationCardId") == intRationCardId);
                Table(Address).RemoveAll(a => a.Int("DocId") == intRationCardId);
                Table(WorkFlowActivity).RemoveAll(a => a.Int("DocId") == intRationCardId && a.Int("BPId") == header.Int("BPId"));
            }
            return null;
        }

        private void AddAddresses(List<Row> addresses, int intRationCardId, int intBPId)
        {
            foreach (Row address in addresses)
            {
                Row row = address.Copy();
                row["DocId"] = intRationCardId;
                row["BPId"] = intBPId;
                InsertKeepingId(Address, "AddressId", row);
            }
        }

        private void AddMembers(List<Row> members, int intRationCardId)
        {
            int intSrNo = 0;
            foreach (Row member in members)
            {
                Row row = member.Copy();
                row["RationCardId"] = intRationCardId;
                row["SrNo"] = row.Int("SrNo") != 0 ? row.Int("SrNo") : ++intSrNo;
                if (row.Date("CreateDate") == null || row.Date("CreateDate") == DateTime.MinValue)
                {
                    row["CreateDate"] = DateTime.Now;
                }
                if (row.Int("Num") == 2)
                {
                    // Surrendered out of the card (PartialSurrenderApplicationViewModel marks them so).
                    row["MemberDetailId"] = NextMemberNumber("MemberDetailId");
                    Table(TransferMember).Add(row);
                }
                else
                {
                    InsertKeepingId(Member, "MemberDetailId", row);
                }
                if (row.Int("MemberId") == 0)
                {
                    row["MemberId"] = row["MemberDetailId"];
                }
            }
        }

        /// <summary>Stores the row under its own id when that id is free, else under a new one.</summary>
        private void InsertKeepingId(string table, string keyColumn, Row row)
        {
            if (row.Int(keyColumn) != 0 && Find(table, keyColumn, row.Int(keyColumn)) == null)
            {
                Table(table).Add(row);
            }
            else
            {
                Insert(table, keyColumn, row);
            }
        }

        private void AddModificationTypes(List<Row> modiTypes, int intAcknowledgementNo, int intBPId)
        {
            foreach (Row modiType in modiTypes)
            {
                Row row = modiType.Copy();
                row["AcknowledgementNo"] = intAcknowledgementNo;
                row["BPId"] = intBPId;
                Table(RCModiTypeLink).Add(row);
            }
        }

        #endregion
    }
}
