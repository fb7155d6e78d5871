/*
 * Implements a modal-style ration card search panel. The caller sets BPId, calls SetParent with
 * the hosting Panel, and then calls ShowHandlerDialog, which disables the panel's other children
 * and pumps the dispatcher until HideHandlerDialog runs. Searches by date range, head-of-family
 * name, member name or "get all" bind a grid to a server-mode source built from a DataServiceQuery
 * and the shared DataServiceContext. Searches by acknowledgement, ration card or old ration card
 * number call the agent directly and bind the returned list. Each header search branches on
 * whether BPId equals CommonHardCodeFunctions.GetSearchRCBPId(), using queries that take no BPId
 * if it does and BPId-scoped queries otherwise.
 */
using System;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using DevExpress.Xpf.Core.ServerMode;
using Loding;
using Microsoft.Windows.Controls;
using Common;
using RC = Common.SmartePDSService;
using Common.ServiceAgent.FICWCFAgent;

namespace FICModule.ChildWindow
{
    public partial class cwRationCardSearchView : UserControl
    {
        #region Global Variable

        /// <summary>
        /// The Panel that hosts this control, set by SetParent. ShowHandlerDialog and
        /// HideHandlerDialog cast it to Panel to walk its Children, so it must be set before either
        /// runs.
        /// </summary>
        private UIElement _parent;
        /// <summary>
        /// Starts from the session's configured date format; the dateFormat setter can replace it
        /// and notifies bindings.
        /// </summary>
        private string _dateFormat = SecurityInfoClient.DateFormat;
        /// <summary>
        /// Set to true only by HideHandlerDialog. It is the exit condition of the wait loop in
        /// ShowHandlerDialog.
        /// </summary>
        private bool _hideRequest = false;
        /// <summary>
        /// Single agent instance. It supplies the data service context in the constructor and runs
        /// every search query and lookup in this control.
        /// </summary>
        private FICWCFagent AgentFIC = new FICWCFagent();
        /// <summary>
        /// Shared context, assigned once in the constructor. Every server-mode source this control
        /// configures is given this same context.
        /// </summary>
        private DataServiceContext _DSClient;
        private DataServiceQuery _DSQueryRationCard;
        private DataServiceQuery _DSQueryMember;
        /// <summary>
        /// Decides which query family each search uses: the general-search id selects queries
        /// without a BPId, and any other value scopes the queries to this id.
        /// </summary>
        private int _BPId;
        private bool _result = false;
        /// <summary>
        /// True when the applicant grid is bound to the server-mode source, and false when it holds
        /// a list returned by a direct lookup or when the member grid is active. It is public so
        /// outside code can tell which source is live.
        /// </summary>
        public bool blnDataService = false;
        /// <summary>
        /// True only after a member-name search binds the member grid; every header search resets
        /// it to false.
        /// </summary>
        public bool blnDataServiceMember = false;
        #endregion

        #region Properties

        /// <summary>
        /// the Date format
        /// </summary>
        public string dateFormat
        {
            get { return _dateFormat; }
            // Notifies listeners so that controls bound to dateFormat pick up the new pattern.
            set { _dateFormat = value; RaisePropertyChanged("dateFormat"); }
        }

        /// <summary>
        /// Get and Set DSClient
        /// </summary>
        public DataServiceContext DSClient
        {
            get { return _DSClient; }
            set { _DSClient = value; }
        }

        /// <summary>
        /// Get and Set DSQuery
        /// </summary>
        public DataServiceQuery DSQueryRationCard
        {
            get { return _DSQueryRationCard; }
            set { _DSQueryRationCard = value; }
        }

        /// <summary>
        /// Get and Set DSQueryMember
        /// </summary>
        public DataServiceQuery DSQueryMember
        {
            get { return _DSQueryMember; }
            set { _DSQueryMember = value; }
        }

        /// <summary>
        /// Get and Set BusinessProcessId
        /// </summary>
        public int BPId
        {
            get { return _BPId; }
            set
            {
                // Plain storage with no notification, so BPId must be set before ShowHandlerDialog
                // for its layout branch to see the value.
                _BPId = value;
                
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public cwRationCardSearchView()
        {
            InitializeComponent();
            // Runs after InitializeComponent, so the named controls already exist. DSClient is
            // ready before any search can be triggered.
            DSClient = AgentFIC.GetDataServiceClient();
        }

        #endregion

        #region RaisePropertyChanged Event

        /// <summary>
        /// INotifyProperty PropertyChanged Event
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// RaisePropertyChanged Event
        /// </summary>
        /// <param name="propertyName"></param>
        private void RaisePropertyChanged(string propertyName)
        {
            // Returns without raising anything when nothing has subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Mouse And Key Event

        /// <summary>
        /// Key Down Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Grid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Return is handled here in the preview phase, which means setting Handled stops the
            // key from reaching the focused control's own key handling.
            UIElement FocusedChild = e.OriginalSource as UIElement;
            if (e.Key == Key.Return)
            {
                // Marking the key handled keeps Return from acting as input, for example from
                // pressing a default button, while focus moves on.
                e.Handled = true;
                FocusedChild.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
            }
        }

        #endregion

        #region public Methods

        /// <summary>
        /// SetParent
        /// </summary>
        /// <param name="parent"></param>
        public void SetParent(UIElement parent)
        {
            // Must be called before ShowHandlerDialog or HideHandlerDialog, because both
            // dereference _parent.
            _parent = parent;
        }

        /// <summary>
        /// ShowHandlerDialog
        /// </summary>
        /// <returns></returns>
        public bool ShowHandlerDialog()
        {
            // General-search mode shows the HoF/Member radio buttons; any other BPId supports only
            // the head-of-family search.
            if (BPId == CommonHardCodeFunctions.GetSearchRCBPId())
            {
                // Checking the radio raises rbtnHoF_Checked only if it was unchecked. The explicit
                // ControlVisibility call below applies the HoF layout even when it was already
                // checked.
                rbtnHoF.IsChecked = true;
                ClearMemberDetail();
                ClearHOFDetail();
                ControlVisibility();
            }
            else
            {
                // Clears both result sets so no grid or input keeps values from an earlier opening
                // of the dialog.
                ClearHOFDetail();
                ClearMemberDetail();
                // Hides the radio panel and everything member-related, leaving the applicant grid
                // as the only search target for this BPId.
                sprbtn.Visibility = Visibility.Collapsed;
                spMember.Visibility = Visibility.Collapsed;
                grdMemberDetails.Visibility = Visibility.Collapsed;
                grdRationCardApplicant.Visibility = Visibility.Visible;

            }

            // Makes the dialog visible before its siblings are disabled, so there is never a
            // moment when neither it nor they can take input.
            this.Visibility = Visibility.Visible;
            // The parent's other children are disabled for the whole time the dialog is open and
            // enabled again only in HideHandlerDialog; the parent itself holds the dialog, so it
            // stays enabled. SetParent must be called before this method, because _parent is
            // dereferenced here.
            foreach (UIElement child in ((Panel)_parent).Children)
                if (child != this) child.IsEnabled = false;
            // Reset on every call, so a hide request from an earlier opening cannot end this wait
            // at once.
            _hideRequest = false;
            // Blocks the caller until HideHandlerDialog sets _hideRequest, which makes the dialog
            // behave modally while the UI stays responsive.
            while (!_hideRequest)
            {
                // Leaves the loop when the dispatcher is shutting down. Without this check,
                // closing the application while the dialog is open would spin forever.
                if (this.Dispatcher.HasShutdownStarted
                    || this.Dispatcher.HasShutdownFinished)
                {
                    break;
                }

                // A synchronous Invoke of an empty action at Background priority returns only
                // after the dispatcher has processed all pending work of higher priority, such as
                // input and rendering. This is what keeps the dialog usable inside the loop.
                this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background, new Action((() => { })));
                // Yields the thread between pump passes so that the loop does not run the CPU
                // continuously.
                System.Threading.Thread.Sleep(20);
            }
            // Runs after the dialog has been hidden, so the focus request targets a collapsed
            // control.
            this.txtAckNo.Focus();
            // This is the only place _result is read; nothing in this control assigns it.
            return _result;
        }

        /// <summary>
        /// HideHandlerDialog
        /// </summary>
        public void HideHandlerDialog()
        {
            // Releases the wait loop in ShowHandlerDialog. That loop notices the flag on its next
            // pass, within about 20 ms.
            _hideRequest = true;
            this.Visibility = Visibility.Collapsed;
            // Re-enables every child of the parent, including ones that were disabled before the
            // dialog opened, and not only the ones ShowHandlerDialog disabled.
            foreach (UIElement child in ((Panel)_parent).Children)
                child.IsEnabled = true;
        }

        #endregion

        #region UserControl key down

    /// <summary>
    /// Bubbling Return handler. It moves keyboard focus to the next element and swallows the key,
    /// and reports any exception through the shared exception message box.
    /// </summary>
    private void UserControl_KeyDown(object sender, KeyEventArgs e)
    {
    	try
    	{
            // Moving focus onto a search button raises that button's GotFocus handler, which runs
            // its search. So Return in a field whose next tab stop is the button performs the
            // search.
            if (e.Key == Key.Return)
            {
             TraversalRequest request = new TraversalRequest(FocusNavigationDirection.Next);
             // Uses the element that actually holds keyboard focus, not the event source. The null
             // check covers the case where focus sits on a non-UIElement.
             UIElement keyboardFocus = Keyboard.FocusedElement as UIElement;
                    if (keyboardFocus != null)
                    {
                        keyboardFocus.MoveFocus(request);
                    }
                    // Set even when no element had focus, so Return never reaches other handlers
                    // from here.
                    e.Handled = true;
            }
     }
    	catch(Exception ex){ ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), System.Reflection.MethodBase.GetCurrentMethod().Name, ex.Message.ToString()); }
    }

        #endregion

        #region OnLoad

        /// <summary>
        /// Binds the applicant grid to an unfiltered server-mode query. BtnGetData_Click calls it
        /// in general-search mode.
        /// </summary>
        private void RCHeaderSearchViewGetAll()
        {
                // The agent returns the query object; the "as" cast yields null if that object is
                // not a DataServiceQuery.
                DSQueryRationCard = AgentFIC.DSRCHeaderSearchViewGetAll() as DataServiceQuery;
                wcfIFBDSRationCard.DataServiceContext = DSClient;
                wcfIFBDSRationCard.Query = DSQueryRationCard;
                grdRationCardApplicant.ItemsSource = wcfIFBDSRationCard.Data;  

                // The grid now holds the server-mode source, so the applicant flag is on and the
                // member flag is off.
                blnDataService = true;
                blnDataServiceMember = false;
        }

        /// <summary>
        /// Same wiring as RCHeaderSearchViewGetAll, but the query is limited to the given business
        /// process id.
        /// </summary>
        private void RCHeaderSearchViewGetByBPId(int intBPId)
        {
                DSQueryRationCard = AgentFIC.DSRCHeaderSearchViewGetByBPId(intBPId) as DataServiceQuery;
                wcfIFBDSRationCard.DataServiceContext = DSClient;
                wcfIFBDSRationCard.Query = DSQueryRationCard;
                grdRationCardApplicant.ItemsSource = wcfIFBDSRationCard.Data;         
                blnDataService = true;
                blnDataServiceMember = false;

        }
        #endregion

        #region btnGetDataByDate_Click

        /// <summary>
        /// get data from fromdate and todate
        /// </summary>
        private void GetDataByFromDateToDate()
        {
            // Both pickers must have a value. If either is empty, only the prompt below is shown
            // and the grid keeps its current data.
            if (dtFrmDate.EditValue != null && dtToDt.EditValue != null)
            {
                int CheckDateRange;

                DateTime FromDt = DateTime.MinValue;
                // If the text cannot be parsed, TryParse leaves FromDt at DateTime.MinValue, so an
                // unparsable From date acts as the earliest possible date.
                DateTime.TryParse(Convert.ToString(dtFrmDate.EditValue), out FromDt);
                DateTime ToDt = DateTime.MinValue;
                DateTime.TryParse(Convert.ToString(dtToDt.EditValue), out ToDt);

                CheckDateRange = Convert.ToInt32((ToDt.Date - FromDt.Date).TotalDays);

                // Only the date parts are compared, so equal dates with different times pass. For
                // example, From one day after To clears the grid, shows the message and puts focus
                // back on the From picker.
                if (FromDt.Date > ToDt.Date)
                {
                    grdRationCardApplicant.ItemsSource = null;
                    commonStatic.MessageBoxInformation("ToDate should be Greater than FromDate.");
                    dtFrmDate.Focus();
                }
                else
                {
                    // General-search mode queries by the date range alone; otherwise BPId is
                    // passed along with the range.
                    if (BPId == CommonHardCodeFunctions.GetSearchRCBPId())
                    {
                        DSQueryRationCard = AgentFIC.DSRCHeaderSearchViewGetByFromDateToDateNew(FromDt, ToDt) as DataServiceQuery;
                    }
                    else
                    {
                        DSQueryRationCard = AgentFIC.DSRCHeaderSearchViewGetByBPIdFromDateToDate(BPId, FromDt, ToDt) as DataServiceQuery;
                    }
                    // Same three-step server-mode binding used by every query-based header search:
                    // context, query, then the grid's ItemsSource from the source's Data.
                    wcfIFBDSRationCard.DataServiceContext = DSClient;
                    wcfIFBDSRationCard.Query = DSQueryRationCard;
                    grdRationCardApplicant.ItemsSource = wcfIFBDSRationCard.Data;
                    blnDataService = true;
                    blnDataServiceMember = false;
                }

            }
            else 
            {
                commonStatic.MessageBoxInformation("Please enter FromDate and ToDate.");
            }
            
        }
        #endregion

        #region btnGetDataByHOFName_Click

        private void GetDataByHOFName()
        {
            // Blank or null name shows a prompt. Whitespace-only text passes this test and is sent
            // as the search value.
            if (txtHOFName.Text != string.Empty  && txtHOFName.Text != null)
            {
                // Clears the other criteria so the inputs show only the one the grid was searched
                // by.
                dtFrmDate.Text = dtToDt.Text = txtAckNo.Text = txtOldRCNo.Text = txtRCNo.Text = null;
                // General-search mode searches the name across records with no BPId; otherwise the
                // search is scoped to BPId.
                if (BPId == CommonHardCodeFunctions.GetSearchRCBPId())
                {
                    DSQueryRationCard = AgentFIC.DSRCHeaderSearchViewGetByHOFNameNew(txtHOFName.Text) as DataServiceQuery;
                 }
                else
                {
                    DSQueryRationCard = AgentFIC.DSRCHeaderSearchViewGetByBPIdHOFName(BPId, txtHOFName.Text) as DataServiceQuery;
                }
                wcfIFBDSRationCard.DataServiceContext = DSClient;
                wcfIFBDSRationCard.Query = DSQueryRationCard;
                grdRationCardApplicant.ItemsSource = wcfIFBDSRationCard.Data;

                blnDataService = true;
                blnDataServiceMember = false;
            }
            else 
            {
                commonStatic.MessageBoxInformation("Please enter HOF Name. ");
            }
        }

        /// <summary>
        /// clear Applicant grid
        /// </summary>
        private void ClearHOFDetail()
        {
            // Resets the applicant grid and every head-of-family criterion field. It does not
            // touch the member grid or the member name.
            grdRationCardApplicant.ItemsSource = null;
            dtFrmDate.Text = null;
            dtToDt.Text = null;
            txtAckNo.Text = null;
            txtOldRCNo.Text = null;
            txtRCNo.Text = null;
            txtHOFName.Text = null;
        }

        #endregion

        #region btnGetDataByAckNo_Click

        /// <summary>
        /// Looks up headers by acknowledgement number through a direct agent call and binds the
        /// returned list. A wait window is shown during the call and closed on every path.
        /// </summary>
        private void GetDataByAckNo()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtAckNo.Text))
                {
                    // Rejects more than 8 characters before converting to int. For example,
                    // "12345678" goes on to the lookup, while "123456789" shows "Acknowledgement
                    // No. is Wrong." with no service call.
                    if (txtAckNo.Text.Length <= 8)
                    {
                        // Clears every other criterion before searching, so the form reflects only
                        // the acknowledgement number.
                        dtFrmDate.Text = dtToDt.Text = txtRCNo.Text = txtOldRCNo.Text = txtHOFName.Text = null;
                        // Once opened here, the wait window is closed by the branches below. On
                        // any leftover path, the finally block closes it if objWaitForm is still
                        // set.
                        WaitClass.showPleaseWait(WaitClass.waitwindowopenFlag.NoneSplash);
                        RC.returndbmlRCHeaderOnlySearchBPView objreturndbmlRCHeaderOnlySearchBPView = null;
                        RC.returndbmlRCHeaderSearchView objresultreturndbmlRCHeaderView = null;
                        // General-search mode looks up by office and acknowledgement id. Other
                        // BPIds use a lookup that also takes BPId and returns a different result
                        // type.
                        if (BPId == CommonHardCodeFunctions.GetSearchRCBPId())
                        {
                            // EditValue is converted, not Text. A value that cannot be converted
                            // to an int throws, which the catch block turns into a message box
                            // after closing the wait window.
                            objreturndbmlRCHeaderOnlySearchBPView = AgentFIC.RCHeaderSearchViewGetByOfficeIdAcknowledgementId(Convert.ToInt32(txtAckNo.EditValue), SecurityInfoClient.OfficeId);
                            // Treats StatusId 1 as success. Any other status shows the service's
                            // Status text as an error and leaves the grid unchanged.
                            if (objreturndbmlRCHeaderOnlySearchBPView != null && (objreturndbmlRCHeaderOnlySearchBPView.objdbmlStatus.StatusId == 1))
                            {
                                // A successful call can still return zero rows, which clears the
                                // grid and reports that no record was found.
                                if (objreturndbmlRCHeaderOnlySearchBPView.objdbmlRCHeaderView.Count > 0)
                                {
                                    blnDataService = false;
                                    blnDataServiceMember = false;
                                    // Binds the returned list directly, so both data-service flags
                                    // are off. The wait window here is left for the finally block
                                    // to close.
                                    grdRationCardApplicant.ItemsSource = objreturndbmlRCHeaderOnlySearchBPView.objdbmlRCHeaderView;
                                }
                                else
                                {
                                    // Closed before the message box so the wait window is not left
                                    // over the modal message.
                                    WaitClass.closePleaseWait();
                                    grdRationCardApplicant.ItemsSource = null;
                                    commonStatic.MessageBoxInformation("Records not found for this " + txtAckNo.Text + " Acknowledgement No.");
                                }
                            }
                            else
                            {
                                WaitClass.closePleaseWait();
                                commonStatic.MessageBoxError(objreturndbmlRCHeaderOnlySearchBPView.objdbmlStatus.Status);
                            }
                        }
                        else
                        {
                            // BPId-scoped lookup. Its result is handled the same way as the
                            // general-search branch above.
                            objresultreturndbmlRCHeaderView = AgentFIC.RCHeaderSearchViewGetByBPIdAcknowledgementIdOfficeId(BPId, Convert.ToInt32(txtAckNo.EditValue), SecurityInfoClient.OfficeId);
                            if (objresultreturndbmlRCHeaderView != null && (objresultreturndbmlRCHeaderView.objdbmlStatus.StatusId == 1))
                            {
                                if (objresultreturndbmlRCHeaderView.objdbmlRCHeaderView.Count > 0)
                                {
                                    blnDataService = false;
                                    blnDataServiceMember = false;
                                    grdRationCardApplicant.ItemsSource = objresultreturndbmlRCHeaderView.objdbmlRCHeaderView;
                                }
                                else
                                {
                                    WaitClass.closePleaseWait();
                                    grdRationCardApplicant.ItemsSource = null;
                                    commonStatic.MessageBoxInformation("Records not found for this " + txtAckNo.Text + " Acknowledgement No.");
                                }
                            }
                            else
                            {
                                WaitClass.closePleaseWait();
                                commonStatic.MessageBoxError(objresultreturndbmlRCHeaderView.objdbmlStatus.Status);
                            }
                        }
                    }
                    else
                    {
                        commonStatic.MessageBoxInformation("Acknowledgement No. is Wrong.");
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Please enter Acknowledgement No.");
                }
            }
            catch (Exception ex)
            {
                // Closes the wait window before the exception message box so the window does not
                // sit over the error.
                WaitClass.closePleaseWait();
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Guards against a second close when a branch has already closed the window and
                // objWaitForm was cleared.
                if (WaitClass.objWaitForm != null)
                {
                    WaitClass.closePleaseWait();
                }
            }
        }

        #endregion

        #region btnGetDataByRCNo_Click

        /// <summary>
        /// Same flow as GetDataByAckNo, keyed on the ration card number text, with no length check
        /// and no numeric conversion.
        /// </summary>
        private void GetDataByRCNo()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtRCNo.Text))
                {
                    // Clears every other criterion so only the ration card number remains.
                    dtFrmDate.Text = dtToDt.Text = txtAckNo.Text = txtOldRCNo.Text = txtHOFName.Text = null;
                    WaitClass.showPleaseWait(WaitClass.waitwindowopenFlag.NoneSplash);
                    RC.returndbmlRCHeaderOnlySearchBPView objreturndbmlRCHeaderOnlySearchBPView = null;
                    RC.returndbmlRCHeaderSearchView objresultreturndbmlRCHeaderView = null;
                    if (BPId == CommonHardCodeFunctions.GetSearchRCBPId())
                    {
                        // Passes the raw text as the manual ration card number along with the
                        // current office id.
                        objreturndbmlRCHeaderOnlySearchBPView = AgentFIC.RCHeaderSearchViewGetByOfficeIdManualRCNo(txtRCNo.Text,SecurityInfoClient.OfficeId);
                        if (objreturndbmlRCHeaderOnlySearchBPView != null && (objreturndbmlRCHeaderOnlySearchBPView.objdbmlStatus.StatusId == 1))
                        {
                            if (objreturndbmlRCHeaderOnlySearchBPView.objdbmlRCHeaderView.Count > 0)
                            {
                                blnDataService = false;
                                blnDataServiceMember = false;
                                grdRationCardApplicant.ItemsSource = objreturndbmlRCHeaderOnlySearchBPView.objdbmlRCHeaderView;
                                // Unlike the acknowledgement search, the wait window is closed
                                // right after binding. The finally block only closes it again if
                                // objWaitForm is still set.
                                WaitClass.closePleaseWait();
                            }
                            else
                            {
                                WaitClass.closePleaseWait();
                                grdRationCardApplicant.ItemsSource = null;
                                commonStatic.MessageBoxInformation("Records not found for this " + txtRCNo.Text + " RationCard No.");
                            }
                        }
                        else
                        {
                            WaitClass.closePleaseWait();
                            commonStatic.MessageBoxError(objreturndbmlRCHeaderOnlySearchBPView.objdbmlStatus.Status);
                        }
                    }
                    else
                    {
                        objresultreturndbmlRCHeaderView = AgentFIC.RCHeaderSearchViewGetByBPIdManualRCNoOfficeId(BPId, txtRCNo.Text, SecurityInfoClient.OfficeId);
                        if (objresultreturndbmlRCHeaderView != null && (objresultreturndbmlRCHeaderView.objdbmlStatus.StatusId == 1))
                        {
                            if (objresultreturndbmlRCHeaderView.objdbmlRCHeaderView.Count > 0)
                            {
                                blnDataService = false;
                                blnDataServiceMember = false;
                                grdRationCardApplicant.ItemsSource = objresultreturndbmlRCHeaderView.objdbmlRCHeaderView;
                                WaitClass.closePleaseWait();
                            }
                            else
                            {
                                WaitClass.closePleaseWait();
                                grdRationCardApplicant.ItemsSource = null;
                                commonStatic.MessageBoxInformation("Records not found for this " + txtRCNo.Text + " RationCard No.");
                            }
                        }
                        else
                        {
                            WaitClass.closePleaseWait();
                            commonStatic.MessageBoxError(objresultreturndbmlRCHeaderView.objdbmlStatus.Status);
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Please enter RationCard No.");
                }
            }
            catch (Exception ex)
            {
                WaitClass.closePleaseWait();
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                // Extra close only when the window still exists, covering paths where no branch
                // closed it.
                if (WaitClass.objWaitForm != null)
                    WaitClass.closePleaseWait();
            }
        }

        #endregion

        #region btnGetDataByOldRCNo_Click

        /// <summary>
        /// Same flow as GetDataByRCNo, keyed on the old ration card number field.
        /// </summary>
        private void GetDataByOldRCNo()
        {
            try
            {
                if (!string.IsNullOrEmpty(txtOldRCNo.Text))
                {
                    // Clears every other criterion so only the old ration card number remains.
                    dtFrmDate.Text = dtToDt.Text = txtAckNo.Text = txtRCNo.Text = txtHOFName.Text = null;
                    WaitClass.showPleaseWait(WaitClass.waitwindowopenFlag.NoneSplash);
                    RC.returndbmlRCHeaderOnlySearchBPView objreturndbmlRCHeaderOnlySearchBPView = null;
                    RC.returndbmlRCHeaderSearchView objresultreturndbmlRCHeaderView = null;
                    if (BPId == CommonHardCodeFunctions.GetSearchRCBPId())
                    {
                        // General-search mode searches by office and old number; the other branch
                        // also passes BPId.
                        objreturndbmlRCHeaderOnlySearchBPView = AgentFIC.RCHeaderSearchViewGetByOfficeIdOldRCNo(txtOldRCNo.Text, SecurityInfoClient.OfficeId);
                        if (objreturndbmlRCHeaderOnlySearchBPView != null && (objreturndbmlRCHeaderOnlySearchBPView.objdbmlStatus.StatusId == 1))
                        {
                            if (objreturndbmlRCHeaderOnlySearchBPView.objdbmlRCHeaderView.Count > 0)
                            {
                                blnDataService = false;
                                blnDataServiceMember = false;
                                grdRationCardApplicant.ItemsSource = objreturndbmlRCHeaderOnlySearchBPView.objdbmlRCHeaderView;
                                WaitClass.closePleaseWait();
                            }
                            else
                            {
                                WaitClass.closePleaseWait();
                                grdRationCardApplicant.ItemsSource = null;
                                commonStatic.MessageBoxInformation("Records not found for this " + txtOldRCNo.Text + " Old RationCard No.");
                            }
                        }
                        else
                        {
                            WaitClass.closePleaseWait();
                            commonStatic.MessageBoxError(objreturndbmlRCHeaderOnlySearchBPView.objdbmlStatus.Status);
                        }
                    }
                    else
                    {
                        // BPId-scoped lookup by old number and office, handled the same way as the
                        // branch above.
                        objresultreturndbmlRCHeaderView = AgentFIC.RCHeaderSearchViewGetByBPIdOldRCNoOfficeId(BPId, txtOldRCNo.Text, SecurityInfoClient.OfficeId);
                        if (objresultreturndbmlRCHeaderView != null && (objresultreturndbmlRCHeaderView.objdbmlStatus.StatusId == 1))
                        {
                            if (objresultreturndbmlRCHeaderView.objdbmlRCHeaderView.Count > 0)
                            {
                                blnDataService = false;
                                blnDataServiceMember = false;
                                grdRationCardApplicant.ItemsSource = objresultreturndbmlRCHeaderView.objdbmlRCHeaderView;
                                WaitClass.closePleaseWait();
                            }
                            else
                            {
                                WaitClass.closePleaseWait();
                                grdRationCardApplicant.ItemsSource = null;
                                commonStatic.MessageBoxInformation("Records not found for this " + txtOldRCNo.Text + " Old RationCard No.");
                            }
                        }
                        else
                        {
                            WaitClass.closePleaseWait();
                            commonStatic.MessageBoxError(objresultreturndbmlRCHeaderView.objdbmlStatus.Status);
                        }
                    }
                }
                else
                {
                    commonStatic.MessageBoxInformation("Please enter Old Rationcard No.");
                }
            }
            catch (Exception ex)
            {
                WaitClass.closePleaseWait();
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
            finally
            {
                if (WaitClass.objWaitForm != null)
                    WaitClass.closePleaseWait();
            }
        }

        #endregion

        #region Memeber Function

        /// <summary>
        /// clear Member Grid
        /// </summary>
        private void ClearMemberDetail()
        {
            // Clears only the member side; ClearHOFDetail handles the applicant side.
            grdMemberDetails.ItemsSource = null;
            txtMemberName.Text = null;
        }

        #endregion

        #region Button Click

        #region btnClick

        /// <summary>
        /// Button Click Event For Date
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
    private void btnGetDataByDate_Click(object sender, RoutedEventArgs e)
    {
        GetDataByFromDateToDate();
    }
    
    /// <summary>
    /// Button Click Event For ACKNO
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByAckNo_Click(object sender, RoutedEventArgs e)
    {
        GetDataByAckNo();
    }

    /// <summary>
    /// Button Click Event For RCNO
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByRCNo_Click(object sender, RoutedEventArgs e)
    {
        GetDataByRCNo();
    }

    /// <summary>
    /// Button Click Event For OLD RCNO
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByOldRCNo_Click(object sender, RoutedEventArgs e)
    {
        GetDataByOldRCNo();
    }

    /// <summary>
    /// Button Click Event For HOF NAME
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByHOFName_Click(object sender, RoutedEventArgs e)
    {
        GetDataByHOFName();
    }

    /// <summary>
    /// Button Click event For Member Name
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByMemberName_Click(object sender, RoutedEventArgs e)
    {
        GetDataByMemberName();
    }

    /// <summary>
    /// Button close
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnClose_Click(object sender, RoutedEventArgs e)
    {
        // Releases the wait in ShowHandlerDialog and re-enables the parent's children.
        HideHandlerDialog();
    }

    /// <summary>
    /// Button GetDataEvent
    /// This event is for Get All Grid Data For RC Header
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void BtnGetData_Click(object sender, RoutedEventArgs e)
    {
        try
        {
            // Both branches clear all results and criteria first, so the grid shows the full list
            // and no stale filter text stays in the fields.
            if (BPId == CommonHardCodeFunctions.GetSearchRCBPId())
            {
                ClearMemberDetail();
                ClearHOFDetail();
                // Server-mode binding with no filter, used only in general-search mode.
                RCHeaderSearchViewGetAll();
            }
            else
            {
                ClearMemberDetail();
                ClearHOFDetail();
                // Server-mode binding limited to BPId.
                RCHeaderSearchViewGetByBPId(BPId);
            }
        }
        catch (Exception ex)
        {
            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
        }
    }

    #endregion

        #region got foucus
        
    /// <summary>
    /// Button GotFocus Event For Date
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByDate_GotFocus(object sender, RoutedEventArgs e)
    {
        // Each GotFocus handler runs the same search as its Click handler, so moving focus onto a
        // button by Tab or Return searches without a click.
        GetDataByFromDateToDate();
    }

    /// <summary>
    /// Button GotFocus Event For ACKNO
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByAckNo_GotFocus(object sender, RoutedEventArgs e)
    {
        GetDataByAckNo();
    }

    /// <summary>
    /// Button GotFocus Event For RCNO
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByRCNo_GotFocus(object sender, RoutedEventArgs e)
    {
        GetDataByRCNo();
    }

    /// <summary>
    /// Button GotFocus Event For OLD RCNO
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByOldRCNo_GotFocus(object sender, RoutedEventArgs e)
    {
        GetDataByOldRCNo();
    }

    /// <summary>
    /// Button GotFocus Event For HOF NAME
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByHOFName_GotFocus(object sender, RoutedEventArgs e)
    {
        GetDataByHOFName();
    }

    /// <summary>
    /// Button GotFocus event For Member Name
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void btnGetDataByMemberName_GotFocus(object sender, RoutedEventArgs e)
    {
        GetDataByMemberName();
    }

        #endregion

        #region RadioButtonCheckEvent

    /// <summary>
    /// Check Radio Button Member
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void rbtnMem_Checked(object sender, RoutedEventArgs e)
    {
        // Checked fires only on the newly checked radio, so each radio's handler rebuilds the
        // whole layout.
        ControlVisibility();
    }

    private void rbtnHoF_Checked(object sender, RoutedEventArgs e)
    {
        ControlVisibility();
    }

    /// <summary>
    /// Switches between the head-of-family layout and the member layout, and clears both grids and
    /// all inputs so results from the other mode never stay visible.
    /// </summary>
    private void ControlVisibility()
    {
        // Compared with true because IsChecked is a nullable bool. If neither radio is checked,
        // nothing changes.
        if (rbtnHoF.IsChecked == true)
        {
            this.spMember.Visibility = Visibility.Collapsed;
            this.spGetAllFromTodt.Visibility = Visibility.Visible;
            this.spRow2.Visibility = Visibility.Visible;
            this.grdRationCardApplicant.Visibility = Visibility.Visible;
            this.grdMemberDetails.Visibility = Visibility.Collapsed;
            ClearMemberDetail();
            ClearHOFDetail();
        }
        else if (rbtnMem.IsChecked == true)
        {
            // Member mode shows the member search panel and grid, and hides the date and number
            // search rows and the applicant grid.
            this.spMember.Visibility = Visibility.Visible;
            this.spGetAllFromTodt.Visibility = Visibility.Collapsed;
            this.spRow2.Visibility = Visibility.Collapsed;
            this.grdRationCardApplicant.Visibility = Visibility.Collapsed;
            this.grdMemberDetails.Visibility = Visibility.Visible;
            ClearMemberDetail();
            ClearHOFDetail();
        }
    }

    #endregion

        #region GetDataByMemberName

    /// <summary>
    /// Server-mode search of members by name. Unlike the header searches, it ignores BPId.
    /// </summary>
    private void GetDataByMemberName()
    {
        // Blank or null name shows a prompt. Whitespace-only text is sent as the search value.
        if (txtMemberName.Text != string.Empty && txtMemberName.Text != null)
        {
            DSQueryMember = AgentFIC.DSRCMemberSearchViewGetbyMemberName(txtMemberName.Text) as DataServiceQuery;
            wcfIFBDSmember.DataServiceContext = DSClient;
            wcfIFBDSmember.Query = DSQueryMember;
            grdMemberDetails.ItemsSource = wcfIFBDSmember.Data;

            // Marks the member grid as the live server-mode source and the applicant source as
            // inactive.
            blnDataService = false;
            blnDataServiceMember = true;
        }
        else 
        {
            commonStatic.MessageBoxInformation("Please enter Member Name. ");
        }
    }

    #endregion

        #endregion
        #region GetDataByFromDateToDateOnLoad

        /// <summary>
        /// OnLoad LatestDate Data
        /// </summary>
        private void GetDataByFromDateToDateOnLoad()
        {
            // Sets the busy indicator and fills both pickers: From is the current time minus 10
            // days, with time of day kept, and To is today at midnight.
            busyIndicator.IsBusy = true;
            // Stored as text and parsed back below. Both steps use the current culture, so the
            // values round-trip to whole seconds.
            dtFrmDate.EditValue = Convert.ToString(System.DateTime.Now.AddDays(-10));
            dtToDt.EditValue = Convert.ToString(System.DateTime.Now.Date);

            if (dtFrmDate.EditValue != null && dtToDt.EditValue != null)
            {
                DateTime FromDt = DateTime.MinValue;
                DateTime.TryParse(Convert.ToString(dtFrmDate.EditValue), out FromDt);
                DateTime ToDt = DateTime.MinValue;
                DateTime.TryParse(Convert.ToString(dtToDt.EditValue), out ToDt);

                // Always calls the BPId-scoped range lookup, with no general-search branch, and
                // binds the returned list rather than a server-mode query.
                RC.returndbmlRCHeaderSearchView objresultreturndbmlRCHeaderView = AgentFIC.RCHeaderSearchViewGetByBPIdFromDtToDt(BPId, FromDt, ToDt);
                if (objresultreturndbmlRCHeaderView != null && (objresultreturndbmlRCHeaderView.objdbmlStatus.StatusId == 1))
                {
                    if (objresultreturndbmlRCHeaderView.objdbmlRCHeaderView.Count > 0)
                    {
                        // A direct list is bound, so both data-service flags are off.
                        blnDataService = false;
                        blnDataServiceMember = false;
                        grdRationCardApplicant.ItemsSource = objresultreturndbmlRCHeaderView.objdbmlRCHeaderView;
                        busyIndicator.IsBusy = false;
                        // Writes the parsed DateTime values back into the pickers in place of the
                        // strings set above. The empty-result branch does the same.
                        dtToDt.EditValue = ToDt;
                        dtFrmDate.EditValue = FromDt;
                    }
                    else
                    {
                        busyIndicator.IsBusy = false;
                        grdRationCardApplicant.ItemsSource = null;
                        dtToDt.EditValue = ToDt;
                        dtFrmDate.EditValue = FromDt;
                    }
                }
                else
                {
                    // Clears the busy indicator before any error message so it does not stay on
                    // after a failed call.
                    busyIndicator.IsBusy = false;
                    // This branch also runs when the service returns null; no message is shown then.
                    if (objresultreturndbmlRCHeaderView != null)
                        commonStatic.MessageBoxError(objresultreturndbmlRCHeaderView.objdbmlStatus.Status);
                }
            }
        }


        #endregion
    }
}
