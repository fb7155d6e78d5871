/*
 * Resolves every service address from one cached base address, read once from configuration or set
 * in code.
 */
using System;
using System.Configuration;

namespace Common.ServiceAgent
{
    /// <summary>
    /// Where the ration-card server is: the base address from the appSettings key
    /// "RationCardServerAddress", by default on this machine.
    /// </summary>
    public static class ServiceSettings
    {
        public const string DefaultBaseAddress = "http://localhost:8733/RationCard/";

        private static string _baseAddress;

        public static string BaseAddress
        {
            get
            {
                if (_baseAddress == null)
                {
                    // Read only on first use; a configured value must end with '/', since only the
                    // setter adds it.
                    _baseAddress = ConfigurationManager.AppSettings["RationCardServerAddress"] ?? DefaultBaseAddress;
                }
                return _baseAddress;
            }
            // Null throws here; a change reaches an agent only after its reset(), because built
            // factories keep their address.
            set { _baseAddress = value.EndsWith("/") ? value : value + "/"; }
        }

        public static Uri ServiceAddress(string serviceName)
        {
            return new Uri(BaseAddress + serviceName + ".svc");
        }

        public static Uri DataServiceAddress
        {
            get { return new Uri(BaseAddress + "DataService.svc/"); }
        }
    }
}
