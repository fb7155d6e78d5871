using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common.ServiceAgent.CommonWCFAgent;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using Microsoft.Win32;

namespace Common.CustomControls
{
    /// <summary>
    /// The files attached for the members of one document (a ration card) of a business process:
    /// lists them, and while EnabledControl is true attaches a file for a chosen member or removes
    /// one through the server.
    /// </summary>
    public partial class ucMemberAttachment : UserControl
    {
        private CommonWCFAgent Agent = new CommonWCFAgent();
        private FICWCFagent AgentFIC = new FICWCFagent();
        private int intDocId;
        private int intDocTypeId;
        private bool _EnabledControl;

        public ucMemberAttachment()
        {
            InitializeComponent();
        }

        public int BusinessProcessId { get; set; }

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

        /// <summary>
        /// Shows the members of the ration card intDocId and the files attached for them in the
        /// business process intBPId; intDocTypeId (callers pass -6) is the attachments' document type.
        /// </summary>
        public void LoadDocuments(int intBPId, int intDocId, int intDocTypeId)
        {
            BusinessProcessId = intBPId;
            this.intDocId = intDocId;
            this.intDocTypeId = intDocTypeId;
            try
            {
                returndbmlMemberDetail objreturndbmlMemberDetail = AgentFIC.MemberDetailGetByRationCardId(intDocId);
                cmbMember.ItemsSource = objreturndbmlMemberDetail == null ? null
                    : objreturndbmlMemberDetail.objdbmlMemberDetailView ?? objreturndbmlMemberDetail.objdbmlMemberDetail;
                GetDocuments();
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>Forgets the document, its members and their files.</summary>
        public void ClearDocuments()
        {
            intDocId = 0;
            txtDocumentName.Text = string.Empty;
            cmbMember.ItemsSource = null;
            grdAttachedDocument.ItemsSource = new ObservableCollection<dbmlDocument>();
        }

        private void GetDocuments()
        {
            grdAttachedDocument.ItemsSource = Agent.AttachedDocumentGetByBPIdDocIdDocTypeId(BusinessProcessId, intDocId, intDocTypeId)
                ?? new ObservableCollection<dbmlDocument>();
        }

        private void btnAttach_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!EnabledControl)
                {
                    return;
                }
                if (intDocId <= 0)
                {
                    commonStatic.MessageBoxInformation("Save the application before attaching documents.");
                    return;
                }
                dbmlMemberDetailView objMember = cmbMember.SelectedItem as dbmlMemberDetailView;
                if (objMember == null)
                {
                    commonStatic.MessageBoxInformation("Select the member whose document is attached.");
                    return;
                }
                OpenFileDialog dlgOpen = new OpenFileDialog();
                dlgOpen.Title = "Attach Member Document";
                dlgOpen.Filter = "Documents (*.pdf;*.jpg;*.jpeg;*.png;*.bmp;*.tif)|*.pdf;*.jpg;*.jpeg;*.png;*.bmp;*.tif|All files (*.*)|*.*";
                if (dlgOpen.ShowDialog() != true)
                {
                    return;
                }
                dbmlDocument objdbmlDocument = new dbmlDocument();
                objdbmlDocument.BPId = BusinessProcessId;
                objdbmlDocument.DocId = intDocId;
                objdbmlDocument.DocTypeId = intDocTypeId;
                objdbmlDocument.MemberDetailId = objMember.MemberDetailId;
                objdbmlDocument.MemberName = objMember.NameEnglish;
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
                GetDocuments();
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
                if (commonStatic.MessageBoxConfirmation("Remove the document " + objdbmlDocument.DocumentName + " of " + objdbmlDocument.MemberName + "?") != MessageBoxResult.Yes)
                {
                    return;
                }
                dbmlStatus objdbmlStatus = Agent.AttachedDocumentDelete(objdbmlDocument.AttachedDocumentId);
                if (objdbmlStatus == null || objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
                {
                    commonStatic.MessageBoxError(objdbmlStatus == null ? "The document was not removed." : objdbmlStatus.Status);
                    return;
                }
                GetDocuments();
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
