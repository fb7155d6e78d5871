// Stand-in for the ration-card server (its WCF services and data service; not available here): the attachment and workflow-history operations of the custom controls (ICommonWCFService).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.SmartePDSService;
using RationCardServer.Store;

namespace RationCardServer
{
    // The files attached to documents (ucAttachment, ucMemberAttachment) and the workflow history
    // of an application (ucTrack, ucWorkFlow).
    public partial class CommonWCFService
    {
        /// <summary>The files attached to the document of the business process, of the document type, in the order attached.</summary>
        public ObservableCollection<dbmlDocument> AttachedDocumentGetByBPIdDocIdDocTypeId(int intBPId, int intDocId, int intDocTypeId)
        {
            lock (store.SyncRoot)
            {
                IEnumerable<Row> rows = store.Table(RationCardStore.AttachedDocument)
                    .Where(d => d.Int("BPId") == intBPId && d.Int("DocId") == intDocId && d.Int("DocTypeId") == intDocTypeId)
                    .OrderBy(d => d.Int("AttachedDocumentId"));
                return new ObservableCollection<dbmlDocument>(rows.Select(ToDocument));
            }
        }

        /// <summary>
        /// Stores a file attached to a document under a new AttachedDocumentId; refused without a
        /// file, or for a document the business process does not have.
        /// </summary>
        public dbmlStatus AttachedDocumentInsert(dbmlDocument objdbmlDocument)
        {
            lock (store.SyncRoot)
            {
                if (objdbmlDocument == null || objdbmlDocument.DocumentData == null || objdbmlDocument.DocumentData.Length == 0)
                {
                    return Results.Failure("No file to attach.");
                }
                if (!store.HasDocument(objdbmlDocument.BPId, objdbmlDocument.DocId))
                {
                    return Results.Failure("Document " + objdbmlDocument.DocId + " of business process " + objdbmlDocument.BPId + " not found.");
                }
                Row row = Row.From(objdbmlDocument);
                // Row.From keeps plain values only; the file's bytes are stored as they came.
                row["DocumentData"] = objdbmlDocument.DocumentData;
                if (string.IsNullOrWhiteSpace(row.Str("DocumentName")))
                {
                    row["DocumentName"] = objdbmlDocument.FileName;
                }
                if (objdbmlDocument.MemberDetailId != null && string.IsNullOrWhiteSpace(objdbmlDocument.MemberName))
                {
                    Row member = store.Find(RationCardStore.Member, "MemberDetailId", objdbmlDocument.MemberDetailId.Value);
                    row["MemberName"] = member == null ? null : member.Get("NameEnglish");
                }
                if (row.Date("AttachDate") == null)
                {
                    row["AttachDate"] = DateTime.Now;
                }
                store.Insert(RationCardStore.AttachedDocument, "AttachedDocumentId", row);
                return Results.Success();
            }
        }

        public dbmlStatus AttachedDocumentDelete(int intAttachedDocumentId)
        {
            lock (store.SyncRoot)
            {
                Row stored = store.Find(RationCardStore.AttachedDocument, "AttachedDocumentId", intAttachedDocumentId);
                if (stored == null)
                {
                    return Results.Failure("Attached document " + intAttachedDocumentId + " not found.");
                }
                store.Table(RationCardStore.AttachedDocument).Remove(stored);
                return Results.Success();
            }
        }

        private static dbmlDocument ToDocument(Row row)
        {
            dbmlDocument document = row.To<dbmlDocument>();
            document.DocumentData = row.Get("DocumentData") as byte[];
            return document;
        }

        /// <summary>
        /// Every workflow activity (current and closed) of the application or deactivation with the
        /// acknowledgement number, oldest first; intBPId 0 means any business process. Refused when
        /// no document has the number.
        /// </summary>
        public returndbmlWorkFlowActivity WorkFlowActivityViewGetByBPIdAcknowledgementNo(int intBPId, int intAcknowledgementNo)
        {
            lock (store.SyncRoot)
            {
                List<Row> activities = store.ActivitiesOfAcknowledgement(intBPId, intAcknowledgementNo);
                if (activities == null)
                {
                    return new returndbmlWorkFlowActivity
                    {
                        objdbmlStatus = Results.Failure("Application with acknowledgement no. " + intAcknowledgementNo + " not found.")
                    };
                }
                return new returndbmlWorkFlowActivity
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlWorkFlowActivity = Row.ToList<dbmlWorkFlowActivityView>(activities)
                };
            }
        }
    }
}
