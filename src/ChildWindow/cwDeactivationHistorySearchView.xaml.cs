namespace FICModule.ChildWindow
{
    /// <summary>
    /// The deactivation history, in server mode. The host hands it nothing and reads nothing back.
    /// Showing, hiding and the grid filling are in cwSearchWindowBase.
    /// </summary>
    public partial class cwDeactivationHistorySearchView : cwSearchWindowBase
    {
        public cwDeactivationHistorySearchView()
        {
            InitializeComponent();
        }

        /// <summary>Fills the grid with every deactivation (rows of edmxRCDeactivationView).</summary>
        protected override void OnShowing()
        {
            FillGrid(grdDeactivationHistory, wcfIFBDSRationCard, () => AgentFIC.DSRCDeactivationViewGetAll());
        }
    }
}
