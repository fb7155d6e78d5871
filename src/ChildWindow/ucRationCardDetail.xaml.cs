using System.Collections.ObjectModel;
using System.Windows;
using Common;
using Common.SmartePDSService;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// Tab content showing one ration card: its header, its card row, its members and, for the
    /// duplicate-card business process, the fee details. The rows, the member list and their
    /// change notification are in ucCardDetailBase.
    /// </summary>
    public partial class ucRationCardDetail : ucCardDetailBase
    {
        public ucRationCardDetail()
        {
            InitializeComponent();
            LayoutRoot.DataContext = this;
        }

        #region Methods

        /// <summary>Shows the fee details only for the duplicate ration card business process.</summary>
        public void VisibilityFessDetail(int intBPId)
        {
            grpFeeDetail.Visibility = intBPId == CommonHardCodeFunctions.GetDuplicateRCBPId() ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>Empties the display: new empty rows and member list.</summary>
        public void ClearDocument()
        {
            rowRCHeader = new dbmlRCHeader();
            rowRCComponentView = new dbmlRationCardComponentView();
            rowRationCard = new dbmlRationCardSelfView();
            listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
        }

        #endregion
    }
}
