using System.ServiceProcess;

namespace FService
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main()
        {
            ServiceBase[] ServicesToRun;

            ServicesToRun = new ServiceBase[]{new FService()};


            // Blocks until the service stops, and works only when the Service Control Manager
            // starts the process.
            ServiceBase.Run(ServicesToRun);
        }
    }
}
