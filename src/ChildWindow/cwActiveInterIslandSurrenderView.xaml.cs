namespace FICModule.ChildWindow
{
    /// <summary>
    /// Inter-island surrender search: the host view model lists the surrenders of the card number typed here
    /// into grdSurrenderRationCard and reads its focused row. Showing and hiding are in cwSearchWindowBase.
    /// </summary>
    public partial class cwActiveInterIslandSurrenderView : cwSearchWindowBase
    {
        public cwActiveInterIslandSurrenderView()
        {
            InitializeComponent();
        }

        /// <summary>Cleared on every show, so a reopened window never shows the previous search.</summary>
        protected override void OnShowing()
        {
            txtRationCardNo.Text = string.Empty;
            grdSurrenderRationCard.ItemsSource = null;
        }
    }
}
