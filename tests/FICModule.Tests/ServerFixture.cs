using System;
using System.IO;
using Common;
using Common.ServiceAgent;
using RationCardServer;
using Xunit;

namespace FICModule.Tests
{
    /// <summary>
    /// Hosts the server replacement in the test process on 127.0.0.1, at the port of the
    /// environment variable RATIONCARD_TEST_PORT (18733 by default), and points the agents at it,
    /// signed in as the sample user of the sample office.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        private readonly RationCardHost _host;

        public ServerFixture()
        {
            string port = Environment.GetEnvironmentVariable("RATIONCARD_TEST_PORT") ?? "18733";
            string baseAddress = "http://127.0.0.1:" + port + "/RationCard/";
            string seedFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SeedData.xml");
            _host = new RationCardHost(baseAddress, seedFile);
            _host.Start();
            ServiceSettings.BaseAddress = baseAddress;
            SecurityInfoClient.UserId = 1;
            SecurityInfoClient.OfficeId = 1;
        }

        public void Dispose()
        {
            _host.Stop();
        }
    }

    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture>
    {
    }
}
