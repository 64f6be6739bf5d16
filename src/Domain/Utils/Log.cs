/*
 * Writes ERROR and WARN lines to FService.log beside the service's binaries. Each line holds the
 * local time, the level in brackets and the message.
 */
using System;
using System.IO;

namespace FService.Domain.Utils
{
    /// <summary>
    /// Appends timestamped lines to FService.log in the service's folder.
    /// </summary>
    public class Log
    {
        /// <summary>
        /// Static, so every Log instance shares one lock and appends from different instances never
        /// interleave within the process.
        /// </summary>
        private static readonly object bloqueo = new object();
        private readonly string archivo = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FService.log");

        public void Error(string mensaje)
        {
            Write("ERROR", mensaje);
        }

        public void Warn(string mensaje)
        {
            Write("WARN", mensaje);
        }

        private void Write(string nivel, string mensaje)
        {
            lock (bloqueo)
            {
                File.AppendAllText(archivo, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " [" + nivel + "] " + mensaje + Environment.NewLine);
            }
        }
    }
}
