/*
 * Adds ModificationType to dbmlBPModiTypeLinkView, whose declaration in DataContracts.cs holds
 * BPId, ModificationTypeId and the ServiceRow base. It also declares two results, one wrapping
 * those link views and one wrapping dbmlRCModiTypeLink rows, each beside a dbmlStatus.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Common.SmartePDSService
{
    // The rows and results that FICModule.ChildWindow.ucModificationType reads.
    public partial class dbmlBPModiTypeLinkView
    {
        private string _ModificationType;
        /// <summary>The modification type's name, shown in the modification type list.</summary>
        [DataMember]
        public string ModificationType
        {
            get { return _ModificationType; }
            set { _ModificationType = value; RaisePropertyChanged("ModificationType"); }
        }
    }

    [DataContract]
    public partial class returndbmlBPModiTypeLinkView : ServiceRow
    {
        /// <summary>
        /// Stays null when the response has no element for this member, which is a different state
        /// from an empty list, so readers test for null before counting rows.
        /// </summary>
        private ObservableCollection<dbmlBPModiTypeLinkView> _objdbmlBPModiTypeLinkView;
        [DataMember]
        public ObservableCollection<dbmlBPModiTypeLinkView> objdbmlBPModiTypeLinkView
        {
            get { return _objdbmlBPModiTypeLinkView; }
            set { _objdbmlBPModiTypeLinkView = value; RaisePropertyChanged("objdbmlBPModiTypeLinkView"); }
        }

        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }
    }

    [DataContract]
    public partial class returndbmlRCModiTypeLink : ServiceRow
    {
        /// <summary>
        /// Its rows carry BPId and ModificationTypeId like dbmlBPModiTypeLinkView, but no
        /// ModificationType text.
        /// </summary>
        private ObservableCollection<dbmlRCModiTypeLink> _objdbmlRCModiTypeLink;
        [DataMember]
        public ObservableCollection<dbmlRCModiTypeLink> objdbmlRCModiTypeLink
        {
            get { return _objdbmlRCModiTypeLink; }
            set { _objdbmlRCModiTypeLink = value; RaisePropertyChanged("objdbmlRCModiTypeLink"); }
        }

        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }
    }
}
