/*
 * Wraps the server's ration-card service contract, and each public method is one request or a pair
 * of them. The synchronous methods pass a lambda to the base class's Call, which opens a channel
 * from the agent's lazily built factory, makes the request, closes the channel, and returns the
 * server's result or rethrows its exception. The overloads that take a callback use the
 * two-argument Call. It still makes the request on the calling thread, but hands the result or the
 * exception to the callback inside the matching ...CompletedEventArgs, later, on the caller's
 * dispatcher. The DS... methods make no request; they return an unexecuted query on the data
 * service, with the filter sent to the server when it runs.
 */
using System;
using System.Collections.ObjectModel;
using System.Data.Services.Client;
using System.Linq;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.ServiceAgent.FICWCFAgent
{
    /// <summary>The ration-card operations of the server: cards, headers, members, deactivations, searches.</summary>
    public partial class FICWCFagent : WCFAgentBase<IFICWCFService>
    {
        /// <summary>
        /// The name goes to ServiceSettings.ServiceAddress when the first call builds the channel
        /// factory. Every call made through this instance then uses that endpoint until reset drops
        /// the factory.
        /// </summary>
        public FICWCFagent()
            : base("FICWCFService")
        {
        }

        public returndbmlStatus ActiveFICGetByRCId(int intRationCardId)
        {
            // Each synchronous wrapper opens and closes its own channel. An exception from the
            // server, or from opening the channel, reaches the caller unchanged after the channel
            // has been aborted.
            return Call(service => service.ActiveFICGetByRCId(intRationCardId));
        }

        public returndbmlStatus ActiveFICGetBySmartCardNo(string strSmartCardNo)
        {
            return Call(service => service.ActiveFICGetBySmartCardNo(strSmartCardNo));
        }

        public returndbmlRationCard ActiveRationCardGetByManualRCNo(string strManualRCNo)
        {
            return Call(service => service.ActiveRationCardGetByManualRCNo(strManualRCNo));
        }

        public returndbmlRationCard ActiveRationCardGetByOldRCNo(string strOldRCNo)
        {
            return Call(service => service.ActiveRationCardGetByOldRCNo(strOldRCNo));
        }

        /// <summary>
        /// The id is an object so that a bound value can be passed straight in. Convert.ToInt32
        /// runs inside the request lambda, within Call's try block. A null id becomes 0, and a
        /// value that cannot be converted reaches the callback as its error instead of being thrown
        /// here.
        /// </summary>
        public void ActiveRationCardGetByRationCardId(object objRationCardId, EventHandler<RationCardGetByRationCardIdCompletedEventArgs> callback)
        {
            // The request to the server blocks the calling thread. Only the callback waits: on a
            // UI thread it runs at Background priority, after this method and its caller have
            // returned. Handlers receive the same event-args type as the
            // RationCardGetByRationCardId overload, though this method requests
            // ActiveRationCardGetByRCId.
            Call(service => service.ActiveRationCardGetByRCId(Convert.ToInt32(objRationCardId)), (result, error) => callback(this, new RationCardGetByRationCardIdCompletedEventArgs(result, error, null)));
        }

        public returndbmlRationCard ActiveRationCardGetByRCId(int intRationCardId)
        {
            return Call(service => service.ActiveRationCardGetByRCId(intRationCardId));
        }

        /// <summary>
        /// The user id here is the caller's argument, not SecurityInfoClient.UserId as in
        /// CheckRecordIsToBeEditbyUserOnWorkFlow.
        /// </summary>
        public returndbmlStatus BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(int intDocId, int intBPId, int intAcknowledgementNo, int intUserId)
        {
            return Call(service => service.BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(intDocId, intBPId, intAcknowledgementNo, intUserId));
        }

        /// <summary>
        /// Unlike most wrappers, this returns the bare dbmlStatus, so callers read StatusId on the
        /// result itself rather than on a wrapper's objdbmlStatus.
        /// </summary>
        public dbmlStatus CeckDuplicateSurrenderRefNo(int intAcknowledgementId, string strSurrenderRefNo, int intDistrictId)
        {
            return Call(service => service.CeckDuplicateSurrenderRefNo(intAcknowledgementId, strSurrenderRefNo, intDistrictId));
        }

        public bool CheckRecordIsToBeEditbyUserOnWorkFlow(int intRationCardId)
        {
            // The office and the user are not parameters. They are read from SecurityInfoClient at
            // the moment of the call, so the answer is for whoever is signed in then.
            return Call(service => service.CheckRecordIsToBeEditbyUserOnWorkFlow(intRationCardId, SecurityInfoClient.OfficeId, SecurityInfoClient.UserId));
        }

        public returndbmlRationCard DuplicateRationCardEdit(returndbmlRationCard objreturndbmlRationCard)
        {
            return Call(service => service.DuplicateRationCardEdit(objreturndbmlRationCard));
        }

        public returndbmlRationCard DuplicateRationCardInsert(returndbmlRationCard objreturndbmlRationCard)
        {
            return Call(service => service.DuplicateRationCardInsert(objreturndbmlRationCard));
        }

        public returndbmlRationCardDeactivation GetRationCardToDeactivateGetByManualRCNo(string strManualRCNo)
        {
            return Call(service => service.GetRationCardToDeactivateGetByManualRCNo(strManualRCNo));
        }

        public returndbmlMemberDetail MemberDetailGetByRationCardId(int intRationCardId)
        {
            return Call(service => service.MemberDetailGetByRationCardId(intRationCardId));
        }

        public returndbmlMemberDetail MemberDetailToTransferMemberDetail(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            return Call(service => service.MemberDetailToTransferMemberDetail(objdbmlMemberDetailView));
        }

        public returndbmlRationCardComponent RationCardComponentGetByManualRCNo(string strManualRCNo)
        {
            return Call(service => service.RationCardComponentGetByManualRCNo(strManualRCNo));
        }

        public returndbmlRationCardComponent RationCardComponentGetByOldRCNo(string strOldRCNo)
        {
            return Call(service => service.RationCardComponentGetByOldRCNo(strOldRCNo));
        }

        public returndbmlRationCardComponent RationCardComponentGetByRationCardId(int intRationCardId)
        {
            return Call(service => service.RationCardComponentGetByRationCardId(intRationCardId));
        }

        public void RationCardComponentGetByRationCardId(int intRationCardId, EventHandler<RationCardComponentGetByRationCardIdCompletedEventArgs> callback)
        {
            // A failed request does not throw out of this method. The handler gets default result
            // and the exception, so it has to check the event args' error before using the result.
            Call(service => service.RationCardComponentGetByRationCardId(intRationCardId), (result, error) => callback(this, new RationCardComponentGetByRationCardIdCompletedEventArgs(result, error, null)));
        }

        /// <summary>
        /// Sends the same request as RationCardComponentGetByRationCardId(int), with the argument
        /// taken as the card id.
        /// </summary>
        public returndbmlRationCardComponent RationCardComponentGetByRCId(int intRationCardId)
        {
            return Call(service => service.RationCardComponentGetByRationCardId(intRationCardId));
        }

        /// <summary>
        /// The int is sent as a card id to RationCardComponentGetByRationCardId, not as a card
        /// number. For example, passing 57 fetches the components of the card whose id is 57.
        /// </summary>
        public returndbmlRationCardComponent RationCardComponentGetByRCNo(int intRationCardId)
        {
            return Call(service => service.RationCardComponentGetByRationCardId(intRationCardId));
        }

        public returndbmlRationCardComponent RationCardComponentGetBySmartCardNo(string strSmartCardNo)
        {
            return Call(service => service.RationCardComponentGetBySmartCardNo(strSmartCardNo));
        }

        /// <summary>
        /// The int overload does not search by smart card number. It asks for the components of the
        /// card with that id, through RationCardComponentGetByRationCardId.
        /// </summary>
        public returndbmlRationCardComponent RationCardComponentGetBySmartCardNo(int intRationCardId)
        {
            return Call(service => service.RationCardComponentGetByRationCardId(intRationCardId));
        }

        public returndbmlRationCardComponent RationCardComponentToReactivateGetByManualRCNo(string strManualRCNo)
        {
            return Call(service => service.RationCardComponentToReactivateGetByManualRCNo(strManualRCNo));
        }

        public void RationCardDelete(int intBusinessProcessId, int intAcknowledgementId, EventHandler<RationCardDeleteCompletedEventArgs> callback)
        {
            // The two ids go to the server unchanged. The outcome, including any failure of the
            // request, arrives only through the callback.
            Call(service => service.RationCardDelete(intBusinessProcessId, intAcknowledgementId), (result, error) => callback(this, new RationCardDeleteCompletedEventArgs(result, error, null)));
        }

        public void RationCardEdit(returndbmlRationCard objreturndbmlRationCard, EventHandler<RationCardEditCompletedEventArgs> callback)
        {
            Call(service => service.RationCardEdit(objreturndbmlRationCard), (result, error) => callback(this, new RationCardEditCompletedEventArgs(result, error, null)));
        }

        public returndbmlRationCard RationCardGetByManualRCNoForInterIslandSurrender(string strManualRCNo)
        {
            return Call(service => service.RationCardGetByManualRCNoForInterIslandSurrender(strManualRCNo));
        }

        public returndbmlRationCard RationCardGetByRationCardId(int intRationCardId)
        {
            return Call(service => service.RationCardGetByRationCardId(intRationCardId));
        }

        public void RationCardGetByRationCardId(int intRationCardId, EventHandler<RationCardGetByRationCardIdCompletedEventArgs> callback)
        {
            Call(service => service.RationCardGetByRationCardId(intRationCardId), (result, error) => callback(this, new RationCardGetByRationCardIdCompletedEventArgs(result, error, null)));
        }

        public returndbmlStatus RationCardGetByRCIdBPLSurveyNo(int intRCId, int intBPLSurveyNo)
        {
            return Call(service => service.RationCardGetByRCIdBPLSurveyNo(intRCId, intBPLSurveyNo));
        }

        public returndbmlRationCard RationCardGetBySmartCardNoWeb(string strSmartCardNo)
        {
            return Call(service => service.RationCardGetBySmartCardNoWeb(strSmartCardNo));
        }

        /// <summary>
        /// The int overload requests ActiveRationCardGetByRCId with the card id, not
        /// RationCardGetBySmartCardNoWeb.
        /// </summary>
        public returndbmlRationCard RationCardGetBySmartCardNoWeb(int intRationCardId)
        {
            return Call(service => service.ActiveRationCardGetByRCId(intRationCardId));
        }

        public void RationCardInsert(returndbmlRationCard objreturndbmlRationCard, EventHandler<RationCardInsertCompletedEventArgs> callback)
        {
            // The same deferred delivery applies to all the insert and edit callbacks:
            // objreturndbmlRationCard is sent as it stands when this runs, and the handler sees
            // the server's returned copy.
            Call(service => service.RationCardInsert(objreturndbmlRationCard), (result, error) => callback(this, new RationCardInsertCompletedEventArgs(result, error, null)));
        }

        public returndbmlRationCard RationCardInterIslandSurrenderViewGetByManualRCNo(string strManualRCNo)
        {
            return Call(service => service.RationCardInterIslandSurrenderViewGetByManualRCNo(strManualRCNo));
        }

        public void RationCardSplitEdit(returndbmlRationCard objreturndbmlRationCard, EventHandler<RationCardSplitEditCompletedEventArgs> callback)
        {
            Call(service => service.RationCardSplitEdit(objreturndbmlRationCard), (result, error) => callback(this, new RationCardSplitEditCompletedEventArgs(result, error, null)));
        }

        public void RationCardSplitInsert(returndbmlRationCard objreturndbmlRationCard, EventHandler<RationCardSplitInsertCompletedEventArgs> callback)
        {
            Call(service => service.RationCardSplitInsert(objreturndbmlRationCard), (result, error) => callback(this, new RationCardSplitInsertCompletedEventArgs(result, error, null)));
        }

        public dbmlStatus RCDeactivationDetailDelete(int intDeactivationDetailId)
        {
            // Like CeckDuplicateSurrenderRefNo, this returns the bare dbmlStatus, not a
            // returndbmlStatus wrapper.
            return Call(service => service.RCDeactivationDetailDelete(intDeactivationDetailId));
        }

        public returndbmlRationCardDeactivation RCDeactivationDetailEdit(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation)
        {
            return Call(service => service.RCDeactivationDetailEdit(objreturndbmlRationCardDeactivation));
        }

        public returndbmlRationCardDeactivation RCDeactivationDetailInsert(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation)
        {
            return Call(service => service.RCDeactivationDetailInsert(objreturndbmlRationCardDeactivation));
        }

        public void RCDeactivationGetByDeativationId(int intDeactivationId, EventHandler<RCDeactivationGetByDeativationIdCompletedEventArgs> callback)
        {
            Call(service => service.RCDeactivationGetByDeativationId(intDeactivationId), (result, error) => callback(this, new RCDeactivationGetByDeativationIdCompletedEventArgs(result, error, null)));
        }

        public returndbmlRationCardDeactivation RCDeactivationInsert(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation)
        {
            return Call(service => service.RCDeactivationInsert(objreturndbmlRationCardDeactivation));
        }

        public returndbmlRCHeader RCHeaderGetByAcknowledgementNo(int intAcknowledgementNo)
        {
            return Call(service => service.RCHeaderGetByAcknowledgementNo(intAcknowledgementNo));
        }

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdAcknowledgementIdOfficeId(int intBPId, int intAcknowledgementId, int intOfficeId)
        {
            return Call(service => service.RCHeaderSearchViewGetByBPIdAcknowledgementIdOfficeId(intBPId, intAcknowledgementId, intOfficeId));
        }

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdFromDtToDt(int intBPId, DateTime dtFrom, DateTime dtTo)
        {
            return Call(service => service.RCHeaderSearchViewGetByBPIdFromDtToDt(intBPId, dtFrom, dtTo));
        }

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdManualRCNoOfficeId(int intBPId, string strManualRCNo, int intOfficeId)
        {
            return Call(service => service.RCHeaderSearchViewGetByBPIdManualRCNoOfficeId(intBPId, strManualRCNo, intOfficeId));
        }

        public returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdOldRCNoOfficeId(int intBPId, string strOldRCNo, int intOfficeId)
        {
            return Call(service => service.RCHeaderSearchViewGetByBPIdOldRCNoOfficeId(intBPId, strOldRCNo, intOfficeId));
        }

        public returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdAcknowledgementId(int intAcknowledgementId, int intOfficeId)
        {
            return Call(service => service.RCHeaderSearchViewGetByOfficeIdAcknowledgementId(intAcknowledgementId, intOfficeId));
        }

        public returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdManualRCNo(string strManualRCNo, int intOfficeId)
        {
            return Call(service => service.RCHeaderSearchViewGetByOfficeIdManualRCNo(strManualRCNo, intOfficeId));
        }

        public returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdOldRCNo(string strOldRCNo, int intOfficeId)
        {
            return Call(service => service.RCHeaderSearchViewGetByOfficeIdOldRCNo(strOldRCNo, intOfficeId));
        }

        public returndbmlMemberDetail TransferMemberDetailToMemberDetail(dbmlMemberDetailView objdbmlMemberDetailView)
        {
            return Call(service => service.TransferMemberDetailToMemberDetail(objdbmlMemberDetailView));
        }

        public returndbmlStatus UpdateMemberSrNoByRationCardId(int intRationCardId)
        {
            return Call(service => service.UpdateMemberSrNoByRationCardId(intRationCardId));
        }

        /// <summary>The card, its status and its components by the card's manual number.</summary>
        public void RationCardGetbyRationCardManualNo(string strManualRCNo, ref returndbmlRationCard objreturndbmlRationCard, ref returndbmlStatus objreturndbmlStatus, ref returndbmlRationCardComponent objreturndbmlRationCardComponent)
        {
            // Two separate requests, each on its own channel: the card first, then its components
            // by the same manual number. Both ref results are assigned before the status is built.
            objreturndbmlRationCard = ActiveRationCardGetByManualRCNo(strManualRCNo);
            objreturndbmlRationCardComponent = RationCardComponentGetByManualRCNo(strManualRCNo);
            // The returned status is taken only from the card's result, not from the components'
            // result. This line needs the card result and its objdbmlStatus to be non-null. If
            // they are null, the exception leaves the card and component refs already set and the
            // status ref unchanged.
            objreturndbmlStatus = new returndbmlStatus { objdbmlStatus = objreturndbmlRationCard.objdbmlStatus, StatusId = objreturndbmlRationCard.objdbmlStatus.StatusId };
        }

        /// <summary>The card, its status and its components by the card's old number.</summary>
        public void RationCardGetbyRationCardOldNo(string strOldRCNo, ref returndbmlRationCard objreturndbmlRationCard, ref returndbmlStatus objreturndbmlStatus, ref returndbmlRationCardComponent objreturndbmlRationCardComponent)
        {
            objreturndbmlRationCard = ActiveRationCardGetByOldRCNo(strOldRCNo);
            objreturndbmlRationCardComponent = RationCardComponentGetByOldRCNo(strOldRCNo);
            // The same order and status rule as RationCardGetbyRationCardManualNo, keyed by the
            // old number.
            objreturndbmlStatus = new returndbmlStatus { objdbmlStatus = objreturndbmlRationCard.objdbmlStatus, StatusId = objreturndbmlRationCard.objdbmlStatus.StatusId };
        }

        public DataServiceQuery DSActiveRationCardViewGetbyOfficeIdForFurtherProcess(int intOfficeId)
        {
            // Where on a DataServiceQuery yields an IQueryable that is itself a DataServiceQuery,
            // so the cast holds. The office filter is sent to the server as part of the query, not
            // applied to rows on the client.
            return (DataServiceQuery)Query<edmxActiveRationCardView>().Where(r => r.OfficeId == intOfficeId);
        }

        public DataServiceQuery DSRCHeaderSearchViewGetAll()
        {
            // No filter, so every row the server's entity set returns comes back when the query is
            // executed.
            return Query<edmxRCHeaderSearchView>();
        }

        public DataServiceQuery DSRCHeaderSearchViewGetByBPId(int intBPId)
        {
            return (DataServiceQuery)Query<edmxRCHeaderSearchView>().Where(r => r.BPId == intBPId);
        }

        public DataServiceQuery DSRCHeaderSearchViewGetByBPIdFromDateToDate(int intBPId, DateTime dtFrom, DateTime dtTo)
        {
            // dtFrom is an inclusive bound and keeps its time of day. dtTo covers its whole day,
            // because the upper bound is midnight at the start of the next day, compared with <.
            // For example, with dtTo at 14:30 on day D, the bound is 00:00 of day D+1, so rows
            // from late on day D are included.
            return (DataServiceQuery)Query<edmxRCHeaderSearchView>().Where(r => r.BPId == intBPId && r.ApplicationDate >= dtFrom && r.ApplicationDate < dtTo.Date.AddDays(1));
        }

        public DataServiceQuery DSRCHeaderSearchViewGetByBPIdHOFName(int intBPId, string strHOFName)
        {
            // Contains becomes a substring test on the server, so a name matches when strHOFName
            // appears anywhere in HOFName, not only at its start.
            return (DataServiceQuery)Query<edmxRCHeaderSearchView>().Where(r => r.BPId == intBPId && r.HOFName.Contains(strHOFName));
        }

        public DataServiceQuery DSRCHeaderSearchViewGetByFromDateToDateNew(DateTime dtFrom, DateTime dtTo)
        {
            // The same day-inclusive upper bound as DSRCHeaderSearchViewGetByBPIdFromDateToDate,
            // without the business-process filter.
            return (DataServiceQuery)Query<edmxRCHeaderSearchView>().Where(r => r.ApplicationDate >= dtFrom && r.ApplicationDate < dtTo.Date.AddDays(1));
        }

        public DataServiceQuery DSRCHeaderSearchViewGetByHOFNameNew(string strHOFName)
        {
            return (DataServiceQuery)Query<edmxRCHeaderSearchView>().Where(r => r.HOFName.Contains(strHOFName));
        }

        public DataServiceQuery DSRCMemberSearchViewGetbyMemberName(string strMemberName)
        {
            // Matches any member row whose MemberName contains the text, through the same
            // server-side substring test as the head-of-family searches.
            return (DataServiceQuery)Query<edmxRCMemberSearchView>().Where(r => r.MemberName.Contains(strMemberName));
        }

        /// <summary>The entity set named after the entity type, on the server's data service.</summary>
        private DataServiceQuery<T> Query<T>()
        {
            // Each query gets a new context from GetDataServiceClient, set to NoTracking and
            // IgnoreMissingProperties, so results are not cached or tracked between searches. The
            // entity set requested is the type's own name: Query<edmxRCHeaderSearchView>() asks
            // for the set "edmxRCHeaderSearchView". Renaming an entity type therefore changes
            // which set is requested.
            return GetDataServiceClient().CreateQuery<T>(typeof(T).Name);
        }
    }
}
