// Stand-in for the game's web service (game-service.example sign-in, codes.example code exchange): an HTTP server on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;

namespace GameService
{
    public class Server
    {
        // What the state file keeps
        public class State
        {
            public Dictionary<string, Sign> Signs { get; set; } = new Dictionary<string, Sign>();   // device id -> its last sign
            public Dictionary<string, string> Used { get; set; } = new Dictionary<string, string>(); // used code -> device id
        }
        public class Sign
        {
            public string Last { get; set; } // day signed last, yyyy-MM-dd
            public int Run { get; set; }     // its day in the run, 1..7
        }
        class Gift { public string Name, Reply; }

        WebApplication app;
        string stateFile;
        int[] signCoins;
        Dictionary<string, Gift> codes;
        readonly object gate = new object();

        public int Port { get; private set; }

        // Serves on 127.0.0.1:port (0: a free port); the data files default to the ones beside this assembly
        public void Start(int port, string stateFile, string codesFile = null, string signsFile = null)
        {
            string dir = Path.GetDirectoryName(typeof(Server).Assembly.Location);
            this.stateFile = Path.GetFullPath(stateFile);
            string[][] signs = Rows(signsFile ?? Path.Combine(dir, "signs.txt"));
            signCoins = new int[signs.Length];
            foreach (string[] r in signs) signCoins[int.Parse(r[0]) - 1] = int.Parse(r[1]);
            codes = new Dictionary<string, Gift>();
            foreach (string[] r in Rows(codesFile ?? Path.Combine(dir, "codes.txt")))
                codes[r[0]] = new Gift { Name = r[1], Reply = "1" + (r.Length - 2) + string.Concat(r.Skip(2).Select(i => i.Split(':')[0] + int.Parse(i.Split(':')[1]).ToString("D3"))) };

            WebApplicationBuilder builder = WebApplication.CreateEmptyBuilder(new WebApplicationOptions());
            builder.WebHost.UseKestrelCore().ConfigureKestrel(o => o.Listen(IPAddress.Loopback, port));
            app = builder.Build();
            // A proxied request names the game's host; the page is the path's file name
            app.Run(context =>
            {
                string reply = Answer(Path.GetFileName(context.Request.Path.Value), context.Request.Query["DeviceID"].ToString(), context.Request.Query["Code"].ToString());
                if (reply == null) { context.Response.StatusCode = 404; return Task.CompletedTask; }
                context.Response.ContentType = "text/plain";
                return context.Response.WriteAsync(reply);
            });
            app.StartAsync().GetAwaiter().GetResult();
            Port = new Uri(app.Urls.First()).Port;
        }

        // Until the process is told to stop (Ctrl+C, SIGTERM)
        public void Wait() { app.WaitForShutdown(); }

        public void Stop()
        {
            app.StopAsync().GetAwaiter().GetResult();
            app.DisposeAsync().AsTask().GetAwaiter().GetResult();
        }

        static string[][] Rows(string file)
        {
            return File.ReadAllLines(file).Where(l => l.Trim() != "" && !l.StartsWith("#"))
                .Select(l => l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).ToArray();
        }

        // The reply of one page, in the format that SignForm / ExchangeForm parse; null for an unknown page
        string Answer(string page, string device, string code)
        {
            lock (gate)
            {
                State state = File.Exists(stateFile) ? JsonSerializer.Deserialize<State>(File.ReadAllText(stateFile)) : new State();
                string today = DateTime.Today.ToString("yyyy-MM-dd");
                Sign sign = state.Signs.GetValueOrDefault(device);
                bool signedToday = sign != null && sign.Last == today;
                // The day of the run that a sign today makes: the one after yesterday's, else day 1
                int next = sign != null && sign.Last == DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") ? sign.Run % signCoins.Length + 1 : 1;
                string reply;
                switch (page)
                {
                    case "GetSignGiftInfo.aspx":
                        // "NN" days, then per day: day (2 digits), 0000, coins (3 digits)
                        return signCoins.Length.ToString("D2") + string.Concat(signCoins.Select((c, i) => (i + 1).ToString("D2") + "0000" + c.ToString("D3")));
                    case "SignIn.aspx":
                        // "DD0": signed today on day DD; "DD1": can sign, on day DD
                        if (device == "") return "0";
                        return signedToday ? sign.Run.ToString("D2") + "0" : next.ToString("D2") + "1";
                    case "GetSignGift.aspx":
                        // The sign: day (2 digits), date MMdd, coins (3 digits); "0" when signed today already
                        if (device == "" || signedToday) return "0";
                        state.Signs[device] = new Sign { Last = today, Run = next };
                        reply = next.ToString("D2") + DateTime.Today.ToString("MMdd") + signCoins[next - 1].ToString("D3");
                        break;
                    case "CodeExchange.aspx":
                        // "0" unknown code, "-2" code used (by any device), "-1" this device redeemed another code of this gift, else the gift
                        Gift gift = codes.GetValueOrDefault(code);
                        if (device == "" || gift == null) return "0";
                        if (state.Used.ContainsKey(code)) return "-2";
                        if (state.Used.Any(u => u.Value == device && codes.GetValueOrDefault(u.Key)?.Name == gift.Name)) return "-1";
                        state.Used[code] = device;
                        reply = gift.Reply;
                        break;
                    default:
                        return null;
                }
                File.WriteAllText(stateFile, JsonSerializer.Serialize(state));
                return reply;
            }
        }
    }
}
