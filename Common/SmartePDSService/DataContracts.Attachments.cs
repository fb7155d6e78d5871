/*
 * Gives dbmlDocument, a single attached file, its data members. The class's declaration in
 * DataContracts.cs supplies the DataContract attribute and the ServiceRow base. The compiler
 * merges both parts, so these members serialize and each setter can call the inherited
 * RaisePropertyChanged. Every setter stores the value in its private field first and then raises
 * PropertyChanged with the property's own name.
 */
using System;
using System.Runtime.Serialization;

namespace Common.SmartePDSService
{
    // The rows of ucAttachment/ucMemberAttachment (objdbmlAttachedDocumentList): a file attached to
    // a document (DocId) of a business process, of a document type, for a member or not.
    public partial class dbmlDocument
    {
        private int _AttachedDocumentId;
        [DataMember]
        public int AttachedDocumentId
        {
            get { return _AttachedDocumentId; }
            set { _AttachedDocumentId = value; RaisePropertyChanged("AttachedDocumentId"); }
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

        private int _DocTypeId;
        [DataMember]
        public int DocTypeId
        {
            get { return _DocTypeId; }
            set { _DocTypeId = value; RaisePropertyChanged("DocTypeId"); }
        }

        /// <summary>
        /// Nullable, unlike the other ids in this row, so an attachment can travel with no member
        /// at all; a 0 would be sent and read back as a real id.
        /// </summary>
        private int? _MemberDetailId;
        [DataMember]
        public int? MemberDetailId
        {
            get { return _MemberDetailId; }
            set { _MemberDetailId = value; RaisePropertyChanged("MemberDetailId"); }
        }

        private string _MemberName;
        [DataMember]
        public string MemberName
        {
            get { return _MemberName; }
            set { _MemberName = value; RaisePropertyChanged("MemberName"); }
        }

        private string _DocumentName;
        [DataMember]
        public string DocumentName
        {
            get { return _DocumentName; }
            set { _DocumentName = value; RaisePropertyChanged("DocumentName"); }
        }

        private string _FileName;
        [DataMember]
        public string FileName
        {
            get { return _FileName; }
            set { _FileName = value; RaisePropertyChanged("FileName"); }
        }

        /// <summary>
        /// The setter keeps the array it receives rather than a copy, so writing into that array
        /// later changes the row without raising PropertyChanged. The whole file travels inside the
        /// message, base64-encoded when serialized to XML.
        /// </summary>
        private byte[] _DocumentData;
        [DataMember]
        public byte[] DocumentData
        {
            get { return _DocumentData; }
            set { _DocumentData = value; RaisePropertyChanged("DocumentData"); }
        }

        private DateTime? _AttachDate;
        [DataMember]
        public DateTime? AttachDate
        {
            get { return _AttachDate; }
            set { _AttachDate = value; RaisePropertyChanged("AttachDate"); }
        }

        private int _UserId;
        [DataMember]
        public int UserId
        {
            get { return _UserId; }
            set { _UserId = value; RaisePropertyChanged("UserId"); }
        }
    }
}
