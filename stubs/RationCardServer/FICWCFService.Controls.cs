// Stand-in for the ration-card server (its WCF services and data service; not available here): the ration-card operations of the controls (IFICWCFService): inspections, members, photos, modification types.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common.SmartePDSService;
using RationCardServer.Store;

namespace RationCardServer
{
    // The operations of the controls: the inspection of an application and the inspectors of an
    // office (ucFICInspection), members added and edited one at a time and the members
    // transferred out of a card (ucMember), member photos (ucMemberPhoto), and the modification
    // types recorded for a card (ucModificationType).
    public partial class FICWCFService
    {
        #region Inspections

        /// <summary>
        /// The inspection of the application (none or one row) with all its workflow activities,
        /// oldest first; refused when the card is missing.
        /// </summary>
        public returndbmlInspectionView InspectionViewGetByRCIdBPIdAckId(int intRationCardId, int intBPId, int intAcknowledgementId)
        {
            lock (store.SyncRoot)
            {
                if (store.FindCard(intRationCardId) == null)
                {
                    return new returndbmlInspectionView { objdbmlStatus = Results.Failure("Ration card " + intRationCardId + " not found.") };
                }
                Row inspection = FindInspection(intRationCardId, intBPId, intAcknowledgementId);
                return Inspection(inspection, intRationCardId, intBPId, intAcknowledgementId);
            }
        }

        /// <summary>
        /// Saves the inspection of an application: a new row when InspectionId is 0 (or the one the
        /// application already has), else the stored row replaced. The result holds the saved row.
        /// </summary>
        public returndbmlInspectionView InspectionSave(dbmlInspectionView objdbmlInspectionView)
        {
            lock (store.SyncRoot)
            {
                if (objdbmlInspectionView == null)
                {
                    return new returndbmlInspectionView { objdbmlStatus = Results.Failure("No inspection to save.") };
                }
                if (store.FindCard(objdbmlInspectionView.DocId) == null)
                {
                    return new returndbmlInspectionView { objdbmlStatus = Results.Failure("Ration card " + objdbmlInspectionView.DocId + " not found.") };
                }
                Row stored = objdbmlInspectionView.InspectionId != 0
                    ? store.Find(RationCardStore.Inspection, "InspectionId", objdbmlInspectionView.InspectionId)
                    : FindInspection(objdbmlInspectionView.DocId, objdbmlInspectionView.BPId, objdbmlInspectionView.AcknowledgementId);
                if (objdbmlInspectionView.InspectionId != 0 && stored == null)
                {
                    return new returndbmlInspectionView { objdbmlStatus = Results.Failure("Inspection " + objdbmlInspectionView.InspectionId + " not found.") };
                }
                if (stored == null)
                {
                    stored = store.Insert(RationCardStore.Inspection, "InspectionId", Row.From(objdbmlInspectionView));
                }
                else
                {
                    int intInspectionId = stored.Int("InspectionId");
                    stored.Merge(objdbmlInspectionView);
                    stored["InspectionId"] = intInspectionId;
                }
                return Inspection(stored, stored.Int("DocId"), stored.Int("BPId"), stored.Int("AcknowledgementId"));
            }
        }

        /// <summary>The inspectors of the office (their ids are what RCHeader.InspectById holds).</summary>
        public ObservableCollection<dbmlInspector> InspectorGetByOfficeId(int intOfficeId)
        {
            lock (store.SyncRoot)
            {
                return Row.ToList<dbmlInspector>(store.Where(RationCardStore.Inspector, "OfficeId", intOfficeId).OrderBy(i => i.Str("InspectorName")));
            }
        }

        private Row FindInspection(int intDocId, int intBPId, int intAcknowledgementId)
        {
            return store.Table(RationCardStore.Inspection).LastOrDefault(i => i.Int("DocId") == intDocId && i.Int("BPId") == intBPId
                && i.Int("AcknowledgementId") == intAcknowledgementId);
        }

        private returndbmlInspectionView Inspection(Row inspection, int intDocId, int intBPId, int intAcknowledgementId)
        {
            List<Row> activities = store.ActivitiesOfAcknowledgement(intBPId, intAcknowledgementId) ?? store.ActivitiesOfDocument(intBPId, intDocId);
            return new returndbmlInspectionView
            {
                objdbmlStatus = Results.Success(),
                objdbmlInspectionView = Row.ToList<dbmlInspectionView>(inspection == null ? new Row[0] : new[] { inspection }),
                objdbmlWorkFlowActivityView = Row.ToList<dbmlWorkFlowActivityView>(activities)
            };
        }

        #endregion

        #region Members

        /// <summary>The members transferred out of the card (in objdbmlMemberDetail), in their order.</summary>
        public returndbmlMemberDetail TransferMemberDetailGetByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                Row card = store.FindCard(intRationCardId);
                if (card == null)
                {
                    return new returndbmlMemberDetail { objdbmlStatus = Results.Failure("Ration card " + intRationCardId + " not found.") };
                }
                ObservableCollection<dbmlMemberDetailView> members = Row.ToList<dbmlMemberDetailView>(store.TransferMembers(intRationCardId));
                return new returndbmlMemberDetail
                {
                    objdbmlStatus = Results.Success(),
                    BusinessProcessId = card.Int("BPId"),
                    objdbmlMemberDetail = members,
                    objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>(members)
                };
            }
        }

        /// <summary>
        /// Adds a member to its card under a new MemberDetailId, with a new UniqueMemberId when it
        /// has none and the next serial number when it has none; the result holds the saved row.
        /// </summary>
        public returndbmlMemberDetail MemberDetailInsert(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            lock (store.SyncRoot)
            {
                if (objdbmlMemberDetailView == null)
                {
                    return MemberFailure("No member to save.");
                }
                int intRationCardId = objdbmlMemberDetailView.RationCardId;
                if (store.FindCard(intRationCardId) == null)
                {
                    return MemberFailure("Ration card " + intRationCardId + " not found.");
                }
                Row row = Row.From(objdbmlMemberDetailView);
                row["MemberDetailId"] = store.NextMemberNumber("MemberDetailId");
                if (row.Int("MemberId") == 0)
                {
                    row["MemberId"] = row["MemberDetailId"];
                }
                if (row.Int("UniqueMemberId") == 0)
                {
                    row["UniqueMemberId"] = store.NextMemberNumber("UniqueMemberId");
                }
                if (row.Int("SrNo") == 0)
                {
                    row["SrNo"] = store.Members(intRationCardId).Select(m => m.Int("SrNo")).DefaultIfEmpty(0).Max() + 1;
                }
                if (row.Date("CreateDate") == null || row.Date("CreateDate") == DateTime.MinValue)
                {
                    row["CreateDate"] = DateTime.Now;
                }
                store.Table(RationCardStore.Member).Add(row);
                return SavedMember(row);
            }
        }

        /// <summary>
        /// Replaces the stored member row with the one given; the member stays on its card and
        /// keeps its ids. The result holds the saved row.
        /// </summary>
        public returndbmlMemberDetail MemberDetailEdit(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            lock (store.SyncRoot)
            {
                Row stored = objdbmlMemberDetailView == null ? null : store.Find(RationCardStore.Member, "MemberDetailId", objdbmlMemberDetailView.MemberDetailId);
                if (stored == null)
                {
                    return MemberFailure("Member " + (objdbmlMemberDetailView == null ? 0 : objdbmlMemberDetailView.MemberDetailId) + " not found.");
                }
                Row kept = stored.Copy();
                stored.Merge(objdbmlMemberDetailView);
                stored["RationCardId"] = kept.Get("RationCardId");
                foreach (string column in new[] { "MemberId", "UniqueMemberId", "SrNo", "CreateId" })
                {
                    if (stored.Int(column) == 0)
                    {
                        stored[column] = kept.Get(column);
                    }
                }
                if (stored.Date("CreateDate") == null || stored.Date("CreateDate") == DateTime.MinValue)
                {
                    stored["CreateDate"] = kept.Get("CreateDate");
                }
                stored["UpdateDate"] = DateTime.Now;
                return SavedMember(stored);
            }
        }

        private returndbmlMemberDetail SavedMember(Row member)
        {
            Row card = store.FindCard(member.Int("RationCardId"));
            return new returndbmlMemberDetail
            {
                objdbmlStatus = Results.Success(),
                BusinessProcessId = card == null ? 0 : card.Int("BPId"),
                objdbmlMemberDetail = Row.ToList<dbmlMemberDetailView>(new[] { member }),
                objdbmlMemberDetailView = Row.ToList<dbmlMemberDetailView>(new[] { member })
            };
        }

        private static returndbmlMemberDetail MemberFailure(string strError)
        {
            return new returndbmlMemberDetail { objdbmlStatus = Results.Failure(strError) };
        }

        #endregion

        #region Photos

        /// <summary>The member's photo, or null when the member has none.</summary>
        public dbmlPhoto PhotoGetByUniqueMemberId(int intUniqueMemberId)
        {
            lock (store.SyncRoot)
            {
                Row stored = store.Find(RationCardStore.Photo, "UniqueMemberId", intUniqueMemberId);
                if (stored == null)
                {
                    return null;
                }
                dbmlPhoto photo = stored.To<dbmlPhoto>();
                photo.Photo = stored.Get("Photo") as byte[];
                return photo;
            }
        }

        /// <summary>Stores the member's photo, replacing the one it had; refused without an image or for an unknown member.</summary>
        public dbmlStatus PhotoSave(dbmlPhoto objdbmlPhoto)
        {
            lock (store.SyncRoot)
            {
                if (objdbmlPhoto == null || objdbmlPhoto.Photo == null || objdbmlPhoto.Photo.Length == 0)
                {
                    return Results.Failure("No photo to save.");
                }
                int intUniqueMemberId = objdbmlPhoto.UniqueMemberId ?? 0;
                if (intUniqueMemberId <= 0 || store.FindMemberByUniqueId(intUniqueMemberId) == null)
                {
                    return Results.Failure("Member " + intUniqueMemberId + " not found.");
                }
                Row stored = store.Find(RationCardStore.Photo, "UniqueMemberId", intUniqueMemberId);
                if (stored == null)
                {
                    stored = store.Insert(RationCardStore.Photo, "PhotoId", new Row());
                    stored["UniqueMemberId"] = intUniqueMemberId;
                }
                stored["Photo"] = objdbmlPhoto.Photo;
                stored["UpdateDate"] = DateTime.Now;
                return Results.Success();
            }
        }

        #endregion

        #region Modification types

        /// <summary>The modification types recorded for the card: the links of the applications that made it.</summary>
        public returndbmlRCModiTypeLink RCModiTypeLinkGetByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                if (store.FindCard(intRationCardId) == null)
                {
                    return new returndbmlRCModiTypeLink { objdbmlStatus = Results.Failure("Ration card " + intRationCardId + " not found.") };
                }
                IEnumerable<Row> links = store.HeadersOfCard(intRationCardId).SelectMany(h => store.ModificationTypes(h.Int("AcknowledgementNo")));
                return new returndbmlRCModiTypeLink
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlRCModiTypeLink = Row.ToList<dbmlRCModiTypeLink>(links)
                };
            }
        }

        #endregion
    }
}
