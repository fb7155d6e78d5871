// The report renderer (report server) is replaced: these machines have none, so the report is
// the plain text that the server replacement renders for it (MasterWCFagent.ReportRender: the
// report's title and the stored fields of the card it is asked for), shown and printed as is.
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Common.ServiceAgent.MasterWCFAgent;

namespace Common.CustomControls
{
    /// <summary>
    /// The print preview of a named report for one card or application, with Print. Showing and
    /// hiding are in ucChildWindowBase.
    /// </summary>
    public partial class ucReportViewerView : ucChildWindowBase
    {
        private MasterWCFagent Agent = new MasterWCFagent();
        private string strReportText = string.Empty;

        public ucReportViewerView()
        {
            InitializeComponent();
        }

        public void SetParent(Grid parent)
        {
            SetWindowParent(parent);
        }

        /// <summary>Prepares the report strReportName for the card or application intId.</summary>
        public void ReportSetting(string strReportName, int intId)
        {
            LoadReport(strReportName, intId, 0);
        }

        /// <summary>Prepares the report strReportName for the header intHeaderId of business process intBPId.</summary>
        public void ReportSettingGetByHeaderIdBPId(string strReportName, int intHeaderId, int intBPId)
        {
            LoadReport(strReportName, intHeaderId, intBPId);
        }

        /// <summary>Shows the prepared report and returns only after HideHandlerDialog (Close).</summary>
        public void ShowHandlerDialog()
        {
            ShowWindow(btnPrint);
        }

        private void LoadReport(string strReportName, int intId, int intBPId)
        {
            try
            {
                txtTitle.Text = "Print Preview - " + strReportName;
                strReportText = Agent.ReportRender(strReportName, intId, intBPId) ?? string.Empty;
            }
            catch (Exception ex)
            {
                strReportText = string.Empty;
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
            fdvReport.Document = CreateDocument(strReportText);
        }

        private static FlowDocument CreateDocument(string strText)
        {
            FlowDocument document = new FlowDocument(new Paragraph(new Run(strText)));
            document.FontFamily = new FontFamily("Consolas, Courier New");
            document.FontSize = 12;
            document.PagePadding = new Thickness(40);
            return document;
        }

        private void BtnPrint_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PrintDialog dialog = new PrintDialog();
                if (dialog.ShowDialog() == true)
                {
                    // A document of its own, laid out on the printer's page.
                    FlowDocument document = CreateDocument(strReportText);
                    document.PageWidth = dialog.PrintableAreaWidth;
                    document.PageHeight = dialog.PrintableAreaHeight;
                    document.ColumnWidth = dialog.PrintableAreaWidth;
                    dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, txtTitle.Text);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                    MethodBase.GetCurrentMethod().ReflectedType.Name, MethodBase.GetCurrentMethod().Name, ex.Message);
            }
        }
    }
}
