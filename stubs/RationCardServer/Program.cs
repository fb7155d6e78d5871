// Stand-in for the ration-card server (its WCF services and data service; not available here): the console program that hosts it.
using System;
using System.Configuration;
using System.IO;

namespace RationCardServer
{
    /// <summary>
    /// The replacement of the ration-card server: hosts the service contracts and the data service
    /// on this machine, at the base address given as the first argument or in the appSetting
    /// "RationCardServerAddress". Stops on Enter or at the end of input.
    /// </summary>
    public static class Program
    {
        public const string DefaultBaseAddress = "http://localhost:8733/RationCard/";

        public static int Main(string[] args)
        {
            string baseAddress = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["RationCardServerAddress"] ?? DefaultBaseAddress;
            string seedFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeedData.xml");
            try
            {
                using (RationCardHost host = new RationCardHost(baseAddress, seedFile))
                {
                    host.Start();
                    foreach (string address in host.Addresses)
                    {
                        Console.WriteLine("Listening on " + address);
                    }
                    Console.WriteLine("Press Enter to stop.");
                    Console.ReadLine();
                }
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("The ration-card server could not run: " + ex);
                return 1;
            }
        }
    }
}
