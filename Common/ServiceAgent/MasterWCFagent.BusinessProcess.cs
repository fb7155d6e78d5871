/*
 * Fetches every business process with its titles in one blocking call.
 */
using System.Collections.ObjectModel;
using Common.SmartePDSService;

namespace Common.ServiceAgent.MasterWCFAgent
{
    public partial class MasterWCFagent
    {
        /// <summary>Every business process with its titles, for commonStatic.dbmlBusinessProcessList.</summary>
        public ObservableCollection<dbmlBusinessProcessList> BusinessProcessGetAll()
        {
            // Throws on a failed call instead of returning an empty list.
            return Call(service => service.BusinessProcessGetAll());
        }
    }
}
