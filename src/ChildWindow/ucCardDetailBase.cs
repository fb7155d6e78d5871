using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Controls;
using Common.SmartePDSService;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// What ucRationCardDetail, ucRationCardDetailLPGLink and ucReActivationRationCardDetail share:
    /// tab content showing one ration card, its header, its card row and its members. The host view
    /// model captures the control and fills the rows; the rows start empty (not null) because
    /// callers copy into them. Each control's XAML declares this class as its root and binds its
    /// inner elements to the control (LayoutRoot.DataContext = this); the control's own
    /// DataContext stays the host's view model, which the host's Loaded trigger binds to.
    /// </summary>
    public class ucCardDetailBase : UserControl, INotifyPropertyChanged
    {
        #region Global Variable

        private dbmlRCHeader _rowRCHeader = new dbmlRCHeader();
        private dbmlRationCardComponentView _rowRCComponentView = new dbmlRationCardComponentView();
        private dbmlRationCardSelfView _rowRationCard = new dbmlRationCardSelfView();
        private ObservableCollection<dbmlMemberDetailView> _listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
        private bool _EnabledControl = false;
        private bool _EnabledControlFeeDetail = false;

        #endregion

        #region Properties

        // The setters notify even when given the same object: callers copy values into a row and
        // assign it back so that the bindings pick up the copied values.

        public dbmlRCHeader rowRCHeader
        {
            get { return _rowRCHeader; }
            set { _rowRCHeader = value; RaisePropertyChanged("rowRCHeader"); }
        }

        public dbmlRationCardComponentView rowRCComponentView
        {
            get { return _rowRCComponentView; }
            set { _rowRCComponentView = value; RaisePropertyChanged("rowRCComponentView"); }
        }

        public dbmlRationCardSelfView rowRationCard
        {
            get { return _rowRationCard; }
            set { _rowRationCard = value; RaisePropertyChanged("rowRationCard"); }
        }

        public ObservableCollection<dbmlMemberDetailView> listMemberDetailView
        {
            get { return _listMemberDetailView; }
            set { _listMemberDetailView = value; RaisePropertyChanged("listMemberDetailView"); }
        }

        /// <summary>Enables the card and member sections.</summary>
        public bool EnabledControl
        {
            get { return _EnabledControl; }
            set { _EnabledControl = value; RaisePropertyChanged("EnabledControl"); }
        }

        /// <summary>
        /// Enables the section below the members: the fee details (editable only in edit, with fee
        /// rights), or in ucReActivationRationCardDetail the reactivation reason and remark
        /// (editable in add and edit, with rights).
        /// </summary>
        public bool EnabledControlFeeDetail
        {
            get { return _EnabledControlFeeDetail; }
            set { _EnabledControlFeeDetail = value; RaisePropertyChanged("EnabledControlFeeDetail"); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Prepares the control before the first card is shown. It has no lookups of its own, so
        /// it only makes sure that the rows and the member list exist for the callers to copy into.
        /// </summary>
        public void LoadData()
        {
            if (rowRCHeader == null)
                rowRCHeader = new dbmlRCHeader();
            if (rowRCComponentView == null)
                rowRCComponentView = new dbmlRationCardComponentView();
            if (rowRationCard == null)
                rowRationCard = new dbmlRationCardSelfView();
            if (listMemberDetailView == null)
                listMemberDetailView = new ObservableCollection<dbmlMemberDetailView>();
        }

        #endregion

        #region RaisePropertyChanged Event

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
