// Stand-in for the betting sites, which this machine cannot reach. One plain HTTP server on
// 127.0.0.1:80 answers every address that the platform classes call, in the shapes their code reads:
// VELTERIX (/auth, /api), CYYL (/web) and PTBase's default protocol under a path per family
// (/fbao, /dzyl, /ddyl, /gdyl, /fdyl). VELTERIX's live-round feed is wss on 127.0.0.1:443.
// Each site keeps its own copy of the accounts in accounts.json with their balances, refuses a wrong
// password or an unknown token (401), takes each accepted bet's amount off the balance and refuses a
// bet past it, and draws a random 5-digit result every few seconds, kept as history and pushed to
// the feed as V6HASHFFC lottery1_wsds messages.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using WebSocketSharp;
using WebSocketSharp.Server;

namespace SiteStandIn
{
    public class StandIn
    {
        private class Account
        {
            public string username { get; set; }
            public string password { get; set; }
            public decimal balance { get; set; }
        }

        private class Draw
        {
            public string Issue;
            public string Code;
            public DateTime Time;
        }

        private const int DrawSeconds = 3;
        private static readonly string[] Families = { "fbao", "dzyl", "ddyl", "gdyl", "fdyl" };

        /// <summary>
        /// VELTERIX 的玩法 id → 赔率
        /// </summary>
        private static readonly Dictionary<string, string> V6Odds = new Dictionary<string, string>
        {
            { "1", "2000" }, { "14", "2000" }, { "26", "2000" }, { "80", "2000" }, { "82", "2000" },
            { "38", "200" }, { "46", "200" }, { "74", "200" }, { "13", "10" },
            { "6", "666.67" }, { "7", "333.33" }, { "10", "666.67|333.33" }
        };

        private readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
        private readonly Dictionary<string, Account> tokens = new Dictionary<string, Account>();
        private readonly List<Draw> draws = new List<Draw>();
        private readonly Random random = new Random();
        private long nextIssue = long.Parse(DateTime.Now.ToString("yyyyMMdd")) * 10000 + 1;
        private HttpServer http;
        private WebSocketServer feed;
        private Timer timer;

        public static void Main(string[] args)
        {
            new StandIn().Start(args.Length > 0 ? args[0] : "standin.pfx", "standin");
            Console.WriteLine("stand-in: http://127.0.0.1:80, wss://127.0.0.1:443 (Ctrl+C 结束)");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start(string pfxPath, string pfxPassword)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            var list = JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(Path.Combine(folder, "accounts.json")));
            foreach (var site in Families.Concat(new[] { "velterix", "cyyl" }))
            {
                foreach (var account in list)
                {
                    accounts[site + "/" + account.username] = new Account { password = account.password, balance = account.balance };
                }
            }
            for (int i = 0; i < 10; i++)
            {
                NewDraw();
            }

            http = new HttpServer(IPAddress.Loopback, 80);
            http.OnGet += (sender, e) => Handle(e);
            http.OnPost += (sender, e) => Handle(e);
            http.Start();

            feed = new WebSocketServer(IPAddress.Loopback, 443, true);
            feed.SslConfiguration.ServerCertificate = new X509Certificate2(Path.Combine(folder, pfxPath), pfxPassword);
            feed.AddWebSocketService<Feed>("/", t => t.standIn = this);
            feed.Start();

            timer = new Timer(_ => Push(NewDraw()), null, DrawSeconds * 1000, DrawSeconds * 1000);
        }

        private Draw NewDraw()
        {
            lock (draws)
            {
                var draw = new Draw
                {
                    Issue = (nextIssue++).ToString(),
                    Code = string.Join(",", Enumerable.Range(0, 5).Select(t => random.Next(10))),
                    Time = DateTime.Now
                };
                draws.Insert(0, draw);
                return draw;
            }
        }

        private void Push(Draw draw)
        {
            var message = new { message = new { type = "lottery1_wsds", periods = draw.Issue, next_periods = (long.Parse(draw.Issue) + 1).ToString(), last5_num = draw.Code } };
            feed.WebSocketServices["/"].Sessions.Broadcast(JsonConvert.SerializeObject(message));
        }

        private class Feed : WebSocketBehavior
        {
            public StandIn standIn;

            protected override void OnOpen()
            {
                lock (standIn.tokens)
                {
                    if (!standIn.tokens.ContainsKey(Context.QueryString["token"] ?? string.Empty))
                    {
                        Context.WebSocket.Close(CloseStatusCode.PolicyViolation, "401");
                    }
                }
            }
        }

        private void Handle(HttpRequestEventArgs e)
        {
            var request = e.Request;
            int status = 200;
            object reply;
            try
            {
                string body = request.HasEntityBody ? new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd() : string.Empty;
                reply = Route(request.Url.AbsolutePath, request.QueryString, request.Headers["Authorization"], body, ref status);
            }
            catch (Exception ex)
            {
                status = 400;
                reply = Fail(ex.Message);
            }
            byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
            e.Response.StatusCode = status;
            e.Response.KeepAlive = false;
            e.Response.ContentType = "application/json; charset=utf-8";
            e.Response.ContentLength64 = bytes.Length;
            e.Response.OutputStream.Write(bytes, 0, bytes.Length);
            e.Response.Close();
        }

        private static object Fail(string message)
        {
            return new { success = false, code = 1, message, errorMessage = message };
        }

        private object Route(string path, System.Collections.Specialized.NameValueCollection query, string authorization, string body, ref int status)
        {
            var parts = path.Trim('/').Split('/');
            string site = parts[0] == "auth" || parts[0] == "api" ? "velterix" : parts[0] == "web" ? "cyyl" : parts[0];
            if (!accounts.Keys.Any(t => t.StartsWith(site + "/")))
            {
                status = 404;
                return Fail("not found");
            }
            string key = site == "fbao" ? query["app_key"] : site == "ddyl" || site == "gdyl" ? query["key"] : "-";
            if (string.IsNullOrEmpty(key))
            {
                status = 403;
                return Fail("key 错误");
            }
            string action = string.Join("/", parts.Skip(site == "velterix" || site == "cyyl" ? 0 : 1));
            var json = body.Length > 0 ? JToken.Parse(body) : null;

            if (action == "auth/login" || action == "web/login" || action == "api/login")
            {
                if (!accounts.TryGetValue(site + "/" + (string)json["username"], out var user) || user.password != (string)json["password"])
                {
                    status = 401;
                    return Fail("账号或密码错误");
                }
                string token = NewToken(user);
                if (site == "velterix")
                {
                    return new { success = true, message = "登录成功", data = new { token_type = "Bearer", token, refresh_token = NewToken(user) } };
                }
                if (site == "cyyl")
                {
                    return new { success = true, items = new { token } };
                }
                return new { code = 0, message = "登录成功", data = new { token, prize = "1960" } };
            }
            if (action == "auth/refresh/token")
            {
                var refresh = Find((string)json["refresh_token"]);
                if (refresh == null)
                {
                    status = 401;
                    return Fail("未登录");
                }
                return new { success = true, message = "刷新成功", data = new { token_type = "Bearer", token = NewToken(refresh), refresh_token = NewToken(refresh) } };
            }
            if (action == "api/games/new_lott")
            {
                return new { data = Enumerable.Range(21, 9).Select(t => new { id = t.ToString(), pump_rate = 0.02m }) };
            }
            if (action == "api/games/rules")
            {
                return new { data = new[] { new { team = new[] { new { rule = V6Odds.Select(t => new { id = t.Key, solo_bets = 100, odds = t.Value }) } } } } };
            }
            if (action == "api/ratio")
            {
                return new { code = 0, data = new { level_ratios = new[] { 1960 }, ratios = new[] { new { multiple = 1, ten_thousand_ratio = 200 } } } };
            }
            if (action.StartsWith("api/lottery_log") || action.StartsWith("web/cty/issue/") || action.StartsWith("api/draws/"))
            {
                return Draws(site, int.TryParse(query["limit"], out int limit) ? limit : 10);
            }
            if (action.StartsWith("web/cty/group/config/"))
            {
                return new { success = true, items = new { maxMode = 1960 } };
            }

            var account = Find((authorization ?? string.Empty).Split(' ').Last());
            if (account == null)
            {
                status = 401;
                return Fail("未登录");
            }
            switch (action)
            {
                case "api/users/i/info":
                    return new { account = new { account.balance, balance_trx = account.balance, balance_cny = account.balance } };
                case "web/member/info":
                    return new { success = true, items = new { balanceAmount = account.balance } };
                case "api/balance":
                    return new { code = 0, data = new { money = account.balance } };
                case "api/web_bets/lott":
                    return Charge(account, json["bet_contents"].Sum(t => (decimal)t["bet_amount"])) ? new { message = "下注成功" } : Fail("余额不足");
                case "web/limit_order":
                    return Charge(account, json.Sum(t => (decimal)t["betAmount"])) ? new { success = true, items = new { } } : Fail("余额不足");
                case "api/bets":
                    return Charge(account, json.Sum(t => (decimal)t["amount"])) ? new { code = 0, message = "投注成功" } : Fail("余额不足");
            }
            status = 404;
            return Fail("not found");
        }

        private string NewToken(Account account)
        {
            string token = Guid.NewGuid().ToString("N");
            lock (tokens)
            {
                tokens[token] = account;
            }
            return token;
        }

        private Account Find(string token)
        {
            lock (tokens)
            {
                return token != null && tokens.TryGetValue(token, out var account) ? account : null;
            }
        }

        private static bool Charge(Account account, decimal amount)
        {
            lock (account)
            {
                if (amount <= 0 || amount > account.balance)
                {
                    return false;
                }
                account.balance -= amount;
                return true;
            }
        }

        /// <summary>
        /// 当前期号及开奖, 各盘口自己的格式
        /// </summary>
        private object Draws(string site, int limit)
        {
            Draw[] list;
            lock (draws)
            {
                list = draws.Take(limit).ToArray();
            }
            string current = (long.Parse(list[0].Issue) + 1).ToString();
            if (site == "fbao")
            {
                return new { data = new { LotteryGame = new { lottery_cycle_now = new { now_cycle_value = current }, lottery_result_history = list.Select(t => new { cycle_value = t.Issue, game_result = t.Code.Split(','), open_time = t.Time.ToString("yyyy-MM-dd HH:mm:ss") }) } } };
            }
            if (site == "ddyl")
            {
                return new { CurrentIssue = new { SerialNumber = current }, OldIssues = list.Select(t => new { SerialNumber = t.Issue, WinningNumber = t.Code }) };
            }
            return new { total = list.Length, current = 1, Data = list.Select(t => new { issue = t.Issue, lotterytime = t.Time, code = t.Code }) };
        }
    }
}
