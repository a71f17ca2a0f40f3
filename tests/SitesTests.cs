using IntelligentPlanning;
using SiteStandIn;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Utility;
using Xunit;
using static IntelligentPlanning.ConfigurationStatus;

namespace IntelligentPlanning.Tests
{
    public class StandInFixture : IDisposable
    {
        private readonly StandIn standIn = new StandIn();

        public StandInFixture()
        {
            standIn.Start("standin.pfx", "standin");
        }

        public void Dispose()
        {
            standIn.Stop();
        }
    }

    /// <summary>
    /// Each platform class against the sites' stand-in, joined as Program.Start joins them.
    /// </summary>
    public class SitesTests : IClassFixture<StandInFixture>
    {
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

        private static SCPlan Plan(LotteryType type, int times)
        {
            var plan = new SCPlan { Type = type, Play = "前三直选复式", UnitType = SCUnitType.Jiao, CurrentExpect = WebHelper.Agent.CurrentPlatform?.Expect };
            plan.BetNumberDic["方案"] = new Dictionary<string, string> { { "1", "012,34,5" } };
            plan.TimesDic["1"] = times;
            return plan;
        }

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
            Assert.Null(Start(Settings(platform, line, type, "wrong"), out string output));
            Assert.Contains("账号或密码错误", output);

            var pt = Start(Settings(platform, line, type, "demo123"), out output);
            Assert.NotNull(pt);
            Assert.Contains("期投注成功", output);
            Assert.Matches(@"^\d{12}$", pt.Expect);
            Assert.Contains(WebHelper.Agent.LotteryData.DataList, t => long.Parse(t.Split('\t')[0]) == long.Parse(pt.Expect) - 1);
            Assert.Equal(odds, pt.GetPrize(type, "前三直选复式"));

            // 6 注 × 2 倍 × 0.1 元
            double before = WebHelper.Agent.AccountData.BankBalance;
            string hint = string.Empty;
            Assert.True(pt.BetsMain(Plan(type, 2), ref hint), hint);
            pt.GetAccountsMem(type, WebHelper.Agent.AccountData);
            Assert.Equal(before - 1.2, WebHelper.Agent.AccountData.BankBalance, 6);

            Assert.False(pt.BetsMain(Plan(type, 100000), ref hint));
            Assert.Contains("余额不足", hint);
            pt.GetAccountsMem(type, WebHelper.Agent.AccountData);
            Assert.Equal(before - 1.2, WebHelper.Agent.AccountData.BankBalance, 6);
        }

        [Fact]
        public void VelterixLiveRoundsReachLotteryDataAndFile()
        {
            File.Delete("v6.txt");
            var pt = Start(Settings("VELTERIX", "http://api.velterix.test", LotteryType.V6HASHFFC, "demo123"), out _);
            string expect = pt.Expect;
            Assert.True(WebSocketHelper.IsConnected());
            for (int i = 0; i < 100 && !WebHelper.Agent.LotteryData.DataList.Any(t => t.StartsWith(expect + "\t")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Matches(@"^\d{12}\t\d,\d,\d,\d,\d$", WebHelper.Agent.LotteryData.DataList[0]);
            Assert.StartsWith(expect + "\t", WebHelper.Agent.LotteryData.DataList[0]);
            Assert.Equal((long.Parse(expect) + 1).ToString(), pt.Expect);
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
            HttpHelper.BetsTokenValue = "Bearer expired";
            string hint = string.Empty;
            Assert.False(pt.BetsMain(Plan(LotteryType.V6HASHFFC, 1), ref hint));
            Assert.NotEqual("Bearer expired", HttpHelper.BetsTokenValue);
            Assert.True(pt.BetsMain(Plan(LotteryType.V6HASHFFC, 1), ref hint), hint);
        }
    }
}
