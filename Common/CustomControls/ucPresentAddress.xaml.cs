using System;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using Common.SmartePDSService;

namespace Common.CustomControls
{
    /// <summary>
    /// The present address of a ration card; the logic is in ucAddressBase. While
    /// blnIsSearchedAddress is true the row's ids are taken as loaded, so a changed state or
    /// district does not clear the ids below it.
    /// </summary>
    public partial class ucPresentAddress : ucAddressBase
    {
        public ucPresentAddress()
        {
            InitializeComponent();
            SetAddressElements(pnlAddress, cmbState, cmbDistrict, cmbTehsil, cmbVillageTown);
        }

        /// <summary>True while the screen adds or edits the address.</summary>
        public bool blnIsEdit { get; set; }

        /// <summary>True while the row holds a searched (loaded) address rather than user edits.</summary>
        public bool blnIsSearchedAddress { get; set; }

        /// <summary>-1 marks the address as not yet saved.</summary>
        public int intPersistId { get; set; }

        /// <summary>True while the screen navigates saved records.</summary>
        public bool IsNavigationState { get; set; }

        /// <summary>The saved address rows held for the screen.</summary>
        public ObservableCollection<dbmlAddress> objdbmlAddress { get; set; }

        protected override bool IsSearchedRow
        {
            get { return blnIsSearchedAddress; }
        }

        /// <summary>Puts the keyboard focus on the first field.</summary>
        public void Focused()
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() => txtHouseNo.Focus()));
        }
    }
}
