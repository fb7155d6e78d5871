using Common.CustomControls;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// The attachments of a document of a given kind (the reactivation screen's card header):
    /// the Common attachment control with the document type chosen by the caller.
    /// </summary>
    public class ucMiscAttachments : ucAttachment
    {
        public void LoadDocuments(int intBPId, int intDocId, int intDocTypeId)
        {
            DocTypeId = intDocTypeId;
            GetDocumentsByBPIdDocId(intBPId, intDocId);
        }
    }
}
