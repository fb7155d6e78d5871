/*
 * Declares the three WCF service contracts the client calls: IFICWCFService for ration card,
 * member, deactivation and header-search work, IMasterWCFService for lookups, workflow and the SMS
 * log, and ICommonWCFService for workflow activity. Only these declarations carry
 * [ServiceContract]; the other partial declarations add operations to the same interfaces, and
 * each interface becomes one contract. Most operations return a return-prefixed wrapper whose
 * objdbmlStatus reports the outcome, with the payload in its other members; ucMember treats
 * StatusId 1 as success. A few operations return a bare dbmlStatus, bool or DateTime instead.
 */
using System;
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace Common.SmartePDSService
{
    [ServiceContract]
    public partial interface IFICWCFService
    {
        /// <summary>
        /// Answers with a status alone and no card payload; the smart card number variant below
        /// does the same from a string key.
        /// </summary>
        [OperationContract]
        returndbmlStatus ActiveFICGetByRCId(int intRationCardId);

        [OperationContract]
        returndbmlStatus ActiveFICGetBySmartCardNo(string strSmartCardNo);

        [OperationContract]
        returndbmlRationCard ActiveRationCardGetByManualRCNo(string strManualRCNo);

        [OperationContract]
        returndbmlRationCard ActiveRationCardGetByOldRCNo(string strOldRCNo);

        [OperationContract]
        returndbmlRationCard ActiveRationCardGetByRCId(int intRationCardId);

        /// <summary>
        /// The acting user travels as intUserId alongside the document, business process and
        /// acknowledgement number.
        /// </summary>
        [OperationContract]
        returndbmlStatus BatchDocLinkInsertWithDocIdBPIdAcknowledgementNo(int intDocId, int intBPId, int intAcknowledgementNo, int intUserId);

        /// <summary>
        /// Returns a bare dbmlStatus rather than a wrapper, and the check is scoped by
        /// acknowledgement and district.
        /// </summary>
        [OperationContract]
        dbmlStatus CeckDuplicateSurrenderRefNo(int intAcknowledgementId, string strSurrenderRefNo, int intDistrictId);

        /// <summary>
        /// Returns a plain bool, so it carries no status message; the caller gets only yes or no.
        /// </summary>
        [OperationContract]
        bool CheckRecordIsToBeEditbyUserOnWorkFlow(int intRationCardId, int intOfficeId, int intUserId);

        /// <summary>
        /// The edit and insert pairs in this contract take the whole wrapper and hand back a
        /// wrapper of the same type, so the caller reads the saved row and the status from the
        /// result.
        /// </summary>
        [OperationContract]
        returndbmlRationCard DuplicateRationCardEdit(returndbmlRationCard objreturndbmlRationCard);

        [OperationContract]
        returndbmlRationCard DuplicateRationCardInsert(returndbmlRationCard objreturndbmlRationCard);

        [OperationContract]
        returndbmlRationCardDeactivation GetRationCardToDeactivateGetByManualRCNo(string strManualRCNo);

        /// <summary>
        /// IMasterWCFService declares an operation with the same name and signature; they are
        /// separate operations of separate contracts, and ucMember calls this one through the FIC
        /// agent.
        /// </summary>
        [OperationContract]
        returndbmlMemberDetail MemberDetailGetByRationCardId(int intRationCardId);

        /// <summary>
        /// Named as the reverse of TransferMemberDetailToMemberDetail below; both take one member
        /// view and return the member wrapper.
        /// </summary>
        [OperationContract]
        returndbmlMemberDetail MemberDetailToTransferMemberDetail(dbmlMemberDetailView objdbmlMemberDetailView);

        [OperationContract]
        dbmlStatus RCDeactivationDetailDelete(int intDeactivationDetailId);

        [OperationContract]
        returndbmlRationCardDeactivation RCDeactivationDetailEdit(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation);

        [OperationContract]
        returndbmlRationCardDeactivation RCDeactivationDetailInsert(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation);

        [OperationContract]
        returndbmlRationCardDeactivation RCDeactivationGetByDeativationId(int intDeactivationId);

        [OperationContract]
        returndbmlRationCardDeactivation RCDeactivationInsert(returndbmlRationCardDeactivation objreturndbmlRationCardDeactivation);

        [OperationContract]
        returndbmlRCHeader RCHeaderGetByAcknowledgementNo(int intAcknowledgementNo);

        /// <summary>
        /// The header searches come in two families: these four are filtered by business process
        /// and return RCHeaderSearchView, while the three that follow drop the business process and
        /// return RCHeaderOnlySearchBPView.
        /// </summary>
        [OperationContract]
        returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdAcknowledgementIdOfficeId(int intBPId, int intAcknowledgementId, int intOfficeId);

        /// <summary>
        /// The only header search by period instead of by a number, still within one business
        /// process.
        /// </summary>
        [OperationContract]
        returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdFromDtToDt(int intBPId, DateTime dtFrom, DateTime dtTo);

        [OperationContract]
        returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdManualRCNoOfficeId(int intBPId, string strManualRCNo, int intOfficeId);

        [OperationContract]
        returndbmlRCHeaderSearchView RCHeaderSearchViewGetByBPIdOldRCNoOfficeId(int intBPId, string strOldRCNo, int intOfficeId);

        [OperationContract]
        returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdAcknowledgementId(int intAcknowledgementId, int intOfficeId);

        [OperationContract]
        returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdManualRCNo(string strManualRCNo, int intOfficeId);

        [OperationContract]
        returndbmlRCHeaderOnlySearchBPView RCHeaderSearchViewGetByOfficeIdOldRCNo(string strOldRCNo, int intOfficeId);

        [OperationContract]
        returndbmlRationCardComponent RationCardComponentGetByManualRCNo(string strManualRCNo);

        [OperationContract]
        returndbmlRationCardComponent RationCardComponentGetByOldRCNo(string strOldRCNo);

        [OperationContract]
        returndbmlRationCardComponent RationCardComponentGetByRationCardId(int intRationCardId);

        [OperationContract]
        returndbmlRationCardComponent RationCardComponentGetBySmartCardNo(string strSmartCardNo);

        [OperationContract]
        returndbmlRationCardComponent RationCardComponentToReactivateGetByManualRCNo(string strManualRCNo);

        /// <summary>
        /// Deletion is addressed by business process and acknowledgement, not by ration card id.
        /// </summary>
        [OperationContract]
        returndbmlStatus RationCardDelete(int intBusinessProcessId, int intAcknowledgementId);

        [OperationContract]
        returndbmlRationCard RationCardEdit(returndbmlRationCard objreturndbmlRationCard);

        [OperationContract]
        returndbmlRationCard RationCardGetByManualRCNoForInterIslandSurrender(string strManualRCNo);

        /// <summary>
        /// Takes the card id together with a BPL survey number and returns only a status.
        /// </summary>
        [OperationContract]
        returndbmlStatus RationCardGetByRCIdBPLSurveyNo(int intRCId, int intBPLSurveyNo);

        [OperationContract]
        returndbmlRationCard RationCardGetByRationCardId(int intRationCardId);

        [OperationContract]
        returndbmlRationCard RationCardGetBySmartCardNoWeb(string strSmartCardNo);

        [OperationContract]
        returndbmlRationCard RationCardInsert(returndbmlRationCard objreturndbmlRationCard);

        [OperationContract]
        returndbmlRationCard RationCardInterIslandSurrenderViewGetByManualRCNo(string strManualRCNo);

        [OperationContract]
        returndbmlRationCard RationCardSplitEdit(returndbmlRationCard objreturndbmlRationCard);

        [OperationContract]
        returndbmlRationCard RationCardSplitInsert(returndbmlRationCard objreturndbmlRationCard);

        [OperationContract]
        returndbmlMemberDetail TransferMemberDetailToMemberDetail(dbmlMemberDetailView objdbmlMemberDetailView);

        /// <summary>
        /// Only the card id is sent; no member rows are part of the call.
        /// </summary>
        [OperationContract]
        returndbmlStatus UpdateMemberSrNoByRationCardId(int intRationCardId);
    }

    [ServiceContract]
    public partial interface IMasterWCFService
    {
        [OperationContract]
        returndbmlBPWFElementLinkView ElementsRightsViewGetByBPIdWorkFlowIdOfficeIdUserId(int intBPId, int intRationCardId, int intOfficeId, int intUserId);

        [OperationContract]
        returndbmlGasAgency GasAgencyGetAll();

        [OperationContract]
        returndbmlGasCompany GasCompanyGetAll();

        /// <summary>
        /// Gives the server's date as a bare DateTime, without a status wrapper.
        /// </summary>
        [OperationContract]
        DateTime GetServerDate();

        [OperationContract]
        returndbmlMastersCollection MastersCollectionGetByBusinessProcessId(int intBusinessProcessId);

        [OperationContract]
        returndbmlMemberDetail MemberDetailGetByRationCardId(int intRationCardId);

        [OperationContract]
        returndbmlProperties PropertiesGetByPropertyTypeId(int intPropertyTypeId);

        [OperationContract]
        returndbmlRCHeader RCHeaderGetByAckId(int intAcknowledgementId);

        [OperationContract]
        returndbmlRationCard RationCard2GetByRationCardId(int intRationCardId);

        [OperationContract]
        returndbmlSMS SMSLogGetByBPIdDocIdSMSNo(int intBPId, int intDocId, int intSMSNo);

        /// <summary>
        /// Takes the whole SMS wrapper but answers with a bare dbmlStatus.
        /// </summary>
        [OperationContract]
        dbmlStatus SMSLogInsert(returndbmlSMS objreturndbmlSMS);

        [OperationContract]
        returndbmlWorkFlow WorkFlowGetByBPId(int intBPId);
    }

    [ServiceContract]
    public partial interface ICommonWCFService
    {
        /// <summary>
        /// Both workflow activity operations take a collection of activity views, so several
        /// activities go in one call and come back in one wrapper.
        /// </summary>
        [OperationContract]
        returndbmlWorkFlowActivity WorkFlowActivityEdit(ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView);

        [OperationContract]
        returndbmlWorkFlowActivity WorkFlowActivityInsert(ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView);
    }
}
