using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.FICWCFAgent;
using Common.ServiceAgent.MasterWCFAgent;
using Common.SmartePDSService;

namespace FICModule.ChildWindow
{
    /// <summary>
    /// Tab content of the modification screen: the choice of the modification type among those
    /// offered under the business process (intBPId, set before LoadData). It also holds the
    /// application's header row and the card's modification type links, which the view model
    /// fills and sends.
    /// </summary>
    public partial class ucModificationType : UserControl, INotifyPropertyChanged
    {
        #region Global Variable

        private MasterWCFagent AgentMaster = new MasterWCFagent();
        private FICWCFagent AgentFIC = new FICWCFagent();

        private int _intModificationId = 0;
        private bool _IsEnabledControl = false;
        private ObservableCollection<dbmlBPModiTypeLinkView> _objdbmlBPModiTypeLinkView = new ObservableCollection<dbmlBPModiTypeLinkView>();
        private ObservableCollection<dbmlRCModiTypeLink> _objdbmlRCModiTypeLink = new ObservableCollection<dbmlRCModiTypeLink>();
        private dbmlRCModiTypeLink _objdbmlRCModiTypeLinkrow = new dbmlRCModiTypeLink();
        private dbmlRCHeader _objdbmlRowRCHeader = new dbmlRCHeader();

        /// <summary>The business process whose modification types LoadData loads.</summary>
        public int intBPId = 0;

        #endregion

        public ucModificationType()
        {
            InitializeComponent();
            // The inner elements bind to this control; the control's own DataContext stays the
            // host's view model, which the host's Loaded trigger binds to.
            LayoutRoot.DataContext = this;
        }

        #region Properties

        /// <summary>The chosen modification type id; 0 when none is chosen.</summary>
        public int intModificationId
        {
            get { return _intModificationId; }
            set { _intModificationId = value; RaisePropertyChanged("intModificationId"); }
        }

        public bool IsEnabledControl
        {
            get { return _IsEnabledControl; }
            set { _IsEnabledControl = value; RaisePropertyChanged("IsEnabledControl"); }
        }

        /// <summary>The modification types offered under intBPId (loaded by LoadData).</summary>
        public ObservableCollection<dbmlBPModiTypeLinkView> objdbmlBPModiTypeLinkView
        {
            get { return _objdbmlBPModiTypeLinkView; }
            private set { _objdbmlBPModiTypeLinkView = value; RaisePropertyChanged("objdbmlBPModiTypeLinkView"); }
        }

        /// <summary>The card's modification type links, sent with the application.</summary>
        public ObservableCollection<dbmlRCModiTypeLink> objdbmlRCModiTypeLink
        {
            get { return _objdbmlRCModiTypeLink; }
            set { _objdbmlRCModiTypeLink = value; RaisePropertyChanged("objdbmlRCModiTypeLink"); }
        }

        /// <summary>The link row of the chosen type: the card's first link once loaded.</summary>
        public dbmlRCModiTypeLink objdbmlRCModiTypeLinkrow
        {
            get { return _objdbmlRCModiTypeLinkrow; }
            private set { _objdbmlRCModiTypeLinkrow = value; RaisePropertyChanged("objdbmlRCModiTypeLinkrow"); }
        }

        /// <summary>
        /// The application's header row. The setter notifies even when given the same object:
        /// callers copy values into the row and assign it back.
        /// </summary>
        public dbmlRCHeader objdbmlRowRCHeader
        {
            get { return _objdbmlRowRCHeader; }
            set { _objdbmlRowRCHeader = value; RaisePropertyChanged("objdbmlRowRCHeader"); }
        }

        #endregion

        #region Methods

        /// <summary>Loads the modification types offered under intBPId.</summary>
        public void LoadData()
        {
            try
            {
                returndbmlBPModiTypeLinkView objreturndbmlBPModiTypeLinkView = AgentMaster.BPModiTypeLinkViewGetByBPId(intBPId);
                if (objreturndbmlBPModiTypeLinkView != null && objreturndbmlBPModiTypeLinkView.objdbmlStatus != null && objreturndbmlBPModiTypeLinkView.objdbmlStatus.StatusId == 1)
                {
                    objdbmlBPModiTypeLinkView = objreturndbmlBPModiTypeLinkView.objdbmlBPModiTypeLinkView ?? new ObservableCollection<dbmlBPModiTypeLinkView>();
                }
                else if (objreturndbmlBPModiTypeLinkView != null && objreturndbmlBPModiTypeLinkView.objdbmlStatus != null)
                {
                    commonStatic.MessageBoxError(objreturndbmlBPModiTypeLinkView.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        /// <summary>
        /// Loads the card's modification type links, takes the first as the link row (a new row
        /// when the card has none) and shows its type as the chosen one.
        /// </summary>
        public void RCModiTypeLinkGetByRationCardId(int intRationCardId)
        {
            try
            {
                returndbmlRCModiTypeLink objreturndbmlRCModiTypeLink = AgentFIC.RCModiTypeLinkGetByRationCardId(intRationCardId);
                if (objreturndbmlRCModiTypeLink != null && objreturndbmlRCModiTypeLink.objdbmlStatus != null && objreturndbmlRCModiTypeLink.objdbmlStatus.StatusId == 1)
                {
                    objdbmlRCModiTypeLink = objreturndbmlRCModiTypeLink.objdbmlRCModiTypeLink ?? new ObservableCollection<dbmlRCModiTypeLink>();
                    objdbmlRCModiTypeLinkrow = objdbmlRCModiTypeLink.FirstOrDefault() ?? new dbmlRCModiTypeLink();
                    intModificationId = objdbmlRCModiTypeLinkrow.ModificationTypeId;
                }
                else if (objreturndbmlRCModiTypeLink != null && objreturndbmlRCModiTypeLink.objdbmlStatus != null)
                {
                    commonStatic.MessageBoxError(objreturndbmlRCModiTypeLink.objdbmlStatus.Status);
                }
            }
            catch (Exception ex)
            {
                ExceptionHandleClass.MessageBoxExceptionHandle(Assembly.GetExecutingAssembly().GetName().Name, MethodBase.GetCurrentMethod().ReflectedType.Name.ToString(), MethodBase.GetCurrentMethod().Name, ex.Message.ToString());
            }
        }

        #endregion

        #region RaisePropertyChanged Event

        public event PropertyChangedEventHandler PropertyChanged;

        private void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
