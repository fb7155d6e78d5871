/*
 * Lists the members of a ration card and the files attached for them, and attaches or removes a
 * member's file through the server calls in ucAttachmentBase. LoadDocuments must run first: it
 * stores the business process, card and document type that GetDocuments and both buttons reuse,
 * fills the member list, then the file grid. After a successful attach or remove the grid is read
 * again from the server. ClearDocuments sets the card id to 0, so attaching is refused until the
 * next load.
 */
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// The files attached for the members of one document (a ration card) of a business process:
    /// lists them, and while EnabledControl is true attaches a file for a chosen member or removes
    /// one through the server (in ucAttachmentBase).
    /// </summary>
    public partial class ucMemberAttachment : ucAttachmentBase
    {
        /// <summary>
        /// The members come from this agent; the files come from the inherited Agent.
        /// </summary>
        private FICWCFagent AgentFIC = new FICWCFagent();
        private int intDocId;
        private int intDocTypeId;

        public ucMemberAttachment()
        {
            InitializeComponent();
            SetAttachmentElements(pnlAttach, txtDocumentName);
        }

        public int BusinessProcessId { get; set; }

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
                // A null answer leaves the member list empty; otherwise the view rows are shown
                // when present, else the plain member rows.
                returndbmlMemberDetail objreturndbmlMemberDetail = AgentFIC.MemberDetailGetByRationCardId(intDocId);
                cmbMember.ItemsSource = objreturndbmlMemberDetail == null ? null
                    : objreturndbmlMemberDetail.objdbmlMemberDetailView ?? objreturndbmlMemberDetail.objdbmlMemberDetail;
                // If either read throws, the error is shown and the grid keeps its earlier rows.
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
            // There is no list field here, so the grid's source is replaced directly.
            grdAttachedDocument.ItemsSource = new ObservableCollection<dbmlDocument>();
        }

        private void GetDocuments()
        {
            // A null answer becomes an empty list, so the grid never holds null.
            grdAttachedDocument.ItemsSource = Agent.AttachedDocumentGetByBPIdDocIdDocTypeId(BusinessProcessId, intDocId, intDocTypeId)
                ?? new ObservableCollection<dbmlDocument>();
        }

        private void btnAttach_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // CanAttach refuses while EnabledControl is false, and with a message while
                // intDocId is 0, as after ClearDocuments.
                if (!CanAttach(intDocId))
                {
                    return;
                }
                // A selected row that is not a dbmlMemberDetailView counts as no selection.
                dbmlMemberDetailView objMember = cmbMember.SelectedItem as dbmlMemberDetailView;
                if (objMember == null)
                {
                    commonStatic.MessageBoxInformation("Select the member whose document is attached.");
                    return;
                }
                dbmlDocument objdbmlDocument = new dbmlDocument();
                objdbmlDocument.BPId = BusinessProcessId;
                objdbmlDocument.DocId = intDocId;
                objdbmlDocument.DocTypeId = intDocTypeId;
                objdbmlDocument.MemberDetailId = objMember.MemberDetailId;
                // The member's name is kept with the file and reappears in the remove question.
                objdbmlDocument.MemberName = objMember.NameEnglish;
                if (AttachDocument(objdbmlDocument, "Attach Member Document"))
                {
                    GetDocuments();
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
                if (objdbmlDocument != null && RemoveDocument(objdbmlDocument, "Remove the document " + objdbmlDocument.DocumentName + " of " + objdbmlDocument.MemberName + "?"))
                {
                    GetDocuments();
                }
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
