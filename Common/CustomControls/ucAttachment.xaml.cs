using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common.ServiceAgent.CommonWCFAgent;
using Common.SmartePDSService;
using Microsoft.Win32;

namespace Common.CustomControls
{
    /// <summary>
    /// The files attached to one document (DocId, a ration card) of a business process: lists them,
    /// and while EnabledControl is true attaches a file or removes one through the server.
    /// </summary>
    public partial class ucAttachment : UserControl
    {
        private CommonWCFAgent Agent = new CommonWCFAgent();
        private ObservableCollection<dbmlDocument> _objdbmlAttachedDocumentList;
        private bool _EnabledControl;

        public ucAttachment()
        {
            InitializeComponent();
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

        /// <summary>Attaching and removing are possible only while this is true.</summary>
        public bool EnabledControl
        {
            get { return _EnabledControl; }
            set
            {
                _EnabledControl = value;
                pnlAttach.IsEnabled = value;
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
                if (!EnabledControl)
                {
                    return;
                }
                if (DocId <= 0)
                {
                    commonStatic.MessageBoxInformation("Save the application before attaching documents.");
                    return;
                }
                OpenFileDialog dlgOpen = new OpenFileDialog();
                dlgOpen.Title = "Attach Document";
                dlgOpen.Filter = "Documents (*.pdf;*.jpg;*.jpeg;*.png;*.bmp;*.tif)|*.pdf;*.jpg;*.jpeg;*.png;*.bmp;*.tif|All files (*.*)|*.*";
                if (dlgOpen.ShowDialog() != true)
                {
                    return;
                }
                dbmlDocument objdbmlDocument = new dbmlDocument();
                objdbmlDocument.BPId = BpId;
                objdbmlDocument.DocId = DocId;
                objdbmlDocument.DocTypeId = DocTypeId;
                objdbmlDocument.FileName = Path.GetFileName(dlgOpen.FileName);
                objdbmlDocument.DocumentName = string.IsNullOrWhiteSpace(txtDocumentName.Text) ? objdbmlDocument.FileName : txtDocumentName.Text.Trim();
                objdbmlDocument.DocumentData = File.ReadAllBytes(dlgOpen.FileName);
                objdbmlDocument.AttachDate = DateTime.Now;
                objdbmlDocument.UserId = SecurityInfoClient.UserId;

                dbmlStatus objdbmlStatus = Agent.AttachedDocumentInsert(objdbmlDocument);
                if (objdbmlStatus == null || objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
                {
                    commonStatic.MessageBoxError(objdbmlStatus == null ? "The document was not attached." : objdbmlStatus.Status);
                    return;
                }
                txtDocumentName.Text = string.Empty;
                GetDocumentsByBPIdDocId(BpId, DocId);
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
                if (!EnabledControl || objdbmlDocument == null)
                {
                    return;
                }
                if (commonStatic.MessageBoxConfirmation("Remove the document " + objdbmlDocument.DocumentName + "?") != MessageBoxResult.Yes)
                {
                    return;
                }
                dbmlStatus objdbmlStatus = Agent.AttachedDocumentDelete(objdbmlDocument.AttachedDocumentId);
                if (objdbmlStatus == null || objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
                {
                    commonStatic.MessageBoxError(objdbmlStatus == null ? "The document was not removed." : objdbmlStatus.Status);
                    return;
                }
                GetDocumentsByBPIdDocId(BpId, DocId);
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void ShowException(string strMethodName, Exception ex)
        {
            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, GetType().Name, strMethodName, ex.Message);
        }
    }
}
