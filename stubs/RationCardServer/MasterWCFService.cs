// Stand-in for the ration-card server (its WCF services and data service; not available here): the masters operations (IMasterWCFService).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using Common.SmartePDSService;
using RationCardServer.Store;

namespace RationCardServer
{
    /// <summary>
    /// The masters (IMasterWCFService) over the in-memory tables: business processes, workflows,
    /// element rights, properties, masters collections, gas companies and agencies, SMS. Other
    /// files may add operations to this partial class.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public partial class MasterWCFService : IMasterWCFService
    {
        private readonly RationCardStore store;

        public MasterWCFService(RationCardStore store)
        {
            this.store = store;
        }

        public ObservableCollection<dbmlBusinessProcessList> BusinessProcessGetAll()
        {
            lock (store.SyncRoot)
            {
                return Row.ToList<dbmlBusinessProcessList>(store.Table(RationCardStore.BusinessProcess).OrderBy(p => p.Int("BusinessProcessId")));
            }
        }

        /// <summary>The stages of the business process in their order; refused when it has none.</summary>
        public returndbmlWorkFlow WorkFlowGetByBPId(int intBPId)
        {
            lock (store.SyncRoot)
            {
                List<Row> stages = store.Stages(intBPId);
                return new returndbmlWorkFlow
                {
                    objdbmlStatus = Results.Of(stages.Count == 0 ? "No workflow is defined for business process " + intBPId + "." : null),
                    objdbmlWorkFlow = Row.ToList<dbmlWorkFlow>(stages)
                };
            }
        }

        /// <summary>The elements the user may use on the stage in the office (none on a stage of another process).</summary>
        public returndbmlBPWFElementLinkView ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int intBPId, int intWorkFlowId, int intOfficeId, int intUserId)
        {
            lock (store.SyncRoot)
            {
                IEnumerable<Row> rights = store.Table(RationCardStore.ElementRights).Where(r => r.Int("BPId") == intBPId
                    && r.Int("WorkFlowId") == intWorkFlowId && r.Int("OfficeId") == intOfficeId && r.Int("UserId") == intUserId);
                return new returndbmlBPWFElementLinkView
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlBPWFElementLinkView = Row.ToList<dbmlBPWFElementLinkView>(rights)
                };
            }
        }

        public returndbmlGasAgency GasAgencyGetAll()
        {
            lock (store.SyncRoot)
            {
                return new returndbmlGasAgency
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlGasAgency = Row.ToList<dbmlGasAgency>(store.Table(RationCardStore.GasAgency))
                };
            }
        }

        public returndbmlGasCompany GasCompanyGetAll()
        {
            lock (store.SyncRoot)
            {
                return new returndbmlGasCompany
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlGasCompany = Row.ToList<dbmlGasCompany>(store.Table(RationCardStore.GasCompany))
                };
            }
        }

        public DateTime GetServerDate()
        {
            return DateTime.Now;
        }

        /// <summary>The masters of a group (the id the screens pass as business process id).</summary>
        public returndbmlMastersCollection MastersCollectionGetByBusinessProcessId(int intBusinessProcessId)
        {
            lock (store.SyncRoot)
            {
                return new returndbmlMastersCollection
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlMastersCollection = Row.ToList<dbmlMastersCollection>(store.Where(RationCardStore.MastersCollection, "BusinessProcessId", intBusinessProcessId))
                };
            }
        }

        public returndbmlProperties PropertiesGetByPropertyTypeId(int intPropertyTypeId)
        {
            lock (store.SyncRoot)
            {
                return new returndbmlProperties
                {
                    objdbmlStatus = Results.Success(),
                    objdbmlProperties = Row.ToList<dbmlProperties>(store.Where(RationCardStore.Property, "PropertyTypeId", intPropertyTypeId))
                };
            }
        }

        public returndbmlMemberDetail MemberDetailGetByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                return Results.MemberDetail(store, intRationCardId);
            }
        }

        public returndbmlRCHeader RCHeaderGetByAckId(int intAcknowledgementId)
        {
            lock (store.SyncRoot)
            {
                return Results.RCHeader(store, intAcknowledgementId);
            }
        }

        public returndbmlRationCard RationCard2GetByRationCardId(int intRationCardId)
        {
            lock (store.SyncRoot)
            {
                return Results.RationCard(store, store.FindCard(intRationCardId), intRationCardId.ToString(), false);
            }
        }

        /// <summary>
        /// The SMS template of the number with the messages already logged for the document. The
        /// template comes only while none is logged, so that a message goes once.
        /// </summary>
        public returndbmlSMS SMSLogGetByBPIdDocIdSMSNo(int intBPId, int intDocId, int intSMSNo)
        {
            lock (store.SyncRoot)
            {
                List<Row> templates = store.Where(RationCardStore.SMS, "SMSNo", intSMSNo);
                List<Row> logs = store.Table(RationCardStore.SMSLog).Where(l => l.Int("BPId") == intBPId && l.Int("DocId") == intDocId && l.Int("SMSNo") == intSMSNo).ToList();
                return new returndbmlSMS
                {
                    objdbmlStatus = Results.Of(templates.Count == 0 ? "SMS " + intSMSNo + " not found." : null),
                    objdbmlSMS = Row.ToList<dbmlSMS>(logs.Count == 0 ? templates : new List<Row>()),
                    objdbmlSMSLog = Row.ToList<dbmlSMSLog>(logs)
                };
            }
        }

        public dbmlStatus SMSLogInsert(returndbmlSMS objreturndbmlSMS)
        {
            lock (store.SyncRoot)
            {
                List<Row> logs = objreturndbmlSMS == null ? new List<Row>() : Row.FromAll(objreturndbmlSMS.objdbmlSMSLog);
                if (logs.Count == 0)
                {
                    return Results.Failure("No SMS to log.");
                }
                foreach (Row log in logs)
                {
                    store.Insert(RationCardStore.SMSLog, "SMSLogId", log);
                }
                return Results.Success();
            }
        }
    }
}
