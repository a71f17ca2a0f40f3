/*
 * Shapes for a reply holding past draws under data.lottery_detail.draw_result_history, where each
 * entry names its round by cycle_id and cycle_issue and lists the drawn values as strings.
 */
using System.Collections.Generic;

namespace Models
{
    public class CgOpenCode
    {
        public CgOpenCodeData data { get; set; }
    }

    public class CgOpenCodeData
    {
        public CgOpenCodeLotteryDetail lottery_detail { get; set; }
    }

    public class CgOpenCodeLotteryDetail
    {
        public IEnumerable<CgOpenCodeDrawResultHistory> draw_result_history { get; set; }
    }

    public class CgOpenCodeDrawResultHistory
    {
        public string cycle_id { get; set; }
        public string cycle_issue { get; set; }
        public IEnumerable<string> draw_result { get; set; }
    }

}
