/*
 * Defines ServiceRow and the row and result contracts built on it. Each property keeps its value
 * in a private field; its setter assigns that field and then calls RaisePropertyChanged with the
 * property's own name, which fires PropertyChanged for any listener. The dbml classes are single
 * rows, and the returndbml classes hold ObservableCollection lists of them, often beside one
 * dbmlStatus, as one response. Several classes are partial and gain members from the other
 * DataContracts files; all parts of a class merge into one contract serialized by the
 * DataContractSerializer.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace Common.SmartePDSService
{
    // The rows and results of the ration-card service, as its service reference declares them:
    // data contracts whose setters notify, so that screens bound to a row see its changes.
    [DataContract]
    public abstract class ServiceRow : INotifyPropertyChanged
    {
        /// <summary>
        /// ServiceRow carries the DataContract attribute because the DataContractSerializer rejects
        /// a contract type whose base class is not itself a contract. It declares no data members,
        /// so it adds nothing to any message. The event is not a data member either: handlers never
        /// serialize, and a freshly deserialized row starts with none, since the serializer builds
        /// objects without running constructors and this field stays null.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this after assigning its field, so a handler that reads the property
        /// already sees the new value. The string must match the property's name exactly: a binding
        /// on Age refreshes only when it receives "Age", so renaming a property without its string
        /// stops updates with no error. No equality check is made, so setting Age to 30 twice
        /// raises two events.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null test and the call cannot leave a null to invoke. With no
            // subscribers, the method does nothing.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                // Handlers run synchronously on the thread that called the setter, before the
                // setter returns. During deserialization the serializer also assigns members
                // through these setters, but no handler is attached by then.
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract]
    public partial class dbmlAddress : ServiceRow
    {
        /// <summary>
        /// AddressId and AddressTypePropId are non-nullable, so an address element sent without
        /// them reads 0. That is the same value a new row holds before any id is assigned, so code
        /// cannot tell those cases apart from this row alone.
        /// </summary>
        private int _AddressId;
        [DataMember]
        public int AddressId
        {
            get { return _AddressId; }
            set { _AddressId = value; RaisePropertyChanged("AddressId"); }
        }

        private int _AddressTypePropId;
        [DataMember]
        public int AddressTypePropId
        {
            get { return _AddressTypePropId; }
            set { _AddressTypePropId = value; RaisePropertyChanged("AddressTypePropId"); }
        }

        /// <summary>
        /// BPId and DocId are plain ints held as values only; this class checks nothing about them,
        /// and an absent element reads 0. dbmlSMSLog, dbmlDocument and dbmlWorkFlowActivityView
        /// carry members with the same two names.
        /// </summary>
        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        /// <summary>
        /// District, State and Tehsil each come three ways: an English text, a Hindi text and a
        /// nullable id. The setters do not keep them in step, so assigning District changes neither
        /// DistrictHindi nor DistrictId and raises a change only for District; whoever edits one
        /// form sets the others.
        /// </summary>
        private string _District;
        [DataMember]
        public string District
        {
            get { return _District; }
            set { _District = value; RaisePropertyChanged("District"); }
        }

        private string _DistrictHindi;
        [DataMember]
        public string DistrictHindi
        {
            get { return _DistrictHindi; }
            set { _DistrictHindi = value; RaisePropertyChanged("DistrictHindi"); }
        }

        /// <summary>
        /// With int? ids, comparisons are lifted: if DistrictId is null, DistrictId == 5 is false
        /// and DistrictId != 5 is true, and reading DistrictId.Value throws
        /// InvalidOperationException.
        /// </summary>
        private int? _DistrictId;
        [DataMember]
        public int? DistrictId
        {
            get { return _DistrictId; }
            set { _DistrictId = value; RaisePropertyChanged("DistrictId"); }
        }

        private int _DocId;
        [DataMember]
        public int DocId
        {
            get { return _DocId; }
            set { _DocId = value; RaisePropertyChanged("DocId"); }
        }

        /// <summary>
        /// HouseNo, Locality and their Hindi forms are independent strings. The Hindi text is not
        /// produced from the English here, so whoever fills the row sets both.
        /// </summary>
        private string _HouseNo;
        [DataMember]
        public string HouseNo
        {
            get { return _HouseNo; }
            set { _HouseNo = value; RaisePropertyChanged("HouseNo"); }
        }

        private string _HouseNoHindi;
        [DataMember]
        public string HouseNoHindi
        {
            get { return _HouseNoHindi; }
            set { _HouseNoHindi = value; RaisePropertyChanged("HouseNoHindi"); }
        }

        private string _Locality;
        [DataMember]
        public string Locality
        {
            get { return _Locality; }
            set { _Locality = value; RaisePropertyChanged("Locality"); }
        }

        private string _LocalityHindi;
        [DataMember]
        public string LocalityHindi
        {
            get { return _LocalityHindi; }
            set { _LocalityHindi = value; RaisePropertyChanged("LocalityHindi"); }
        }

        /// <summary>
        /// Held as a string, so leading zeros survive and no length or digit check is made here;
        /// any text, including empty, is stored and notified.
        /// </summary>
        private string _Pincode;
        [DataMember]
        public string Pincode
        {
            get { return _Pincode; }
            set { _Pincode = value; RaisePropertyChanged("Pincode"); }
        }

        private string _State;
        [DataMember]
        public string State
        {
            get { return _State; }
            set { _State = value; RaisePropertyChanged("State"); }
        }

        private string _StateHindi;
        [DataMember]
        public string StateHindi
        {
            get { return _StateHindi; }
            set { _StateHindi = value; RaisePropertyChanged("StateHindi"); }
        }

        private int? _StateId;
        [DataMember]
        public int? StateId
        {
            get { return _StateId; }
            set { _StateId = value; RaisePropertyChanged("StateId"); }
        }

        private string _Tehsil;
        [DataMember]
        public string Tehsil
        {
            get { return _Tehsil; }
            set { _Tehsil = value; RaisePropertyChanged("Tehsil"); }
        }

        private string _TehsilHindi;
        [DataMember]
        public string TehsilHindi
        {
            get { return _TehsilHindi; }
            set { _TehsilHindi = value; RaisePropertyChanged("TehsilHindi"); }
        }

        private int? _TehsilId;
        [DataMember]
        public int? TehsilId
        {
            get { return _TehsilId; }
            set { _TehsilId = value; RaisePropertyChanged("TehsilId"); }
        }

        /// <summary>
        /// VillageTownId stands alone in this class, with no text or Hindi name beside it, while
        /// dbmlMemberDetailView and dbmlRCHeader also carry a VillageTown text.
        /// </summary>
        private int? _VillageTownId;
        [DataMember]
        public int? VillageTownId
        {
            get { return _VillageTownId; }
            set { _VillageTownId = value; RaisePropertyChanged("VillageTownId"); }
        }

        /// <summary>
        /// WardNo is free text with no Hindi counterpart. It is written last under ordinal
        /// ordering, since every other member name here sorts before it.
        /// </summary>
        private string _WardNo;
        [DataMember]
        public string WardNo
        {
            get { return _WardNo; }
            set { _WardNo = value; RaisePropertyChanged("WardNo"); }
        }
    }

    [DataContract]
    public partial class dbmlBPModiTypeLinkView : ServiceRow
    {
        /// <summary>
        /// This declaration gives the class its ServiceRow base, BPId and ModificationTypeId, and
        /// DataContracts.CardDetail.cs adds ModificationType. All three form one contract, written
        /// in the ordinal order BPId, ModificationType, ModificationTypeId, because a name that is
        /// a prefix of another sorts first.
        /// </summary>
        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private int _ModificationTypeId;
        [DataMember]
        public int ModificationTypeId
        {
            get { return _ModificationTypeId; }
            set { _ModificationTypeId = value; RaisePropertyChanged("ModificationTypeId"); }
        }
    }

    [DataContract]
    public partial class dbmlBPWFElementLinkView : ServiceRow
    {
        /// <summary>
        /// The row's only member. returndbmlBPWFElementLinkView delivers a list of these rows with
        /// its own dbmlStatus, and a missing element reads as 0.
        /// </summary>
        private int _ElementId;
        [DataMember]
        public int ElementId
        {
            get { return _ElementId; }
            set { _ElementId = value; RaisePropertyChanged("ElementId"); }
        }
    }

    [DataContract]
    public partial class dbmlBusinessProcessList : ServiceRow
    {
        /// <summary>
        /// BusinessProcessId is the one number in this row; returndbmlMemberDetail carries a
        /// BusinessProcessId of the same name and type on the result itself.
        /// </summary>
        private int _BusinessProcessId;
        [DataMember]
        public int BusinessProcessId
        {
            get { return _BusinessProcessId; }
            set { _BusinessProcessId = value; RaisePropertyChanged("BusinessProcessId"); }
        }

        private string _BusinessProcessName;
        [DataMember]
        public string BusinessProcessName
        {
            get { return _BusinessProcessName; }
            set { _BusinessProcessName = value; RaisePropertyChanged("BusinessProcessName"); }
        }

        /// <summary>
        /// Four separate titles, each a plain string. An empty ViewTitleHindi is not filled from
        /// ViewTitle here, and SMSTitle is independent of both, so whoever shows or sends a title
        /// chooses which member to read.
        /// </summary>
        private string _SMSTitle;
        [DataMember]
        public string SMSTitle
        {
            get { return _SMSTitle; }
            set { _SMSTitle = value; RaisePropertyChanged("SMSTitle"); }
        }

        private string _ViewTitle;
        [DataMember]
        public string ViewTitle
        {
            get { return _ViewTitle; }
            set { _ViewTitle = value; RaisePropertyChanged("ViewTitle"); }
        }

        private string _ViewTitleHindi;
        [DataMember]
        public string ViewTitleHindi
        {
            get { return _ViewTitleHindi; }
            set { _ViewTitleHindi = value; RaisePropertyChanged("ViewTitleHindi"); }
        }
    }

    [DataContract]
    public partial class dbmldbmlTransactionView : ServiceRow
    {
        /// <summary>
        /// Both ids are non-nullable, so a row whose element lacks either reads it as 0.
        /// returndbmlRationCardComponent carries a list of these rows in
        /// objdbmldbmlTransactionView.
        /// </summary>
        private int _RationCardId;
        [DataMember]
        public int RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        private int _ReasonId;
        [DataMember]
        public int ReasonId
        {
            get { return _ReasonId; }
            set { _ReasonId = value; RaisePropertyChanged("ReasonId"); }
        }
    }

    [DataContract]
    public partial class dbmlDocument : ServiceRow
    {
    }

    [DataContract]
    public partial class dbmlGasAgency : ServiceRow
    {
        /// <summary>
        /// Each agency carries a GasCompanyId with the same name and type as dbmlGasCompany's id.
        /// dbmlMemberDetailView holds GasCompanyId and GasAgencyId as int?, so a member can have
        /// one set and the other null, and nothing here checks that they agree.
        /// </summary>
        private int _GasAgencyId;
        [DataMember]
        public int GasAgencyId
        {
            get { return _GasAgencyId; }
            set { _GasAgencyId = value; RaisePropertyChanged("GasAgencyId"); }
        }

        private string _GasAgencyName;
        [DataMember]
        public string GasAgencyName
        {
            get { return _GasAgencyName; }
            set { _GasAgencyName = value; RaisePropertyChanged("GasAgencyName"); }
        }

        private int _GasCompanyId;
        [DataMember]
        public int GasCompanyId
        {
            get { return _GasCompanyId; }
            set { _GasCompanyId = value; RaisePropertyChanged("GasCompanyId"); }
        }
    }

    [DataContract]
    public partial class dbmlGasCompany : ServiceRow
    {
        /// <summary>
        /// returndbmlGasCompany and returndbmlGasAgency each hold one of these lists with its own
        /// dbmlStatus, so companies and agencies arrive in separate result objects.
        /// </summary>
        private int _GasCompanyId;
        [DataMember]
        public int GasCompanyId
        {
            get { return _GasCompanyId; }
            set { _GasCompanyId = value; RaisePropertyChanged("GasCompanyId"); }
        }

        private string _GasCompanyName;
        [DataMember]
        public string GasCompanyName
        {
            get { return _GasCompanyName; }
            set { _GasCompanyName = value; RaisePropertyChanged("GasCompanyName"); }
        }
    }

    [DataContract]
    public partial class dbmlInspectionView : ServiceRow
    {
    }

    [DataContract]
    public partial class dbmlMastersCollection : ServiceRow
    {
        /// <summary>
        /// Only an id and a Name, with no Hindi text; returndbmlMastersCollection returns a list of
        /// these beside a dbmlStatus.
        /// </summary>
        private int _MastersCollectionId;
        [DataMember]
        public int MastersCollectionId
        {
            get { return _MastersCollectionId; }
            set { _MastersCollectionId = value; RaisePropertyChanged("MastersCollectionId"); }
        }

        private string _Name;
        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; RaisePropertyChanged("Name"); }
        }
    }

    [DataContract]
    public partial class dbmlMemberDetailView : ServiceRow
    {
        /// <summary>
        /// The members declared here merge with MobileNo and AddTypePropId from
        /// DataContracts.Member.cs. Age is an int set directly: no birth date member exists in this
        /// class, so nothing recomputes it, and an absent element reads 0.
        /// </summary>
        private int _Age;
        [DataMember]
        public int Age
        {
            get { return _Age; }
            set { _Age = value; RaisePropertyChanged("Age"); }
        }

        /// <summary>
        /// ConnectionTypePropId is non-nullable while GasCompanyId and GasAgencyId are int?. Every
        /// member row therefore carries a connection type value, 0 when the element is absent, even
        /// when both gas ids are null.
        /// </summary>
        private int _ConnectionTypePropId;
        [DataMember]
        public int ConnectionTypePropId
        {
            get { return _ConnectionTypePropId; }
            set { _ConnectionTypePropId = value; RaisePropertyChanged("ConnectionTypePropId"); }
        }

        private string _ConsumerNo;
        [DataMember]
        public string ConsumerNo
        {
            get { return _ConsumerNo; }
            set { _ConsumerNo = value; RaisePropertyChanged("ConsumerNo"); }
        }

        /// <summary>
        /// CreateDate and UpdateDate are non-nullable DateTime, so a row built on the client
        /// without setting them sends DateTime.MinValue; CreateId and UpdateId likewise go out as
        /// 0.
        /// </summary>
        private DateTime _CreateDate;
        [DataMember]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; RaisePropertyChanged("CreateDate"); }
        }

        private int _CreateId;
        [DataMember]
        public int CreateId
        {
            get { return _CreateId; }
            set { _CreateId = value; RaisePropertyChanged("CreateId"); }
        }

        /// <summary>
        /// District and Tehsil text sit beside nullable DistrictId and TehsilId, as on dbmlAddress
        /// but with no Hindi text here; each setter changes only its own field.
        /// </summary>
        private string _District;
        [DataMember]
        public string District
        {
            get { return _District; }
            set { _District = value; RaisePropertyChanged("District"); }
        }

        private int? _DistrictId;
        [DataMember]
        public int? DistrictId
        {
            get { return _DistrictId; }
            set { _DistrictId = value; RaisePropertyChanged("DistrictId"); }
        }

        private int? _GasAgencyId;
        [DataMember]
        public int? GasAgencyId
        {
            get { return _GasAgencyId; }
            set { _GasAgencyId = value; RaisePropertyChanged("GasAgencyId"); }
        }

        private int? _GasCompanyId;
        [DataMember]
        public int? GasCompanyId
        {
            get { return _GasCompanyId; }
            set { _GasCompanyId = value; RaisePropertyChanged("GasCompanyId"); }
        }

        /// <summary>
        /// A member row holds three ids: MemberDetailId and MemberId as int, and UniqueMemberId as
        /// int?. dbmlDocument also has a MemberDetailId, but as int?, so assigning this value there
        /// converts implicitly, while the reverse needs a cast that throws
        /// InvalidOperationException on null.
        /// </summary>
        private int _MemberDetailId;
        [DataMember]
        public int MemberDetailId
        {
            get { return _MemberDetailId; }
            set { _MemberDetailId = value; RaisePropertyChanged("MemberDetailId"); }
        }

        private int _MemberId;
        [DataMember]
        public int MemberId
        {
            get { return _MemberId; }
            set { _MemberId = value; RaisePropertyChanged("MemberId"); }
        }

        /// <summary>
        /// NameEnglish and NameHindi are separate strings, neither derived from the other; a change
        /// to one raises PropertyChanged for that name only.
        /// </summary>
        private string _NameEnglish;
        [DataMember]
        public string NameEnglish
        {
            get { return _NameEnglish; }
            set { _NameEnglish = value; RaisePropertyChanged("NameEnglish"); }
        }

        private string _NameHindi;
        [DataMember]
        public string NameHindi
        {
            get { return _NameHindi; }
            set { _NameHindi = value; RaisePropertyChanged("NameHindi"); }
        }

        /// <summary>
        /// Num and SrNo are both plain ints, with no rule here linking them to each other or to the
        /// row's position in a list; each reads 0 when absent.
        /// </summary>
        private int _Num;
        [DataMember]
        public int Num
        {
            get { return _Num; }
            set { _Num = value; RaisePropertyChanged("Num"); }
        }

        private int _RationCardId;
        [DataMember]
        public int RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        /// <summary>
        /// Nullable, so a member sent with no RefAckId stays null rather than reading 0.
        /// </summary>
        private int? _RefAckId;
        [DataMember]
        public int? RefAckId
        {
            get { return _RefAckId; }
            set { _RefAckId = value; RaisePropertyChanged("RefAckId"); }
        }

        /// <summary>
        /// RelationHOFMCId is a non-nullable id and ZZRelation a separate string; setting one
        /// changes neither the other nor its notification.
        /// </summary>
        private int _RelationHOFMCId;
        [DataMember]
        public int RelationHOFMCId
        {
            get { return _RelationHOFMCId; }
            set { _RelationHOFMCId = value; RaisePropertyChanged("RelationHOFMCId"); }
        }

        private int _SrNo;
        [DataMember]
        public int SrNo
        {
            get { return _SrNo; }
            set { _SrNo = value; RaisePropertyChanged("SrNo"); }
        }

        /// <summary>
        /// SurrenderDate is DateTime? and SurrenderRefNo a string, and nothing here requires both
        /// or neither, so a row can carry a date with no reference number or the reverse.
        /// dbmlRCHeader has the same pair with the same types.
        /// </summary>
        private DateTime? _SurrenderDate;
        [DataMember]
        public DateTime? SurrenderDate
        {
            get { return _SurrenderDate; }
            set { _SurrenderDate = value; RaisePropertyChanged("SurrenderDate"); }
        }

        private string _SurrenderRefNo;
        [DataMember]
        public string SurrenderRefNo
        {
            get { return _SurrenderRefNo; }
            set { _SurrenderRefNo = value; RaisePropertyChanged("SurrenderRefNo"); }
        }

        private string _Tehsil;
        [DataMember]
        public string Tehsil
        {
            get { return _Tehsil; }
            set { _Tehsil = value; RaisePropertyChanged("Tehsil"); }
        }

        private int? _TehsilId;
        [DataMember]
        public int? TehsilId
        {
            get { return _TehsilId; }
            set { _TehsilId = value; RaisePropertyChanged("TehsilId"); }
        }

        /// <summary>
        /// int? here and on dbmlPhoto, so comparing the two values uses lifted equality: null ==
        /// null is true, and null == 5 is false.
        /// </summary>
        private int? _UniqueMemberId;
        [DataMember]
        public int? UniqueMemberId
        {
            get { return _UniqueMemberId; }
            set { _UniqueMemberId = value; RaisePropertyChanged("UniqueMemberId"); }
        }

        private DateTime _UpdateDate;
        [DataMember]
        public DateTime UpdateDate
        {
            get { return _UpdateDate; }
            set { _UpdateDate = value; RaisePropertyChanged("UpdateDate"); }
        }

        private int _UpdateId;
        [DataMember]
        public int UpdateId
        {
            get { return _UpdateId; }
            set { _UpdateId = value; RaisePropertyChanged("UpdateId"); }
        }

        /// <summary>
        /// VillageTown text and VillageTownId follow the same pattern as district and tehsil:
        /// separate members, each raising its own change.
        /// </summary>
        private string _VillageTown;
        [DataMember]
        public string VillageTown
        {
            get { return _VillageTown; }
            set { _VillageTown = value; RaisePropertyChanged("VillageTown"); }
        }

        private int? _VillageTownId;
        [DataMember]
        public int? VillageTownId
        {
            get { return _VillageTownId; }
            set { _VillageTownId = value; RaisePropertyChanged("VillageTownId"); }
        }

        /// <summary>
        /// ZZRelation is written last under ordinal ordering, since Z sorts after every other
        /// leading capital here; it serializes and notifies like any other member.
        /// </summary>
        private string _ZZRelation;
        [DataMember]
        public string ZZRelation
        {
            get { return _ZZRelation; }
            set { _ZZRelation = value; RaisePropertyChanged("ZZRelation"); }
        }
    }

    [DataContract]
    public partial class dbmlPhoto : ServiceRow
    {
        /// <summary>
        /// This declaration holds only UniqueMemberId, and DataContracts.Photo.cs adds the Photo
        /// bytes; the two merge into one contract. Because the id is nullable, it can be left unset
        /// on a row that carries only an image.
        /// </summary>
        private int? _UniqueMemberId;
        [DataMember]
        public int? UniqueMemberId
        {
            get { return _UniqueMemberId; }
            set { _UniqueMemberId = value; RaisePropertyChanged("UniqueMemberId"); }
        }
    }

    [DataContract]
    public partial class dbmlPKTable : ServiceRow
    {
        /// <summary>
        /// A single id inside its own row. returndbmlRationCard and
        /// returndbmlRationCardDeactivation each hold one of these, not a list, so reading
        /// objdbmlPKTable.PKTableId throws NullReferenceException when the response carried no such
        /// element.
        /// </summary>
        private int _PKTableId;
        [DataMember]
        public int PKTableId
        {
            get { return _PKTableId; }
            set { _PKTableId = value; RaisePropertyChanged("PKTableId"); }
        }
    }

    [DataContract]
    public partial class dbmlProperties : ServiceRow
    {
        /// <summary>
        /// A property id and its name. returndbmlProperties delivers a list of them with a
        /// dbmlStatus, and dbmlBPAddTypePropertyLinkView repeats both members with a BPId.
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
    public partial class dbmlRationCardComponentView : ServiceRow
    {
        /// <summary>
        /// EmailId and MobileNo are plain strings with no format check in their setters; any text,
        /// including empty or null, is stored and notified.
        /// </summary>
        private string _ApplicantName;
        [DataMember]
        public string ApplicantName
        {
            get { return _ApplicantName; }
            set { _ApplicantName = value; RaisePropertyChanged("ApplicantName"); }
        }

        private DateTime? _ApplicationDate;
        [DataMember]
        public DateTime? ApplicationDate
        {
            get { return _ApplicationDate; }
            set { _ApplicationDate = value; RaisePropertyChanged("ApplicationDate"); }
        }

        private string _EmailId;
        [DataMember]
        public string EmailId
        {
            get { return _EmailId; }
            set { _EmailId = value; RaisePropertyChanged("EmailId"); }
        }

        /// <summary>
        /// ManualRCNo and SmartCardNo are text beside the int RationCardId, and none of them is
        /// derived from another in this class.
        /// </summary>
        private string _ManualRCNo;
        [DataMember]
        public string ManualRCNo
        {
            get { return _ManualRCNo; }
            set { _ManualRCNo = value; RaisePropertyChanged("ManualRCNo"); }
        }

        private string _MobileNo;
        [DataMember]
        public string MobileNo
        {
            get { return _MobileNo; }
            set { _MobileNo = value; RaisePropertyChanged("MobileNo"); }
        }

        private int _RationCardId;
        [DataMember]
        public int RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        private string _SmartCardNo;
        [DataMember]
        public string SmartCardNo
        {
            get { return _SmartCardNo; }
            set { _SmartCardNo = value; RaisePropertyChanged("SmartCardNo"); }
        }
    }

    [DataContract]
    public partial class dbmlRationCardInterIslandSurrenderView : ServiceRow
    {
        /// <summary>
        /// Unlike the component and self views, this row has no RationCardId; every card number it
        /// carries (OldRCNo, ManualRCNo and SmartCardNo) is a string.
        /// </summary>
        private string _ApplicantName;
        [DataMember]
        public string ApplicantName
        {
            get { return _ApplicantName; }
            set { _ApplicantName = value; RaisePropertyChanged("ApplicantName"); }
        }

        private DateTime? _ApplicationDate;
        [DataMember]
        public DateTime? ApplicationDate
        {
            get { return _ApplicationDate; }
            set { _ApplicationDate = value; RaisePropertyChanged("ApplicationDate"); }
        }

        private string _ManualRCNo;
        [DataMember]
        public string ManualRCNo
        {
            get { return _ManualRCNo; }
            set { _ManualRCNo = value; RaisePropertyChanged("ManualRCNo"); }
        }

        private string _OldRCNo;
        [DataMember]
        public string OldRCNo
        {
            get { return _OldRCNo; }
            set { _OldRCNo = value; RaisePropertyChanged("OldRCNo"); }
        }

        private string _SmartCardNo;
        [DataMember]
        public string SmartCardNo
        {
            get { return _SmartCardNo; }
            set { _SmartCardNo = value; RaisePropertyChanged("SmartCardNo"); }
        }

        private string _ZZShopNo;
        [DataMember]
        public string ZZShopNo
        {
            get { return _ZZShopNo; }
            set { _ZZShopNo = value; RaisePropertyChanged("ZZShopNo"); }
        }
    }

    [DataContract]
    public partial class dbmlRationCardSelfView : ServiceRow
    {
        /// <summary>
        /// int? here, so a card row with no acknowledgement stays null. Reading .Value on it then
        /// throws InvalidOperationException, while GetValueOrDefault gives 0.
        /// </summary>
        private int? _AcknowledgementId;
        [DataMember]
        public int? AcknowledgementId
        {
            get { return _AcknowledgementId; }
            set { _AcknowledgementId = value; RaisePropertyChanged("AcknowledgementId"); }
        }

        private string _ApplicantName;
        [DataMember]
        public string ApplicantName
        {
            get { return _ApplicantName; }
            set { _ApplicantName = value; RaisePropertyChanged("ApplicantName"); }
        }

        /// <summary>
        /// ApplicantName and ApplicantNameHindi are separate strings. Neither is filled from the
        /// other here, and a change raises PropertyChanged for that one name.
        /// </summary>
        private string _ApplicantNameHindi;
        [DataMember]
        public string ApplicantNameHindi
        {
            get { return _ApplicantNameHindi; }
            set { _ApplicantNameHindi = value; RaisePropertyChanged("ApplicantNameHindi"); }
        }

        private DateTime? _ApplicationDate;
        [DataMember]
        public DateTime? ApplicationDate
        {
            get { return _ApplicationDate; }
            set { _ApplicationDate = value; RaisePropertyChanged("ApplicationDate"); }
        }

        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private string _BPLSurveyNo;
        [DataMember]
        public string BPLSurveyNo
        {
            get { return _BPLSurveyNo; }
            set { _BPLSurveyNo = value; RaisePropertyChanged("BPLSurveyNo"); }
        }

        /// <summary>
        /// CastMCId, CategoryMCId and ResidentialTypeMCId are nullable, while RCTypeMCId and
        /// ReligionMCId are not. The latter two read 0 when their elements are absent, which a
        /// binding cannot tell apart from a real 0.
        /// </summary>
        private int? _CastMCId;
        [DataMember]
        public int? CastMCId
        {
            get { return _CastMCId; }
            set { _CastMCId = value; RaisePropertyChanged("CastMCId"); }
        }

        private int? _CategoryMCId;
        [DataMember]
        public int? CategoryMCId
        {
            get { return _CategoryMCId; }
            set { _CategoryMCId = value; RaisePropertyChanged("CategoryMCId"); }
        }

        /// <summary>
        /// CreateDate, UpdateDate, CreateId and UpdateId are non-nullable, so a card row built on
        /// the client without them sends DateTime.MinValue and 0; the service receives those
        /// values, not an absence.
        /// </summary>
        private DateTime _CreateDate;
        [DataMember]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; RaisePropertyChanged("CreateDate"); }
        }

        private int _CreateId;
        [DataMember]
        public int CreateId
        {
            get { return _CreateId; }
            set { _CreateId = value; RaisePropertyChanged("CreateId"); }
        }

        private int? _DistrictId;
        [DataMember]
        public int? DistrictId
        {
            get { return _DistrictId; }
            set { _DistrictId = value; RaisePropertyChanged("DistrictId"); }
        }

        /// <summary>
        /// FPSId and RequestedFPSId are separate nullable ids, and setting one never changes the
        /// other. They share the int type of dbmlFPS.FPSId, but dbmlSCPrintRationCardHeaderView
        /// holds FPSId as a non-nullable int, so copying a null value there needs a default.
        /// </summary>
        private int? _FPSId;
        [DataMember]
        public int? FPSId
        {
            get { return _FPSId; }
            set { _FPSId = value; RaisePropertyChanged("FPSId"); }
        }

        private int _LinkId;
        [DataMember]
        public int LinkId
        {
            get { return _LinkId; }
            set { _LinkId = value; RaisePropertyChanged("LinkId"); }
        }

        private string _ManualRCNo;
        [DataMember]
        public string ManualRCNo
        {
            get { return _ManualRCNo; }
            set { _ManualRCNo = value; RaisePropertyChanged("ManualRCNo"); }
        }

        /// <summary>
        /// OfficeId and LinkId are non-nullable ints and read 0 when absent. dbmlRCHeader,
        /// dbmlRCDeactivation and the workflow rows carry OfficeId too, with the same int type.
        /// </summary>
        private int _OfficeId;
        [DataMember]
        public int OfficeId
        {
            get { return _OfficeId; }
            set { _OfficeId = value; RaisePropertyChanged("OfficeId"); }
        }

        /// <summary>
        /// OldRCIssueDate is nullable, unlike CreateDate and UpdateDate in this row, which read
        /// DateTime.MinValue when unset.
        /// </summary>
        private DateTime? _OldRCIssueDate;
        [DataMember]
        public DateTime? OldRCIssueDate
        {
            get { return _OldRCIssueDate; }
            set { _OldRCIssueDate = value; RaisePropertyChanged("OldRCIssueDate"); }
        }

        private string _OldRCNo;
        [DataMember]
        public string OldRCNo
        {
            get { return _OldRCNo; }
            set { _OldRCNo = value; RaisePropertyChanged("OldRCNo"); }
        }

        /// <summary>
        /// PhoneNo is a string alongside ZZMobileNo and ZZEmailId; the three are set separately,
        /// and none is checked for format here.
        /// </summary>
        private string _PhoneNo;
        [DataMember]
        public string PhoneNo
        {
            get { return _PhoneNo; }
            set { _PhoneNo = value; RaisePropertyChanged("PhoneNo"); }
        }

        /// <summary>
        /// A string here and on dbmlSCPrintRationCardHeaderView, so any leading zeros or letters
        /// are kept.
        /// </summary>
        private string _PLCCode;
        [DataMember]
        public string PLCCode
        {
            get { return _PLCCode; }
            set { _PLCCode = value; RaisePropertyChanged("PLCCode"); }
        }

        /// <summary>
        /// RationCardId, RCId and SetRCId are three distinct members: RationCardId and SetRCId are
        /// int, and RCId is int?. dbmlRCHeader carries Set1RCId, Set2RCId and Set3RCId instead of a
        /// single SetRCId.
        /// </summary>
        private int _RationCardId;
        [DataMember]
        public int RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        private int? _RCId;
        [DataMember]
        public int? RCId
        {
            get { return _RCId; }
            set { _RCId = value; RaisePropertyChanged("RCId"); }
        }

        private int _RCTypeMCId;
        [DataMember]
        public int RCTypeMCId
        {
            get { return _RCTypeMCId; }
            set { _RCTypeMCId = value; RaisePropertyChanged("RCTypeMCId"); }
        }

        private int _ReligionMCId;
        [DataMember]
        public int ReligionMCId
        {
            get { return _ReligionMCId; }
            set { _ReligionMCId = value; RaisePropertyChanged("ReligionMCId"); }
        }

        private int? _RequestedFPSId;
        [DataMember]
        public int? RequestedFPSId
        {
            get { return _RequestedFPSId; }
            set { _RequestedFPSId = value; RaisePropertyChanged("RequestedFPSId"); }
        }

        private int? _ResidentialTypeMCId;
        [DataMember]
        public int? ResidentialTypeMCId
        {
            get { return _ResidentialTypeMCId; }
            set { _ResidentialTypeMCId = value; RaisePropertyChanged("ResidentialTypeMCId"); }
        }

        private int _SetRCId;
        [DataMember]
        public int SetRCId
        {
            get { return _SetRCId; }
            set { _SetRCId = value; RaisePropertyChanged("SetRCId"); }
        }

        private string _SmartCardNo;
        [DataMember]
        public string SmartCardNo
        {
            get { return _SmartCardNo; }
            set { _SmartCardNo = value; RaisePropertyChanged("SmartCardNo"); }
        }

        /// <summary>
        /// A plain int; dbmlWorkFlow, dbmlWorkFlowActivityView and dbmlRCDeactivation carry members
        /// of the same name and type.
        /// </summary>
        private int _StatusPropertyId;
        [DataMember]
        public int StatusPropertyId
        {
            get { return _StatusPropertyId; }
            set { _StatusPropertyId = value; RaisePropertyChanged("StatusPropertyId"); }
        }

        private string _SurrenderFrom;
        [DataMember]
        public string SurrenderFrom
        {
            get { return _SurrenderFrom; }
            set { _SurrenderFrom = value; RaisePropertyChanged("SurrenderFrom"); }
        }

        private int? _TehsilId;
        [DataMember]
        public int? TehsilId
        {
            get { return _TehsilId; }
            set { _TehsilId = value; RaisePropertyChanged("TehsilId"); }
        }

        private DateTime _UpdateDate;
        [DataMember]
        public DateTime UpdateDate
        {
            get { return _UpdateDate; }
            set { _UpdateDate = value; RaisePropertyChanged("UpdateDate"); }
        }

        private int _UpdateId;
        [DataMember]
        public int UpdateId
        {
            get { return _UpdateId; }
            set { _UpdateId = value; RaisePropertyChanged("UpdateId"); }
        }

        private int? _VillageTownId;
        [DataMember]
        public int? VillageTownId
        {
            get { return _VillageTownId; }
            set { _VillageTownId = value; RaisePropertyChanged("VillageTownId"); }
        }

        /// <summary>
        /// The ZZ members serialize, deserialize and notify like the rest. Under ordinal ordering
        /// they are written after every other member here, in the order ZZEmailId, ZZMobileNo,
        /// ZZShopName, ZZShopNo.
        /// </summary>
        private string _ZZEmailId;
        [DataMember]
        public string ZZEmailId
        {
            get { return _ZZEmailId; }
            set { _ZZEmailId = value; RaisePropertyChanged("ZZEmailId"); }
        }

        private string _ZZMobileNo;
        [DataMember]
        public string ZZMobileNo
        {
            get { return _ZZMobileNo; }
            set { _ZZMobileNo = value; RaisePropertyChanged("ZZMobileNo"); }
        }

        private string _ZZShopName;
        [DataMember]
        public string ZZShopName
        {
            get { return _ZZShopName; }
            set { _ZZShopName = value; RaisePropertyChanged("ZZShopName"); }
        }

        private string _ZZShopNo;
        [DataMember]
        public string ZZShopNo
        {
            get { return _ZZShopNo; }
            set { _ZZShopNo = value; RaisePropertyChanged("ZZShopNo"); }
        }
    }

    [DataContract]
    public partial class dbmlRCDeactivation : ServiceRow
    {
        /// <summary>
        /// AcknowledgementId and ApplicationDate are nullable, while CreateDate, UpdateDate and the
        /// int ids are not; those read DateTime.MinValue or 0 when absent.
        /// </summary>
        private int? _AcknowledgementId;
        [DataMember]
        public int? AcknowledgementId
        {
            get { return _AcknowledgementId; }
            set { _AcknowledgementId = value; RaisePropertyChanged("AcknowledgementId"); }
        }

        private DateTime? _ApplicationDate;
        [DataMember]
        public DateTime? ApplicationDate
        {
            get { return _ApplicationDate; }
            set { _ApplicationDate = value; RaisePropertyChanged("ApplicationDate"); }
        }

        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private DateTime _CreateDate;
        [DataMember]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; RaisePropertyChanged("CreateDate"); }
        }

        private int _CreateId;
        [DataMember]
        public int CreateId
        {
            get { return _CreateId; }
            set { _CreateId = value; RaisePropertyChanged("CreateId"); }
        }

        /// <summary>
        /// DeactivationId appears as an int on both this row and dbmlRCDeactivationDetailView, and
        /// it is the only member the two types have in common. returndbmlRationCardDeactivation
        /// holds both kinds of row in separate lists.
        /// </summary>
        private int _DeactivationId;
        [DataMember]
        public int DeactivationId
        {
            get { return _DeactivationId; }
            set { _DeactivationId = value; RaisePropertyChanged("DeactivationId"); }
        }

        private int _OfficeId;
        [DataMember]
        public int OfficeId
        {
            get { return _OfficeId; }
            set { _OfficeId = value; RaisePropertyChanged("OfficeId"); }
        }

        private int _StatusPropertyId;
        [DataMember]
        public int StatusPropertyId
        {
            get { return _StatusPropertyId; }
            set { _StatusPropertyId = value; RaisePropertyChanged("StatusPropertyId"); }
        }

        private DateTime _UpdateDate;
        [DataMember]
        public DateTime UpdateDate
        {
            get { return _UpdateDate; }
            set { _UpdateDate = value; RaisePropertyChanged("UpdateDate"); }
        }

        private int _UpdateId;
        [DataMember]
        public int UpdateId
        {
            get { return _UpdateId; }
            set { _UpdateId = value; RaisePropertyChanged("UpdateId"); }
        }
    }

    [DataContract]
    public partial class dbmlRCDeactivationDetailView : ServiceRow
    {
        /// <summary>
        /// DeactivationReasonId and the ZZReason text are separate members, so changing one leaves
        /// the other as it was.
        /// </summary>
        private int _DeactivationDetailId;
        [DataMember]
        public int DeactivationDetailId
        {
            get { return _DeactivationDetailId; }
            set { _DeactivationDetailId = value; RaisePropertyChanged("DeactivationDetailId"); }
        }

        private int _DeactivationId;
        [DataMember]
        public int DeactivationId
        {
            get { return _DeactivationId; }
            set { _DeactivationId = value; RaisePropertyChanged("DeactivationId"); }
        }

        private int _DeactivationReasonId;
        [DataMember]
        public int DeactivationReasonId
        {
            get { return _DeactivationReasonId; }
            set { _DeactivationReasonId = value; RaisePropertyChanged("DeactivationReasonId"); }
        }

        /// <summary>
        /// HOFName, ManualRCNo and SmartCardNo are text stored on each detail row itself; changing
        /// them on one row leaves every other row as it was.
        /// </summary>
        private string _HOFName;
        [DataMember]
        public string HOFName
        {
            get { return _HOFName; }
            set { _HOFName = value; RaisePropertyChanged("HOFName"); }
        }

        private string _ManualRCNo;
        [DataMember]
        public string ManualRCNo
        {
            get { return _ManualRCNo; }
            set { _ManualRCNo = value; RaisePropertyChanged("ManualRCNo"); }
        }

        private int _RationCardId;
        [DataMember]
        public int RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        /// <summary>
        /// RCId is a non-nullable int here but int? on dbmlRationCardSelfView. Copying from that
        /// view with a cast throws InvalidOperationException when the value is null, while
        /// GetValueOrDefault gives 0.
        /// </summary>
        private int _RCId;
        [DataMember]
        public int RCId
        {
            get { return _RCId; }
            set { _RCId = value; RaisePropertyChanged("RCId"); }
        }

        /// <summary>
        /// RCTypeId is an int and ZZRCType a string; neither setter updates the other.
        /// </summary>
        private int _RCTypeId;
        [DataMember]
        public int RCTypeId
        {
            get { return _RCTypeId; }
            set { _RCTypeId = value; RaisePropertyChanged("RCTypeId"); }
        }

        private string _Remark;
        [DataMember]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; RaisePropertyChanged("Remark"); }
        }

        private string _SmartCardNo;
        [DataMember]
        public string SmartCardNo
        {
            get { return _SmartCardNo; }
            set { _SmartCardNo = value; RaisePropertyChanged("SmartCardNo"); }
        }

        /// <summary>
        /// ZZApplicantPhoneNo and ZZShopPhonNo are strings with no format check, like the other
        /// phone members.
        /// </summary>
        private string _ZZApplicantPhoneNo;
        [DataMember]
        public string ZZApplicantPhoneNo
        {
            get { return _ZZApplicantPhoneNo; }
            set { _ZZApplicantPhoneNo = value; RaisePropertyChanged("ZZApplicantPhoneNo"); }
        }

        private string _ZZRCType;
        [DataMember]
        public string ZZRCType
        {
            get { return _ZZRCType; }
            set { _ZZRCType = value; RaisePropertyChanged("ZZRCType"); }
        }

        private string _ZZReason;
        [DataMember]
        public string ZZReason
        {
            get { return _ZZReason; }
            set { _ZZReason = value; RaisePropertyChanged("ZZReason"); }
        }

        private string _ZZShopOwnerName;
        [DataMember]
        public string ZZShopOwnerName
        {
            get { return _ZZShopOwnerName; }
            set { _ZZShopOwnerName = value; RaisePropertyChanged("ZZShopOwnerName"); }
        }

        /// <summary>
        /// Each member name is also its element name on the wire. Renaming ZZShopPhonNo, or any
        /// member here, leaves the incoming element unmatched and the property at its default.
        /// </summary>
        private string _ZZShopPhonNo;
        [DataMember]
        public string ZZShopPhonNo
        {
            get { return _ZZShopPhonNo; }
            set { _ZZShopPhonNo = value; RaisePropertyChanged("ZZShopPhonNo"); }
        }
    }

    [DataContract]
    public partial class dbmlRCDeactivationView : ServiceRow
    {
    }

    [DataContract]
    public partial class dbmlRCHeader : ServiceRow
    {
        /// <summary>
        /// An int whose name differs from the AcknowledgementId members of the view rows, so it is
        /// a separate element on the wire.
        /// </summary>
        private int _AcknowledgementNo;
        [DataMember]
        public int AcknowledgementNo
        {
            get { return _AcknowledgementNo; }
            set { _AcknowledgementNo = value; RaisePropertyChanged("AcknowledgementNo"); }
        }

        /// <summary>
        /// An int, so it carries whole units only; a fractional amount cannot be stored in this
        /// member.
        /// </summary>
        private int _Amount;
        [DataMember]
        public int Amount
        {
            get { return _Amount; }
            set { _Amount = value; RaisePropertyChanged("Amount"); }
        }

        /// <summary>
        /// AppId is a string and stands apart from the numeric AcknowledgementNo and RationCardId;
        /// nothing here derives one from another.
        /// </summary>
        private string _AppId;
        [DataMember]
        public string AppId
        {
            get { return _AppId; }
            set { _AppId = value; RaisePropertyChanged("AppId"); }
        }

        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private DateTime _CreateDate;
        [DataMember]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; RaisePropertyChanged("CreateDate"); }
        }

        private int _CreateId;
        [DataMember]
        public int CreateId
        {
            get { return _CreateId; }
            set { _CreateId = value; RaisePropertyChanged("CreateId"); }
        }

        private string _District;
        [DataMember]
        public string District
        {
            get { return _District; }
            set { _District = value; RaisePropertyChanged("District"); }
        }

        /// <summary>
        /// DistrictId, StateId, TehsilId and VillageTownId are nullable, with District, Tehsil and
        /// VillageTown as text beside them. OfficeId, OptionMCId and PaymentModeId are non-nullable
        /// and read 0 when absent.
        /// </summary>
        private int? _DistrictId;
        [DataMember]
        public int? DistrictId
        {
            get { return _DistrictId; }
            set { _DistrictId = value; RaisePropertyChanged("DistrictId"); }
        }

        /// <summary>
        /// Nullable, so a header with no inspector assigned stays null; GetValueOrDefault gives 0
        /// rather than throwing.
        /// </summary>
        private int? _InspectById;
        [DataMember]
        public int? InspectById
        {
            get { return _InspectById; }
            set { _InspectById = value; RaisePropertyChanged("InspectById"); }
        }

        private int _OfficeId;
        [DataMember]
        public int OfficeId
        {
            get { return _OfficeId; }
            set { _OfficeId = value; RaisePropertyChanged("OfficeId"); }
        }

        private int _OptionMCId;
        [DataMember]
        public int OptionMCId
        {
            get { return _OptionMCId; }
            set { _OptionMCId = value; RaisePropertyChanged("OptionMCId"); }
        }

        private int _PaymentModeId;
        [DataMember]
        public int PaymentModeId
        {
            get { return _PaymentModeId; }
            set { _PaymentModeId = value; RaisePropertyChanged("PaymentModeId"); }
        }

        private int _RationCardId;
        [DataMember]
        public int RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        /// <summary>
        /// ReceiptDate is DateTime? and ReceiptNo a string; nothing here requires both to be set
        /// together.
        /// </summary>
        private DateTime? _ReceiptDate;
        [DataMember]
        public DateTime? ReceiptDate
        {
            get { return _ReceiptDate; }
            set { _ReceiptDate = value; RaisePropertyChanged("ReceiptDate"); }
        }

        private string _ReceiptNo;
        [DataMember]
        public string ReceiptNo
        {
            get { return _ReceiptNo; }
            set { _ReceiptNo = value; RaisePropertyChanged("ReceiptNo"); }
        }

        private string _Remark;
        [DataMember]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; RaisePropertyChanged("Remark"); }
        }

        /// <summary>
        /// Set1RCId is a non-nullable int while Set2RCId and Set3RCId are int?, so a header always
        /// carries a first value (0 if absent) and may lack the other two. dbmlRCHeaderSearchView
        /// holds Set1RCId as int?, and dbmlRCHeaderOnlySearchBPView holds it as a string.
        /// </summary>
        private int _Set1RCId;
        [DataMember]
        public int Set1RCId
        {
            get { return _Set1RCId; }
            set { _Set1RCId = value; RaisePropertyChanged("Set1RCId"); }
        }

        private int? _Set2RCId;
        [DataMember]
        public int? Set2RCId
        {
            get { return _Set2RCId; }
            set { _Set2RCId = value; RaisePropertyChanged("Set2RCId"); }
        }

        private int? _Set3RCId;
        [DataMember]
        public int? Set3RCId
        {
            get { return _Set3RCId; }
            set { _Set3RCId = value; RaisePropertyChanged("Set3RCId"); }
        }

        /// <summary>
        /// A string, unlike the int FPSId members of the card views, so relating the two needs a
        /// conversion.
        /// </summary>
        private string _ShopId;
        [DataMember]
        public string ShopId
        {
            get { return _ShopId; }
            set { _ShopId = value; RaisePropertyChanged("ShopId"); }
        }

        private int? _StateId;
        [DataMember]
        public int? StateId
        {
            get { return _StateId; }
            set { _StateId = value; RaisePropertyChanged("StateId"); }
        }

        private DateTime? _SurrenderDate;
        [DataMember]
        public DateTime? SurrenderDate
        {
            get { return _SurrenderDate; }
            set { _SurrenderDate = value; RaisePropertyChanged("SurrenderDate"); }
        }

        private string _SurrenderRefNo;
        [DataMember]
        public string SurrenderRefNo
        {
            get { return _SurrenderRefNo; }
            set { _SurrenderRefNo = value; RaisePropertyChanged("SurrenderRefNo"); }
        }

        private string _Tehsil;
        [DataMember]
        public string Tehsil
        {
            get { return _Tehsil; }
            set { _Tehsil = value; RaisePropertyChanged("Tehsil"); }
        }

        private int? _TehsilId;
        [DataMember]
        public int? TehsilId
        {
            get { return _TehsilId; }
            set { _TehsilId = value; RaisePropertyChanged("TehsilId"); }
        }

        private DateTime _UpdateDate;
        [DataMember]
        public DateTime UpdateDate
        {
            get { return _UpdateDate; }
            set { _UpdateDate = value; RaisePropertyChanged("UpdateDate"); }
        }

        private int _UpdateId;
        [DataMember]
        public int UpdateId
        {
            get { return _UpdateId; }
            set { _UpdateId = value; RaisePropertyChanged("UpdateId"); }
        }

        private string _VillageTown;
        [DataMember]
        public string VillageTown
        {
            get { return _VillageTown; }
            set { _VillageTown = value; RaisePropertyChanged("VillageTown"); }
        }

        private int? _VillageTownId;
        [DataMember]
        public int? VillageTownId
        {
            get { return _VillageTownId; }
            set { _VillageTownId = value; RaisePropertyChanged("VillageTownId"); }
        }

        /// <summary>
        /// A string here but an int on dbmlWorkFlow and dbmlWorkFlowActivityView, so comparing them
        /// needs int.Parse or ToString. int.Parse throws FormatException on empty or non-numeric
        /// text.
        /// </summary>
        private string _WorkFlowId;
        [DataMember]
        public string WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; RaisePropertyChanged("WorkFlowId"); }
        }

        /// <summary>
        /// Declared last, yet the serializer writes members in ordinal name order and expects that
        /// order when reading. Since C sorts before a, RCHeaderStatusId goes out after Amount and
        /// AppId but before RationCardId, ReceiptDate and Remark.
        /// </summary>
        private int _RCHeaderStatusId;
        [DataMember]
        public int RCHeaderStatusId
        {
            get { return _RCHeaderStatusId; }
            set { _RCHeaderStatusId = value; RaisePropertyChanged("RCHeaderStatusId"); }
        }
    }

    [DataContract]
    public partial class dbmlRCHeaderOnlySearchBPView : ServiceRow
    {
        /// <summary>
        /// RationCardId and Set1RCId are strings in this search row, not ints as on dbmlRCHeader.
        /// int.TryParse returns false for empty or non-numeric text instead of throwing, and leaves
        /// 0 in its out value.
        /// </summary>
        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private string _RationCardId;
        [DataMember]
        public string RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        private string _Set1RCId;
        [DataMember]
        public string Set1RCId
        {
            get { return _Set1RCId; }
            set { _Set1RCId = value; RaisePropertyChanged("Set1RCId"); }
        }
    }

    [DataContract]
    public partial class dbmlRCHeaderSearchView : ServiceRow
    {
        /// <summary>
        /// Members are declared out of ordinal order, but the serializer writes AcknowledgementId,
        /// ApplicationDate, HOFName, ManualRCNo and Set1RCId in that order regardless; c sorts
        /// before p in the first two names.
        /// </summary>
        private string _AcknowledgementId;
        [DataMember]
        public string AcknowledgementId
        {
            get { return _AcknowledgementId; }
            set { _AcknowledgementId = value; RaisePropertyChanged("AcknowledgementId"); }
        }

        private int? _Set1RCId;
        [DataMember]
        public int? Set1RCId
        {
            get { return _Set1RCId; }
            set { _Set1RCId = value; RaisePropertyChanged("Set1RCId"); }
        }

        private string _HOFName;
        [DataMember]
        public string HOFName
        {
            get { return _HOFName; }
            set { _HOFName = value; RaisePropertyChanged("HOFName"); }
        }

        private string _ManualRCNo;
        [DataMember]
        public string ManualRCNo
        {
            get { return _ManualRCNo; }
            set { _ManualRCNo = value; RaisePropertyChanged("ManualRCNo"); }
        }

        private DateTime? _ApplicationDate;
        [DataMember]
        public DateTime? ApplicationDate
        {
            get { return _ApplicationDate; }
            set { _ApplicationDate = value; RaisePropertyChanged("ApplicationDate"); }
        }
    }

    [DataContract]
    public partial class dbmlRCModiTypeLink : ServiceRow
    {
        /// <summary>
        /// Same two members, names and types as BPId and ModificationTypeId on
        /// dbmlBPModiTypeLinkView, but with its own contract name, so an element sent for one class
        /// does not deserialize as the other. returndbmlRationCard and returndbmlRCModiTypeLink
        /// both carry lists of these.
        /// </summary>
        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private int _ModificationTypeId;
        [DataMember]
        public int ModificationTypeId
        {
            get { return _ModificationTypeId; }
            set { _ModificationTypeId = value; RaisePropertyChanged("ModificationTypeId"); }
        }
    }

    [DataContract]
    public partial class dbmlSCPrintRationCardHeaderView : ServiceRow
    {
        /// <summary>
        /// An int named without the PropId ending of dbmlMemberDetailView.ConnectionTypePropId, so
        /// the two are separate elements on the wire.
        /// </summary>
        private int _ConnectionType;
        [DataMember]
        public int ConnectionType
        {
            get { return _ConnectionType; }
            set { _ConnectionType = value; RaisePropertyChanged("ConnectionType"); }
        }

        /// <summary>
        /// Every member here except OldRCNo, PLCCode and SmartCardNo is non-nullable. The int
        /// members read 0, and RCIssueDate and RCValidUpTo read DateTime.MinValue, when absent;
        /// this FPSId differs from the nullable FPSId of dbmlRationCardSelfView.
        /// </summary>
        private int _FPSId;
        [DataMember]
        public int FPSId
        {
            get { return _FPSId; }
            set { _FPSId = value; RaisePropertyChanged("FPSId"); }
        }

        private string _OldRCNo;
        [DataMember]
        public string OldRCNo
        {
            get { return _OldRCNo; }
            set { _OldRCNo = value; RaisePropertyChanged("OldRCNo"); }
        }

        private string _PLCCode;
        [DataMember]
        public string PLCCode
        {
            get { return _PLCCode; }
            set { _PLCCode = value; RaisePropertyChanged("PLCCode"); }
        }

        private int _RationCardId;
        [DataMember]
        public int RationCardId
        {
            get { return _RationCardId; }
            set { _RationCardId = value; RaisePropertyChanged("RationCardId"); }
        }

        private DateTime _RCIssueDate;
        [DataMember]
        public DateTime RCIssueDate
        {
            get { return _RCIssueDate; }
            set { _RCIssueDate = value; RaisePropertyChanged("RCIssueDate"); }
        }

        private int _RCStatus;
        [DataMember]
        public int RCStatus
        {
            get { return _RCStatus; }
            set { _RCStatus = value; RaisePropertyChanged("RCStatus"); }
        }

        private int _RCTypeMCId;
        [DataMember]
        public int RCTypeMCId
        {
            get { return _RCTypeMCId; }
            set { _RCTypeMCId = value; RaisePropertyChanged("RCTypeMCId"); }
        }

        /// <summary>
        /// A single DateTime with no check against RCIssueDate here; a value earlier than the issue
        /// date is stored as given.
        /// </summary>
        private DateTime _RCValidUpTo;
        [DataMember]
        public DateTime RCValidUpTo
        {
            get { return _RCValidUpTo; }
            set { _RCValidUpTo = value; RaisePropertyChanged("RCValidUpTo"); }
        }

        private string _SmartCardNo;
        [DataMember]
        public string SmartCardNo
        {
            get { return _SmartCardNo; }
            set { _SmartCardNo = value; RaisePropertyChanged("SmartCardNo"); }
        }
    }

    [DataContract]
    public partial class dbmlSMS : ServiceRow
    {
        /// <summary>
        /// Three non-nullable ints. dbmlSMSLog repeats SMSNatureId, SMSNo and SMSPriorityId with
        /// the same types, and returndbmlSMS carries both row types in separate lists.
        /// </summary>
        private int _SMSNatureId;
        [DataMember]
        public int SMSNatureId
        {
            get { return _SMSNatureId; }
            set { _SMSNatureId = value; RaisePropertyChanged("SMSNatureId"); }
        }

        private int _SMSNo;
        [DataMember]
        public int SMSNo
        {
            get { return _SMSNo; }
            set { _SMSNo = value; RaisePropertyChanged("SMSNo"); }
        }

        private int _SMSPriorityId;
        [DataMember]
        public int SMSPriorityId
        {
            get { return _SMSPriorityId; }
            set { _SMSPriorityId = value; RaisePropertyChanged("SMSPriorityId"); }
        }
    }

    [DataContract]
    public partial class dbmlSMSLog : ServiceRow
    {
        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private int _DocDetailId;
        [DataMember]
        public int DocDetailId
        {
            get { return _DocDetailId; }
            set { _DocDetailId = value; RaisePropertyChanged("DocDetailId"); }
        }

        private int _DocId;
        [DataMember]
        public int DocId
        {
            get { return _DocId; }
            set { _DocId = value; RaisePropertyChanged("DocId"); }
        }

        private string _Email;
        [DataMember]
        public string Email
        {
            get { return _Email; }
            set { _Email = value; RaisePropertyChanged("Email"); }
        }

        /// <summary>
        /// Flag and OutSend are free strings; no allowed values are defined or checked in this
        /// class.
        /// </summary>
        private string _Flag;
        [DataMember]
        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; RaisePropertyChanged("Flag"); }
        }

        /// <summary>
        /// A decimal here, while every other MobileNo and ZZMobileNo in these contracts is a
        /// string. A decimal keeps no leading zeros, so converting with decimal.Parse drops them.
        /// Its default style accepts surrounding spaces and a leading sign but throws
        /// FormatException on spaces or dashes between digits.
        /// </summary>
        private decimal _MobileNo;
        [DataMember]
        public decimal MobileNo
        {
            get { return _MobileNo; }
            set { _MobileNo = value; RaisePropertyChanged("MobileNo"); }
        }

        /// <summary>
        /// OutDateTime and SendDateTime are non-nullable, so a log row with either element absent
        /// carries DateTime.MinValue there rather than null.
        /// </summary>
        private DateTime _OutDateTime;
        [DataMember]
        public DateTime OutDateTime
        {
            get { return _OutDateTime; }
            set { _OutDateTime = value; RaisePropertyChanged("OutDateTime"); }
        }

        private string _OutSend;
        [DataMember]
        public string OutSend
        {
            get { return _OutSend; }
            set { _OutSend = value; RaisePropertyChanged("OutSend"); }
        }

        private DateTime _SendDateTime;
        [DataMember]
        public DateTime SendDateTime
        {
            get { return _SendDateTime; }
            set { _SendDateTime = value; RaisePropertyChanged("SendDateTime"); }
        }

        /// <summary>
        /// SMSLogId, SMSNo and the other ids here are non-nullable ints, so a log row built on the
        /// client sends 0 for any it leaves unset.
        /// </summary>
        private int _SMSLogId;
        [DataMember]
        public int SMSLogId
        {
            get { return _SMSLogId; }
            set { _SMSLogId = value; RaisePropertyChanged("SMSLogId"); }
        }

        /// <summary>
        /// Holds the whole message as one string; no length limit or splitting is applied in this
        /// class.
        /// </summary>
        private string _SMSMSG;
        [DataMember]
        public string SMSMSG
        {
            get { return _SMSMSG; }
            set { _SMSMSG = value; RaisePropertyChanged("SMSMSG"); }
        }

        private int _SMSNatureId;
        [DataMember]
        public int SMSNatureId
        {
            get { return _SMSNatureId; }
            set { _SMSNatureId = value; RaisePropertyChanged("SMSNatureId"); }
        }

        private int _SMSNo;
        [DataMember]
        public int SMSNo
        {
            get { return _SMSNo; }
            set { _SMSNo = value; RaisePropertyChanged("SMSNo"); }
        }

        private int _SMSPriorityId;
        [DataMember]
        public int SMSPriorityId
        {
            get { return _SMSPriorityId; }
            set { _SMSPriorityId = value; RaisePropertyChanged("SMSPriorityId"); }
        }
    }

    [DataContract]
    public partial class dbmlStatus : ServiceRow
    {
        /// <summary>
        /// Many result classes hold one of these in objdbmlStatus: a single row, not a list, with a
        /// text Status and a numeric StatusId. It is null when the response omits it, so reading
        /// either member needs a null check on the row first.
        /// </summary>
        private string _Status;
        [DataMember]
        public string Status
        {
            get { return _Status; }
            set { _Status = value; RaisePropertyChanged("Status"); }
        }

        /// <summary>
        /// Reads 0 when absent, which a reader cannot tell from a status of 0 that was actually
        /// sent; Status may be null in the same case.
        /// </summary>
        private int _StatusId;
        [DataMember]
        public int StatusId
        {
            get { return _StatusId; }
            set { _StatusId = value; RaisePropertyChanged("StatusId"); }
        }
    }

    [DataContract]
    public partial class dbmlUserRightsView : ServiceRow
    {
        /// <summary>
        /// The row's only member. returndbmlUserRightsView holds a list of these with no status
        /// member beside it.
        /// </summary>
        private int _PropertyId;
        [DataMember]
        public int PropertyId
        {
            get { return _PropertyId; }
            set { _PropertyId = value; RaisePropertyChanged("PropertyId"); }
        }
    }

    [DataContract]
    public partial class dbmlWorkFlow : ServiceRow
    {
        private int _OfficeId;
        [DataMember]
        public int OfficeId
        {
            get { return _OfficeId; }
            set { _OfficeId = value; RaisePropertyChanged("OfficeId"); }
        }

        /// <summary>
        /// PropertyId and Sequence are nullable, while the other members are not. Nothing in this
        /// class orders rows by Sequence, so a list of them keeps the order in which the elements
        /// arrived.
        /// </summary>
        private int? _PropertyId;
        [DataMember]
        public int? PropertyId
        {
            get { return _PropertyId; }
            set { _PropertyId = value; RaisePropertyChanged("PropertyId"); }
        }

        private int? _Sequence;
        [DataMember]
        public int? Sequence
        {
            get { return _Sequence; }
            set { _Sequence = value; RaisePropertyChanged("Sequence"); }
        }

        private int _StatusPropertyId;
        [DataMember]
        public int StatusPropertyId
        {
            get { return _StatusPropertyId; }
            set { _StatusPropertyId = value; RaisePropertyChanged("StatusPropertyId"); }
        }

        private int _UserId;
        [DataMember]
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; RaisePropertyChanged("UserId"); }
        }

        private int _WorkFlowId;
        [DataMember]
        public int WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; RaisePropertyChanged("WorkFlowId"); }
        }

        /// <summary>
        /// WorkFlowStatus and StatusPropertyId are two separate ints; setting one leaves the other
        /// and its listeners untouched.
        /// </summary>
        private int _WorkFlowStatus;
        [DataMember]
        public int WorkFlowStatus
        {
            get { return _WorkFlowStatus; }
            set { _WorkFlowStatus = value; RaisePropertyChanged("WorkFlowStatus"); }
        }
    }

    [DataContract]
    public partial class dbmlWorkFlowActivityView : ServiceRow
    {
        /// <summary>
        /// A bool that reads false when its element is absent, the same as a row sent as inactive.
        /// </summary>
        private bool _Active;
        [DataMember]
        public bool Active
        {
            get { return _Active; }
            set { _Active = value; RaisePropertyChanged("Active"); }
        }

        private int _ActivityPropId;
        [DataMember]
        public int ActivityPropId
        {
            get { return _ActivityPropId; }
            set { _ActivityPropId = value; RaisePropertyChanged("ActivityPropId"); }
        }

        /// <summary>
        /// AuditId, ActivityPropId and WorkFlowActivityId are non-nullable ints that read 0 when
        /// absent; DocumentNo is text held beside the numeric DocId.
        /// </summary>
        private int _AuditId;
        [DataMember]
        public int AuditId
        {
            get { return _AuditId; }
            set { _AuditId = value; RaisePropertyChanged("AuditId"); }
        }

        private int _BPId;
        [DataMember]
        public int BPId
        {
            get { return _BPId; }
            set { _BPId = value; RaisePropertyChanged("BPId"); }
        }

        private int _DocId;
        [DataMember]
        public int DocId
        {
            get { return _DocId; }
            set { _DocId = value; RaisePropertyChanged("DocId"); }
        }

        private string _DocumentNo;
        [DataMember]
        public string DocumentNo
        {
            get { return _DocumentNo; }
            set { _DocumentNo = value; RaisePropertyChanged("DocumentNo"); }
        }

        private int _OfficeId;
        [DataMember]
        public int OfficeId
        {
            get { return _OfficeId; }
            set { _OfficeId = value; RaisePropertyChanged("OfficeId"); }
        }

        /// <summary>
        /// Nullable beside the non-nullable UserId, so a row can carry a user with no prior one.
        /// </summary>
        private int? _PriorUserId;
        [DataMember]
        public int? PriorUserId
        {
            get { return _PriorUserId; }
            set { _PriorUserId = value; RaisePropertyChanged("PriorUserId"); }
        }

        private string _Remark;
        [DataMember]
        public string Remark
        {
            get { return _Remark; }
            set { _Remark = value; RaisePropertyChanged("Remark"); }
        }

        /// <summary>
        /// Date and time travel apart: StartDate is DateTime? and StartTime a string, and
        /// UpdateDate and UpdateTime are split the same way. Building one moment needs parsing the
        /// time text, and DateTime.Parse throws FormatException on text it cannot read.
        /// </summary>
        private DateTime? _StartDate;
        [DataMember]
        public DateTime? StartDate
        {
            get { return _StartDate; }
            set { _StartDate = value; RaisePropertyChanged("StartDate"); }
        }

        private string _StartTime;
        [DataMember]
        public string StartTime
        {
            get { return _StartTime; }
            set { _StartTime = value; RaisePropertyChanged("StartTime"); }
        }

        private int _StatusPropertyId;
        [DataMember]
        public int StatusPropertyId
        {
            get { return _StatusPropertyId; }
            set { _StatusPropertyId = value; RaisePropertyChanged("StatusPropertyId"); }
        }

        /// <summary>
        /// StatusWorkflowId is int? and WorkFlowId an int. WorkFlowId matches
        /// dbmlWorkFlow.WorkFlowId in type, but not dbmlRCHeader.WorkFlowId, which is a string.
        /// </summary>
        private int? _StatusWorkflowId;
        [DataMember]
        public int? StatusWorkflowId
        {
            get { return _StatusWorkflowId; }
            set { _StatusWorkflowId = value; RaisePropertyChanged("StatusWorkflowId"); }
        }

        /// <summary>
        /// Nullable here but non-nullable on dbmlRCHeader, dbmlMemberDetailView,
        /// dbmlRationCardSelfView and dbmlRCDeactivation, so copying it there needs a default for
        /// null.
        /// </summary>
        private DateTime? _UpdateDate;
        [DataMember]
        public DateTime? UpdateDate
        {
            get { return _UpdateDate; }
            set { _UpdateDate = value; RaisePropertyChanged("UpdateDate"); }
        }

        private string _UpdateTime;
        [DataMember]
        public string UpdateTime
        {
            get { return _UpdateTime; }
            set { _UpdateTime = value; RaisePropertyChanged("UpdateTime"); }
        }

        private int _UserId;
        [DataMember]
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; RaisePropertyChanged("UserId"); }
        }

        private int _WorkFlowActivityId;
        [DataMember]
        public int WorkFlowActivityId
        {
            get { return _WorkFlowActivityId; }
            set { _WorkFlowActivityId = value; RaisePropertyChanged("WorkFlowActivityId"); }
        }

        private int _WorkFlowId;
        [DataMember]
        public int WorkFlowId
        {
            get { return _WorkFlowId; }
            set { _WorkFlowId = value; RaisePropertyChanged("WorkFlowId"); }
        }
    }

    [DataContract]
    public partial class returndbmlAddressDetails : ServiceRow
    {
        /// <summary>
        /// Only a list, with no dbmlStatus. returndbmlRationCardComponent nests the whole object in
        /// objreturndbmlAddressDetails, so reaching an address from there passes two references
        /// that can each be null.
        /// </summary>
        private ObservableCollection<dbmlAddress> _objdbmlAddressDetail;
        [DataMember]
        public ObservableCollection<dbmlAddress> objdbmlAddressDetail
        {
            get { return _objdbmlAddressDetail; }
            set { _objdbmlAddressDetail = value; RaisePropertyChanged("objdbmlAddressDetail"); }
        }
    }

    [DataContract]
    public partial class returndbmlApplicationSummary : ServiceRow
    {
        /// <summary>
        /// Holds dbmlRCHeader rows under the name objdbmlApplicationSummary; the element name, not
        /// the row type, decides which member an incoming list fills.
        /// </summary>
        private ObservableCollection<dbmlRCHeader> _objdbmlApplicationSummary;
        [DataMember]
        public ObservableCollection<dbmlRCHeader> objdbmlApplicationSummary
        {
            get { return _objdbmlApplicationSummary; }
            set { _objdbmlApplicationSummary = value; RaisePropertyChanged("objdbmlApplicationSummary"); }
        }
    }

    [DataContract]
    public partial class returndbmlBPWFElementLinkView : ServiceRow
    {
        /// <summary>
        /// Replacing either member raises PropertyChanged on this result. The rows inside the list
        /// raise their own events, which do not reach this object.
        /// </summary>
        private ObservableCollection<dbmlBPWFElementLinkView> _objdbmlBPWFElementLinkView;
        [DataMember]
        public ObservableCollection<dbmlBPWFElementLinkView> objdbmlBPWFElementLinkView
        {
            get { return _objdbmlBPWFElementLinkView; }
            set { _objdbmlBPWFElementLinkView = value; RaisePropertyChanged("objdbmlBPWFElementLinkView"); }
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
    public partial class returndbmlEmployee : ServiceRow
    {
    }

    [DataContract]
    public partial class returndbmlGasAgency : ServiceRow
    {
        /// <summary>
        /// The two members are set independently, so a response can fill the list and leave
        /// objdbmlStatus null, or the reverse; each is checked for null before it is read.
        /// </summary>
        private ObservableCollection<dbmlGasAgency> _objdbmlGasAgency;
        [DataMember]
        public ObservableCollection<dbmlGasAgency> objdbmlGasAgency
        {
            get { return _objdbmlGasAgency; }
            set { _objdbmlGasAgency = value; RaisePropertyChanged("objdbmlGasAgency"); }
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
    public partial class returndbmlGasCompany : ServiceRow
    {
        private ObservableCollection<dbmlGasCompany> _objdbmlGasCompany;
        [DataMember]
        public ObservableCollection<dbmlGasCompany> objdbmlGasCompany
        {
            get { return _objdbmlGasCompany; }
            set { _objdbmlGasCompany = value; RaisePropertyChanged("objdbmlGasCompany"); }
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
    public partial class returndbmlMastersCollection : ServiceRow
    {
        /// <summary>
        /// As with the other results, the list raises PropertyChanged only when it is replaced;
        /// editing a row raises that row's event, not this object's.
        /// </summary>
        private ObservableCollection<dbmlMastersCollection> _objdbmlMastersCollection;
        [DataMember]
        public ObservableCollection<dbmlMastersCollection> objdbmlMastersCollection
        {
            get { return _objdbmlMastersCollection; }
            set { _objdbmlMastersCollection = value; RaisePropertyChanged("objdbmlMastersCollection"); }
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
    public partial class returndbmlMemberDetail : ServiceRow
    {
        /// <summary>
        /// A plain int on the result itself, not on its rows, and it reads 0 when absent.
        /// </summary>
        private int _BusinessProcessId;
        [DataMember]
        public int BusinessProcessId
        {
            get { return _BusinessProcessId; }
            set { _BusinessProcessId = value; RaisePropertyChanged("BusinessProcessId"); }
        }

        /// <summary>
        /// objdbmlMemberDetail and objdbmlMemberDetailView hold the same row type but are separate
        /// members filled from separate elements. A row sent in one does not appear in the other,
        /// and setting one list leaves the other as it was.
        /// </summary>
        private ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetail;
        [DataMember]
        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetail
        {
            get { return _objdbmlMemberDetail; }
            set { _objdbmlMemberDetail = value; RaisePropertyChanged("objdbmlMemberDetail"); }
        }

        private ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetailView;
        [DataMember]
        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailView
        {
            get { return _objdbmlMemberDetailView; }
            set { _objdbmlMemberDetailView = value; RaisePropertyChanged("objdbmlMemberDetailView"); }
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
    public partial class returndbmlProperties : ServiceRow
    {
        private ObservableCollection<dbmlProperties> _objdbmlProperties;
        [DataMember]
        public ObservableCollection<dbmlProperties> objdbmlProperties
        {
            get { return _objdbmlProperties; }
            set { _objdbmlProperties = value; RaisePropertyChanged("objdbmlProperties"); }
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
    public partial class returndbmlRationCard : ServiceRow
    {
        /// <summary>
        /// Gathers a whole card: addresses, members, card views, headers, modification links,
        /// workflow activity, one dbmlPKTable and a dbmlStatus. Each member is filled on its own,
        /// so any of them can be null while others are present.
        /// </summary>
        private ObservableCollection<dbmlAddress> _objdbmlAddress;
        [DataMember]
        public ObservableCollection<dbmlAddress> objdbmlAddress
        {
            get { return _objdbmlAddress; }
            set { _objdbmlAddress = value; RaisePropertyChanged("objdbmlAddress"); }
        }

        private ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetailView;
        [DataMember]
        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailView
        {
            get { return _objdbmlMemberDetailView; }
            set { _objdbmlMemberDetailView = value; RaisePropertyChanged("objdbmlMemberDetailView"); }
        }

        private dbmlPKTable _objdbmlPKTable;
        [DataMember]
        public dbmlPKTable objdbmlPKTable
        {
            get { return _objdbmlPKTable; }
            set { _objdbmlPKTable = value; RaisePropertyChanged("objdbmlPKTable"); }
        }

        /// <summary>
        /// objdbmlRationCard and objdbmlRationCardSelfView both hold dbmlRationCardSelfView rows
        /// under different names; code reading one sees none of the rows sent only in the other.
        /// </summary>
        private ObservableCollection<dbmlRationCardSelfView> _objdbmlRationCard;
        [DataMember]
        public ObservableCollection<dbmlRationCardSelfView> objdbmlRationCard
        {
            get { return _objdbmlRationCard; }
            set { _objdbmlRationCard = value; RaisePropertyChanged("objdbmlRationCard"); }
        }

        private ObservableCollection<dbmlRationCardInterIslandSurrenderView> _objdbmlRationCardInterIslandSurrenderView;
        [DataMember]
        public ObservableCollection<dbmlRationCardInterIslandSurrenderView> objdbmlRationCardInterIslandSurrenderView
        {
            get { return _objdbmlRationCardInterIslandSurrenderView; }
            set { _objdbmlRationCardInterIslandSurrenderView = value; RaisePropertyChanged("objdbmlRationCardInterIslandSurrenderView"); }
        }

        private ObservableCollection<dbmlRationCardSelfView> _objdbmlRationCardSelfView;
        [DataMember]
        public ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfView
        {
            get { return _objdbmlRationCardSelfView; }
            set { _objdbmlRationCardSelfView = value; RaisePropertyChanged("objdbmlRationCardSelfView"); }
        }

        private ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        [DataMember]
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; RaisePropertyChanged("objdbmlRCHeader"); }
        }

        /// <summary>
        /// A separate member from returndbmlRCModiTypeLink.objdbmlRCModiTypeLink, though both carry
        /// the same row type under the same name.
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

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        [DataMember]
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; RaisePropertyChanged("objdbmlWorkFlowActivityView"); }
        }
    }

    [DataContract]
    public partial class returndbmlRationCardComponent : ServiceRow
    {
        /// <summary>
        /// Although declared first, this member goes out after objdbmlWorkFlowActivityView under
        /// ordinal ordering, since lowercase d sorts after every uppercase letter. The
        /// objreturndbml members follow it because d sorts before r.
        /// </summary>
        private ObservableCollection<dbmldbmlTransactionView> _objdbmldbmlTransactionView;
        [DataMember]
        public ObservableCollection<dbmldbmlTransactionView> objdbmldbmlTransactionView
        {
            get { return _objdbmldbmlTransactionView; }
            set { _objdbmldbmlTransactionView = value; RaisePropertyChanged("objdbmldbmlTransactionView"); }
        }

        private ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetailView;
        [DataMember]
        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetailView
        {
            get { return _objdbmlMemberDetailView; }
            set { _objdbmlMemberDetailView = value; RaisePropertyChanged("objdbmlMemberDetailView"); }
        }

        private ObservableCollection<dbmlRationCardComponentView> _objdbmlRationCardComponentView;
        [DataMember]
        public ObservableCollection<dbmlRationCardComponentView> objdbmlRationCardComponentView
        {
            get { return _objdbmlRationCardComponentView; }
            set { _objdbmlRationCardComponentView = value; RaisePropertyChanged("objdbmlRationCardComponentView"); }
        }

        /// <summary>
        /// objdbmlMemberDetailView, objdbmlRationCardPersonView and objdbmlTransferMemberDetailView
        /// all hold dbmlMemberDetailView rows. The element name picks the list, so renaming one
        /// leaves its element unmatched and that list null.
        /// </summary>
        private ObservableCollection<dbmlMemberDetailView> _objdbmlRationCardPersonView;
        [DataMember]
        public ObservableCollection<dbmlMemberDetailView> objdbmlRationCardPersonView
        {
            get { return _objdbmlRationCardPersonView; }
            set { _objdbmlRationCardPersonView = value; RaisePropertyChanged("objdbmlRationCardPersonView"); }
        }

        private ObservableCollection<dbmlRationCardSelfView> _objdbmlRationCardSelfView;
        [DataMember]
        public ObservableCollection<dbmlRationCardSelfView> objdbmlRationCardSelfView
        {
            get { return _objdbmlRationCardSelfView; }
            set { _objdbmlRationCardSelfView = value; RaisePropertyChanged("objdbmlRationCardSelfView"); }
        }

        private ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        [DataMember]
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; RaisePropertyChanged("objdbmlRCHeader"); }
        }

        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        [DataMember]
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; RaisePropertyChanged("objdbmlWorkFlowActivityView"); }
        }

        /// <summary>
        /// The three nested results carry their own lists, and returndbmlRCHeader has its own
        /// dbmlStatus besides this object's objdbmlStatus. A change inside a nested object raises
        /// PropertyChanged on that object only, not on this one.
        /// </summary>
        private returndbmlAddressDetails _objreturndbmlAddressDetails;
        [DataMember]
        public returndbmlAddressDetails objreturndbmlAddressDetails
        {
            get { return _objreturndbmlAddressDetails; }
            set { _objreturndbmlAddressDetails = value; RaisePropertyChanged("objreturndbmlAddressDetails"); }
        }

        private returndbmlApplicationSummary _objreturndbmlApplicationSummary;
        [DataMember]
        public returndbmlApplicationSummary objreturndbmlApplicationSummary
        {
            get { return _objreturndbmlApplicationSummary; }
            set { _objreturndbmlApplicationSummary = value; RaisePropertyChanged("objreturndbmlApplicationSummary"); }
        }

        private returndbmlRCHeader _objreturndbmlRCHeader;
        [DataMember]
        public returndbmlRCHeader objreturndbmlRCHeader
        {
            get { return _objreturndbmlRCHeader; }
            set { _objreturndbmlRCHeader = value; RaisePropertyChanged("objreturndbmlRCHeader"); }
        }

        private ObservableCollection<dbmlMemberDetailView> _objdbmlTransferMemberDetailView;
        [DataMember]
        public ObservableCollection<dbmlMemberDetailView> objdbmlTransferMemberDetailView
        {
            get { return _objdbmlTransferMemberDetailView; }
            set { _objdbmlTransferMemberDetailView = value; RaisePropertyChanged("objdbmlTransferMemberDetailView"); }
        }
    }

    [DataContract]
    public partial class returndbmlRationCardDeactivation : ServiceRow
    {
        /// <summary>
        /// Holds deactivation headers and their detail rows in two independent lists, plus one
        /// dbmlPKTable, a dbmlStatus and workflow activity. Nothing here links a detail row to its
        /// header object beyond the shared DeactivationId value.
        /// </summary>
        private dbmlPKTable _objdbmlPKTable;
        [DataMember]
        public dbmlPKTable objdbmlPKTable
        {
            get { return _objdbmlPKTable; }
            set { _objdbmlPKTable = value; RaisePropertyChanged("objdbmlPKTable"); }
        }

        private ObservableCollection<dbmlRCDeactivation> _objdbmlRCDeactivation;
        [DataMember]
        public ObservableCollection<dbmlRCDeactivation> objdbmlRCDeactivation
        {
            get { return _objdbmlRCDeactivation; }
            set { _objdbmlRCDeactivation = value; RaisePropertyChanged("objdbmlRCDeactivation"); }
        }

        private ObservableCollection<dbmlRCDeactivationDetailView> _objdbmlRCDeactivationDetailView;
        [DataMember]
        public ObservableCollection<dbmlRCDeactivationDetailView> objdbmlRCDeactivationDetailView
        {
            get { return _objdbmlRCDeactivationDetailView; }
            set { _objdbmlRCDeactivationDetailView = value; RaisePropertyChanged("objdbmlRCDeactivationDetailView"); }
        }

        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        [DataMember]
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; RaisePropertyChanged("objdbmlWorkFlowActivityView"); }
        }
    }

    [DataContract]
    public partial class returndbmlRCHeader : ServiceRow
    {
        /// <summary>
        /// Also the type of returndbmlRationCardComponent.objreturndbmlRCHeader; when nested, its
        /// objdbmlStatus is separate from the outer object's.
        /// </summary>
        private ObservableCollection<dbmlRCHeader> _objdbmlRCHeader;
        [DataMember]
        public ObservableCollection<dbmlRCHeader> objdbmlRCHeader
        {
            get { return _objdbmlRCHeader; }
            set { _objdbmlRCHeader = value; RaisePropertyChanged("objdbmlRCHeader"); }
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
    public partial class returndbmlRCHeaderOnlySearchBPView : ServiceRow
    {
        /// <summary>
        /// Named objdbmlRCHeaderView like the member of returndbmlRCHeaderSearchView, but with a
        /// different row type. Each result has its own contract, so the shared name does not mix
        /// the rows.
        /// </summary>
        private ObservableCollection<dbmlRCHeaderOnlySearchBPView> _objdbmlRCHeaderView;
        [DataMember]
        public ObservableCollection<dbmlRCHeaderOnlySearchBPView> objdbmlRCHeaderView
        {
            get { return _objdbmlRCHeaderView; }
            set { _objdbmlRCHeaderView = value; RaisePropertyChanged("objdbmlRCHeaderView"); }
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
    public partial class returndbmlRCHeaderSearchView : ServiceRow
    {
        private ObservableCollection<dbmlRCHeaderSearchView> _objdbmlRCHeaderView;
        [DataMember]
        public ObservableCollection<dbmlRCHeaderSearchView> objdbmlRCHeaderView
        {
            get { return _objdbmlRCHeaderView; }
            set { _objdbmlRCHeaderView = value; RaisePropertyChanged("objdbmlRCHeaderView"); }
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
    public partial class returndbmlRCSMS : ServiceRow
    {
    }

    [DataContract]
    public partial class returndbmlSMS : ServiceRow
    {
        /// <summary>
        /// SMS rows and log rows are filled from separate elements, and neither list is derived
        /// from the other.
        /// </summary>
        private ObservableCollection<dbmlSMS> _objdbmlSMS;
        [DataMember]
        public ObservableCollection<dbmlSMS> objdbmlSMS
        {
            get { return _objdbmlSMS; }
            set { _objdbmlSMS = value; RaisePropertyChanged("objdbmlSMS"); }
        }

        private ObservableCollection<dbmlSMSLog> _objdbmlSMSLog;
        [DataMember]
        public ObservableCollection<dbmlSMSLog> objdbmlSMSLog
        {
            get { return _objdbmlSMSLog; }
            set { _objdbmlSMSLog = value; RaisePropertyChanged("objdbmlSMSLog"); }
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
    public partial class returndbmlStatus : ServiceRow
    {
        /// <summary>
        /// Besides its status, this result carries member rows in objdbmlMemberDetail.
        /// </summary>
        private ObservableCollection<dbmlMemberDetailView> _objdbmlMemberDetail;
        [DataMember]
        public ObservableCollection<dbmlMemberDetailView> objdbmlMemberDetail
        {
            get { return _objdbmlMemberDetail; }
            set { _objdbmlMemberDetail = value; RaisePropertyChanged("objdbmlMemberDetail"); }
        }

        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }

        /// <summary>
        /// A separate member from objdbmlStatus.StatusId, so the two values can differ, and setting
        /// one raises PropertyChanged only on its own object.
        /// </summary>
        private int _StatusId;
        [DataMember]
        public int StatusId
        {
            get { return _StatusId; }
            set { _StatusId = value; RaisePropertyChanged("StatusId"); }
        }
    }

    [DataContract]
    public partial class returndbmlUserRightsView : ServiceRow
    {
        /// <summary>
        /// A null list and an empty list are distinct states here. With no status member beside it,
        /// only the list tells the caller what came back.
        /// </summary>
        private ObservableCollection<dbmlUserRightsView> _objdbmlUserRightsView;
        [DataMember]
        public ObservableCollection<dbmlUserRightsView> objdbmlUserRightsView
        {
            get { return _objdbmlUserRightsView; }
            set { _objdbmlUserRightsView = value; RaisePropertyChanged("objdbmlUserRightsView"); }
        }
    }

    [DataContract]
    public partial class returndbmlWorkFlow : ServiceRow
    {
        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }

        /// <summary>
        /// Rows keep the order in which the elements arrived; this class sorts nothing by Sequence.
        /// </summary>
        private ObservableCollection<dbmlWorkFlow> _objdbmlWorkFlow;
        [DataMember]
        public ObservableCollection<dbmlWorkFlow> objdbmlWorkFlow
        {
            get { return _objdbmlWorkFlow; }
            set { _objdbmlWorkFlow = value; RaisePropertyChanged("objdbmlWorkFlow"); }
        }
    }

    [DataContract]
    public partial class returndbmlWorkFlowActivity : ServiceRow
    {
        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }

        /// <summary>
        /// Named objdbmlWorkFlowActivity, while returndbmlInspectionView, returndbmlRationCard and
        /// others name theirs objdbmlWorkFlowActivityView. The row type is the same, but the names
        /// are distinct elements on the wire.
        /// </summary>
        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivity;
        [DataMember]
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivity
        {
            get { return _objdbmlWorkFlowActivity; }
            set { _objdbmlWorkFlowActivity = value; RaisePropertyChanged("objdbmlWorkFlowActivity"); }
        }
    }
}
