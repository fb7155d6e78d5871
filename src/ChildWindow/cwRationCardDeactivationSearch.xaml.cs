namespace FICModule.ChildWindow
{
    /// <summary>
    /// Search of the deactivations of the business process intBusinessProcessId, in server mode.
    /// Showing, hiding and the grid filling are in cwSearchWindowBase.
    /// </summary>
    public partial class cwRationCardDeactivationSearch : cwSearchWindowBase
    {
        /// <summary>Set by the host before each show; the grid lists the deactivations of this business process.</summary>
        public int intBusinessProcessId = 0;

        public cwRationCardDeactivationSearch()
        {
            InitializeComponent();
        }

        /// <summary>Fills the grid with the deactivations of intBusinessProcessId (rows of edmxRCDeactivationView).</summary>
        protected override void OnShowing()
        {
            FillGrid(grdRCDeactivation, wcfIFBDSRationCard, () => AgentFIC.DSRCDeactivationViewGetByBPId(intBusinessProcessId));
        }
    }
}
