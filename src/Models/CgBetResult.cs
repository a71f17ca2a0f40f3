/*
 * Shapes for reading a bet submission reply: a list of error messages, and a data block whose
 * addLotteryOrders.success flag tells whether the orders were added.
 */
using System.Collections.Generic;

namespace Models
{
    public class CgBetResult
    {
        public IEnumerable<CgBetResultError> errors { get; set; }
        public CgBetResultData data { get; set; }
    }
    public class CgBetResultError
    {
        public string message { get; set; }
    }

    public class CgBetResultData
    {
        public CgBetResultAddOrder addLotteryOrders { get; set; }
    }

    public class CgBetResultAddOrder
    {
        public bool success { get; set; }
    }
}
