// Stand-in for the LSM server: the console program. The first argument is the SOAP port.
using System;
using System.Threading;

namespace LsmServerStandIn
{
    /// <summary>
    /// Starts the stand-in with settings.txt beside the exe and runs until stopped.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 1 || !int.TryParse(args[0], out port))
            {
                Console.WriteLine("Usage: mono LsmServerStandIn.exe SOAP-PORT");
                return 1;
            }
            StandIn.Start(port, StandIn.DefaultSettingsFile);
            Console.WriteLine("Stand-in for the LSM server: SOAP at http://127.0.0.1:" + port + "/LsmSoapApi.asmx, speed tests on 127.0.0.1 port 80, settings from " + StandIn.DefaultSettingsFile);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
