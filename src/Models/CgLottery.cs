/*
 * Shapes for a lottery list reply: data holds lotteries, each with an id, code, name and tables,
 * and each table gives its bet_min and bet_max limits and an updated_at string.
 */
using System.Collections.Generic;

namespace Models
{
    public class CgLottery
    {
        public CgLotteryData data { get; set; }
    }

    public class CgLotteryData
    {
        public IEnumerable<CgLotteryInfo> lotteries { get; set; }
    }

    public class CgLotteryInfo
    {
        public string id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public IEnumerable<CgLotteryTableInfo> tables { get; set; }
    }

    public class CgLotteryTableInfo
    {
        public string table_id { get; set; }
        public decimal bet_min { get; set; }
        public decimal bet_max { get; set; }
        public string updated_at { get; set; }
    }
}
