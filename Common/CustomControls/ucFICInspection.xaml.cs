/*
 * Shows one application's inspection for editing, picks its inspector, sends an SMS to the head of
 * family and lists the workflow activities. LoadInspectionData fetches the inspection and
 * activities through the FIC agent, stamps the application keys on the row and assigns it through
 * objdbmlInspectionView, which moves the change tracking to that row and clears blnIsChanged.
 * Edits to the row set blnIsChanged, and CheckSubmitValidation checks the required fields and
 * saves through SaveInspection when the row is new or changed. The inspector list is fetched once
 * it loads successfully, and blnIsSelecting keeps selections made in code from writing back to
 * _intInspectby.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// The inspection of an application: the inspector assigned to it (intInspectby, chosen while
    /// EnabledControlInspectBy is true), the inspection itself (objdbmlInspectionView: inspected by,
    /// date, remarks, edited and saved while IsEnabledEdit is true), an SMS to the head of family
    /// (while IsEnabledSMSEdit is true) and the application's workflow activities.
    /// </summary>
    public partial class ucFICInspection : UserControl
    {
        private FICWCFagent AgentFIC = new FICWCFagent();
        private MasterWCFagent AgentMaster = new MasterWCFagent();
        /// <summary>
        /// Cache of the office's inspectors; stays null until a fetch succeeds, so a failed fetch
        /// is tried again on the next call.
        /// </summary>
        private ObservableCollection<dbmlInspector> lstInspector;
        private dbmlInspectionView _objdbmlInspectionView;
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        private int? _intInspectby;
        private string _HOFNameEng, _HOFNameHin, _HOFMobileNo;
        private bool _EnabledControlInspectBy, _IsEnabledEdit, _IsEnabledSMSEdit;
        /// <summary>
        /// Set by any PropertyChanged of the shown row and cleared when a row is assigned or saved;
        /// CheckSubmitValidation saves only when it is set or the row has no InspectionId yet.
        /// </summary>
        private bool blnIsChanged;
        /// <summary>
        /// True while code sets the combo's items or selection, so cmbInspectBy_SelectionChanged
        /// ignores those changes.
        /// </summary>
        private bool blnIsSelecting;

        public ucFICInspection()
        {
            InitializeComponent();
            // Gives the panel a row to bind to before LoadInspectionData runs; SaveInspection
            // still refuses it while its DocId is not positive.
            objdbmlInspectionView = new dbmlInspectionView();
        }

        /// <summary>The inspection shown; assigning a new row clears it.</summary>
        public dbmlInspectionView objdbmlInspectionView
        {
            get { return _objdbmlInspectionView; }
            set
            {
                // Unhooks the previous row so edits to a row no longer shown do not mark the new
                // one as changed.
                if (_objdbmlInspectionView != null)
                {
                    _objdbmlInspectionView.PropertyChanged -= objdbmlInspectionView_PropertyChanged;
                }
                _objdbmlInspectionView = value;
                if (_objdbmlInspectionView != null)
                {
                    _objdbmlInspectionView.PropertyChanged += objdbmlInspectionView_PropertyChanged;
                }
                pnlInspection.DataContext = value;
                // A freshly assigned row counts as unchanged, so loading or saving never leaves a
                // pending save behind.
                blnIsChanged = false;
            }
        }

        /// <summary>The workflow activities of the application.</summary>
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set
            {
                _objdbmlWorkFlowActivityView = value;
                grdWorkFlowActivity.ItemsSource = value;
            }
        }

        /// <summary>The inspector assigned to the application (the header's InspectById).</summary>
        public int? intInspectby
        {
            get { return _intInspectby; }
            set
            {
                _intInspectby = value;
                // The list is needed so the combo can show the chosen inspector; a null value only
                // clears the selection.
                if (value != null)
                {
                    LoadInspectors();
                }
                // Needed even when LoadInspectors returns early from its cache, since only a first
                // load selects the value itself.
                ShowInspectBy();
            }
        }

        public bool EnabledControlInspectBy
        {
            get { return _EnabledControlInspectBy; }
            set
            {
                if (!Dispatcher.CheckAccess())
                {
                    // Invoke runs the setter again on the UI thread and waits for it, so the flag
                    // is set when this returns.
                    Dispatcher.Invoke(new Action(() => EnabledControlInspectBy = value));
                    return;
                }
                _EnabledControlInspectBy = value;
                // Enabling the choice loads the inspectors so the combo has items to pick from.
                if (value)
                {
                    LoadInspectors();
                }
                cmbInspectBy.IsEnabled = value;
            }
        }

        /// <summary>The inspection can be edited and saved only while this is true.</summary>
        public bool IsEnabledEdit
        {
            get { return _IsEnabledEdit; }
            set
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() => IsEnabledEdit = value));
                    return;
                }
                _IsEnabledEdit = value;
                pnlInspection.IsEnabled = value;
                // Keeps the save button in step with whether the inspection can be edited.
                SetGridButtonVisibility();
            }
        }

        /// <summary>The SMS to the head of family can be edited and sent only while this is true.</summary>
        public bool IsEnabledSMSEdit
        {
            get { return _IsEnabledSMSEdit; }
            set
            {
                if (!Dispatcher.CheckAccess())
                {
                    Dispatcher.Invoke(new Action(() => IsEnabledSMSEdit = value));
                    return;
                }
                _IsEnabledSMSEdit = value;
                pnlSMS.IsEnabled = value;
                // Keeps the send button in step with whether the SMS can be edited.
                SetGridButtonVisibility();
            }
        }

        public string HOFNameEng
        {
            get { return _HOFNameEng; }
            // HOFNameEng goes into the SMS text built by LoadInspectionData, so set it (and
            // strSMSTitle) before loading.
            set { _HOFNameEng = value; txtHOFNameEng.Text = value; }
        }

        public string HOFNameHin
        {
            get { return _HOFNameHin; }
            set { _HOFNameHin = value; txtHOFNameHin.Text = value; }
        }

        public string HOFMobileNo
        {
            get { return _HOFMobileNo; }
            set { _HOFMobileNo = value; txtHOFMobileNo.Text = value; }
        }

        /// <summary>The business process's title used in the SMS.</summary>
        public string strSMSTitle { get; set; }

        /// <summary>
        /// Loads the inspection and the workflow activities of the application: the ration card
        /// intDocId, of the business process intBPId, with the acknowledgement intAcknowledgementId.
        /// </summary>
        public void LoadInspectionData(int intDocId, int intBPId, int intAcknowledgementId)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => LoadInspectionData(intDocId, intBPId, intAcknowledgementId)));
                return;
            }
            try
            {
                // Loaded first so the combo has items before anything selects an inspector.
                LoadInspectors();
                returndbmlInspectionView objreturndbmlInspectionView = AgentFIC.InspectionViewGetByRCIdBPIdAckId(intDocId, intBPId, intAcknowledgementId);
                // A non-success status is only shown; the load goes on with whatever rows came
                // back, possibly none.
                if (objreturndbmlInspectionView != null && objreturndbmlInspectionView.objdbmlStatus != null
                    && objreturndbmlInspectionView.objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
                {
                    commonStatic.MessageBoxError(objreturndbmlInspectionView.objdbmlStatus.Status);
                }
                dbmlInspectionView row = null;
                if (objreturndbmlInspectionView != null && objreturndbmlInspectionView.objdbmlInspectionView != null)
                {
                    row = objreturndbmlInspectionView.objdbmlInspectionView.FirstOrDefault();
                }
                // Without a saved inspection a blank row is shown, so a new inspection can be
                // entered and saved.
                if (row == null)
                {
                    row = new dbmlInspectionView();
                }
                // The keys always come from the arguments, so a save targets this application;
                // they are set before the row is assigned, while no handler is attached, so they
                // do not mark it changed.
                row.DocId = intDocId;
                row.BPId = intBPId;
                row.AcknowledgementId = intAcknowledgementId;
                objdbmlInspectionView = row;
                objdbmlWorkFlowActivityView = objreturndbmlInspectionView == null || objreturndbmlInspectionView.objdbmlWorkFlowActivityView == null
                    ? new ObservableCollection<dbmlWorkFlowActivityView>() : objreturndbmlInspectionView.objdbmlWorkFlowActivityView;
                // With HOFNameEng "X" and strSMSTitle "Y" the text is " Dear, X your application
                // for Y is under inspection."; a null name or title concatenates as empty.
                txtSMS.Text = " Dear, " + HOFNameEng + " your application for " + strSMSTitle + " is under inspection.";
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// True when the inspection has who inspected it and remarks (else says what is missing),
        /// and it is saved: unsaved changes are saved here.
        /// </summary>
        public bool CheckSubmitValidation()
        {
            string strValidation = string.Empty;
            dbmlInspectionView row = objdbmlInspectionView;
            // A null row fails both checks, so the method returns before the row is dereferenced
            // below.
            if (row == null || string.IsNullOrWhiteSpace(row.InspectedBy))
            {
                strValidation += "Inspection -> Inspected By Required \n";
            }
            if (row == null || string.IsNullOrWhiteSpace(row.Remarks))
            {
                strValidation += "Inspection -> Remarks Required \n";
            }
            // Both messages collect in one box; with neither field filled the user sees two lines
            // and gets false.
            if (strValidation != string.Empty)
            {
                commonStatic.MessageBoxInformation(strValidation);
                return false;
            }
            // InspectionId 0 means the row was never saved; a saved, unchanged row passes without
            // a call to the service.
            if (row.InspectionId == 0 || blnIsChanged)
            {
                return SaveInspection();
            }
            return true;
        }

        /// <summary>Shows the save and send buttons only where editing is allowed.</summary>
        public void SetGridButtonVisibility()
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(SetGridButtonVisibility));
                return;
            }
            btnSave.Visibility = IsEnabledEdit ? Visibility.Visible : Visibility.Collapsed;
            btnSendSMS.Visibility = IsEnabledSMSEdit ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Puts the keyboard focus on the first field that can be edited.</summary>
        public void Focused()
        {
            // Deferred at Input priority so the focus is set after work queued at higher priority,
            // such as layout of controls just enabled.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                if (cmbInspectBy.IsEnabled)
                {
                    cmbInspectBy.Focus();
                }
                else if (pnlInspection.IsEnabled)
                {
                    txtInspectedBy.Focus();
                }
            }));
        }

        private bool SaveInspection()
        {
            try
            {
                // Rejects the placeholder row from the constructor, whose application keys were
                // never set.
                if (objdbmlInspectionView.DocId <= 0)
                {
                    commonStatic.MessageBoxInformation("Inspection -> Load the application before saving its inspection.");
                    return false;
                }
                returndbmlInspectionView objreturndbmlInspectionView = AgentFIC.InspectionSave(objdbmlInspectionView);
                // A missing result or status is treated as a failure, just like a non-success
                // status.
                if (objreturndbmlInspectionView == null || objreturndbmlInspectionView.objdbmlStatus == null
                    || objreturndbmlInspectionView.objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
                {
                    commonStatic.MessageBoxError(objreturndbmlInspectionView == null || objreturndbmlInspectionView.objdbmlStatus == null
                        ? "The inspection was not saved." : objreturndbmlInspectionView.objdbmlStatus.Status);
                    return false;
                }
                // The server's row replaces the shown one, so a new inspection's InspectionId is
                // kept and the next CheckSubmitValidation does not save it again.
                dbmlInspectionView row = objreturndbmlInspectionView.objdbmlInspectionView == null ? null : objreturndbmlInspectionView.objdbmlInspectionView.FirstOrDefault();
                if (row != null)
                {
                    objdbmlInspectionView = row;
                }
                // Cleared here too, because when no row comes back the setter that would clear it
                // is not run.
                blnIsChanged = false;
                return true;
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
                return false;
            }
        }

        private void LoadInspectors()
        {
            if (lstInspector != null)
            {
                return;
            }
            try
            {
                // Inspectors of the signed-in user's office; a null answer becomes an empty list
                // so the cache is filled.
                lstInspector = AgentFIC.InspectorGetByOfficeId(SecurityInfoClient.OfficeId) ?? new ObservableCollection<dbmlInspector>();
                blnIsSelecting = true;
                cmbInspectBy.ItemsSource = lstInspector;
                blnIsSelecting = false;
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
            // Runs even after a failed fetch so the combo shows the current intInspectby as well
            // as it can.
            ShowInspectBy();
        }

        private void ShowInspectBy()
        {
            blnIsSelecting = true;
            // If the id is not among the items the selection becomes null; the guard keeps that
            // from wiping _intInspectby.
            cmbInspectBy.SelectedValue = intInspectby;
            blnIsSelecting = false;
        }

        private void cmbInspectBy_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!blnIsSelecting)
            {
                // A user's choice writes the field, not the property, so picking an inspector does
                // not reload or reselect.
                _intInspectby = cmbInspectBy.SelectedValue as int?;
            }
        }

        private void objdbmlInspectionView_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            blnIsChanged = true;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // IsEnabledEdit is checked again because the button can be clicked only as the flag
            // changes; the message appears only after validation and any save succeed.
            if (IsEnabledEdit && CheckSubmitValidation())
            {
                commonStatic.MessageBoxInformation("The inspection is saved.");
            }
        }

        private void btnSendSMS_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsEnabledSMSEdit)
                {
                    return;
                }
                decimal decMobileNo;
                // The trimmed text must be 10 characters and parse as a number; a number with an
                // inner space fails the length check, and the parsed value is what is logged as
                // MobileNo.
                if (HOFMobileNo == null || HOFMobileNo.Trim().Length != 10 || !decimal.TryParse(HOFMobileNo.Trim(), out decMobileNo))
                {
                    commonStatic.MessageBoxInformation("The head of family has no 10 digit mobile number.");
                    return;
                }
                if (string.IsNullOrWhiteSpace(txtSMS.Text))
                {
                    commonStatic.MessageBoxInformation("Enter the SMS text.");
                    return;
                }
                // One server date is used for both send and out times, so they match and do not
                // depend on the client clock.
                DateTime dtServer = AgentMaster.GetServerDate();
                dbmlSMSLog objdbmlSMSLog = new dbmlSMSLog();
                objdbmlSMSLog.BPId = objdbmlInspectionView.BPId;
                objdbmlSMSLog.DocId = objdbmlInspectionView.DocId;
                // The detail id is given the same value as DocId.
                objdbmlSMSLog.DocDetailId = objdbmlInspectionView.DocId;
                objdbmlSMSLog.MobileNo = decMobileNo;
                objdbmlSMSLog.SMSMSG = txtSMS.Text.Trim();
                objdbmlSMSLog.OutSend = "Out";
                objdbmlSMSLog.Flag = "SMS";
                objdbmlSMSLog.SendDateTime = dtServer;
                objdbmlSMSLog.OutDateTime = dtServer;

                // The log entry travels in a returndbmlSMS with an empty SMS list and a single log
                // row.
                returndbmlSMS objreturndbmlSMS = new returndbmlSMS();
                objreturndbmlSMS.objdbmlSMS = new ObservableCollection<dbmlSMS>();
                objreturndbmlSMS.objdbmlSMSLog = new ObservableCollection<dbmlSMSLog> { objdbmlSMSLog };
                dbmlStatus objdbmlStatus = AgentMaster.SMSLogInsert(objreturndbmlSMS);
                // A null status counts as not sent.
                if (objdbmlStatus == null || objdbmlStatus.StatusId != (int)clsEmumenator.enumStatusId.SUCCESS)
                {
                    commonStatic.MessageBoxError(objdbmlStatus == null ? "The SMS was not sent." : objdbmlStatus.Status);
                    return;
                }
                commonStatic.MessageBoxInformation("The SMS is sent.");
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void ShowException(string strMethodName, Exception ex)
        {
            // Reports with this assembly's name, the runtime type name of this control and the
            // method name given by the caller.
            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, GetType().Name, strMethodName, ex.Message);
        }
    }
}
