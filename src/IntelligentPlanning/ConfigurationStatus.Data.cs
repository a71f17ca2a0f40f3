/*
 * Holds the configuration data the platform classes read: the current lottery type and group,
 * account data with a per-account map from lottery name to platform lottery ID, and the bet plan.
 * A plan keeps its numbers nested by scheme and then by number group, plus a times value for each
 * group. IsSkip and AutoTimes read these maps so that BetsMain can drop groups that have no
 * numbers or whose times is zero or less. GetPTNumberList splits one group's numbers into the list
 * passed to the counting and formatting code.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IntelligentPlanning
{
    public partial class ConfigurationStatus
    {
        /// <summary>
        /// 当前彩种及其分组
        /// </summary>
        public Lottery Lottery { get; set; } = new Lottery();

        /// <summary>
        /// 彩种
        /// </summary>
        public enum LotteryType
        {
            /// <summary>
            /// Member names double as text keys, because PTBase.GetBetsLotteryID looks up
            /// pType.ToString() in LotteryPlatformMapping. Renaming a member therefore loses its
            /// mapping.
            /// </summary>
            V6HASHHFC, V6HASHFFC, V6HASH3FC, V6HASH5FC, V6TRXHFC, V6TRXFFC, V6TRX3FC, V6TRX5FC,
            TXFFC, TX5FC, TXTFC, LFDJSSC, MD2FC, TWSSC, QQFFC, HN5FC, SUNDGGFFC, SUNDSGFFC,
            XYFTPK10, SUND5FPK10, SUNDCA5, SUNDMLT5, SUNDUS4, SUNDSL5, SUNDGR5, SUNDMXG, SUNDKT4,
            BALFC, HBLFC, BA5FC, HB5FC, BAETHLFC, BABTCLFC, BAETH5FC, BABTC5FC,
            VR1FC, VR5FC, VR1F3D, VR5F3D, VR1F11X5, VR5F11X5, VR1FPK10, VR5FPK10,
            SHYLFFC, SHYL3FC, SHYL3FPK10, SHYLFF11X5, SHYL5F11X5
        }

        /// <summary>
        /// 彩种分组: 时时彩, PK10, 快三
        /// </summary>
        public enum LotteryGroup
        {
            GPSSC,
            GPPK10,
            GP3D
        }

        public class TimesData
        {
        }

        public class TimesCount
        {
        }

        /// <summary>
        /// SC账号资料
        /// </summary>
        public class SCAccountData
        {
            /// <summary>
            /// AgainLoginMain passes these two to WebLoginMain as the username and password, so a
            /// later relogin needs no user input.
            /// </summary>
            public string PTID { get; set; }
            public string PTPW { get; set; }

            /// <summary>
            /// 账号的线路, 例如 http://api.velterix.test
            /// </summary>
            public string Line { get; set; }
            /// <summary>
            /// Written by GetAccountsMem from the balance reply. It keeps its old value when that
            /// call fails.
            /// </summary>
            public double BankBalance { get; set; }
            public SCAccountConfiguration Configuration { get; set; } = new SCAccountConfiguration();
        }

        public class SCAccountConfiguration
        {
            /// <summary>
            /// 彩种名称 → 盘口彩种ID
            /// </summary>
            public Dictionary<string, string> LotteryPlatformMapping { get; set; } = new Dictionary<string, string>();
        }

        /// <summary>
        /// 投注方案
        /// </summary>
        public class SCPlan
        {
            public LotteryType Type { get; set; }
            public string Play { get; set; }

            /// <summary>
            /// 任选玩法选的位置 (0 万 ... 4 个)
            /// </summary>
            public List<int> RXWZ { get; set; } = new List<int>();
            /// <summary>
            /// GetUnitMoney uses this enum's integer value as a power of ten: the unit is 1 divided
            /// by 10 to that value.
            /// </summary>
            public SCUnitType UnitType { get; set; }
            /// <summary>
            /// Sent as the issue field of every bet built from this plan.
            /// </summary>
            public string CurrentExpect { get; set; }

            /// <summary>
            /// 模拟投注: 不送到网页
            /// </summary>
            public bool IsMNBets { get; set; }

            /// <summary>
            /// 方案 → 号码组 → 号码 (逗号分隔, 见 GetPTNumberList)
            /// </summary>
            public Dictionary<string, Dictionary<string, string>> BetNumberDic { get; set; } = new Dictionary<string, Dictionary<string, string>>();

            /// <summary>
            /// 号码组 → 倍数
            /// </summary>
            public Dictionary<string, double> TimesDic { get; set; } = new Dictionary<string, double>();

            /// <summary>
            /// 号码组没有号码或没有倍数时跳过
            /// </summary>
            public bool IsSkip(string pKey, bool pRound)
            {
                // A group counts as having numbers if any scheme holds a non-empty string under
                // that key.
                bool hasNumbers = BetNumberDic.Values.Any(t => t.TryGetValue(pKey, out var numbers) && !string.IsNullOrEmpty(numbers));
                // With pRound, a times of 0.4 rounds to 0 and the group is skipped, while 0.6
                // rounds to 1 and the group is kept.
                return !hasNumbers || AutoTimes(pKey, pRound) <= 0;
            }

            /// <summary>
            /// 号码组的倍数, pRound 时取整倍
            /// </summary>
            public double AutoTimes(string pKey, bool pRound)
            {
                // A missing key leaves times at 0, so an unknown group is always skipped.
                TimesDic.TryGetValue(pKey, out double times);
                // Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes
                // 4.
                return pRound ? Math.Round(times) : times;
            }

            /// <summary>
            /// 号码转成盘口通用的列表, 例如 "012,34,5" → ["012","34","5"]
            /// </summary>
            public List<string> GetPTNumberList(string pNumbers)
            {
                // An empty string gives a list with one empty entry, not an empty list.
                return pNumbers.Split(',').ToList();
            }
        }
    }

    public class Lottery
    {
        public ConfigurationStatus.LotteryType Type { get; set; }
        public ConfigurationStatus.LotteryGroup Group { get; set; }
    }
}
