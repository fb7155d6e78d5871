namespace FICModule.ChildWindow
{
    /// <summary>
    /// Search of the ration card headers of the business process BPId (the cards to reactivate),
    /// in server mode. Showing, hiding and the grid filling are in cwSearchWindowBase.
    /// </summary>
    public partial class cwRationCardReActivationSearchView : cwSearchWindowBase
    {
        /// <summary>Set by the host before each show; the grid lists the headers of this business process.</summary>
        public int BPId { get; set; }

        public cwRationCardReActivationSearchView()
        {
            InitializeComponent();
        }

        /// <summary>Fills the grid with the ration card headers of BPId (rows of edmxRCHeaderView).</summary>
        protected override void OnShowing()
        {
            FillGrid(grdRationCardApplicant, wcfIFBDSRationCard, () => AgentFIC.DSRCHeaderViewGetByBPId(BPId));
        }
    }
}
