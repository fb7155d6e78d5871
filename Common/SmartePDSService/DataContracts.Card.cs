/*
 * Declares the shop row and returndbmlFPS, which pairs a list of those rows with a dbmlStatus so
 * that one result object carries both.
 */
using System.Collections.ObjectModel;
using System.Runtime.Serialization;

namespace Common.SmartePDSService
{
    // The fair price shops (FPS) that ucRationCard offers for a card's shop number.
    [DataContract]
    public partial class dbmlFPS : ServiceRow
    {
        private int _FPSId;
        [DataMember]
        public int FPSId
        {
            get { return _FPSId; }
            set { _FPSId = value; RaisePropertyChanged("FPSId"); }
        }

        /// <summary>
        /// Held as text, so leading zeros or letters in a shop number are kept exactly as sent;
        /// dbmlRCHeader.ShopId and the ZZShopNo members are strings too.
        /// </summary>
        private string _ShopNo;
        [DataMember]
        public string ShopNo
        {
            get { return _ShopNo; }
            set { _ShopNo = value; RaisePropertyChanged("ShopNo"); }
        }

        private string _ShopName;
        [DataMember]
        public string ShopName
        {
            get { return _ShopName; }
            set { _ShopName = value; RaisePropertyChanged("ShopName"); }
        }
    }

    [DataContract]
    public partial class returndbmlFPS : ServiceRow
    {
        /// <summary>
        /// Assigning a new collection raises PropertyChanged on this result; adding or removing
        /// shops inside it raises only the collection's own CollectionChanged.
        /// </summary>
        private ObservableCollection<dbmlFPS> _objdbmlFPS;
        [DataMember]
        public ObservableCollection<dbmlFPS> objdbmlFPS
        {
            get { return _objdbmlFPS; }
            set { _objdbmlFPS = value; RaisePropertyChanged("objdbmlFPS"); }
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
