namespace Common.CustomControls
{
    /// <summary>
    /// A permanent (or, placed as ucOldAddress, a previous) address of a ration card; the logic is
    /// in ucAddressBase.
    /// </summary>
    public partial class ucPermanentAddress : ucAddressBase
    {
        public ucPermanentAddress()
        {
            InitializeComponent();
            SetAddressElements(pnlAddress, cmbState, cmbDistrict, cmbTehsil, cmbVillageTown);
        }
    }
}
