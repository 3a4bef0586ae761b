// Stand-in for the site's online-hits server (not to be had here): listens on 127.0.0.1:PORT/online/program,
// signs in the programs whose site ID it was given, and sends them the visits typed on its standard input:
//   new ID url referrer   sends hit<!!>new<!!>uniq<!!>url<!!>referrer to the programs of site ID, prints uniq
//   end uniq              sends hit<!!>end<!!>uniq to them
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net;
using System.Threading;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace Stubs
{
    public class HitServer : WebSocketBehavior
    {
        public const string DLM = "<!!>";
        static string[] ids;
        static long lastUniq;
        static readonly ConcurrentDictionary<long, string> hitSites = new ConcurrentDictionary<long, string>();
        string site;

        static void Main(string[] args)
        {
            var server = Start(8082, args);
            Console.WriteLine("listening on 127.0.0.1:8082/online/program");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                Console.WriteLine(Command(server, line));
            }
            server.Stop();
        }

        public static WebSocketServer Start(int port, params string[] siteIds)
        {
            ids = siteIds;
            var server = new WebSocketServer(IPAddress.Loopback, port) { ReuseAddress = true };
            server.AddWebSocketService<HitServer>("/online/program");
            server.Start();
            return server;
        }

        protected override void OnMessage(MessageEventArgs e)
        {
            var p = e.Data.Split(new[] { DLM }, StringSplitOptions.None);
            if (p[0] == "program")
            {
                site = p.Length == 2 && ids.Contains(p[1]) ? p[1] : null;
                Send("program" + DLM + (site == null ? "fail" : "ok"));
            }
        }

        public static string Command(WebSocketServer server, string line)
        {
            var p = line.Split(new[] { ' ' }, 4);
            long uniq;
            if (p[0] == "new" && p.Length >= 3)
            {
                uniq = Interlocked.Increment(ref lastUniq);
                hitSites[uniq] = p[1];
                return Send(server, p[1], "new", uniq, p[2], p.Length == 4 ? p[3] : "");
            }
            if (p[0] == "end" && p.Length == 2 && long.TryParse(p[1], out uniq) && hitSites.TryRemove(uniq, out var siteId))
            {
                return Send(server, siteId, "end", uniq);
            }
            return "usage: new ID url referrer | end uniq";
        }

        static string Send(WebSocketServer server, string siteId, params object[] hit)
        {
            var programs = server.WebSocketServices["/online/program"].Sessions.Sessions.OfType<HitServer>().Where(x => x.site == siteId).ToList();
            programs.ForEach(x => x.Send("hit" + DLM + string.Join(DLM, hit)));
            return hit[1] + " sent to " + programs.Count + " program(s)";
        }
    }
}
