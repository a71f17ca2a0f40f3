/*
 * Names XBYL's balance response type, the generic DzylResponse<DzylMoney> with no members added.
 */
using Newtonsoft.Json;
using Utility;
using WebLog;

namespace IntelligentPlanning
{
    public class XbylMoneyResponse : DzylResponse<DzylMoney> { }
}
