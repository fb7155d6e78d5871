/*
 * Shows a modal panel for searching active ration cards and reads a ration card header from a
 * smart card reader. ShowHandlerDialog clears the inputs, shows or hides the reader panel by
 * business process, fills the reader list and then pumps the dispatcher until HideHandlerDialog
 * runs. Grid rows come from a WCF data service query bound to a DevExpress data source. The smart
 * card methods pass state through fields: GetSmartCardReaderList sets the reader context,
 * ConnectSmartCardPrinter uses it to set the card handle and protocol, and
 * GetSmartCardNoFromReader uses those to read the header file and then disconnect.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Data.Services.Client;
using Common;
using Common.ServiceAgent.FICWCFAgent;
using Common.SmartePDSService;
using DevExpress.Xpf.Core;
using Common.SmartCard;
using Loding;

namespace FICModule.ChildWindow
{
    public partial class cwActiveRationCardSearchView : UserControl
    {

        /// <summary>
        /// Cast to Panel in both ShowHandlerDialog and HideHandlerDialog, so the parent must be a
        /// Panel that holds this control.
        /// </summary>
        UIElement _parent;
        /// <summary>
        /// Polled by the wait loop in ShowHandlerDialog; HideHandlerDialog setting it to true is
        /// what lets that call return.
        /// </summary>
        private Boolean _hideRequest = false;
        private Boolean _result = false;

        private FICWCFagent AgentFIC = new FICWCFagent();
        private DataServiceContext _DSClient;
        private DataServiceQuery _DSQueryRationCard;


        /// <summary>
        /// Filled as out parameters by the smart card helper calls and read by later calls, so they
        /// keep whatever the last call left in them; nothing resets them between dialogs.
        /// </summary>
        int intReaderContext;
        string strErrorMsg;
        uint uintHandle;
        uint uintProtocol;
        string strChipSrNo;
        Byte[] byteCmdResult;
        /// <summary>
        /// Read by SetHeaderDetailVisibility on every show, so callers set it before
        /// ShowHandlerDialog; it starts at 0.
        /// </summary>
        public int intBusinessProcessId = 0;

   


        //************************************************
        //*********Smart Card Reader**********************
        //************************************************
        SMARTCARDHELPER objSMARTCARDHELPER = new SMARTCARDHELPER();
        /// <summary>
        /// Replaced with a new list on each GetSmartCardReaderList call, and that list becomes the
        /// reader combo's item source.
        /// </summary>
        List<string> lstReaders = new List<string>();
        //** End Code For Smart Card Reader ***************

        public cwActiveRationCardSearchView()
        {
            InitializeComponent();
            // The context is kept and later assigned to the grid's data source alongside each
            // query, so the query and its source share one context.
            this.DSClient = this.AgentFIC.GetDataServiceClient();
        }

        public void SetParent(UIElement parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Blocks the caller until HideHandlerDialog sets _hideRequest, so the dialog behaves as
        /// modal. SetParent must be called first, because the parent's other children are disabled
        /// here and re-enabled on hide (the parent holds this dialog, so it stays enabled).
        /// </summary>
        public Boolean ShowHandlerDialog()
        {
            txtRationCardNo.Text = string.Empty;
            txtOldRationCardNo.Text = string.Empty;
            grdActiveRationCard.ItemsSource = null;

            SetHeaderDetailVisibility();
            GetSmartCardReaderList();
            Visibility = Visibility.Visible;
            foreach (UIElement child in ((Panel)_parent).Children)
                if (child != this) child.IsEnabled = false;
            _hideRequest = false;

          
            // Runs on the UI thread, so each pass must let queued work run or the dialog's own
            // buttons could never set _hideRequest.
            while (!_hideRequest)
            {
                // Stops waiting if the dispatcher is shutting down, since it can no longer process
                // the close click.
                if (Dispatcher.HasShutdownStarted || Dispatcher.HasShutdownFinished)
                {
                    break;
                }
                // Invoking an empty delegate at Background priority returns only after
                // higher-priority input and rendering work queued before it has run, which keeps
                // the UI responsive.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new System.Threading.ThreadStart(delegate { }));
                // Pauses 20 ms per pass so the loop does not keep a core busy while the dialog is
                // open.
                System.Threading.Thread.Sleep(20);
            }
            return _result;
        }

        public void HideHandlerDialog()
        {
            _hideRequest = true;
            Visibility = Visibility.Collapsed;
            // Re-enables every child, including this control, undoing what ShowHandlerDialog
            // disabled.
            foreach (UIElement child in ((Panel)_parent).Children)
                child.IsEnabled = true;
          
        }

        private void UserControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Enter acts like Tab, moving focus to the next control; marking it handled keeps
                // Enter from reaching the focused control.
                if (e.Key == Key.Enter)
                {
                    TraversalRequest tRequest =
                        new TraversalRequest(FocusNavigationDirection.Next); UIElement keyboardFocus =
                        Keyboard.FocusedElement as UIElement;

                    if (keyboardFocus != null)
                        keyboardFocus.MoveFocus(tRequest);
                    e.Handled = true;

                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }

        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; }
        }

        public DataServiceQuery DSQueryRationCard
        {
            get { return _DSQueryRationCard; }
            set { _DSQueryRationCard = value; }
        }

        private void BtnClose_Click(object sender, RoutedEventArgs e)
        {
            HideHandlerDialog();
        }

        private void BtnGetData_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                    ActiveRationCardViewGetAll();
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }
        }

        private void SetHeaderDetailVisibility()
        {
            panelRefresh.Visibility = Visibility.Collapsed;

            // For the duplicate ration card process the reader panel is hidden; for any other
            // process id, including the default 0, it is shown.
            if (intBusinessProcessId == CommonHardCodeFunctions.GetDuplicateRCBPId())
            {
                PanleSmartCardReader.Visibility = Visibility.Collapsed;
            }
            else
            {
                PanleSmartCardReader.Visibility = Visibility.Visible;
            }

        }

        public void ActiveRationCardViewGetAll()
        {

            // The query runs only when the ration card number box holds exactly "0"; it then loads
            // every active card for the signed-in office, and any other text leaves the grid as it
            // is.
            if (txtRationCardNo.Text == Convert.ToString(0))
            {
                DSQueryRationCard = AgentFIC.DSActiveRationCardViewGetbyOfficeIdForFurtherProcess(SecurityInfoClient.OfficeId) as DataServiceQuery;
                wcfIFBDSRationCard.DataServiceContext = DSClient;
                wcfIFBDSRationCard.Query = DSQueryRationCard;
                // Binds the grid to the data source's Data collection, so rows appear as the
                // source loads the query results.
                grdActiveRationCard.ItemsSource = ((DevExpress.Xpf.Core.DataSources.ListSourceDataSourceBase)(wcfIFBDSRationCard)).Data;
            }
        }

        public bool ConnectSmartCardPrinter(string strReader)
        {

            bool boolResult = false;

            try
            {
                // Uses the context from GetSmartCardReaderList; on success the handle and protocol
                // fields hold the connection that GetSmartCardNoFromReader needs.
                if (objSMARTCARDHELPER.Connect_Slected_Reader(intReaderContext, strReader, out uintHandle, out uintProtocol, out strErrorMsg))
                {
                    boolResult = true;
                }
                else
                {

                    // A failed connection is treated as no card inserted; the method returns false
                    // and the handle fields keep their earlier values.
                    commonStatic.MessageBoxInformation("Please Insert Smart Card into Printer");
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }

            return boolResult;
        }


        public bool GetSmartCardReaderList()
        {
            bool boolResult = false;
            try
            {
                lstReaders = new List<string>();
                // On success the reader context is stored for ConnectSmartCardPrinter; on failure
                // the combo keeps its old items and false is returned.
                if (objSMARTCARDHELPER.Get_Reader_List(out lstReaders, out intReaderContext, out strErrorMsg))
                {
                    cmbSmartCardReader.ItemsSource = lstReaders;
                    boolResult = true;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name,
                MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(),
                MethodBase.GetCurrentMethod().Name,
                ex.Message.ToString());
            }

            return boolResult;

        }

        public string GetSmartCardNoFromReader()
        {
            string strResult = "";
            dbmlSCPrintRationCardHeaderView objRationCardHeader = new dbmlSCPrintRationCardHeaderView();

          
                // Needs a prior successful ConnectSmartCardPrinter; if the read fails, an empty
                // string is returned and the reader is not disconnected here.
                if (ReadeRCHeaderData6004(uintHandle, uintProtocol, out objRationCardHeader,out strErrorMsg))
                {
                    strResult = objRationCardHeader.SmartCardNo;
                    objSMARTCARDHELPER.Disconnect_Selected_Reader(uintHandle, out strErrorMsg);
                }
           

            return strResult;
        }

        private Boolean ReadeRCHeaderData6004(uint uintSCHandle, uint uintSCProtocol, out dbmlSCPrintRationCardHeaderView objRationCardHeader, out string strErrMsg)
        {

            Byte[] RationCardArray = null;
            Int32 iCounter = 0;
            string strProcessedData = string.Empty;
            objRationCardHeader = new dbmlSCPrintRationCardHeaderView();

            try
            {

                // Selects the master file, then the directory, then the header file; each step
                // depends on the one before, and the first failure returns with its own message.
                if (!objSMARTCARDHELPER.SelectNgetFileLength(uintSCHandle, uintSCProtocol, "3F00"))
                {
                    strErrMsg = "Master File Selection Error";
                    return false;
                }

                if (!objSMARTCARDHELPER.SelectNgetFileLength(uintSCHandle, uintSCProtocol, "6000"))
                {
                    strErrMsg = "Directory  File Selection Error";
                    return false;
                }

                if (!objSMARTCARDHELPER.SelectNgetFileLength(uintSCHandle, uintSCProtocol, "6004"))
                {
                    strErrMsg = "Ration Card Header File Selection Error";
                    return false;
                }
                RationCardArray = new Byte[151];
                // Reads 150 bytes; the helper returns a status text, and only the exact text
                // "SUCESS" counts as success.
                strErrMsg = objSMARTCARDHELPER.ReadBinaryFile(uintSCHandle, uintSCProtocol, 150, out RationCardArray);

                if (strErrMsg != "SUCESS") return false;

                // On success ByteToHex writes the hex text into strErrMsg, so from here on that
                // variable holds card data rather than an error.
                if (!objSMARTCARDHELPER.ByteToHex(RationCardArray, out strErrMsg))
                {
                    strErrMsg = "Data conversion error after reding file";
                    return false;
                }


                // Fields sit at fixed character offsets in the hex text: 12 for the card number, 6
                // for the id, 100 and 24 for two text fields, 8 for the FPS id, three of 2, then
                // two 8-character dates; the counter ends at 172.
                objRationCardHeader.SmartCardNo = strErrMsg.Substring(iCounter, 12); //3=SmartCardSrNo
                iCounter += 12;
                objRationCardHeader.RationCardId = Convert.ToInt32(strErrMsg.Substring(iCounter, 6)); //4=RationCardId
                iCounter += 6;
                // 100 hex characters stand for 50 bytes, which the helper converts to text before
                // the counter moves past them.
                objSMARTCARDHELPER.ConvertHextStringTOString(strErrMsg.Substring(iCounter, 100), out strProcessedData);
                iCounter += 100;
                objRationCardHeader.PLCCode = strProcessedData;
                objSMARTCARDHELPER.ConvertHextStringTOString(strErrMsg.Substring(iCounter, 24), out strProcessedData);
                iCounter += 24;
                objRationCardHeader.OldRCNo = strProcessedData;
                objRationCardHeader.FPSId = Convert.ToInt32(strErrMsg.Substring(iCounter, 8));  //6=FPSId
                iCounter += 8;
                objRationCardHeader.RCTypeMCId = Convert.ToInt32(strErrMsg.Substring(iCounter, 2));  //7=RCTypeId
                iCounter += 2;
                objRationCardHeader.RCStatus = Convert.ToInt32(strErrMsg.Substring(iCounter, 2)); // 8=RcStatus
                iCounter += 2;
                objRationCardHeader.ConnectionType = Convert.ToInt32(strErrMsg.Substring(iCounter, 2));  //9= Connection Type
                iCounter += 2;
                // Each date is stored as day, month and year in 2, 2 and 4 characters and joined
                // with slashes, so it is read in that fixed order whatever the machine's culture.
                strProcessedData = strErrMsg.Substring(iCounter, 2);
                iCounter += 2;
                strProcessedData = strProcessedData + "/" + strErrMsg.Substring(iCounter, 2);
                iCounter += 2;
                strProcessedData = strProcessedData + "/" + strErrMsg.Substring(iCounter, 4);
                iCounter += 4;
                // For example, the characters "15082020" become "15/08/2020" and parse to 15
                // August 2020; a value that is not a valid date throws and is caught below.
                objRationCardHeader.RCIssueDate = DateTime.ParseExact(strProcessedData, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture); //10= Issue Date
                strProcessedData = strErrMsg.Substring(iCounter, 2);
                iCounter += 2;
                strProcessedData = strProcessedData + "/" + strErrMsg.Substring(iCounter, 2);
                iCounter += 2;
                strProcessedData = strProcessedData + "/" + strErrMsg.Substring(iCounter, 4);
                iCounter += 4;
                objRationCardHeader.RCValidUpTo = DateTime.ParseExact(strProcessedData, "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture); //11= Valid Upto

                return true;
            }

            catch (Exception ex)
            {
                // Any substring, number or date error ends up here with false; the header object
                // may already hold the fields parsed before the failure.
                strErrMsg = ex.Message.ToString();
                return false;
            }

        }

        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            UIElement elem = e.OriginalSource as UIElement;
            // Handled in the preview phase, so child controls never receive Return, and focus
            // moves from the element that raised the event.
            if (e.Key == System.Windows.Input.Key.Return)
            {
                e.Handled = true;
                elem.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }
    }
}
