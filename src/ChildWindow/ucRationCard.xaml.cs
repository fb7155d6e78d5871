/*
 * Runs the ration card tab: the card's fields are bound to rowRationCardView, the lookup lists and
 * the office's FPS shops are read on background workers by LoadData, and the district, tehsil and
 * village the user picks are copied into objdbmlAddressRow. The flag blnIsShowingRow is set by the
 * rowRationCard setter while it rebinds, and the lookup handlers read it so they skip values that
 * come from a shown row. Whether each field can be edited comes from EnabledControl together with
 * the HOF, BPL and shop-number flags. CheckSubmitValidation reports the first missing field. The
 * surrendered card's details appear in grids that ResetControl empties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Common;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;
using DevExpress.Xpf.Editors;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// The ration card tab: the card row (rowRationCard) with its lookups, the card's place
    /// (mirrored into objdbmlAddressRow), the FPS shop, and the details of a surrendered card.
    /// The place lookups, the background loading and the change notification are in ucPlaceLookupBase.
    /// </summary>
    public partial class ucRationCard : ucPlaceLookupBase
    {
        // Master types (the masters collection's BusinessProcessId) of the card's lookups.
        private const int RationCardTypeMasterId = 400;
        /// <summary>
        /// The five master ids serve both as query keys and as the filter that splits the combined
        /// result in LoadData, so two equal ids would put the same rows in two lists.
        /// </summary>
        private const int CategoryMasterId = 450;
        private const int CasteMasterId = 460;
        private const int ReligionMasterId = 470;
        private const int ResidentialTypeMasterId = 480;

        /// <summary>
        /// Starts as an empty row, so RowDistrictId and RowTehsilId have a row to read before any
        /// card is loaded.
        /// </summary>
        private dbmlRationCardSelfView _rowRationCard = new dbmlRationCardSelfView();
        private dbmlRationCardSelfView _rowRationCardView;
        private dbmlAddress _objdbmlAddressRow = new dbmlAddress();
        private bool _EnabledControl;
        private bool _EnabledControlBPL;
        /// <summary>
        /// Starts true, so until DisableHOF or EnableHOF is called the HOF fields follow
        /// EnabledControl alone.
        /// </summary>
        private bool _blnIsHOFEnabled = true;
        /// <summary>
        /// Starts false, so the shop number can be edited only while EnabledControl is true until
        /// EnableShopNo is called.
        /// </summary>
        private bool _blnIsShopNoEnabled;
        private Visibility _IsVisibleMemberPanel = Visibility.Visible;
        private Visibility _Visibilitylkpbtn = Visibility.Collapsed;
        private ObservableCollection<dbmlFPS> _objdbmlFPS = new ObservableCollection<dbmlFPS>();
        private List<edmxMastersCollection> _lstRCType, _lstCategory, _lstCaste, _lstReligion, _lstResidentialType;
        // True while a row is being put in the fields (its values are not the user's choices).
        private bool blnIsShowingRow;

        public bool blnIsEdit { get; set; }
        public bool blnIsSearchedRC { get; set; }
        public int intPersistId { get; set; }

        public ucRationCard()
        {
            InitializeComponent();
            // Assigns the view directly rather than through rowRationCard, so constructing the
            // control loads no tehsils or villages; the empty row has no district anyway.
            rowRationCardView = _rowRationCard;
            // The bindings resolve against this control's own properties, which is why every
            // setter raises PropertyChanged.
            LayoutRoot.DataContext = this;
        }

        #region Properties

        /// <summary>Raises PropertyChanged even for the same row, so values copied into it are shown.</summary>
        public dbmlRationCardSelfView rowRationCard
        {
            get { return _rowRationCard; }
            set
            {
                _rowRationCard = value;
                // On the UI thread the block runs at once, so the row is shown when the setter
                // returns; from a worker thread it is queued and rowRationCardView stays on the
                // old row until the dispatcher runs it.
                RunOnUI(() =>
                {
                    // The fields are unbound and the tehsil and village lists emptied before the
                    // row is shown, so lists of the previous district cannot clear the row's ids;
                    // the lookups select the ids when the lists for the row arrive.
                    blnIsShowingRow = true;
                    // Setting null and then the row again raises PropertyChanged twice, which
                    // forces the bindings to reread the row even when the same instance is
                    // assigned.
                    rowRationCardView = null;
                    lstTehsil = null;
                    lstVillageTown = null;
                    rowRationCardView = _rowRationCard;
                    blnIsShowingRow = false;
                    RaisePropertyChanged("rowRationCard");
                    // Runs after both lists were emptied, so the base callbacks, which assign only
                    // into a null list, accept the lists for this row.
                    LoadRowTehsilAndVillageTown();
                });
            }
        }

        /// <summary>The row the fields are bound to: rowRationCard, once it is shown.</summary>
        public dbmlRationCardSelfView rowRationCardView
        {
            get { return _rowRationCardView; }
            private set { _rowRationCardView = value; RaisePropertyChanged("rowRationCardView"); }
        }

        public dbmlAddress objdbmlAddressRow
        {
            get { return _objdbmlAddressRow; }
            set { _objdbmlAddressRow = value; RaisePropertyChanged("objdbmlAddressRow"); }
        }

        public bool EnabledControl
        {
            get { return _EnabledControl; }
            set
            {
                // The three IsEnabled properties have no setters, so their change must be
                // announced here or the fields keep their old state.
                _EnabledControl = value;
                RaisePropertyChanged("EnabledControl");
                RaisePropertyChanged("IsEnabledHOFControl");
                RaisePropertyChanged("IsEnabledBPLControl");
                RaisePropertyChanged("IsEnabledShopNoControl");
            }
        }

        /// <summary>The DRDA ID (BPL survey number) can be entered; needed for BPL cards.</summary>
        public bool EnabledControlBPL
        {
            get { return _EnabledControlBPL; }
            set { _EnabledControlBPL = value; RaisePropertyChanged("EnabledControlBPL"); RaisePropertyChanged("IsEnabledBPLControl"); }
        }

        public Visibility IsVisibleMemberPanel
        {
            get { return _IsVisibleMemberPanel; }
            set { _IsVisibleMemberPanel = value; RaisePropertyChanged("IsVisibleMemberPanel"); }
        }

        /// <summary>Visibility of the FPS shop lookup button.</summary>
        public Visibility Visibilitylkpbtn
        {
            get { return _Visibilitylkpbtn; }
            set { _Visibilitylkpbtn = value; RaisePropertyChanged("Visibilitylkpbtn"); }
        }

        /// <summary>
        /// Both flags are needed: EnabledControl true with DisableHOF called leaves the HOF fields
        /// locked.
        /// </summary>
        public bool IsEnabledHOFControl
        {
            get { return _EnabledControl && _blnIsHOFEnabled; }
        }

        public bool IsEnabledBPLControl
        {
            get { return _EnabledControl && _EnabledControlBPL; }
        }

        public bool IsEnabledShopNoControl
        {
            // Either flag is enough: with the card locked (EnabledControl false), EnableShopNo
            // still makes the shop number editable.
            get { return _EnabledControl || _blnIsShopNoEnabled; }
        }

        public ObservableCollection<dbmlFPS> objdbmlFPS
        {
            get { return _objdbmlFPS; }
            set { _objdbmlFPS = value; RaisePropertyChanged("objdbmlFPS"); }
        }

        public List<edmxMastersCollection> lstRCType
        {
            get { return _lstRCType; }
            set { _lstRCType = value; RaisePropertyChanged("lstRCType"); }
        }

        public List<edmxMastersCollection> lstCategory
        {
            get { return _lstCategory; }
            set { _lstCategory = value; RaisePropertyChanged("lstCategory"); }
        }

        public List<edmxMastersCollection> lstCaste
        {
            get { return _lstCaste; }
            set { _lstCaste = value; RaisePropertyChanged("lstCaste"); }
        }

        public List<edmxMastersCollection> lstReligion
        {
            get { return _lstReligion; }
            set { _lstReligion = value; RaisePropertyChanged("lstReligion"); }
        }

        public List<edmxMastersCollection> lstResidentialType
        {
            get { return _lstResidentialType; }
            set { _lstResidentialType = value; RaisePropertyChanged("lstResidentialType"); }
        }

        protected override int? RowDistrictId
        {
            // Reads the field and not rowRationCardView, so while the setter has the view set to
            // null the base loads and checks still see the new row's ids.
            get { return _rowRationCard == null ? null : _rowRationCard.DistrictId; }
        }

        protected override int? RowTehsilId
        {
            get { return _rowRationCard == null ? null : _rowRationCard.TehsilId; }
        }

        #endregion

        #region Methods

        /// <summary>Loads the lookups: card type, category, caste, religion, residential status, districts of the state and the office's FPS shops.</summary>
        public void LoadData()
        {
            // The shops are requested on every call, before the early return, so a repeat call
            // refreshes them even though the other lookups are kept; SetFPS runs on the UI thread.
            LoadAsync(() => AgentMaster.FPSGetByOfficeId(SecurityInfoClient.OfficeId), SetFPS);
            // The lookup lists are loaded once: a new list under a shown id would clear the id.
            if (lstRCType != null)
                return;
            // Written by the worker in DoWork and read in RunWorkerCompleted, which the
            // BackgroundWorker raises after DoWork ends.
            List<edmxMastersCollection> lstMasters = null;
            List<edmxDistrict> lstDistrictTemp = null;
            BackgroundWorker worker = new BackgroundWorker();
            worker.DoWork += delegate
            {
                int[] intMasterIds = { RationCardTypeMasterId, CategoryMasterId, CasteMasterId, ReligionMasterId, ResidentialTypeMasterId };
                // The five queries run one after another into one list; if any of them or the
                // district query throws, no list is assigned, lstRCType stays null and the next
                // LoadData tries again.
                lstMasters = intMasterIds.SelectMany(id => Execute<edmxMastersCollection>(AgentMaster.DSMasterCollectionGetByBusinessProcessId(id))).ToList();
                lstDistrictTemp = GetStateDistricts();
            };
            worker.RunWorkerCompleted += (s, e) =>
            {
                if (e.Error != null)
                {
                    ShowException(e.Error);
                    return;
                }
                // Each list keeps only the rows of its own master type, for example those with
                // BusinessProcessId 400 for the card types.
                lstRCType = lstMasters.Where(r => r.BusinessProcessId == RationCardTypeMasterId).ToList();
                lstCategory = lstMasters.Where(r => r.BusinessProcessId == CategoryMasterId).ToList();
                lstCaste = lstMasters.Where(r => r.BusinessProcessId == CasteMasterId).ToList();
                lstReligion = lstMasters.Where(r => r.BusinessProcessId == ReligionMasterId).ToList();
                lstResidentialType = lstMasters.Where(r => r.BusinessProcessId == ResidentialTypeMasterId).ToList();
                lstDistrict = lstDistrictTemp;
                // Loads the place lists for whatever row is shown now; if the row's lists are
                // already filled, the base callbacks drop these results because the lists are not
                // null.
                LoadRowTehsilAndVillageTown();
            };
            worker.RunWorkerAsync();
        }

        /// <summary>Checks the card's required fields; shows a message for the first one missing.</summary>
        public bool CheckSubmitValidation()
        {
            string strMessage = null;
            // A null row is checked as an empty one, so the first message, Applicant Name, is the
            // one shown.
            dbmlRationCardSelfView row = rowRationCard ?? new dbmlRationCardSelfView();
            // The checks run in order and stop at the first failure: a row with both names but
            // RCTypeMCId 0 gets the card type message. The DRDA ID is asked for only when the type
            // is the BPL id. The FPS check passes when either RequestedFPSId is set or ZZShopNo is
            // neither blank nor "0".
            if (string.IsNullOrWhiteSpace(row.ApplicantName))
                strMessage = "Ration Card Header -> Applicant Name Required";
            else if (string.IsNullOrWhiteSpace(row.ApplicantNameHindi))
                strMessage = "Ration Card Header -> Applicant Name Hindi Required";
            else if (row.RCTypeMCId == 0)
                strMessage = "Ration Card Header -> Select Ration Card Type";
            else if (row.RCTypeMCId == CommonHardCodeFunctions.GetFICTypeBPLId() && string.IsNullOrWhiteSpace(row.BPLSurveyNo))
                strMessage = "Ration Card Header -> Please enter DRDA ID No.";
            else if (row.ResidentialTypeMCId == null || row.ResidentialTypeMCId == 0)
                strMessage = "Ration Card Header -> Select Residential Status";
            else if (row.CategoryMCId == null || row.CategoryMCId == 0)
                strMessage = "Ration Card Header -> Select Category";
            else if (row.CastMCId == null || row.CastMCId == 0)
                strMessage = "Ration Card Header -> Select Caste";
            else if ((row.RequestedFPSId == null || row.RequestedFPSId == 0) && (string.IsNullOrWhiteSpace(row.ZZShopNo) || row.ZZShopNo == "0"))
                strMessage = "Ration Card Header -> Select FPS";

            if (strMessage != null)
            {
                commonStatic.MessageBoxInformation(strMessage);
                return false;
            }
            return true;
        }

        /// <summary>True when no FPS shop of the office has this shop number (the number is not available).</summary>
        public bool IsCheckedValidShopNo(string zzShopNo)
        {
            try
            {
                // With no shops loaded yet, for example before LoadData's worker returns, they are
                // fetched synchronously on the calling thread.
                if (objdbmlFPS == null || objdbmlFPS.Count == 0)
                {
                    SetFPS(AgentMaster.FPSGetByOfficeId(SecurityInfoClient.OfficeId));
                }
                // Trimmed and matched without case, so " ab12 " finds shop "AB12" and the result
                // is false; a blank number finds no shop and the result is true.
                return FindShop(zzShopNo) == null;
            }
            catch (Exception ex)
            {
                ShowException(ex);
                // On an error the number is reported as not found, after the message is shown.
                return true;
            }
        }

        /// <summary>Puts the cursor in the first field that can be edited.</summary>
        public void Focused()
        {
            // Input priority is below the data-binding and render priorities, so the focus is
            // chosen after pending bindings have updated IsEnabled.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                if (txtApplicantName.IsEnabled)
                    txtApplicantName.Focus();
                else if (lkpRCType.IsEnabled)
                    lkpRCType.Focus();
                else if (txtShopNo.IsEnabled)
                    txtShopNo.Focus();
            }));
        }

        public void VisibilityLookupBtn(bool blnIsVisible)
        {
            Visibilitylkpbtn = blnIsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>The head of family's names can be edited only in the processes that change them: HOF modification and card correction.</summary>
        public void EnableHOF(int intBusinessProcessId)
        {
            // Any other process id locks the HOF fields.
            _blnIsHOFEnabled = intBusinessProcessId == CommonHardCodeFunctions.GetModifyHOFBPId()
                               || intBusinessProcessId == CommonHardCodeFunctions.GetRCCorrectionBPId();
            RaisePropertyChanged("IsEnabledHOFControl");
        }

        /// <summary>The head of family's names are locked until EnableHOF.</summary>
        public void DisableHOF()
        {
            _blnIsHOFEnabled = false;
            RaisePropertyChanged("IsEnabledHOFControl");
        }

        /// <summary>The FPS code can be edited even while the rest of the card is locked.</summary>
        public void EnableShopNo()
        {
            _blnIsShopNoEnabled = true;
            RaisePropertyChanged("IsEnabledShopNoControl");
        }

        public void DesableShopNo()
        {
            _blnIsShopNoEnabled = false;
            RaisePropertyChanged("IsEnabledShopNoControl");
        }

        /// <summary>Clears the card, its place and the surrendered card's details.</summary>
        public void Reset()
        {
            // Goes through the setter, so the tehsil and village lists are emptied; the new row
            // has no district, so nothing is loaded.
            rowRationCard = new dbmlRationCardSelfView();
            objdbmlAddressRow = new dbmlAddress();
            ResetControl(false);
        }

        /// <summary>Empties the surrendered card's detail grids and enables or locks the card's fields.</summary>
        public void ResetControl(bool blnIsEnabled)
        {
            grdMjrTransaction.ItemsSource = null;
            grdPersonDetail.ItemsSource = null;
            grdApplicationSummary.ItemsSource = null;
            grdAddressDetails.ItemsSource = null;
            // With blnIsEnabled false the person grid also becomes read-only.
            grdPersonDetail.IsReadOnly = !blnIsEnabled;
            pnlSurrenderDetail.Visibility = Visibility.Collapsed;
            EnabledControl = blnIsEnabled;
        }

        public void MjrTransactionGrid(ObservableCollection<dbmldbmlTransactionView> objdbmldbmlTransactionView)
        {
            ShowDetail(grdMjrTransaction, objdbmldbmlTransactionView);
        }

        public void grdDetail(object objdbmlRationCardPersonView)
        {
            ShowDetail(grdPersonDetail, objdbmlRationCardPersonView);
        }

        public void ApplicationSummary(object objdbmlApplicationSummary)
        {
            ShowDetail(grdApplicationSummary, objdbmlApplicationSummary);
        }

        public void AddressDetails(object objdbmlAddressDetail)
        {
            ShowDetail(grdAddressDetails, objdbmlAddressDetail);
        }

        public void PersonGridReadOnlyForSurrender()
        {
            grdPersonDetail.IsReadOnly = true;
        }

        private void ShowDetail(DataGrid grid, object rows)
        {
            // Rows that are not IEnumerable leave the grid empty, but the panel is still shown.
            grid.ItemsSource = rows as IEnumerable;
            pnlSurrenderDetail.Visibility = Visibility.Visible;
        }

        private void SetFPS(returndbmlFPS objreturndbmlFPS)
        {
            // Only status 1 with a list replaces the shops. Any other status has its text shown,
            // and the current list is kept. A null result or one with no status does nothing.
            if (objreturndbmlFPS != null && objreturndbmlFPS.objdbmlStatus != null && objreturndbmlFPS.objdbmlStatus.StatusId == 1 && objreturndbmlFPS.objdbmlFPS != null)
                objdbmlFPS = objreturndbmlFPS.objdbmlFPS;
            else if (objreturndbmlFPS != null && objreturndbmlFPS.objdbmlStatus != null)
                commonStatic.MessageBoxError(objreturndbmlFPS.objdbmlStatus.Status);
        }

        private dbmlFPS FindShop(string zzShopNo)
        {
            if (string.IsNullOrWhiteSpace(zzShopNo) || objdbmlFPS == null)
                return null;
            // Only the typed number is trimmed; the shop's own ShopNo is compared as stored.
            return objdbmlFPS.FirstOrDefault(r => string.Equals(r.ShopNo, zzShopNo.Trim(), StringComparison.OrdinalIgnoreCase));
        }

        private void SetShop(dbmlFPS objShop)
        {
            if (rowRationCard == null)
                return;
            // An unknown shop clears the id and name but leaves the typed number in place, so
            // RequestedFPSId becomes null while ZZShopNo still holds the user's text.
            rowRationCard.RequestedFPSId = objShop == null ? (int?)null : objShop.FPSId;
            rowRationCard.ZZShopName = objShop == null ? null : objShop.ShopName;
            if (objShop != null)
                rowRationCard.ZZShopNo = objShop.ShopNo;
        }

        #endregion

        #region Events

        private void lkpRCType_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Only a type the user picks changes whether the DRDA ID can be entered; showing a row
            // leaves EnabledControlBPL as it was.
            if (!blnIsShowingRow && lkpRCType.IsKeyboardFocusWithin)
                EnabledControlBPL = Convert.ToInt32(e.NewValue) == CommonHardCodeFunctions.GetFICTypeBPLId();
        }

        // The lookups change the dependent fields only when the user picks a value (the lookup has
        // the focus), not when a loaded row is shown.
        private void lkpDistrict_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (blnIsShowingRow || !lkpDistrict.IsKeyboardFocusWithin || rowRationCard == null)
                return;
            // The old tehsil and village belong to the previous district, so they are cleared. The
            // lists are emptied before LoadTehsil so that its callback, which assigns only into a
            // null list, accepts the new district's tehsils.
            rowRationCard.TehsilId = null;
            rowRationCard.VillageTownId = null;
            lstTehsil = null;
            lstVillageTown = null;
            LoadTehsil(rowRationCard.DistrictId);
            if (objdbmlAddressRow != null)
            {
                // The district's English name comes from the loaded list; if no list is loaded,
                // the address gets the id with a null name.
                edmxDistrict objDistrict = lstDistrict == null ? null : lstDistrict.FirstOrDefault(r => r.DistrictId == rowRationCard.DistrictId);
                objdbmlAddressRow.DistrictId = rowRationCard.DistrictId;
                objdbmlAddressRow.District = objDistrict == null ? null : objDistrict.DistrictEnglish;
                objdbmlAddressRow.TehsilId = null;
                objdbmlAddressRow.Tehsil = null;
                objdbmlAddressRow.VillageTownId = null;
            }
        }

        private void lkpTehsil_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            if (blnIsShowingRow || !lkpTehsil.IsKeyboardFocusWithin || rowRationCard == null)
                return;
            rowRationCard.VillageTownId = null;
            lstVillageTown = null;
            LoadVillageTown(rowRationCard.TehsilId);
            if (objdbmlAddressRow != null)
            {
                // The name is looked up in the current district's tehsil list, which the user just
                // picked from.
                edmxTehsil objTehsil = lstTehsil == null ? null : lstTehsil.FirstOrDefault(r => r.TehsilId == rowRationCard.TehsilId);
                objdbmlAddressRow.TehsilId = rowRationCard.TehsilId;
                objdbmlAddressRow.Tehsil = objTehsil == null ? null : objTehsil.Tehsil;
                objdbmlAddressRow.VillageTownId = null;
            }
        }

        private void lkpVillageTown_EditValueChanged(object sender, EditValueChangedEventArgs e)
        {
            // Only the village id is copied; the address keeps no village name here.
            if (!blnIsShowingRow && lkpVillageTown.IsKeyboardFocusWithin && rowRationCard != null && objdbmlAddressRow != null)
                objdbmlAddressRow.VillageTownId = rowRationCard.VillageTownId;
        }

        private void txtShopNo_LostFocus(object sender, RoutedEventArgs e)
        {
            // Leaving the shop number field resolves it against the loaded shops, and an unknown
            // number clears the chosen FPS.
            if (rowRationCard != null && IsEnabledShopNoControl)
                SetShop(FindShop(rowRationCard.ZZShopNo));
        }

        private void btnShopLookup_Click(object sender, RoutedEventArgs e)
        {
            popShop.IsOpen = true;
        }

        private void grdFPSView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            dbmlFPS objShop = grdFPS.GetFocusedRow() as dbmlFPS;
            // A double-click with no focused shop row leaves the popup open and the row unchanged.
            if (objShop != null)
            {
                SetShop(objShop);
                popShop.IsOpen = false;
            }
        }

        #endregion
    }
}
