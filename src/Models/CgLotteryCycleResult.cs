/*
 * Shapes for a reply that reports a lottery's current round, reached as
 * data.lottery_detail.now_cycle, which carries the round's cycle_id and cycle_issue strings.
 */
namespace Models
{
    public class CgLotteryCycle
    {
        public CgLotteryCycleData data { get; set; }
    }

    public class CgLotteryCycleData
    {
        public CgLotteryCycleLotteryDetail lottery_detail { get; set; }
    }

    public class CgLotteryCycleLotteryDetail
    {
        public CgLotteryCycleNowCycle now_cycle { get; set; }
    }

    public class CgLotteryCycleNowCycle
    {
        public string cycle_id { get; set; }
        public string cycle_issue { get; set; }
    }
}
