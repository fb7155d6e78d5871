using System;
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
    /// What ucAttachment and ucMemberAttachment share: a panel (pnlAttach) with a document name
    /// and Attach and Remove buttons that is enabled only while EnabledControl is true, and the
    /// attaching and removing of a file through the server. Each control's XAML declares this
    /// class as its root and hands its elements to SetAttachmentElements; the control keeps which
    /// document's files it shows.
    /// </summary>
    public class ucAttachmentBase : UserControl
    {
        protected CommonWCFAgent Agent = new CommonWCFAgent();
        private FrameworkElement pnlAttach;
        private TextBox txtDocumentName;
        private bool _EnabledControl;

        /// <summary>Called by the derived control's constructor after InitializeComponent.</summary>
        protected void SetAttachmentElements(FrameworkElement pnlAttach, TextBox txtDocumentName)
        {
            this.pnlAttach = pnlAttach;
            this.txtDocumentName = txtDocumentName;
        }

        /// <summary>Attaching and removing are possible only while this is true.</summary>
        public bool EnabledControl
        {
            get { return _EnabledControl; }
            set
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() => EnabledControl = value));
                    return;
                }
                _EnabledControl = value;
                pnlAttach.IsEnabled = value;
            }
        }

        /// <summary>Files can be attached while EnabledControl is true to a saved document (intDocId above 0); says so otherwise.</summary>
        protected bool CanAttach(int intDocId)
        {
            if (!EnabledControl)
            {
                return false;
            }
            if (intDocId <= 0)
            {
                commonStatic.MessageBoxInformation("Save the application before attaching documents.");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Lets the user choose a file and attaches it through the server as objdbmlDocument (whose
        /// business process, document and document type the caller has set), named as typed or
        /// after the file. True when it was attached; the typed name is then cleared.
        /// </summary>
        protected bool AttachDocument(dbmlDocument objdbmlDocument, string strTitle)
        {
            OpenFileDialog dlgOpen = new OpenFileDialog();
            dlgOpen.Title = strTitle;
            dlgOpen.Filter = "Documents (*.pdf;*.jpg;*.jpeg;*.png;*.bmp;*.tif)|*.pdf;*.jpg;*.jpeg;*.png;*.bmp;*.tif|All files (*.*)|*.*";
            if (dlgOpen.ShowDialog() != true)
            {
                return false;
            }
            objdbmlDocument.FileName = Path.GetFileName(dlgOpen.FileName);
            objdbmlDocument.DocumentName = string.IsNullOrWhiteSpace(txtDocumentName.Text) ? objdbmlDocument.FileName : txtDocumentName.Text.Trim();
            objdbmlDocument.DocumentData = File.ReadAllBytes(dlgOpen.FileName);
            objdbmlDocument.AttachDate = DateTime.Now;
            objdbmlDocument.UserId = SecurityInfoClient.UserId;

            if (!IsSuccess(Agent.AttachedDocumentInsert(objdbmlDocument), "The document was not attached."))
            {
                return false;
            }
            txtDocumentName.Text = string.Empty;
            return true;
        }

        /// <summary>
        /// Removes the attached file objdbmlDocument (the selected one, or null) through the server
        /// once the user confirms strQuestion; only while EnabledControl is true. True when it was removed.
        /// </summary>
        protected bool RemoveDocument(dbmlDocument objdbmlDocument, string strQuestion)
        {
            if (!EnabledControl || objdbmlDocument == null)
            {
                return false;
            }
            if (commonStatic.MessageBoxConfirmation(strQuestion) != MessageBoxResult.Yes)
            {
                return false;
            }
            return IsSuccess(Agent.AttachedDocumentDelete(objdbmlDocument.AttachedDocumentId), "The document was not removed.");
        }

        protected void ShowException(string strMethodName, Exception ex)
        {
            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, GetType().Name, strMethodName, ex.Message);
        }

        private static bool IsSuccess(dbmlStatus objdbmlStatus, string strFailure)
        {
            if (objdbmlStatus == null || objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
            {
                commonStatic.MessageBoxError(objdbmlStatus == null ? strFailure : objdbmlStatus.Status);
                return false;
            }
            return true;
        }
    }
}
