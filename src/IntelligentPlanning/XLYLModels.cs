/*
 * Declares XLYL's balance response as DzylResponse<DzylMoney> and a bet-number class that extends
 * DzylBetNumber with an integer mode.
 */
using Newtonsoft.Json;
using Utility;
using WebLog;

namespace IntelligentPlanning
{
    public class XlylMoneyResponse : DzylResponse<DzylMoney> { }

    public class XlylBetNumber : DzylBetNumber
    {
        public int mode { get; set; }
    }
}
