using System;
using System.Configuration;
using System.Threading;

namespace SelreRen.Host
{
    /// <summary>
    /// Starts LocalServices outside IIS: opens the SOAP endpoints at the configured base
    /// address and serves them until the process is stopped.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            var baseAddress = ConfigurationManager.AppSettings["BaseAddress"] ?? "http://127.0.0.1:8733/SelreRen/";
            var host = ServiceHostFactory.Create(new Uri(baseAddress));
            host.Open();
            Console.WriteLine("listening on " + baseAddress);
            // Enter stops the service; with stdin closed (run in the background) it serves until killed.
            if (Console.ReadLine() == null)
                Thread.Sleep(Timeout.Infinite);
            host.Close();
        }
    }
}
