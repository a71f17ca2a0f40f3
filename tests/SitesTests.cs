/*
 * Tests each platform class end to end against a SiteStandIn process that a class fixture starts
 * once and kills after all the tests. Every test builds settings with Settings and Plan and passes
 * them through Start, which runs Program.Start while capturing console output. It then checks the
 * platform object that comes back, the shared WebHelper.Agent state, HttpHelper's bet token and
 * the WebSocketHelper feed. Plan reads WebHelper.Agent.CurrentPlatform, so a plan built before a
 * login takes whatever period the previous start left, or null.
 */
using IntelligentPlanning;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Utility;
using Xunit;
using static IntelligentPlanning.ConfigurationStatus;

namespace IntelligentPlanning.Tests
{
    /// <summary>
    /// Runs the sites' stand-in in its own process, as the README starts it.
    /// </summary>
    public class StandInFixture : IDisposable
    {
        private readonly Process standIn;

        public StandInFixture()
        {
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SiteStandIn.exe");
            // Standard output is redirected, so the ReadLine below blocks until the process prints
            // its first line, which holds the constructor until the sites are listening.
            standIn = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\"") { UseShellExecute = false, RedirectStandardOutput = true });
            // it prints its addresses once it listens
            Assert.StartsWith("stand-in:", standIn.StandardOutput.ReadLine());
        }

        public void Dispose()
        {
            standIn.Kill();
        }
    }

    /// <summary>
    /// Each platform class against the sites' stand-in, joined as Program.Start joins them.
    /// </summary>
    public class SitesTests : IClassFixture<StandInFixture>
    {
        /// <summary>
        /// Maps the lottery type's name to platform code "21" and logs in as "demo" with the given
        /// password; times sets the multiple on the single plan.
        /// </summary>
        private static Program.Settings Settings(string platform, string line, LotteryType type, string password, int times = 2)
        {
            return new Program.Settings
            {
                Platform = platform,
                AccountData = new SCAccountData
                {
                    PTID = "demo",
                    PTPW = password,
                    Line = line,
                    Configuration = new SCAccountConfiguration { LotteryPlatformMapping = new Dictionary<string, string> { { type.ToString(), "21" } } }
                },
                Lottery = new Lottery { Type = type, Group = LotteryGroup.GPSSC },
                Plans = new List<SCPlan> { Plan(type, times) }
            };
        }

        private static SCPlan Plan(LotteryType type, int times, string play = "前三直选复式", string numbers = "012,34,5")
        {
            // CurrentExpect is null until some platform has started.
            var plan = new SCPlan { Type = type, Play = play, UnitType = SCUnitType.Jiao, CurrentExpect = WebHelper.Agent.CurrentPlatform?.Expect };
            plan.BetNumberDic["方案"] = new Dictionary<string, string> { { "1", numbers } };
            plan.TimesDic["1"] = times;
            return plan;
        }

        /// <summary>
        /// Console output is global, so it is swapped for a StringWriter around Program.Start. The
        /// finally block restores it even when Start throws, and it fills output in either case.
        /// </summary>
        private static PTBase Start(Program.Settings settings, out string output)
        {
            var console = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try
            {
                return Program.Start(settings);
            }
            finally
            {
                Console.SetOut(console);
                output = writer.ToString();
            }
        }

        [Theory]
        [InlineData("VELTERIX", "http://api.velterix.test", LotteryType.V6HASHFFC, "1960.00")]
        [InlineData("CYYL", "http://127.0.0.1", LotteryType.TXFFC, "1960.000")]
        [InlineData("XLYL", "http://127.0.0.1/dzyl", LotteryType.TXFFC, "1960.000")]
        [InlineData("WTYL", "http://127.0.0.1/fbao", LotteryType.TXFFC, "1960.000")]
        [InlineData("XHUI", "http://127.0.0.1/ddyl", LotteryType.TXFFC, "1960.000")]
        [InlineData("YXYL", "http://127.0.0.1/gdyl", LotteryType.TXFFC, "1960.000")]
        [InlineData("XOYL", "http://127.0.0.1/fdyl", LotteryType.TXFFC, "1960.000")]
        public void PlatformLogsInReadsTheSiteAndBets(string platform, string line, LotteryType type, string odds)
        {
            // With a wrong password, Start returns null and the captured output carries the site's
            // login error.
            Assert.Null(Start(Settings(platform, line, type, "wrong"), out string output));
            Assert.Contains("账号或密码错误", output);

            var pt = Start(Settings(platform, line, type, "demo123"), out output);
            Assert.NotNull(pt);
            Assert.Contains("期投注成功", output);
            // The period number must be 12 digits, and the round just before it must already be in
            // the draw list, keyed by the text before the first tab.
            Assert.Matches(@"^\d{12}$", pt.Expect);
            Assert.Contains(WebHelper.Agent.LotteryData.DataList, t => long.Parse(t.Split('\t')[0]) == long.Parse(pt.Expect) - 1);
            Assert.Equal(odds, pt.GetPrize(type, "前三直选复式"));

            // 6 注 × 2 倍 × 0.1 元; CYYL 另投有几个赔率的龙虎万千 1 注 × 2 倍 × 0.1 元
            double before = WebHelper.Agent.AccountData.BankBalance;
            string hint = string.Empty;
            var plans = new List<SCPlan> { Plan(type, 2) };
            if (platform == "CYYL")
            {
                plans.Add(Plan(type, 2, "龙虎万千", "龙"));
            }
            Assert.True(pt.BetsMain(plans, ref hint), hint);
            pt.GetAccountsMem(type, WebHelper.Agent.AccountData);
            // Numbers "012,34,5" make 3×2×1 = 6 bets, so 6 × 2 × 0.1 = 1.2. For CYYL the second
            // plan adds 1 × 2 × 0.1 = 0.2, giving before − 1.4.
            double after = before - 1.2 - (plans.Count - 1) * 0.2;
            Assert.Equal(after, WebHelper.Agent.AccountData.BankBalance, 6);

            // With 100000 times the cost is far beyond the balance, so the bet fails and the hint
            // carries the site's refusal.
            Assert.False(pt.BetsMain(Plan(type, 100000), ref hint));
            Assert.Contains("余额不足", hint);
            // 没有倍数的号码组不送出
            Assert.True(pt.BetsMain(Plan(type, 0), ref hint));
            pt.GetAccountsMem(type, WebHelper.Agent.AccountData);
            Assert.Equal(after, WebHelper.Agent.AccountData.BankBalance, 6);
        }

        [Fact]
        public void VelterixLiveRoundsReachLotteryDataAndFile()
        {
            // Deleting the file first means the wait below only succeeds on a write made during
            // this test.
            File.Delete("v6.txt");
            var pt = Start(Settings("VELTERIX", "http://api.velterix.test", LotteryType.V6HASHFFC, "demo123"), out _);
            long expect = long.Parse(pt.Expect);
            // DataList[0] is the newest draw, and its period is the text before the tab.
            long Newest() => long.Parse(WebHelper.Agent.LotteryData.DataList[0].Split('\t')[0]);
            Assert.True(WebSocketHelper.IsConnected());
            // 实时开奖: 当前期开出后换到下一期
            for (int i = 0; i < 100 && (Newest() < expect || long.Parse(pt.Expect) <= Newest()); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Matches(@"^\d{12}\t\d,\d,\d,\d,\d$", WebHelper.Agent.LotteryData.DataList[0]);
            Assert.True(Newest() >= expect);
            Assert.Equal(Newest() + 1, long.Parse(pt.Expect));
            // Waits up to 5 s for the file to be written.
            for (int i = 0; i < 50 && !File.Exists("v6.txt"); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Contains("\"V6HASHFFC\":\"", File.ReadAllText("v6.txt"));
        }

        [Fact]
        public void BetAnswered401LogsInAgain()
        {
            var pt = Start(Settings("VELTERIX", "http://api.velterix.test", LotteryType.V6HASHFFC, "demo123"), out _);
            // Keeps the current feed so it can be compared after the re-login.
            var feed = WebSocketHelper.ws;
            HttpHelper.BetsTokenValue = "Bearer expired";
            string hint = string.Empty;
            // The expired token makes this bet fail, and the failure triggers a new login that
            // replaces both the token and the feed.
            Assert.False(pt.BetsMain(Plan(LotteryType.V6HASHFFC, 1), ref hint));
            Assert.NotEqual("Bearer expired", HttpHelper.BetsTokenValue);
            // 重新登录换上新的实时开奖连线, 旧的连线关闭
            Assert.NotSame(feed, WebSocketHelper.ws);
            Assert.False(feed.IsAlive);
            Assert.True(pt.BetsMain(Plan(LotteryType.V6HASHFFC, 1), ref hint), hint);
        }
    }
}
