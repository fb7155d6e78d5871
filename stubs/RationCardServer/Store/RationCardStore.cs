// Stand-in for the ration-card server (its WCF services and data service; not available here): its in-memory tables, seeded from SeedData.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace RationCardServer.Store
{
    /// <summary>
    /// The server's in-memory tables, one list of rows per table name, seeded from the data file.
    /// Every service operation works on them inside lock (SyncRoot).
    /// </summary>
    public partial class RationCardStore
    {
        public const string BusinessProcess = "BusinessProcess";
        public const string WorkFlow = "WorkFlow";
        public const string ElementRights = "ElementRights";
        public const string Property = "Property";
        public const string MastersCollection = "MastersCollection";
        public const string State = "State";
        public const string District = "District";
        public const string Tehsil = "Tehsil";
        public const string VillageTown = "VillageTown";
        public const string GasCompany = "GasCompany";
        public const string GasAgency = "GasAgency";
        public const string SMS = "SMS";
        public const string SMSLog = "SMSLog";
        public const string RationCard = "RationCard";
        public const string RCHeader = "RCHeader";
        public const string Member = "Member";
        public const string TransferMember = "TransferMember";
        public const string Address = "Address";
        public const string RCModiTypeLink = "RCModiTypeLink";
        public const string WorkFlowActivity = "WorkFlowActivity";
        public const string RCDeactivation = "RCDeactivation";
        public const string RCDeactivationDetail = "RCDeactivationDetail";
        public const string BatchDocLink = "BatchDocLink";

        private readonly Dictionary<string, List<Row>> _tables = new Dictionary<string, List<Row>>();
        private readonly Dictionary<string, int> _lastIds = new Dictionary<string, int>();

        public readonly object SyncRoot = new object();

        /// <summary>
        /// Reads the seed file: each element under the root is a row of the table named like the
        /// element, each attribute a column. An ElementRights element without a WorkFlowId holds
        /// for every stage of its business process, and its ElementIds list gives one row each.
        /// </summary>
        public static RationCardStore Load(string seedFile)
        {
            RationCardStore store = new RationCardStore();
            foreach (XElement element in XDocument.Load(seedFile).Root.Elements())
            {
                Row row = new Row();
                foreach (XAttribute attribute in element.Attributes())
                {
                    row[attribute.Name.LocalName] = attribute.Value;
                }
                store.Table(element.Name.LocalName).Add(row);
            }
            store.ExpandElementRights();
            return store;
        }

        private void ExpandElementRights()
        {
            List<Row> rights = new List<Row>();
            foreach (Row entry in Table(ElementRights))
            {
                IEnumerable<int> stages = entry.Int("WorkFlowId") != 0
                    ? new[] { entry.Int("WorkFlowId") }
                    : Where(WorkFlow, "BPId", entry.Int("BPId")).Select(s => s.Int("WorkFlowId"));
                foreach (int workFlowId in stages)
                {
                    foreach (string elementId in (entry.Str("ElementIds") ?? "").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        Row right = new Row();
                        right["BPId"] = entry.Int("BPId");
                        right["WorkFlowId"] = workFlowId;
                        right["OfficeId"] = entry.Int("OfficeId");
                        right["UserId"] = entry.Int("UserId");
                        right["ElementId"] = int.Parse(elementId);
                        rights.Add(right);
                    }
                }
            }
            _tables[ElementRights] = rights;
        }

        public List<Row> Table(string name)
        {
            List<Row> rows;
            if (!_tables.TryGetValue(name, out rows))
            {
                rows = new List<Row>();
                _tables[name] = rows;
            }
            return rows;
        }

        public List<Row> Where(string table, string column, int value)
        {
            return Table(table).Where(r => r.Int(column) == value).ToList();
        }

        public Row Find(string table, string column, int value)
        {
            return Table(table).FirstOrDefault(r => r.Int(column) == value);
        }

        /// <summary>The next free number of a column, above every number the table has held.</summary>
        public int NextId(string table, string column)
        {
            string key = table + "." + column;
            int last;
            if (!_lastIds.TryGetValue(key, out last))
            {
                last = Table(table).Select(r => r.Int(column)).DefaultIfEmpty(0).Max();
            }
            _lastIds[key] = last + 1;
            return last + 1;
        }

        /// <summary>Stores the row under a new id in the key column and returns it.</summary>
        public Row Insert(string table, string keyColumn, Row row)
        {
            row[keyColumn] = NextId(table, keyColumn);
            Table(table).Add(row);
            return row;
        }

        /// <summary>
        /// The acknowledgement numbers of the application headers and the deactivations come from
        /// one sequence, so that a number names one document.
        /// </summary>
        public int NextAcknowledgementNo()
        {
            int last;
            if (!_lastIds.TryGetValue("AcknowledgementNo", out last))
            {
                last = Math.Max(
                    Table(RCHeader).Select(r => r.Int("AcknowledgementNo")).DefaultIfEmpty(0).Max(),
                    Table(RCDeactivation).Select(r => r.Int("AcknowledgementId")).DefaultIfEmpty(0).Max());
            }
            _lastIds["AcknowledgementNo"] = last + 1;
            return last + 1;
        }
    }
}
