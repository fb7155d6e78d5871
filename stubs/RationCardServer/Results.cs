// Stand-in for the ration-card server (its WCF services and data service; not available here): the statuses and result objects the services return.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Common;
using Common.SmartePDSService;
using RationCardServer.Store;

namespace RationCardServer
{
    /// <summary>The statuses and the result objects that more than one service returns.</summary>
    public static class Results
    {
        public static dbmlStatus Success()
        {
            return new dbmlStatus { StatusId = (int)clsEmumenator.enumStatusId.SUCCESS, Status = "Success" };
        }

        public static dbmlStatus Failure(string strMessage)
        {
            return new dbmlStatus { StatusId = (int)clsEmumenator.enumStatusId.FAILURE, Status = strMessage };
        }

        /// <summary>Success when there is no error message, else failure with it.</summary>
        public static dbmlStatus Of(string strError)
        {
            return strError == null ? Success() : Failure(strError);
        }

        /// <summary>Success when there is no message, else the message as information: a card looked up is not found or not active.</summary>
        public static dbmlStatus Information(string strMessage)
        {
            return strMessage == null ? Success() : new dbmlStatus { StatusId = (int)clsEmumenator.enumStatusId.INFORMATION, Status = strMessage };
        }

        public static returndbmlStatus Status(string strError, bool blnInformation = false)
        {
            dbmlStatus status = blnInformation ? Information(strError) : Of(strError);
            return new returndbmlStatus { objdbmlStatus = status, StatusId = status.StatusId };
        }

        /// <summary>A card with its headers, addresses, members, modification types and current activities.</summary>
        public static returndbmlRationCard RationCard(RationCardStore store, Row card)
        {
            int intRationCardId = card.Int("RationCardId");
            List<Row> headers = store.HeadersOfCard(intRationCardId);
            returndbmlRationCard result = new returndbmlRationCard();
            result.objdbmlStatus = Success();
            result.objdbmlPKTable = new dbmlPKTable { PKTableId = intRationCardId };
            result.objdbmlRationCardSelfView = Row.ToList<dbmlRationCardSelfView>(new[] { card });
            result.objdbmlRationCardInterIslandSurrenderView = Row.ToList<dbmlRationCardInterIslandSurrenderView>(new[] { card });
            result.objdbmlRCHeader = Row.ToList<dbmlRCHeader>(headers);
            result.objdbmlAddress = Row.ToList<dbmlAddress>(store.Addresses(intRationCardId));
            result.objdbmlMemberDetailView = Row.ToList<dbmlMemberDetailView>(store.Members(intRationCardId));
            result.objdbmlRCModiTypeLink = Row.ToList<dbmlRCModiTypeLink>(headers.SelectMany(h => store.ModificationTypes(h.Int("AcknowledgementNo"))));
            result.objdbmlWorkFlowActivityView = Row.ToList<dbmlWorkFlowActivityView>(store.ActiveActivities(card.Int("BPId"), intRationCardId));
            Row.SetList(result, "objdbmlRationCard", new[] { card });
            return result;
        }

        public static returndbmlRationCard RationCardFailure(string strError)
        {
            return new returndbmlRationCard { objdbmlStatus = Failure(strError) };
        }

        /// <summary>The card, or the information that it is missing or, if it must be, not active.</summary>
        public static returndbmlRationCard RationCard(RationCardStore store, Row card, string strWhat, bool blnActiveOnly)
        {
            string error = blnActiveOnly ? RationCardStore.CheckActive(card, strWhat) : (card == null ? "Ration card " + strWhat + " not found." : null);
            return error == null ? RationCard(store, card) : new returndbmlRationCard { objdbmlStatus = Information(error) };
        }

        public static returndbmlMemberDetail MemberDetail(RationCardStore store, int intRationCardId)
        {
            Row card = store.FindCard(intRationCardId);
            if (card == null)
            {
                return new returndbmlMemberDetail { objdbmlStatus = Failure("Ration card " + intRationCardId + " not found.") };
            }
            ObservableCollection<dbmlMemberDetailView> members = Row.ToList<dbmlMemberDetailView>(store.Members(intRationCardId));
            return new returndbmlMemberDetail
            {
                objdbmlStatus = Success(),
                BusinessProcessId = card.Int("BPId"),
                objdbmlMemberDetail = members,
                objdbmlMemberDetailView = new ObservableCollection<dbmlMemberDetailView>(members)
            };
        }

        public static returndbmlRCHeader RCHeader(RationCardStore store, int intAcknowledgementNo)
        {
            List<Row> headers = store.Where(RationCardStore.RCHeader, "AcknowledgementNo", intAcknowledgementNo);
            if (headers.Count == 0)
            {
                return new returndbmlRCHeader { objdbmlStatus = Failure("Application with acknowledgement no. " + intAcknowledgementNo + " not found.") };
            }
            return new returndbmlRCHeader { objdbmlStatus = Success(), objdbmlRCHeader = Row.ToList<dbmlRCHeader>(headers) };
        }
    }
}
