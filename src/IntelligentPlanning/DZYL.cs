/*
 * Base for platforms that vary the default protocol with three switches: reading the prize group
 * from the platform, refreshing the login token, and sending the prize group as a mode field on
 * each bet. With all three off it behaves like PTBase. It also declares the JSON envelope, balance
 * and bet shapes that the default protocol sends and reads.
 */
using Models;
using Newtonsoft.Json;
using System;
using WebLog;

namespace IntelligentPlanning
{
    public abstract class DZYL : PTBase
    {
        /// <summary>
        /// 赔率从盘口取
        /// </summary>
        protected virtual bool IsPrizeFromApi => false;

        protected virtual bool IsDoRefreshToken => false;

        /// <summary>
        /// 投注带奖金组 (mode)
        /// </summary>
        protected virtual bool IsXl => false;

        public override string GetPrize(ConfigurationStatus.LotteryType pType, string playName)
        {
            if (IsPrizeFromApi)
            {
                try
                {
                    string strSource = string.Empty;
                    HttpHelper.GetResponse(ref strSource, GetLine() + "/api/ratio", "GET", string.Empty, GetIndexLine(), 10000, "UTF-8", true, "", false);
                    var ratio = JsonConvert.DeserializeObject<DzylResponse<DzSystemRatio>>(strSource).data.ratios[0];
                    // Overwrites Prize before base.GetPrize computes from it, so the ratio reply
                    // decides every prize returned by this call.
                    Prize = (2000 * (1 - ratio.ten_thousand_ratio / 10000)).ToString();
                }
                catch (Exception ex)
                {
                    // Failures are only logged, and the prize is then computed from the previous
                    // Prize.
                    WebLogAgent.Warn("读取赔率失败 " + ex.Message);
                }
            }
            return base.GetPrize(pType, playName);
        }

        public override void DoRefreshToken()
        {
            // With the switch off, the three-hour relogin in PTBase never runs for this platform.
            if (IsDoRefreshToken)
            {
                base.DoRefreshToken();
            }
        }

        protected override DzylBetNumber NewBetNumber()
        {
            // The mode is Prize parsed as a decimal and cast to int, so a Prize of "1960" sends
            // 1960. An empty Prize makes decimal.Parse throw, which BetsMain's catch handles.
            return IsXl ? new XlylBetNumber { mode = (int)decimal.Parse(Prize) } : base.NewBetNumber();
        }
    }

    /// <summary>
    /// Envelope of every JSON reply in the default protocol. Callers treat code 0 as success and
    /// pass message on as the hint.
    /// </summary>
    public class DzylResponse<T>
    {
        public int code { get; set; }
        public string message { get; set; }
        public T data { get; set; }
    }

    public class DzylMoney
    {
        public double money { get; set; }
    }

    public class DzylBetNumber
    {
        public string lottery_id { get; set; }
        public string issue { get; set; }
        public string play_id { get; set; }
        public string number { get; set; }
        /// <summary>
        /// BetsMain multiplies count, times and unit into amount.
        /// </summary>
        public int count { get; set; }
        public int times { get; set; }
        public decimal unit { get; set; }
        public decimal amount { get; set; }
    }
}
