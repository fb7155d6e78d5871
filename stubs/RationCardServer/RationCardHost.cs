// Stand-in for the ration-card server (its WCF services and data service; not available here): hosting of the three service contracts and the data service.
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Description;
using Common.SmartePDSService;
using RationCardServer.DataService;
using RationCardServer.Store;

namespace RationCardServer
{
    /// <summary>
    /// Hosts the three service contracts (BasicHttpBinding) at base + "FICWCFService.svc",
    /// "MasterWCFService.svc" and "CommonWCFService.svc", and the data service at base +
    /// "DataService.svc/", all over one store seeded from the data file.
    /// </summary>
    public class RationCardHost : IDisposable
    {
        private readonly string _baseAddress;
        private readonly List<ServiceHost> _hosts = new List<ServiceHost>();
        private ODataFeedServer _dataService;

        public RationCardHost(string baseAddress, string seedFile)
        {
            _baseAddress = baseAddress.EndsWith("/") ? baseAddress : baseAddress + "/";
            Store = RationCardStore.Load(seedFile);
        }

        public RationCardStore Store { get; private set; }

        /// <summary>The addresses listened on, once started.</summary>
        public List<string> Addresses { get; } = new List<string>();

        public void Start()
        {
            Open(typeof(IFICWCFService), new FICWCFService(Store), "FICWCFService.svc");
            Open(typeof(IMasterWCFService), new MasterWCFService(Store), "MasterWCFService.svc");
            Open(typeof(ICommonWCFService), new CommonWCFService(Store), "CommonWCFService.svc");

            string dataServiceAddress = _baseAddress + "DataService.svc/";
            _dataService = new ODataFeedServer(dataServiceAddress, new DataServiceFeeds(Store).EntitySet);
            _dataService.Start();
            Addresses.Add(dataServiceAddress);
        }

        private void Open(Type contract, object service, string name)
        {
            Uri address = new Uri(_baseAddress + name);
            BasicHttpBinding binding = new BasicHttpBinding();
            binding.MaxReceivedMessageSize = int.MaxValue;
            binding.MaxBufferSize = int.MaxValue;
            binding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            // Listen on the host name of the address only (not on every name of the machine), so
            // that the data service's listener can share the port under its own path.
            binding.HostNameComparisonMode = HostNameComparisonMode.Exact;

            ServiceHost host = new ServiceHost(service, address);
            host.AddServiceEndpoint(contract, binding, "");
            ServiceDebugBehavior debug = host.Description.Behaviors.Find<ServiceDebugBehavior>();
            debug.IncludeExceptionDetailInFaults = true;
            host.Open();
            _hosts.Add(host);
            Addresses.Add(address.ToString());
        }

        public void Stop()
        {
            if (_dataService != null)
            {
                _dataService.Stop();
                _dataService = null;
            }
            foreach (ServiceHost host in _hosts)
            {
                try
                {
                    host.Close();
                }
                catch (CommunicationException)
                {
                    host.Abort();
                }
                catch (TimeoutException)
                {
                    host.Abort();
                }
            }
            _hosts.Clear();
            Addresses.Clear();
        }

        public void Dispose()
        {
            Stop();
        }
    }
}
