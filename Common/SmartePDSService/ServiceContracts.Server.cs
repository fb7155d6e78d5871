using System.Collections.ObjectModel;
using System.ServiceModel;

namespace Common.SmartePDSService
{
    public partial interface IMasterWCFService
    {
        /// <summary>Every business process with its titles (the shell loads them at sign-in).</summary>
        [OperationContract]
        ObservableCollection<dbmlBusinessProcessList> BusinessProcessGetAll();
    }
}
