using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// The files attached to one document (DocId, a ration card) of a business process: lists them,
    /// and while EnabledControl is true attaches a file or removes one through the server (in
    /// ucAttachmentBase).
    /// </summary>
    public partial class ucAttachment : ucAttachmentBase
    {
        private ObservableCollection<dbmlDocument> _objdbmlAttachedDocumentList;

        public ucAttachment()
        {
            InitializeComponent();
            SetAttachmentElements(pnlAttach, txtDocumentName);
        }

        public int BpId { get; set; }

        public int DocId { get; set; }

        /// <summary>The kind of document whose files are shown and attached.</summary>
        protected int DocTypeId { get; set; } = (int)DocType.HeaderMaster;

        /// <summary>The attached files shown; null until documents were loaded or cleared.</summary>
        public ObservableCollection<dbmlDocument> objdbmlAttachedDocumentList
        {
            get { return _objdbmlAttachedDocumentList; }
            set
            {
                _objdbmlAttachedDocumentList = value;
                grdAttachedDocument.ItemsSource = value;
            }
        }

        /// <summary>Takes the business process; shows the files of the current document, if any.</summary>
        public void LoadDocuments(int intBPId)
        {
            BpId = intBPId;
            if (DocId > 0)
            {
                GetDocumentsByBPIdDocId(BpId, DocId);
            }
            else
            {
                objdbmlAttachedDocumentList = new ObservableCollection<dbmlDocument>();
            }
        }

        /// <summary>Shows the files attached to the document intDocId of the business process intBPId.</summary>
        public void GetDocumentsByBPIdDocId(int intBPId, int intDocId)
        {
            BpId = intBPId;
            DocId = intDocId;
            try
            {
                objdbmlAttachedDocumentList = Agent.AttachedDocumentGetByBPIdDocIdDocTypeId(BpId, DocId, DocTypeId)
                    ?? new ObservableCollection<dbmlDocument>();
            }
            catch (Exception ex)
            {
                objdbmlAttachedDocumentList = new ObservableCollection<dbmlDocument>();
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>Forgets the document and its files.</summary>
        public void ClearDocuments()
        {
            DocId = 0;
            txtDocumentName.Text = string.Empty;
            objdbmlAttachedDocumentList = new ObservableCollection<dbmlDocument>();
        }

        private void btnAttach_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!CanAttach(DocId))
                {
                    return;
                }
                dbmlDocument objdbmlDocument = new dbmlDocument();
                objdbmlDocument.BPId = BpId;
                objdbmlDocument.DocId = DocId;
                objdbmlDocument.DocTypeId = DocTypeId;
                if (AttachDocument(objdbmlDocument, "Attach Document"))
                {
                    GetDocumentsByBPIdDocId(BpId, DocId);
                }
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                dbmlDocument objdbmlDocument = grdAttachedDocument.SelectedItem as dbmlDocument;
                if (objdbmlDocument != null && RemoveDocument(objdbmlDocument, "Remove the document " + objdbmlDocument.DocumentName + "?"))
                {
                    GetDocumentsByBPIdDocId(BpId, DocId);
                }
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
