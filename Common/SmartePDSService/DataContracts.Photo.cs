using System.Runtime.Serialization;

namespace Common.SmartePDSService
{
    // The photo of a member (ucMemberPhoto): the image file's bytes.
    public partial class dbmlPhoto
    {
        private byte[] _Photo;
        [DataMember]
        public byte[] Photo
        {
            get { return _Photo; }
            set { _Photo = value; RaisePropertyChanged("Photo"); }
        }
    }
}
