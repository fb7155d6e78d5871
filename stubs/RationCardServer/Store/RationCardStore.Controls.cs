// Stand-in for the ration-card server (its WCF services and data service; not available here): the tables of the controls (attachments, inspections, photos, shops, links and user rights).
using System;
using System.Collections.Generic;
using System.Linq;

namespace RationCardServer.Store
{
    // The tables that the custom controls and child controls read and write: attached documents,
    // inspections and inspectors, member photos, fair price shops, the modification types and
    // member add types of each business process, and the users' rights on the workflow stages.
    public partial class RationCardStore
    {
        public const string AttachedDocument = "AttachedDocument";
        public const string Inspection = "Inspection";
        public const string Inspector = "Inspector";
        public const string Photo = "Photo";
        public const string FPS = "FPS";
        public const string BPModiTypeLink = "BPModiTypeLink";
        public const string BPAddTypePropertyLink = "BPAddTypePropertyLink";
        public const string UserRights = "UserRights";

        /// <summary>
        /// The rows of a table whose entries list ids in one column ("201 202 ..."), as one row per
        /// id: the entry's other columns, and the id in the id column.
        /// </summary>
        public List<Row> Expand(string table, string strListColumn, string strIdColumn)
        {
            List<Row> rows = new List<Row>();
            foreach (Row entry in Table(table))
            {
                foreach (string id in (entry.Str(strListColumn) ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    Row row = entry.Copy();
                    row.Remove(strListColumn);
                    row[strIdColumn] = int.Parse(id);
                    rows.Add(row);
                }
            }
            return rows;
        }

        /// <summary>The name of a property of a property type, or null.</summary>
        public string PropertyName(int intPropertyTypeId, int intPropertyId)
        {
            Row property = Table(Property).FirstOrDefault(p => p.Int("PropertyTypeId") == intPropertyTypeId && p.Int("PropertyId") == intPropertyId);
            return property == null ? null : property.Str("PropertyName");
        }

        /// <summary>True when the business process has the document (a card, or a deactivation).</summary>
        public bool HasDocument(int intBPId, int intDocId)
        {
            return DocumentExists(intBPId, intDocId);
        }

        /// <summary>
        /// Every workflow activity (current and closed) of the application or deactivation with the
        /// acknowledgement number, oldest first; intBPId 0 means any business process. Null when no
        /// document has that number.
        /// </summary>
        public List<Row> ActivitiesOfAcknowledgement(int intBPId, int intAcknowledgementNo)
        {
            var documents = Table(RCHeader)
                .Where(h => h.Int("AcknowledgementNo") == intAcknowledgementNo && (intBPId == 0 || h.Int("BPId") == intBPId))
                .Select(h => new { BPId = h.Int("BPId"), DocId = h.Int("RationCardId") != 0 ? h.Int("RationCardId") : h.Int("Set1RCId") })
                .Concat(Table(RCDeactivation)
                    .Where(d => d.Int("AcknowledgementId") == intAcknowledgementNo && (intBPId == 0 || d.Int("BPId") == intBPId))
                    .Select(d => new { BPId = d.Int("BPId"), DocId = d.Int("DeactivationId") }))
                .ToList();
            if (documents.Count == 0)
            {
                return null;
            }
            // An activity that names another document number belongs to another application on
            // the same card.
            return Table(WorkFlowActivity)
                .Where(a => documents.Any(d => d.BPId == a.Int("BPId") && d.DocId == a.Int("DocId"))
                    && (string.IsNullOrEmpty(a.Str("DocumentNo")) || a.Is("DocumentNo", intAcknowledgementNo.ToString())))
                .OrderBy(a => a.Int("WorkFlowActivityId"))
                .ToList();
        }

        /// <summary>Every workflow activity (current and closed) of a document, oldest first.</summary>
        public List<Row> ActivitiesOfDocument(int intBPId, int intDocId)
        {
            return Table(WorkFlowActivity).Where(a => a.Int("BPId") == intBPId && a.Int("DocId") == intDocId)
                .OrderBy(a => a.Int("WorkFlowActivityId")).ToList();
        }

        /// <summary>The member with this unique member id, on a card or transferred out of one, or null.</summary>
        public Row FindMemberByUniqueId(int intUniqueMemberId)
        {
            return Find(Member, "UniqueMemberId", intUniqueMemberId) ?? Find(TransferMember, "UniqueMemberId", intUniqueMemberId);
        }

        /// <summary>
        /// A new number for a member column (MemberDetailId, UniqueMemberId), above every number
        /// that the members of the cards and the members transferred out of them hold.
        /// </summary>
        public int NextMemberNumber(string strColumn)
        {
            int intTransferred = Table(TransferMember).Select(m => m.Int(strColumn)).DefaultIfEmpty(0).Max();
            int intNext = NextId(Member, strColumn);
            while (intNext <= intTransferred)
            {
                intNext = NextId(Member, strColumn);
            }
            return intNext;
        }
    }
}
