// Stands in for the web update host: starts UpdateServer and runs until it is stopped.
// UpdateHost.exe [folder [address]]; the defaults are the settings UpdateFolder and UpdateHost of
// UpdateHost.exe.config.
using System;
using System.Configuration;
using System.Threading;

namespace UpdateHost
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["UpdateFolder"];
            string address = args.Length > 1 ? args[1] : ConfigurationManager.AppSettings["UpdateHost"];
            using (UpdateServer server = new UpdateServer(address, folder))
            {
                server.Start();
                Console.WriteLine("update host at " + address + ", versions from " + folder);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
