/*
 * Base for platforms that add an app_key query parameter and nest draw data under
 * data.LotteryGame. Each history entry becomes an "issue\tnumbers" line with the result numbers
 * joined by commas, and the current cycle value is returned as the expected issue.
 */
using Models;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace IntelligentPlanning
{
    public abstract class FBAO : PTBase
    {
        protected abstract string App_Key { get; }

        protected override string GetRequestLine(string pUrl)
        {
            return AddQuery(pUrl, "app_key", App_Key);
        }

        protected override string ReadOpenCode(string pResponseText, List<string> pCodeList)
        {
            var game = JsonConvert.DeserializeObject<FbaoOpenCode>(pResponseText).data.LotteryGame;
            foreach (var item in game.lottery_result_history)
            {
                pCodeList.Add($"{item.cycle_value}\t{string.Join(",", item.game_result)}");
            }
            return game.lottery_cycle_now.now_cycle_value;
        }
    }
}
