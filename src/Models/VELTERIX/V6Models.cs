/*
 * Request and response shapes for the VELTERIX site: login and token refresh, account balances,
 * the lottery list, the nested play rules with their odds, the bet body and reply, and the
 * live-draw messages. The snake_case property names are the JSON keys as Json.NET reads and writes
 * them.
 */
using System.Collections.Generic;

namespace Models.VELTERIX
{
    /// <summary>
    /// One play within a bet. multiple is a string while bets_nums is an int, so the two serialize
    /// as a JSON string and a JSON number.
    /// </summary>
    public class V6BetContent
    {
        public string rule_id { get; set; }
        public string bet_content { get; set; }
        public decimal amount_unit { get; set; }
        public int bets_nums { get; set; }
        public string multiple { get; set; }
        public decimal bet_amount { get; set; }
        public bool solo { get; set; }
    }

    /// <summary>
    /// 追号倍数, 本程序不送
    /// </summary>
    public class V6BetMultiple
    {
    }

    public class V6LoginInput
    {
        public string username { get; set; }
        public string password { get; set; }
    }

    /// <summary>
    /// Both success and code are kept, so callers can check either one.
    /// </summary>
    public class V6LoginResult
    {
        public string code { get; set; }
        public string message { get; set; }
        public bool success { get; set; }
        public V6LoginData data { get; set; }
    }

    public class V6LoginData
    {
        public string token_type { get; set; }
        public string token { get; set; }
        public string refresh_token { get; set; }
    }

    /// <summary>
    /// Body of the refresh call, carrying the refresh_token from V6LoginData.
    /// </summary>
    public class V6RefreshToken
    {
        public string refresh_token { get; set; }
    }

    public class V6MemberInfo
    {
        public V6Account account { get; set; }
    }

    public class V6Account
    {
        public decimal balance { get; set; }
        /// <summary>
        /// The account reports three balances as separate decimals.
        /// </summary>
        public decimal balance_trx { get; set; }
        public decimal balance_cny { get; set; }
    }

    public class V6NewLottery
    {
        public List<V6Lottery> data { get; set; }
    }

    public class V6Lottery
    {
        public string id { get; set; }
        public decimal pump_rate { get; set; }
    }

    /// <summary>
    /// Rules are nested three levels deep (data, then team, then rule), so finding one rule's odds
    /// means walking every team in every data entry.
    /// </summary>
    public class V6Rules
    {
        public List<V6RuleData> data { get; set; }
    }

    public class V6RuleData
    {
        public List<V6RuleTeam> team { get; set; }
    }

    public class V6RuleTeam
    {
        public List<V6Rule> rule { get; set; }
    }

    public class V6Rule
    {
        public string id { get; set; }
        public int solo_bets { get; set; }
        /// <summary>
        /// Odds are kept as text, so any value that is not a single number is not parsed here.
        /// </summary>
        public string odds { get; set; }
    }

    public class V6BetResult
    {
        public string message { get; set; }
    }

    /// <summary>
    /// Each live message wraps its fields under a "message" key.
    /// </summary>
    public class V6WebSocketMessage
    {
        public V6Message message { get; set; }
    }

    public class V6Message
    {
        public string type { get; set; }
        public string periods { get; set; }
        public string next_periods { get; set; }
        public string last5_num { get; set; }
        /// <summary>
        /// Each lottery_log property is a separate key with the same periods and next_periods
        /// shape. Any of them that is absent stays null.
        /// </summary>
        public V6Periods lottery_log05 { get; set; }
        public V6Periods lottery_log033 { get; set; }
        public V6Periods lottery_log103 { get; set; }
        public V6Periods lottery_log303 { get; set; }
        public V6Periods lottery_log503 { get; set; }
    }

    public class V6Periods
    {
        public string periods { get; set; }
        public string next_periods { get; set; }
    }
}
