// Stands in for the security controller's HTTP interface: serves the /irapi/ routes from a site file until stopped.
using System;
using System.Threading;
using Controller;

if (args.Length < 2)
{
    Console.Error.WriteLine("usage: dotnet run --project stubs/Controller -- <ip address> <site file>");
    return 1;
}

using (var server = new ControllerServer(args[0], Site.Load(args[1])))
{
    server.Start();
    Console.WriteLine($"Controller stand-in listening on http://{args[0]}:80/irapi/");
    Thread.Sleep(Timeout.Infinite);
}
return 0;
