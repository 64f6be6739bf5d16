/*
 * Windows service that calls GetRequestService.MigrateData on each 300000 ms (five-minute) tick of
 * the routine timer, which runs between service start and stop.
 */
using FSevice.Application.Services;
using System.ServiceProcess;
using System.Timers;


namespace FService
{
    partial class FService : ServiceBase
    {
        public FService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            routine.Start();
        }

        protected override void OnStop()
        {
            routine.Stop();
        }

        private async void routine_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Each tick builds a new service, and any exception is discarded, so a failed run
                // still leaves the timer firing.
                GetRequestService service = new GetRequestService();
                service.MigrateData();
            }
            catch
            {   }
        }
    }
}
