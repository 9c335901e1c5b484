// Stand-in for the e-archive web service: hosts EArchiveService at http://127.0.0.1:<port>/eArchive.asmx until the process ends.
using System;
using System.Configuration;
using System.Threading;

namespace EArchiveStub
{
    static class Program
    {
        static void Main(string[] args)
        {
            var s = ConfigurationManager.AppSettings;
            string Arg(int i, string key) => args.Length > i ? args[i] : s[key];
            var service = new EArchiveService(Arg(1, "UserId"), Arg(2, "Password"), Arg(3, "VKN"));
            var host = EArchiveService.Open(service, int.Parse(Arg(0, "Port")));
            Console.WriteLine("e-archive stub listening on " + host.Description.Endpoints[0].Address.Uri);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
