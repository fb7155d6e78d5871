/*
 * Adds MobileNo and AddTypePropId to dbmlMemberDetailView, whose declaration in DataContracts.cs
 * carries the ServiceRow base and the other member fields. It also declares the add-type rows kept
 * per BPId and the result that returns them with a dbmlStatus.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Common.SmartePDSService
{
    // Member fields that ucMember edits: the member's mobile number (the head of family's is
    // used for SMS) and how the member was added (one of the business process's add types).
    public partial class dbmlMemberDetailView
    {
        /// <summary>
        /// A string here, unlike the decimal MobileNo of dbmlSMSLog, so spaces, a plus sign or a
        /// leading zero are kept as entered.
        /// </summary>
        private string _MobileNo;
        [DataMember]
        public string MobileNo
        {
            get { return _MobileNo; }
            set { _MobileNo = value; RaisePropertyChanged("MobileNo"); }
        }

        /// <summary>
        /// Nullable, so a member with no add type stays null. Once merged with the rest of the
        /// class, this member is written first under ordinal ordering, ahead of Age, because d
        /// sorts before g.
        /// </summary>
        private int? _AddTypePropId;
        [DataMember]
        public int? AddTypePropId
        {
            get { return _AddTypePropId; }
            set { _AddTypePropId = value; RaisePropertyChanged("AddTypePropId"); }
        }
    }

    // The member add types (properties) allowed for a business process.
    [DataContract]
    public partial class dbmlBPAddTypePropertyLinkView : ServiceRow
    {
        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        /// <summary>
        /// Same member names and types as dbmlProperties, but a separate contract name, so an
        /// element sent for one type does not deserialize as the other.
        /// </summary>
        private int _PropertyId;
        [DataMember]
        public int PropertyId
        {
            get { return _PropertyId; }
            set { _PropertyId = value; RaisePropertyChanged("PropertyId"); }
        }

        private string _PropertyName;
        [DataMember]
        public string PropertyName
        {
            get { return _PropertyName; }
            set { _PropertyName = value; RaisePropertyChanged("PropertyName"); }
        }
    }

    [DataContract]
    public partial class returndbmlBPAddTypePropertyLinkView : ServiceRow
    {
        private ObservableCollection<dbmlBPAddTypePropertyLinkView> _objdbmlBPAddTypePropertyLinkView;
        [DataMember]
        public ObservableCollection<dbmlBPAddTypePropertyLinkView> objdbmlBPAddTypePropertyLinkView
        {
            get { return _objdbmlBPAddTypePropertyLinkView; }
            set { _objdbmlBPAddTypePropertyLinkView = value; RaisePropertyChanged("objdbmlBPAddTypePropertyLinkView"); }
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
