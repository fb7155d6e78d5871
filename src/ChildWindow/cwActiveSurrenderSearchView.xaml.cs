namespace FICModule.ChildWindow
{
    /// <summary>
    /// Search of the ration cards surrendered to the state intStateId, in server mode. Showing,
    /// hiding and the grid filling are in cwSearchWindowBase.
    /// </summary>
    public partial class cwActiveSurrenderSearchView : cwSearchWindowBase
    {
        /// <summary>Set by the host when it captures the window.</summary>
        public int intBusinessProcessId = 0;
        /// <summary>Set by the host before each show; the grid lists the cards surrendered to this state.</summary>
        public int intStateId = 0;

        public cwActiveSurrenderSearchView()
        {
            InitializeComponent();
        }

        /// <summary>Fills the grid with the cards surrendered to intStateId (rows of edmxRationCardToSurrenderView).</summary>
        protected override void OnShowing()
        {
            FillGrid(grdActiveSurrender, wcfIFBDSRationCard, () => AgentFIC.DSRationCardToSurrenderViewGetByStateId(intStateId));
        }
    }
}
