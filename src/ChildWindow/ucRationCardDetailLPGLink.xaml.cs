namespace FICModule.ChildWindow
{
    /// <summary>
    /// Tab content of the LPG linking screen showing one ration card: its header, its card row,
    /// its members and the fee details. The rows, the member list and their change notification
    /// are in ucCardDetailBase.
    /// </summary>
    public partial class ucRationCardDetailLPGLink : ucCardDetailBase
    {
        public ucRationCardDetailLPGLink()
        {
            InitializeComponent();
            LayoutRoot.DataContext = this;
        }
    }
}
