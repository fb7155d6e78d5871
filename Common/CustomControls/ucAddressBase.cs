/*
 * Keeps an address row and four combo boxes in step in both directions. A pick made in a combo is
 * written to the row's id. The row's PropertyChanged handler then reloads the child list from the
 * data service, clears child ids that no longer belong, and reselects all four combos. Combos are
 * filled only through ShowLookups, which raises blnIsSelecting so that its own selections are not
 * written back. States load only in LoadData, while the other lists reload on every row assignment
 * or id change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Services.Client;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;
using Common.WCFDataServiceRefrence;

namespace Common.CustomControls
{
    /// <summary>
    /// What ucPresentAddress and ucPermanentAddress share: an address row (objdbmlAddressRow)
    /// edited in a panel whose DataContext is the row, with state, district, tehsil and village
    /// lookups read from the data service. The lookups cascade: when the row's StateId changes the
    /// districts are reloaded, and a DistrictId that is not among them is cleared, and so on down.
    /// Each control's XAML declares this class as its root and hands its elements to SetAddressElements.
    /// </summary>
    public class ucAddressBase : UserControl
    {
        /// <summary>
        /// Each control has its own agent, and every lookup query through it runs synchronously on
        /// the calling thread.
        /// </summary>
        private MasterWCFagent Agent = new MasterWCFagent();
        private FrameworkElement pnlAddress;
        private ComboBox cmbState, cmbDistrict, cmbTehsil, cmbVillageTown;
        /// <summary>
        /// The lists start empty so the combos have a source before any load. Each reload assigns a
        /// new list object rather than clearing the old one, which is what Show's reference check
        /// depends on.
        /// </summary>
        private List<edmxState> lstState = new List<edmxState>();
        private List<edmxDistrict> lstDistrict = new List<edmxDistrict>();
        private List<edmxTehsil> lstTehsil = new List<edmxTehsil>();
        private List<edmxVillageTown> lstVillageTown = new List<edmxVillageTown>();
        /// <summary>
        /// Set only while ShowLookups fills the combos, so that Lookup_SelectionChanged ignores
        /// selections made by code.
        /// </summary>
        private bool blnIsSelecting;
        private dbmlAddress _objdbmlAddressRow;
        private bool _EnabledControl;

        /// <summary>
        /// True while the row holds loaded data: its ids are then kept as they are when a parent id
        /// changes, and the names are not filled from the lookups.
        /// </summary>
        protected virtual bool IsSearchedRow
        {
            // The base answers false, so child ids are cleared and names are filled. A derived
            // control may override this to keep a loaded row's ids untouched.
            get { return false; }
        }

        /// <summary>Called by the derived control's constructor after InitializeComponent.</summary>
        protected void SetAddressElements(FrameworkElement pnlAddress, ComboBox cmbState, ComboBox cmbDistrict, ComboBox cmbTehsil, ComboBox cmbVillageTown)
        {
            this.pnlAddress = pnlAddress;
            this.cmbState = cmbState;
            this.cmbDistrict = cmbDistrict;
            this.cmbTehsil = cmbTehsil;
            this.cmbVillageTown = cmbVillageTown;
            // The handlers are attached before the first row is assigned, so the initial
            // ShowLookups already runs under the blnIsSelecting guard.
            cmbState.SelectionChanged += Lookup_SelectionChanged;
            cmbDistrict.SelectionChanged += Lookup_SelectionChanged;
            cmbTehsil.SelectionChanged += Lookup_SelectionChanged;
            cmbVillageTown.SelectionChanged += Lookup_SelectionChanged;
            // EnabledControl and the row setter both use pnlAddress, so they must come after the
            // fields above are stored. The control starts disabled with a blank row.
            EnabledControl = false;
            objdbmlAddressRow = new dbmlAddress();
        }

        /// <summary>
        /// The address shown and edited. Assigning a row (even the same one again) shows it and
        /// reloads the lookups for its ids.
        /// </summary>
        public dbmlAddress objdbmlAddressRow
        {
            get { return _objdbmlAddressRow; }
            set
            {
                if (_objdbmlAddressRow != null)
                {
                    // Detaching the old row stops its later edits from cascading into lookups that
                    // now belong to the new row.
                    _objdbmlAddressRow.PropertyChanged -= objdbmlAddressRow_PropertyChanged;
                }
                _objdbmlAddressRow = value;
                // Clearing DataContext first forces the bindings to refresh even when the same row
                // is assigned again.
                pnlAddress.DataContext = null;
                pnlAddress.DataContext = value;
                if (_objdbmlAddressRow != null)
                {
                    _objdbmlAddressRow.PropertyChanged += objdbmlAddressRow_PropertyChanged;
                }
                // The states list is kept as it is. Until LoadData has run, lstState stays empty,
                // so the state combo has nothing to show and the StateId handler cannot fill the
                // State name.
                ReloadLookups(false);
            }
        }

        /// <summary>The address can be edited only while this is true.</summary>
        public bool EnabledControl
        {
            get { return _EnabledControl; }
            set
            {
                _EnabledControl = value;
                pnlAddress.IsEnabled = value;
            }
        }

        /// <summary>Loads the states, and the districts, tehsils and villages of the row's ids.</summary>
        public void LoadData()
        {
            ReloadLookups(true);
        }

        private void ReloadLookups(bool blnWithStates)
        {
            // The child lists are reset before querying. If a query throws, that list and every
            // list after it stay empty rather than showing another row's entries, and ShowLookups
            // still runs.
            lstDistrict = new List<edmxDistrict>();
            lstTehsil = new List<edmxTehsil>();
            lstVillageTown = new List<edmxVillageTown>();
            try
            {
                if (blnWithStates)
                {
                    // If the states query fails, lstState keeps its previous contents, but the
                    // districts, tehsils and villages are not loaded.
                    lstState = Execute<edmxState>(Agent.DSStateGetAll());
                }
                lstDistrict = GetDistricts();
                lstTehsil = GetTehsils();
                lstVillageTown = GetVillageTowns();
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
            ShowLookups();
        }

        private void objdbmlAddressRow_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            dbmlAddress row = (dbmlAddress)sender;
            try
            {
                switch (e.PropertyName)
                {
                    case "StateId":
                        // The list is emptied before the query so that a failed query leaves an
                        // empty list rather than a stale one. The same applies to the DistrictId
                        // and TehsilId branches below.
                        lstDistrict = new List<edmxDistrict>();
                        lstDistrict = GetDistricts();
                        if (!IsSearchedRow)
                        {
                            edmxState objState = lstState.FirstOrDefault(itm => itm.StateId == row.StateId);
                            if (objState != null)
                            {
                                row.State = objState.StateEnglish;
                            }
                            // Example: StateId changes from A to B and the row's DistrictId is not
                            // a district of B, so it is set to null. When the row raises
                            // PropertyChanged for that change, this handler reruns for DistrictId
                            // and clears TehsilId the same way, with the inner ShowLookups calls
                            // running before the outer one.
                            if (row.DistrictId != null && !lstDistrict.Any(itm => itm.DistrictId == row.DistrictId))
                            {
                                row.DistrictId = null;
                            }
                        }
                        break;
                    case "DistrictId":
                        lstTehsil = new List<edmxTehsil>();
                        lstTehsil = GetTehsils();
                        if (!IsSearchedRow)
                        {
                            edmxDistrict objDistrict = lstDistrict.FirstOrDefault(itm => itm.DistrictId == row.DistrictId);
                            if (objDistrict != null)
                            {
                                row.District = objDistrict.DistrictEnglish;
                            }
                            if (row.TehsilId != null && !lstTehsil.Any(itm => itm.TehsilId == row.TehsilId))
                            {
                                row.TehsilId = null;
                            }
                        }
                        break;
                    case "TehsilId":
                        lstVillageTown = new List<edmxVillageTown>();
                        lstVillageTown = GetVillageTowns();
                        if (!IsSearchedRow)
                        {
                            edmxTehsil objTehsil = lstTehsil.FirstOrDefault(itm => itm.TehsilId == row.TehsilId);
                            if (objTehsil != null)
                            {
                                row.Tehsil = objTehsil.Tehsil;
                            }
                            if (row.VillageTownId != null && !lstVillageTown.Any(itm => itm.VillageTownId == row.VillageTownId))
                            {
                                row.VillageTownId = null;
                            }
                        }
                        break;
                    // No list hangs below a village, but breaking here rather than returning still
                    // reselects the combos.
                    case "VillageTownId":
                        break;
                    default:
                        // Any other property, such as the name fields set above, returns without
                        // refreshing the combos.
                        return;
                }
            }
            catch (Exception ex)
            {
                ShowException(MethodBase.GetCurrentMethod().Name, ex);
            }
            ShowLookups();
        }

        /// <summary>A choice made by the user in a lookup goes to the row, which cascades.</summary>
        private void Lookup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also skips while no row is assigned, since there is nowhere to write the id.
            if (blnIsSelecting || objdbmlAddressRow == null)
            {
                return;
            }
            // When the selection is cleared or holds no int, this gives null, so emptying a combo
            // clears the id and cascades downward.
            int? intId = ((ComboBox)sender).SelectedValue as int?;
            if (sender == cmbState)
            {
                objdbmlAddressRow.StateId = intId;
            }
            else if (sender == cmbDistrict)
            {
                objdbmlAddressRow.DistrictId = intId;
            }
            else if (sender == cmbTehsil)
            {
                objdbmlAddressRow.TehsilId = intId;
            }
            else
            {
                // Every sender other than the first three is taken as the village combo.
                objdbmlAddressRow.VillageTownId = intId;
            }
        }

        /// <summary>Puts the lists in the lookups and selects the row's ids, without writing back.</summary>
        private void ShowLookups()
        {
            blnIsSelecting = true;
            try
            {
                dbmlAddress row = objdbmlAddressRow;
                Show(cmbState, lstState, row == null ? null : row.StateId);
                Show(cmbDistrict, lstDistrict, row == null ? null : row.DistrictId);
                Show(cmbTehsil, lstTehsil, row == null ? null : row.TehsilId);
                Show(cmbVillageTown, lstVillageTown, row == null ? null : row.VillageTownId);
            }
            finally
            {
                // The finally block resets the flag even if a Show call throws, otherwise every
                // later user selection would be ignored.
                blnIsSelecting = false;
            }
        }

        private static void Show(ComboBox cmbLookup, IEnumerable lstItems, int? intSelectedId)
        {
            // ItemsSource is replaced only when a different list object is given, so a repeated
            // ShowLookups keeps the existing items and only moves the selection.
            if (cmbLookup.ItemsSource != lstItems)
            {
                cmbLookup.ItemsSource = lstItems;
            }
            cmbLookup.SelectedValue = intSelectedId;
        }

        private List<edmxDistrict> GetDistricts()
        {
            dbmlAddress row = objdbmlAddressRow;
            // A missing row or a null parent id gives an empty list without calling the server;
            // GetTehsils and GetVillageTowns below follow the same rule.
            return row == null || row.StateId == null ? new List<edmxDistrict>() : Execute<edmxDistrict>(Agent.DSDistrictGetByStateId(row.StateId.Value));
        }

        private List<edmxTehsil> GetTehsils()
        {
            dbmlAddress row = objdbmlAddressRow;
            return row == null || row.DistrictId == null ? new List<edmxTehsil>() : Execute<edmxTehsil>(Agent.DSTehsilGetByDistrictId(row.DistrictId.Value));
        }

        private List<edmxVillageTown> GetVillageTowns()
        {
            dbmlAddress row = objdbmlAddressRow;
            return row == null || row.TehsilId == null ? new List<edmxVillageTown>() : Execute<edmxVillageTown>(Agent.DSVillageTownGetByTehsilId(row.TehsilId.Value));
        }

        private static List<T> Execute<T>(DataServiceQuery query)
        {
            // Runs the query at once and copies the results into a list. Cast throws if a returned
            // element is not a T, and that exception reaches the caller's catch block.
            return query.Execute().Cast<T>().ToList();
        }

        private void ShowException(string strMethodName, Exception ex)
        {
            // GetType gives the derived control's name, so the report names ucPresentAddress or
            // ucPermanentAddress rather than this base class.
            ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, GetType().Name, strMethodName, ex.Message);
        }
    }
}
