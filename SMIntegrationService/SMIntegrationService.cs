using System.ServiceProcess;
using IntegrationLib;

namespace SMIntegrationService
{
    /// <summary>
    /// The Windows service that runs the Agent: its web server and its transfer timer.
    /// </summary>
    public class SMIntegrationService : ServiceBase
    {
        public SMIntegrationService()
        {
            ServiceName = "SMIntegrationService";
        }

        protected override void OnStart(string[] args)
        {
            Agent.StartService();
        }

        protected override void OnStop()
        {
            Agent.StopService();
        }

        public static void Main()
        {
            ServiceBase.Run(new SMIntegrationService());
        }
    }
}
