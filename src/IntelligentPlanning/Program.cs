/*
 * Reads a JSON settings file, copies its account, lottery, timeout and balance type into the
 * shared WebHelper.Agent, and builds the platform class named in the settings by reflection. Start
 * logs in, prints the balance, current issue and draw history, then sends one bet per plan and
 * prints the balance again. Start returns the platform, or null if login fails. Only then does
 * Main attach a callback that prints each new draw. The process stays up while the live connection
 * reports connected and Enter has not been pressed.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Utility;

namespace IntelligentPlanning
{
    public class Program
    {
        /// <summary>
        /// 设置档: 盘口, 账号, 彩种, 方案
        /// </summary>
        public class Settings
        {
            public string Platform { get; set; }
            /// <summary>
            /// Start copies this into AppStatus.BalanceType unchanged.
            /// </summary>
            public string BalanceType { get; set; } = "0";
            /// <summary>
            /// Copied into agent.BetsTimeout, in milliseconds.
            /// </summary>
            public int BetsTimeout { get; set; } = 10000;
            public ConfigurationStatus.SCAccountData AccountData { get; set; }
            public Lottery Lottery { get; set; }
            /// <summary>
            /// When the JSON omits Plans, Json.NET keeps this empty list, so Start sends no bets
            /// instead of failing in its foreach.
            /// </summary>
            public List<ConfigurationStatus.SCPlan> Plans { get; set; } = new List<ConfigurationStatus.SCPlan>();
        }

        public static void Main(string[] args)
        {
            // The path is the first argument if one is given, otherwise settings.json in the
            // working directory.
            var settings = JsonConvert.DeserializeObject<Settings>(File.ReadAllText(args.Length > 0 ? args[0] : "settings.json"));
            var platform = Start(settings);
            if (platform == null)
            {
                return;
            }
            var agent = WebHelper.Agent;
            // list[0] is the highest issue in the history, which is not the line just added when
            // an older draw arrives late. Expect is read each time the callback runs.
            agent.LotteryData.RefreshList = (list, type, count) => Console.WriteLine($"{type} 开奖 {list[0].Replace("\t", " : ")}  当前期号 {platform.Expect}");
            // If no live connection exists after Start, the program ends without waiting for
            // Enter.
            if (!WebSocketHelper.IsConnected())
            {
                return;
            }
            Console.WriteLine("实时开奖中, 按 Enter 结束");
            // The thread is a background thread, so it never holds the process open. It ends when
            // a line is read or standard input reaches its end, and either one stops the loop
            // below.
            var enter = new Thread(() => Console.ReadLine()) { IsBackground = true };
            enter.Start();
            while (enter.IsAlive && WebSocketHelper.IsConnected())
            {
                Thread.Sleep(200);
            }
            // 实时开奖的连线会自动重连, 结束整个程序
            Environment.Exit(0);
        }

        /// <summary>
        /// 登录, 显示余额, 当前期号, 开奖, 然后逐个方案投注
        /// </summary>
        /// <returns>登录失败时为 null</returns>
        public static PTBase Start(Settings settings)
        {
            var agent = WebHelper.Agent;
            agent.AccountData = settings.AccountData;
            agent.AppConfig.Lottery = settings.Lottery;
            agent.BetsTimeout = settings.BetsTimeout;
            AppStatus.BalanceType = settings.BalanceType;
            // Settings.Platform is a bare class name in the IntelligentPlanning namespace. With
            // throwOnError set to true, an unknown name throws instead of returning null. A type
            // that is not a PTBase fails on the cast.
            var platform = (PTBase)Activator.CreateInstance(Type.GetType("IntelligentPlanning." + settings.Platform, true));
            agent.CurrentPlatform = platform;
            var type = settings.Lottery.Type;

            string hint = string.Empty;
            // On failure, hint carries the message to print. Returning null makes Main exit.
            if (!platform.WebLoginMain(agent.AccountData.PTID, agent.AccountData.PTPW, ref hint))
            {
                Console.WriteLine(hint);
                return null;
            }
            Console.WriteLine($"{settings.Platform} 登录成功");
            platform.GetAccountsMem(type, agent.AccountData);
            Console.WriteLine($"余额: {agent.AccountData.BankBalance}");
            platform.RefreshOpenCode(type);
            Console.WriteLine($"当前期号: {platform.Expect}");
            // Iterates over an array copy of DataList rather than the list itself.
            foreach (var line in agent.LotteryData.DataList.ToArray())
            {
                Console.WriteLine($"开奖 {line.Replace("\t", " : ")}");
            }

            foreach (var plan in settings.Plans)
            {
                // The token is refreshed before every plan, not once for the whole run.
                platform.DoRefreshToken();
                Console.WriteLine($"{plan.Play} 赔率: {platform.GetPrize(plan.Type, plan.Play)}");
                // Binds the plan to the issue the platform reports at this moment.
                plan.CurrentExpect = platform.Expect;
                // The plan is listed in SendingPlanList only while its BetsMain call runs, and is
                // removed once the call returns, whether it succeeded or not.
                agent.SendingPlanList.Add(plan);
                hint = string.Empty;
                bool success = platform.BetsMain(plan, ref hint);
                agent.SendingPlanList.Remove(plan);
                Console.WriteLine($"{plan.Play} 第 {plan.CurrentExpect} 期投注{(success ? "成功" : "失败")} {hint}");
            }
            // Reads the balance again so the printout shows it after all bets.
            platform.GetAccountsMem(type, agent.AccountData);
            Console.WriteLine($"余额: {agent.AccountData.BankBalance}");
            return platform;
        }
    }
}
