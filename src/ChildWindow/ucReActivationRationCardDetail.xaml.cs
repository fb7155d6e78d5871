namespace FICModule.ChildWindow
{
    /// <summary>
    /// Tab content of the reactivation screen showing one ration card: its header, its card row,
    /// its members and the reactivation reason and remark of the header (which the view model
    /// requires before approval). The rows, the member list and their change notification are in
    /// ucCardDetailBase.
    /// </summary>
    public partial class ucReActivationRationCardDetail : ucCardDetailBase
    {
        public ucReActivationRationCardDetail()
        {
            InitializeComponent();
            LayoutRoot.DataContext = this;
        }
    }
}
