/*
 * Shapes for a payout reply in which data.lottery_detail.lottery_game_play_odds lists each play by
 * name with its decimal odds.
 */
using System.Collections.Generic;

namespace Models
{
    public class CgPrize
    {
        public CgPrizeData data { get; set; }
    }

    public class CgPrizeData
    {
        public CgPrizeLotteryDetail lottery_detail { get; set; }
    }

    public class CgPrizeLotteryDetail 
    {
        public IEnumerable<CgPrizeGamePlayOdds> lottery_game_play_odds { get; set; }
    }

    public class CgPrizeGamePlayOdds
    {
        public string name { get; set; }
        public decimal odds { get; set; }
    }
}
