// Runs the web API stand-in (ApiServer) until the process is ended.
using System;
using System.Threading;

namespace ApiStandIn
{
    public static class Program
    {
        /// <summary>
        /// Arguments: port, expected bearer token, path of the requests file (JSON with
        /// "solicitudes" flags and "dates" {from, to} in Unix seconds).
        /// </summary>
        public static void Main(string[] args)
        {
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: ApiStandIn.exe PORT TOKEN REQUESTS.json");
                Environment.Exit(2);
            }
            ApiServer server = new ApiServer(int.Parse(args[0]), args[1], args[2]);
            server.Start();
            Console.WriteLine("API stand-in on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
