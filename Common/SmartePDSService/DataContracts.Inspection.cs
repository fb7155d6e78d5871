/*
 * Gives dbmlInspectionView its data members, which merge with the DataContract attribute and
 * ServiceRow base on its declaration in DataContracts.cs, and declares dbmlInspector and
 * returndbmlInspectionView. The result returns inspection rows, dbmlWorkFlowActivityView rows and
 * a dbmlStatus as three independent members of one object, so any of them can be null while the
 * others are filled.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Common.SmartePDSService
{
    // The inspection of an application (ucFICInspection): who inspected it, when, and the remarks.
    public partial class dbmlInspectionView
    {
        private int _InspectionId;
        [DataMember]
        public int InspectionId
        {
            get { return _InspectionId; }
            set { _InspectionId = value; RaisePropertyChanged("InspectionId"); }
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

        /// <summary>
        /// A plain int here, while dbmlRationCardSelfView holds AcknowledgementId as int? and
        /// dbmlRCHeaderSearchView holds it as a string. Copying between them needs a null check or
        /// a parse, and an absent element reads here as 0.
        /// </summary>
        private int _AcknowledgementId;
        [DataMember]
        public int AcknowledgementId
        {
            get { return _AcknowledgementId; }
            set { _AcknowledgementId = value; RaisePropertyChanged("AcknowledgementId"); }
        }

        /// <summary>
        /// A string, not an int like dbmlInspector.InspectorId, so the two cannot be compared
        /// without converting one of them.
        /// </summary>
        private string _InspectedBy;
        [DataMember]
        public string InspectedBy
        {
            get { return _InspectedBy; }
            set { _InspectedBy = value; RaisePropertyChanged("InspectedBy"); }
        }

        /// <summary>
        /// Nullable, so an inspection with no date stays null; a plain DateTime would read as
        /// DateTime.MinValue instead.
        /// </summary>
        private DateTime? _InspectionDate;
        [DataMember]
        public DateTime? InspectionDate
        {
            get { return _InspectionDate; }
            set { _InspectionDate = value; RaisePropertyChanged("InspectionDate"); }
        }

        private string _Remarks;
        [DataMember]
        public string Remarks
        {
            get { return _Remarks; }
            set { _Remarks = value; RaisePropertyChanged("Remarks"); }
        }
    }

    /// <summary>An employee who can be assigned to inspect applications (RCHeader.InspectById).</summary>
    [DataContract]
    public partial class dbmlInspector : ServiceRow
    {
        private int _InspectorId;
        [DataMember]
        public int InspectorId
        {
            get { return _InspectorId; }
            set { _InspectorId = value; RaisePropertyChanged("InspectorId"); }
        }

        private string _InspectorName;
        [DataMember]
        public string InspectorName
        {
            get { return _InspectorName; }
            set { _InspectorName = value; RaisePropertyChanged("InspectorName"); }
        }
    }

    [DataContract]
    public partial class returndbmlInspectionView : ServiceRow
    {
        /// <summary>
        /// The serializer writes members in ordinal name order, not declaration order, so
        /// objdbmlInspectionView goes out before objdbmlStatus even though it is declared after it.
        /// </summary>
        private dbmlStatus _objdbmlStatus;
        [DataMember]
        public dbmlStatus objdbmlStatus
        {
            get { return _objdbmlStatus; }
            set { _objdbmlStatus = value; RaisePropertyChanged("objdbmlStatus"); }
        }

        private ObservableCollection<dbmlInspectionView> _objdbmlInspectionView;
        [DataMember]
        public ObservableCollection<dbmlInspectionView> objdbmlInspectionView
        {
            get { return _objdbmlInspectionView; }
            set { _objdbmlInspectionView = value; RaisePropertyChanged("objdbmlInspectionView"); }
        }

        private ObservableCollection<dbmlWorkFlowActivityView> _objdbmlWorkFlowActivityView;
        [DataMember]
        public ObservableCollection<dbmlWorkFlowActivityView> objdbmlWorkFlowActivityView
        {
            get { return _objdbmlWorkFlowActivityView; }
            set { _objdbmlWorkFlowActivityView = value; RaisePropertyChanged("objdbmlWorkFlowActivityView"); }
        }
    }
}
