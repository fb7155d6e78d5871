// Stand-in for the ration-card server (its WCF services and data service; not available here): the masters operations of the controls (IMasterWCFService): shops, links of business processes, user rights, reports.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Common.SmartePDSService;
using RationCardServer.Store;

namespace RationCardServer
{
    // The masters that the controls read: the fair price shops of an office (ucRationCard), the
    // modification types (ucModificationType) and member add types (ucMember) of a business
    // process, the user's rights at a workflow stage (ucButtonControl), and the printed reports
    // (ucReportViewerView).
    public partial class MasterWCFService
    {
        // Property types of the names shown with the links.
        private const int ActivityPropertyTypeId = 2;
        private const int ModificationPropertyTypeId = 200;
        private const int MemberAddPropertyTypeId = 490;

        /// <summary>The fair price shops of the office, by shop number.</summary>
        public returndbmlFPS FPSGetByOfficeId(int intOfficeId)
        {
            lock (store.SyncRoot)
            {
                return new returndbmlFPS
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlFPS = Row.ToList<dbmlFPS>(store.Where(RationCardStore.FPS, "OfficeId", intOfficeId).OrderBy(f => f.Str("ShopNo"), StringComparer.OrdinalIgnoreCase))
                };
            }
        }

        /// <summary>The modification types offered under the business process, with their names; refused for an unknown process.</summary>
        public returndbmlBPModiTypeLinkView BPModiTypeLinkViewGetByBPId(int intBPId)
        {
            lock (store.SyncRoot)
            {
                if (store.FindBusinessProcess(intBPId) == null)
                {
                    return new returndbmlBPModiTypeLinkView { objdbmlStatus = Results.Failure("Business process " + intBPId + " not found.") };
                }
                List<Row> links = store.Expand(RationCardStore.BPModiTypeLink, "ModificationTypeIds", "ModificationTypeId")
                    .Where(l => l.Int("BPId") == intBPId).ToList();
                foreach (Row link in links)
                {
                    link["ModificationType"] = store.PropertyName(ModificationPropertyTypeId, link.Int("ModificationTypeId"));
                }
                return new returndbmlBPModiTypeLinkView
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlBPModiTypeLinkView = Row.ToList<dbmlBPModiTypeLinkView>(links)
                };
            }
        }

        /// <summary>The member add types allowed under the business process, with their names; refused for an unknown process.</summary>
        public returndbmlBPAddTypePropertyLinkView BPAddTypePropertyLinkViewGetByBPId(int intBPId)
        {
            lock (store.SyncRoot)
            {
                if (store.FindBusinessProcess(intBPId) == null)
                {
                    return new returndbmlBPAddTypePropertyLinkView { objdbmlStatus = Results.Failure("Business process " + intBPId + " not found.") };
                }
                List<Row> links = store.Expand(RationCardStore.BPAddTypePropertyLink, "PropertyIds", "PropertyId")
                    .Where(l => l.Int("BPId") == intBPId).ToList();
                foreach (Row link in links)
                {
                    link["PropertyName"] = store.PropertyName(MemberAddPropertyTypeId, link.Int("PropertyId"));
                }
                return new returndbmlBPAddTypePropertyLinkView
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlBPAddTypePropertyLinkView = Row.ToList<dbmlBPAddTypePropertyLinkView>(links)
                };
            }
        }

        /// <summary>
        /// The activities (PropertyId = activity id) the user may perform at the stage of the
        /// business process in the office, one row each. A UserRights entry without a WorkFlowId
        /// holds for every stage of its process; a stage of another process gives none.
        /// </summary>
        public returndbmlUserRightsView UserRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int intBPId, int intWorkFlowId, int intOfficeId, int intUserId)
        {
            lock (store.SyncRoot)
            {
                List<Row> rights = new List<Row>();
                if (store.Stages(intBPId).Any(s => s.Int("WorkFlowId") == intWorkFlowId))
                {
                    IEnumerable<Row> entries = store.Expand(RationCardStore.UserRights, "PropertyIds", "PropertyId")
                        .Where(r => r.Int("BPId") == intBPId && r.Int("OfficeId") == intOfficeId && r.Int("UserId") == intUserId
                            && (r.Int("WorkFlowId") == 0 || r.Int("WorkFlowId") == intWorkFlowId));
                    foreach (int intActivityId in entries.Select(r => r.Int("PropertyId")).Distinct())
                    {
                        Row right = new Row();
                        right["BPId"] = intBPId;
                        right["WorkFlowId"] = intWorkFlowId;
                        right["OfficeId"] = intOfficeId;
                        right["UserId"] = intUserId;
                        right["PropertyId"] = intActivityId;
                        right["PropertyName"] = store.PropertyName(ActivityPropertyTypeId, intActivityId);
                        rights.Add(right);
                    }
                }
                return new returndbmlUserRightsView { objdbmlUserRightsView = Row.ToList<dbmlUserRightsView>(rights) };
            }
        }

        /// <summary>
        /// The report renderer (a report server) is a machine these computers lack, so a report is
        /// plain text: its title (the report's name), then the stored fields, one "name: value" line
        /// each, of the ration card intId (bpId 0), or of the application header of business
        /// process bpId for that card (or with that acknowledgement number; else the card's latest,
        /// as a correction edits the card's own application), or of the deactivation intId when
        /// bpId is a deactivation process.
        /// </summary>
        public string ReportRender(string reportName, int id, int bpId)
        {
            lock (store.SyncRoot)
            {
                StringBuilder text = new StringBuilder();
                string strTitle = string.IsNullOrWhiteSpace(reportName) ? "Report" : reportName.Trim();
                text.AppendLine(strTitle);
                text.AppendLine(new string('=', strTitle.Length));

                Row row;
                string strWhat;
                if (bpId == 0)
                {
                    row = store.FindCard(id);
                    strWhat = "Ration card " + id;
                }
                else
                {
                    Row process = store.FindBusinessProcess(bpId);
                    string strProcess = process == null ? "business process " + bpId : process.Str("ViewTitle");
                    if (store.IsDeactivationProcess(bpId))
                    {
                        row = store.Table(RationCardStore.RCDeactivation).FirstOrDefault(d => d.Int("DeactivationId") == id && d.Int("BPId") == bpId);
                        strWhat = strProcess + ", deactivation " + id;
                    }
                    else
                    {
                        row = store.HeadersOfCard(id).LastOrDefault(h => h.Int("BPId") == bpId)
                            ?? store.Table(RationCardStore.RCHeader).FirstOrDefault(h => h.Int("AcknowledgementNo") == id && h.Int("BPId") == bpId)
                            ?? store.HeadersOfCard(id).LastOrDefault();
                        strWhat = strProcess + ", application of ration card " + id;
                    }
                }
                text.AppendLine(strWhat);
                text.AppendLine();
                if (row == null)
                {
                    text.AppendLine("Not found.");
                    return text.ToString();
                }
                foreach (KeyValuePair<string, object> column in row.OrderBy(c => c.Key, StringComparer.Ordinal))
                {
                    string strValue = FormatValue(column.Value);
                    if (!string.IsNullOrEmpty(strValue))
                    {
                        text.AppendLine(column.Key + ": " + strValue);
                    }
                }
                return text.ToString();
            }
        }

        private static string FormatValue(object value)
        {
            if (value is DateTime)
            {
                DateTime date = (DateTime)value;
                return date.ToString(date.TimeOfDay == TimeSpan.Zero ? "yyyy-MM-dd" : "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            if (value is byte[])
            {
                return null;
            }
            return value == null ? null : Convert.ToString(value, CultureInfo.InvariantCulture).Trim();
        }
    }
}
