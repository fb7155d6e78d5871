using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using Common.ServiceAgent.MasterWCFAgent;
using FICModule;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace FICShell
{
    /// <summary>
    /// The shell's part, and no more: signs in, loads FICModule and opens the screen named on the
    /// command line: FICShell.exe ViewName BusinessProcessId [DocId].
    /// </summary>
    public static class Program
    {
        private const string RegionName = "MainRegion";

        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.WriteLine("usage: FICShell.exe ViewName BusinessProcessId [DocId]");
                return 1;
            }
            SignIn();

            IUnityContainer container = new UnityContainer();
            RegionManager regionManager = new RegionManager(container);
            container.RegisterInstance<IRegionManager>(regionManager);
            container.RegisterInstance<IEventAggregator>(new EventAggregator());
            new ModuleInit(container, regionManager).Initialize();

            ContentControl region = new ContentControl();
            RegionManager.SetRegionName(region, RegionName);
            Window window = new Window { Title = "Ration Card", Content = region, Width = 1200, Height = 800 };
            Application application = new Application();
            window.Loaded += (sender, e) => regionManager.RequestNavigate(RegionName,
                args[0] + "?BusinessProcessId=" + args[1] + (args.Length > 2 ? "&DocId=" + args[2] : string.Empty));
            return application.Run(window);
        }

        /// <summary>
        /// Stand-in for the sign-in: the seeded user of the seeded office, and the business
        /// processes from the server.
        /// </summary>
        private static void SignIn()
        {
            SecurityInfoClient.UserId = 1;
            SecurityInfoClient.OfficeId = 1;
            SecurityInfoClient.StateId = CommonHardCodeFunctions.GetStateId();
            commonStatic.dbmlBusinessProcessList = new MasterWCFagent().BusinessProcessGetAll();
        }
    }
}
