/*
 * Holds the program-wide state in one static WebHelper.Agent: account, lottery configuration,
 * current platform, bet timeout, plans being sent and draw history. LotteryData keeps
 * "issue\tcode" lines with the highest issue first, drops a line whose issue is already present,
 * and calls RefreshList after each insert.
 */
using System.Collections.Generic;
using System.Linq;

namespace IntelligentPlanning
{
    /// <summary>
    /// 程序的共用状态
    /// </summary>
    public class WebHelper
    {
        /// <summary>
        /// Created once when the type is first used. Program and the tests assign its members
        /// directly.
        /// </summary>
        public static WebHelper Agent { get; } = new WebHelper();

        public ConfigurationStatus.SCAccountData AccountData { get; set; } = new ConfigurationStatus.SCAccountData();
        public ConfigurationStatus AppConfig { get; set; } = new ConfigurationStatus();
        public PTBase CurrentPlatform { get; set; }

        /// <summary>
        /// 投注请求的超时 (毫秒)
        /// </summary>
        public int BetsTimeout { get; set; } = 10000;

        /// <summary>
        /// 正在送出投注的方案: 实时开奖等它们的期号送完才换到下一期
        /// </summary>
        public List<ConfigurationStatus.SCPlan> SendingPlanList { get; } = new List<ConfigurationStatus.SCPlan>();

        public LotteryData LotteryData { get; } = new LotteryData();
    }

    /// <summary>
    /// 开奖资料: "期号\t号码", 新的在前
    /// </summary>
    public class LotteryData
    {
        public List<string> DataList { get; } = new List<string>();

        public ConfigurationStatus.RefreshListDelegate RefreshList { get; set; }

        public void SetOpenCode(string pOpenCode)
        {
            string issue = pOpenCode.Split('\t')[0];
            lock (DataList)
            {
                // For a duplicate issue the first line is kept, the new code is dropped, and no
                // callback is made.
                if (DataList.Any(t => t.Split('\t')[0] == issue))
                {
                    return;
                }
                // Issues are compared as ordinal strings, which matches numeric order only when
                // they have the same length. With 0003 and 0002 stored, 0001 finds no smaller
                // issue (-1) and is appended, while 0004 gets index 0.
                int index = DataList.FindIndex(t => string.CompareOrdinal(t.Split('\t')[0], issue) < 0);
                DataList.Insert(index < 0 ? DataList.Count : index, pOpenCode);
            }
            // Runs outside the lock and passes the live list itself, not a copy.
            RefreshList?.Invoke(DataList, WebHelper.Agent.AppConfig.Lottery.Type, DataList.Count);
        }
    }
}
