/*
 * Calls the MasterWCFService contract for masters, rights, places, gas agencies and SMS logs.
 * Methods that return a value block until the server replies and throw on failure. Methods that
 * take a callback also block, then hand the result or error to the callback through a
 * completed-args object. The DS methods only build data-service queries over entity sets named
 * after their types, each on a fresh untracked context.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.MasterWCFAgent
{
    /// <summary>The masters of the server: workflows, rights, properties, places, gas agencies, SMS.</summary>
    public partial class MasterWCFagent : WCFAgentBase<IMasterWCFService>
    {
        /// <summary>
        /// The service name becomes BaseAddress + "MasterWCFService.svc" when the first call builds
        /// the factory.
        /// </summary>
        public MasterWCFagent()
            : base("MasterWCFService")
        {
        }

        public returndbmlBPWFElementLinkView ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int intBPId, int intWorkFlowId)
        {
            // OfficeId and UserId are read from SecurityInfoClient when the call runs, so before
            // sign-in both are zero.
            return Call(service => service.ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(intBPId, intWorkFlowId, SecurityInfoClient.OfficeId, SecurityInfoClient.UserId));
        }

        public void GasAgencyGetAll(EventHandler<GasAgencyGetAllCompletedEventArgs> callback)
        {
            // A failure is delivered as e.Error, and reading e.Result then throws.
            Call(service => service.GasAgencyGetAll(), (result, error) => callback(this, new GasAgencyGetAllCompletedEventArgs(result, error, null)));
        }

        public void GasCompanyGetAll(EventHandler<GasCompanyGetAllCompletedEventArgs> callback)
        {
            Call(service => service.GasCompanyGetAll(), (result, error) => callback(this, new GasCompanyGetAllCompletedEventArgs(result, error, null)));
        }

        public DateTime GetServerDate()
        {
            // Blocking; gives the server's own date rather than this machine's.
            return Call(service => service.GetServerDate());
        }

        public void MastersCollectionGetByBusinessProcessId(object objBusinessProcessId, EventHandler<MastersCollectionGetByBusinessProcessIdCompletedEventArgs> callback)
        {
            // Convert.ToInt32 runs inside the call, so null gives 0 and a non-numeric string
            // reaches the callback as a FormatException in e.Error.
            Call(service => service.MastersCollectionGetByBusinessProcessId(Convert.ToInt32(objBusinessProcessId)), (result, error) => callback(this, new MastersCollectionGetByBusinessProcessIdCompletedEventArgs(result, error, null)));
        }

        public returndbmlMemberDetail MemberDetailGetByRationCardId(int intRationCardId)
        {
            return Call(service => service.MemberDetailGetByRationCardId(intRationCardId));
        }

        public void PropertiesGetByPropertyTypeId(object objPropertyTypeId, EventHandler<PropertiesGetByPropertyTypeIdCompletedEventArgs> callback)
        {
            // Same conversion as above: for example, "7" sends 7.
            Call(service => service.PropertiesGetByPropertyTypeId(Convert.ToInt32(objPropertyTypeId)), (result, error) => callback(this, new PropertiesGetByPropertyTypeIdCompletedEventArgs(result, error, null)));
        }

        public returndbmlRationCard RationCard2GetByRationCardId(int intRationCardId)
        {
            return Call(service => service.RationCard2GetByRationCardId(intRationCardId));
        }

        public returndbmlRCHeader RCHeaderGetByAckId(int intAcknowledgementId)
        {
            return Call(service => service.RCHeaderGetByAckId(intAcknowledgementId));
        }

        public void SMSLogGetByBPIdDocIdSMSNo(int intBPId, int intDocId, int intSMSNo, EventHandler<SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs> callback)
        {
            // The callback runs on the caller's dispatcher at Background priority, or at once on a
            // thread without one.
            Call(service => service.SMSLogGetByBPIdDocIdSMSNo(intBPId, intDocId, intSMSNo), (result, error) => callback(this, new SMSLogGetByBPIdDocIdSMSNoCompletedEventArgs(result, error, null)));
        }

        public dbmlStatus SMSLogInsert(returndbmlSMS objreturndbmlSMS)
        {
            // Returns only a status for the logged SMS.
            return Call(service => service.SMSLogInsert(objreturndbmlSMS));
        }

        public void WorkFlowGetByBPId(int intBPId, EventHandler<WorkFlowGetByBPIdCompletedEventArgs> callback)
        {
            Call(service => service.WorkFlowGetByBPId(intBPId), (result, error) => callback(this, new WorkFlowGetByBPIdCompletedEventArgs(result, error, null)));
        }

        public DataServiceQuery DSStateGetAll()
        {
            // Unfiltered: asks for the whole edmxState set when run.
            return Query<edmxState>();
        }

        public DataServiceQuery DSDistrictGetAll()
        {
            return Query<edmxDistrict>();
        }

        public DataServiceQuery DSDistrictGetByStateId(int intStateId)
        {
            // Where adds a server-side filter; for example, StateId 9 becomes $filter=StateId eq 9
            // on the edmxDistrict set.
            return (DataServiceQuery)Query<edmxDistrict>().Where(r => r.StateId == intStateId);
        }

        public DataServiceQuery DSTehsilGetByDistrictId(int intDistrictId)
        {
            return (DataServiceQuery)Query<edmxTehsil>().Where(r => r.DistrictId == intDistrictId);
        }

        public DataServiceQuery DSVillageTownGetByTehsilId(int intTehsilId)
        {
            return (DataServiceQuery)Query<edmxVillageTown>().Where(r => r.TehsilId == intTehsilId);
        }

        public DataServiceQuery DSMasterCollectionGetByBusinessProcessId(int intBusinessProcessId)
        {
            return (DataServiceQuery)Query<edmxMastersCollection>().Where(r => r.BusinessProcessId == intBusinessProcessId);
        }

        /// <summary>The entity set named after the entity type, on the server's data service.</summary>
        private DataServiceQuery<T> Query<T>()
        {
            // The entity set name equals the type name, so Query<edmxTehsil>() addresses
            // DataService.svc/edmxTehsil; each call opens a new context with no tracking that
            // ignores unknown properties.
            return GetDataServiceClient().CreateQuery<T>(typeof(T).Name);
        }
    }
}
