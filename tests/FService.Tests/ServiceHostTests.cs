/*
 * Integration test that launches the service assembly as a daemon under mono-service and reads its
 * pid from the lock file. It checks that the process is still alive a second later, then sends
 * SIGTERM and waits for the lock file to vanish and the process to end. WaitFor polls each
 * condition, and Alive reads /proc.
 */
using System.Diagnostics;
using System.IO;
using System.Threading;
using FSevice.Application.Services;
using Xunit;

namespace FService.Tests
{
    public class ServiceHostTests
    {
        // The host starts the service, it keeps running, and SIGTERM stops it.
        [Fact]
        public void MonoServiceStartsAndStopsTheService()
        {
            string exe = typeof(GetRequestService).Assembly.Location;
            // Putting the test's own pid in the directory name keeps concurrent runs from sharing
            // a lock file.
            string dir = Path.Combine(Path.GetTempPath(), "fservice-host-" + Process.GetCurrentProcess().Id);
            Directory.CreateDirectory(dir);
            string lockFile = Path.Combine(dir, "lock");
            // Removing any stale lock file keeps the wait below from reading an old pid.
            File.Delete(lockFile);

            Run("mono-service", "-l:" + lockFile + " -d:" + dir + " -m:FService " + exe);
            // Requiring non-empty content keeps int.Parse from reading a lock file that exists but
            // holds no pid yet.
            Assert.True(WaitFor(() => File.Exists(lockFile) && File.ReadAllText(lockFile).Trim().Length > 0), "the service did not start");
            int pid = int.Parse(File.ReadAllText(lockFile).Trim());
            Thread.Sleep(1000);
            Assert.True(Alive(pid), "the service did not keep running");

            Run("kill", "-TERM " + pid);
            Assert.True(WaitFor(() => !File.Exists(lockFile)), "the lock file was not removed");
            Assert.True(WaitFor(() => !Alive(pid)), "the service did not exit");
        }

        // The daemon is not this process's child, so it is looked up in /proc.
        private static bool Alive(int pid)
        {
            string stat = "/proc/" + pid + "/stat";
            // A state of Z in the stat line marks a zombie, which has exited but not been reaped,
            // so it counts as dead.
            return File.Exists(stat) && !File.ReadAllText(stat).Contains(") Z ");
        }

        private static void Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false }))
            {
                p.WaitForExit();
                // A nonzero exit code from either mono-service or kill fails the test.
                Assert.Equal(0, p.ExitCode);
            }
        }

        private static bool WaitFor(System.Func<bool> condition)
        {
            // At most 100 checks, 100 ms apart, give up after about ten seconds, and the final
            // call decides the result.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            return condition();
        }
    }
}
