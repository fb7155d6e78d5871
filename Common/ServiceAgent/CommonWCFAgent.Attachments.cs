/*
 * Blocking calls for the documents attached under a business process: list them by business
 * process, document and document type, add one, or remove one by its id.
 */
using System.Collections.ObjectModel;
using Common.SmartePDSService;

namespace Common.ServiceAgent.CommonWCFAgent
{
    /// <summary>The files attached to the documents of a business process.</summary>
    public partial class CommonWCFAgent
    {
        public ObservableCollection<dbmlDocument> AttachedDocumentGetByBPIdDocIdDocTypeId(int intBPId, int intDocId, int intDocTypeId)
        {
            // Waits for the server's reply; a failed call throws to the caller rather than
            // reaching any callback.
            return Call(service => service.AttachedDocumentGetByBPIdDocIdDocTypeId(intBPId, intDocId, intDocTypeId));
        }

        public dbmlStatus AttachedDocumentInsert(dbmlDocument objdbmlDocument)
        {
            return Call(service => service.AttachedDocumentInsert(objdbmlDocument));
        }

        public dbmlStatus AttachedDocumentDelete(int intAttachedDocumentId)
        {
            return Call(service => service.AttachedDocumentDelete(intAttachedDocumentId));
        }
    }
}
