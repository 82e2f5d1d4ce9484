// Starts the stand-in stats host: dotnet run --project stubs/StatsServer -- [PORT]
using System;
using System.Threading;

namespace StatsServer
{
    static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8787;
            using (var host = new StatsHost(port))
            {
                Console.WriteLine($"stats host listening on {host.url} (set RGSDK_HOST_URL={host.url})");
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
