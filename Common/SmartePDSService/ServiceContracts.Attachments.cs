/*
 * Declares common service operations that list attached documents for a business process, document
 * and type, insert one, and delete one by its id.
 */
using System.Collections.ObjectModel;
using System.ServiceModel;

namespace Common.SmartePDSService
{
    public partial interface ICommonWCFService
    {
        [OperationContract]
        ObservableCollection<dbmlDocument> AttachedDocumentGetByBPIdDocIdDocTypeId(int intBPId, int intDocId, int intDocTypeId);

        [OperationContract]
        dbmlStatus AttachedDocumentInsert(dbmlDocument objdbmlDocument);

        [OperationContract]
        dbmlStatus AttachedDocumentDelete(int intAttachedDocumentId);
    }
}
