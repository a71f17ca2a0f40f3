/*
 * Shapes for a draw reply reached through data.LotteryGame, where lottery_cycle_now gives the
 * current round's value and id plus the previous round's value and result, and
 * lottery_result_history lists earlier rounds with their result strings and open time.
 */
using System.Collections.Generic;

namespace Models
{
    public class FbaoOpenCode
    {
        public FbaoOpenCodeData data { get; set; }
    }

    public class FbaoOpenCodeData
    {
        public LotteryGame LotteryGame { get; set; }
    }

    public class LotteryGame
    {
        public lottery_cycle_now lottery_cycle_now { get; set; }

        public List<lottery_result_history> lottery_result_history { get; set; }
    }

    public class lottery_cycle_now
    {
        /// <summary>
        /// 当前期号
        /// </summary>
        public string now_cycle_value { get; set; }

        /// <summary>
        /// 当前期id
        /// </summary>
        public string now_cycle_id { get; set; }

        /// <summary>
        /// The previous round's drawn values, one string per value, in the same form as game_result
        /// below.
        /// </summary>
        public List<string> last_cycle_game_result { get; set; }

        /// <summary>
        /// 上一期号
        /// </summary>
        public string last_cycle_value { get; set; }
    }

    public class lottery_result_history
    {
        public string cycle_value { get; set; }

        public List<string> game_result { get; set; }

        public string open_time { get; set; }
    }
}
