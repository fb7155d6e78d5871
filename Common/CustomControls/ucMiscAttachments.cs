namespace Common.CustomControls
{
    /// <summary>
    /// The attachments of a document of a given kind (the reactivation screen's card header):
    /// the attachment control with the document type chosen by the caller. It lives beside
    /// ucAttachment because WPF loads a control's XAML only into a type of the XAML's own assembly.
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
