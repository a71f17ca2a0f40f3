/*
 * Adapts the PTBase betting flow to one platform's JSON API: it builds every endpoint URL from
 * GetLine(), logs in and refreshes a token, reads the balance, derives odds and posts bets.
 * WebLoginMain and DoRefreshToken both store the token in HttpHelper's static BetsToken fields and
 * restart WebSocketHelper on the same base line. GetPrize is the only writer of the static
 * SoloDic, so a play has its bets marked solo in BetsMain only after GetPrize has run for it.
 * GetPlayMethodID supplies the rule IDs that GetPrize matches against the server's rules and that
 * BetsMain sends. GetNumberList formats the numbers for the bet body.
 */
using Models.VELTERIX;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utility;
using WebLog;

namespace IntelligentPlanning
{
    public class VELTERIX : PTBase
    {
        /// <summary>
        /// Maps PTID_type_play keys to the solo_bets limit of the matching server rule. It is
        /// static, so every instance shares it. GetPrize fills it, and BetsMain reads a missing key
        /// as 0, which means never solo.
        /// </summary>
        private static Dictionary<string, int> SoloDic = new Dictionary<string, int>();
        /// <summary>
        /// DoRefreshToken does not call the refresh endpoint until this local time has passed. It
        /// stays DateTime.MinValue until the first login, so a refresh requested before any login
        /// is attempted at once.
        /// </summary>
        private static DateTime ExpireTime { get; set; }
        /// <summary>
        /// Token lifetime in seconds. After each successful login or refresh, ExpireTime is set
        /// 10800 s, or three hours, ahead.
        /// </summary>
        private static int TokenExpireTime { get; set; } = 10800;
        /// <summary>
        /// Refresh token from the latest login or refresh reply, which DoRefreshToken posts back.
        /// </summary>
        private static string RefreshToken { get; set; }

        public override string GetLoginLine()
        {
            return GetLine() + "/auth/login";
        }

        public override string GetAccountsMemLine(ConfigurationStatus.LotteryType pType)
        {
            return GetLine() + "/api/users/i/info";
        }

        public override string GetBetsLine(ConfigurationStatus.LotteryType pType)
        {
            return GetLine() + "/api/web_bets/lott";
        }

        /// <summary>
        /// Appends a per-type suffix and a trailing "s" to "lottery_log". For example, V6TRXFFC
        /// gives /api/lottery_log103s?limit=20&amp;page=1, while V6HASHFFC and any type not listed
        /// give /api/lottery_logs?limit=20&amp;page=1.
        /// </summary>
        public override string GetIndexCode(ConfigurationStatus.LotteryType pType)
        {
            string code = "lottery_log";
            switch (pType)
            {
                case ConfigurationStatus.LotteryType.V6HASHHFC:
                    code += "05";
                    break;
                case ConfigurationStatus.LotteryType.V6HASHFFC:
                    code += "";
                    break;
                case ConfigurationStatus.LotteryType.V6HASH3FC:
                    code += "3";
                    break;
                case ConfigurationStatus.LotteryType.V6HASH5FC:
                    code += "5";
                    break;
                case ConfigurationStatus.LotteryType.V6TRXHFC:
                    code += "033";
                    break;
                case ConfigurationStatus.LotteryType.V6TRXFFC:
                    code += "103";
                    break;
                case ConfigurationStatus.LotteryType.V6TRX3FC:
                    code += "303";
                    break;
                case ConfigurationStatus.LotteryType.V6TRX5FC:
                    code += "503";
                    break;
            }
            return GetLine() + $"/api/{code}s?limit=20&page=1";
        }

        /// <summary>
        /// Keys are the codes AppStatus.BalanceType may hold. GetAccountsMem switches on the same
        /// three keys and BetsMain int.Parses the code as the bet currency, so the keys must stay
        /// numeric.
        /// </summary>
        public override Dictionary<string, string> GetBalanceTypeDic()
        {
            var dic = new Dictionary<string, string>();
            dic.Add("0", "USDT");
            dic.Add("1", "TRX");
            dic.Add("3", "CNY");
            return dic;
        }

        /// <summary>
        /// Posts the username and password as JSON and, on success, installs the returned token.
        /// Every failure returns false with pHint set.
        /// </summary>
        public override bool WebLoginMain(string pID, string pW, ref string pHint)
        {
            try
            {
                V6LoginInput v6 = new V6LoginInput();
                v6.username = pID;
                v6.password = pW;
                string requestURL = GetLoginLine();
                string postData = v6.ToJson();

                string strSource = "";

                // The body is parsed before the status is checked, so a non-OK reply can still
                // supply its message as the hint.
                System.Net.HttpStatusCode statusCode = HttpHelper.GetResponse(ref strSource, requestURL, "POST", postData, "", 10000, "UTF-8", true, "", false);

                V6LoginResult result;
                try
                {
                    result = JsonConvert.DeserializeObject<V6LoginResult>(strSource);
                }
                catch
                {
                    // A body that cannot be parsed fails the login, and the username is logged
                    // together with the raw response.
                    pHint = "登录失败";
                    WebLogAgent.Warn("登录失败, " + v6.username + " - " + strSource);
                    return false;
                }
                if (statusCode != System.Net.HttpStatusCode.OK)
                {
                    pHint = result != null ? result.message : "登录失败";
                    return false;
                }
                else
                {
                    // A 200 reply can still carry an error, because any non-empty code means
                    // failure. If the body parsed to null, this access throws and the outer catch
                    // reports a network error instead.
                    if (!string.IsNullOrEmpty(result.code))
                    {
                        pHint = "登录失败 - " + result.message;
                        return false;
                    }
                    // The header value is token_type and token joined by one space, and the bare
                    // token is kept separately.
                    HttpHelper.BetsTokenKey = "Authorization";
                    HttpHelper.BetsTokenValue = result.data.token_type + " " + result.data.token;
                    HttpHelper.BetsToken = result.data.token;
                    // Opens the three-hour window before the next refresh, keeps the refresh
                    // token, then starts WebSocketHelper against the same base line.
                    ExpireTime = DateTime.Now.AddSeconds(TokenExpireTime);
                    RefreshToken = result.data.refresh_token;
                    WebSocketHelper.Start(GetLine());
                    return true;
                }
            }
            catch (Exception)
            {
                pHint = "登录失败 - 网络异常";
            }
            return false;
        }

        /// <summary>
        /// Returns at once until ExpireTime has passed, then posts the stored refresh token. A
        /// parse error, a non-OK status or success == false is only logged, and the token is still
        /// replaced whenever the reply carries data.
        /// </summary>
        public override void DoRefreshToken()
        {
            if (DateTime.Now < ExpireTime) return;
            string pUrl = $"{GetLine()}/auth/refresh/token";
            var payload = new V6RefreshToken() { refresh_token = RefreshToken };
            string postData = payload.ToJson();

            string strSource = "";
            System.Net.HttpStatusCode statusCode = HttpHelper.GetResponse(ref strSource, pUrl, "POST", postData, "", 10000, "UTF-8", true, "", false);

            var ret = new V6LoginResult();
            try
            {
                ret = JsonConvert.DeserializeObject<V6LoginResult>(strSource);
            }
            catch
            {
                WebLogAgent.Warn("刷新登入失败");
            }
            if (statusCode != System.Net.HttpStatusCode.OK)
            {
                WebLogAgent.Warn("刷新登入失败");
            }
            // When parsing throws, ret is still the empty instance created above, so this check
            // and the data check below both see that instance.
            if (ret == null || !ret.success)
            {
                WebLogAgent.Warn("刷新登入失败 - " + JsonConvert.SerializeObject(ret));
            }
            // Only missing data stops the refresh. A reply that logged a failure but still has
            // data updates the token.
            if (ret?.data == null)
            {
                return;
            }
            // Installs the token the same way WebLoginMain does, which starts the next three-hour
            // window.
            HttpHelper.BetsTokenKey = "Authorization";
            HttpHelper.BetsTokenValue = ret.data.token_type + " " + ret.data.token;
            HttpHelper.BetsToken = ret.data.token;
            ExpireTime = DateTime.Now.AddSeconds(TokenExpireTime);
            RefreshToken = ret.data.refresh_token;
            WebSocketHelper.Start(GetLine());
        }

        /// <summary>
        /// Reads the user info and writes the balance of the currency chosen in
        /// AppStatus.BalanceType to AccountData.BankBalance. A BalanceType other than "0", "1" or
        /// "3" writes 0. Any exception is logged and leaves the previous balance in place.
        /// </summary>
        public override void GetAccountsMem(ConfigurationStatus.LotteryType pType, ConfigurationStatus.SCAccountData pInfo)
        {
            try
            {
                string pUrl = GetAccountsMemLine(pType);
                string indexURL = GetIndexLine();
                string strSource = "";
                HttpHelper.GetResponse(ref strSource, pUrl, "GET", string.Empty, indexURL, 10000, "UTF-8", true, "", false);
                V6MemberInfo result = JsonConvert.DeserializeObject<V6MemberInfo>(strSource);
                decimal balance = 0;
                switch (AppStatus.BalanceType)
                {
                    case "0":
                        balance = result.account.balance;
                        break;
                    case "1":
                        balance = result.account.balance_trx;
                        break;
                    case "3":
                        balance = result.account.balance_cny;
                        break;
                }
                WebHelper.Agent.AccountData.BankBalance = (double)balance;
            }
            catch (Exception ex)
            {
                WebLogAgent.Warn("查询余额失败 " + ex.Message);
            }
        }

        /// <summary>
        /// Returns the odds for one play as a string, cached in PrizeStorage under PTID_type_play.
        /// On any exception, or when no server rule matches the play's rule ID, it falls back to
        /// base.GetPrize.
        /// </summary>
        public override string GetPrize(ConfigurationStatus.LotteryType pType, string playName)
        {
            try
            {
                string key = $"{WebHelper.Agent.AccountData.PTID}_{pType}_{playName}";
                if (PrizeStorage.TryGetValue(key, out var prize))
                {
                    return prize;
                }
                string result = string.Empty;
                // The lottery's entry in the new_lott list is found by game ID to get its
                // pump_rate. If no entry matches, lottery is null, and the next line throws into
                // the catch.
                string rLotteryID = GetBetsLotteryID(pType);
                string pUrl = GetLine() + "/api/games/new_lott";
                HttpHelper.GetResponse(ref result, pUrl, "GET", string.Empty, GetIndexLine(), 10000, "UTF-8", true, "", false);
                var lotteryResult = JsonConvert.DeserializeObject<V6NewLottery>(result);
                var lottery = lotteryResult.data.FirstOrDefault(t => t.id.Equals(rLotteryID));
                // Prize is 2000 scaled by (1 - pump_rate). With pump_rate 0.02 that is 0.98 × 2000
                // = 1960.00.
                Prize = ((decimal.One - lottery.pump_rate) * 2000).ToString();
                pUrl = GetLine() + "/api/games/rules";
                HttpHelper.GetResponse(ref result, pUrl, "GET", string.Empty, GetIndexLine(), 10000, "UTF-8", true, "", false);
                var ruleResult = JsonConvert.DeserializeObject<V6Rules>(result);
                var gameId = GetPlayMethodID(pType, playName);
                // Scans every rule group and team. The first rule whose id equals the play's rule
                // ID decides the result, and the method returns from inside the loop.
                foreach (var ruleData in ruleResult.data)
                {
                    foreach (var ruleTeam in ruleData.team)
                    {
                        var rule = ruleTeam.rule.FirstOrDefault(t => t.id.Equals(gameId));
                        if (rule == null)
                        {
                            continue;
                        }
                        // Stores that rule's solo_bets for BetsMain, overwriting any earlier value
                        // for the key.
                        if (!SoloDic.TryGetValue(key, out var solo))
                        {
                            SoloDic.Add(key, rule.solo_bets);
                        }
                        else
                        {
                            SoloDic[key] = rule.solo_bets;
                        }
                        // Multi-odds rules scale each |-separated value by (1 - pump_rate) and
                        // join the values with ':'. For example, "1.98|9.5" at pump_rate 0.02
                        // becomes "1.9404:9.310" before GetMixPrize.
                        if (rule.odds.Contains("|"))
                        {
                            string[] prizes = rule.odds.Split('|');
                            var tmpPrize = new List<string>();
                            foreach (var tmp in prizes)
                            {
                                var value = decimal.Parse(tmp) * (decimal.One - lottery.pump_rate);
                                tmpPrize.Add(value.ToString());
                            }
                            var resultPrize = string.Join(":", tmpPrize.ToArray());
                            resultPrize = GetMixPrize(pType, playName, resultPrize);
                            PrizeStorage.Add(key, resultPrize);
                            return resultPrize;
                        }
                        else
                        {
                            // Single odds are scaled the same way and doubled for 定位胆 plays. For
                            // example, "9.8" at pump_rate 0.02 gives 9.604, or 19.208 for 定位胆.
                            var value = decimal.Parse(rule.odds) * (decimal.One - lottery.pump_rate);
                            if (playName.Contains("定位胆"))
                            {
                                value = value * 2;
                            }
                            PrizeStorage.Add(key, value.ToString());
                            return value.ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                WebLogAgent.Warn("读取赔率失败 " + ex.Message);
            }
            return base.GetPrize(pType, playName);
        }

        /// <summary>
        /// 针对特殊玩法的赔率调整
        /// </summary>
        private string GetMixPrize(ConfigurationStatus.LotteryType pType, string playName, string prize)
        {
            var prizeResult = string.Empty;
            // Only GPSSC 龙虎 plays without 新 change: the first value is repeated, so "1.9404:9.310"
            // becomes "1.9404:1.9404:9.310". A prize with fewer than two parts throws here, and
            // GetPrize catches it. Every other play gets the prize back unchanged.
            if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPSSC)
            {
                if (playName.Contains("龙虎") && !playName.Contains("新"))
                {
                    var prizes = prize.Split(':');
                    return prizes[0] + ":" + prizes[0] + ":" + prizes[1];
                }
            }
            return prize;
        }

        public override string ConvertResponseText(string pResponseText)
        {
            return pResponseText;
        }

        /// <summary>
        /// Wraps the single plan in a list so both overloads share one request path.
        /// </summary>
        public override bool BetsMain(ConfigurationStatus.SCPlan plan, ref string pHint)
        {
            var planList = new List<ConfigurationStatus.SCPlan>() { plan };
            return BetsMain(planList, ref pHint);
        }

        public override bool BetsMain(List<ConfigurationStatus.SCPlan> planList, ref string pHint)
        {
            // An empty list fails at once. A null list passes this check, throws on planList[0]
            // and returns false from the catch with the exception message as hint.
            if (planList?.Count == 0)
            {
                return false;
            }
            try
            {
                var planFirst = planList[0];
                string pUrl = GetBetsLine(planFirst.Type);
                string response = "";
                string lotteryID = string.Empty;
                var betContents = new List<V6BetContent>();
                decimal betTotalAmount = 0;
                int betTotalCount = 0;
                // Builds one V6BetContent per non-skipped inner number set of every plan that is
                // not IsMNBets. lotteryID is overwritten for each such plan, so the request's
                // game_id comes from the last one.
                foreach (ConfigurationStatus.SCPlan item in planList)
                {
                    if (item.IsMNBets) continue;
                    lotteryID = GetBetsLotteryID(item.Type);
                    var betNumberDic = item.BetNumberDic;
                    foreach (var key in betNumberDic.Keys)
                    {
                        var numberDic = betNumberDic[key];
                        foreach (var key2 in numberDic.Keys)
                        {
                            if (item.IsSkip(key2, true))
                            {
                                continue;
                            }
                            string methodID = GetPlayMethodID(item.Type, item.Play);
                            var numberList = item.GetPTNumberList(numberDic[key2]);
                            int codeCount = CommFunc.GetBetsCodeCount(numberList, item.Play, item.RXWZ);
                            decimal betTimes = (decimal)item.AutoTimes(key2, true);
                            decimal betUnit = GetUnitMoney(item.UnitType);
                            // The amount is multiple × code count × unit. For example, 2 times
                            // with 10 codes at unit 0.2 gives 4.0.
                            decimal amount = betTimes * codeCount * betUnit;
                            int solo = 0;
                            // Uses the same key format as GetPrize. If GetPrize has not stored a
                            // limit for this play, solo stays 0 and the bet is not solo.
                            string soloKey = $"{WebHelper.Agent.AccountData.PTID}_{item.Type}_{item.Play}";
                            SoloDic.TryGetValue(soloKey, out solo);
                            bool isSolo = false;
                            // A bet is solo when its code count is within a positive limit: with
                            // limit 5, 3 codes is solo and 6 codes is not.
                            if (solo > 0 && codeCount <= solo)
                            {
                                isSolo = true;
                            }
                            V6BetContent betContent = new V6BetContent()
                            {
                                rule_id = methodID,
                                bet_content = GetNumberList(numberList, item.Play),
                                amount_unit = betUnit,
                                bets_nums = codeCount,
                                multiple = betTimes.ToString(),
                                bet_amount = amount,
                                solo = isSolo
                            };
                            betTotalAmount += amount;
                            betTotalCount += codeCount;
                            betContents.Add(betContent);
                        }
                    }
                }
                // When every plan or number set was skipped, nothing is sent and the call reports
                // success.
                if (betContents.Count == 0)
                {
                    pHint = "投注成功";
                    return true;
                }
                // game_id and currency are parsed from strings. A null or non-numeric lotteryID or
                // BalanceType throws and ends in the catch.
                V6BetInput v6 = new V6BetInput()
                {
                    auto_type = "v6",
                    game_id = int.Parse(lotteryID),
                    currency = int.Parse(AppStatus.BalanceType),
                    bet_contents = betContents,
                    bet_multiple = new List<V6BetMultiple>()
                };
                string postData = v6.ToJson();

                // Uses the configured bets timeout. The bet URL itself goes in the argument where
                // the other calls pass the index line.
                System.Net.HttpStatusCode statusCode = HttpHelper.GetResponse(ref response, pUrl, "POST", postData, pUrl, WebHelper.Agent.BetsTimeout, "UTF-8", true, "", true);
                V6BetResult result = null;
                // Parse failures are swallowed so that the status code still decides the outcome.
                try
                {
                    result = JsonConvert.DeserializeObject<V6BetResult>(response);
                }
                catch (Exception)
                {
                }
                // A 401 calls AgainLoginMain for the configured lottery type, and this bet is
                // reported as failed without a retry.
                if (statusCode == System.Net.HttpStatusCode.Unauthorized)
                {
                    AgainLoginMain(WebHelper.Agent.AppConfig.Lottery.Type, response, 10, false);
                    return false;
                }
                if (statusCode != System.Net.HttpStatusCode.OK)
                {
                    pHint = result != null ? result.message : "";
                    WebLogAgent.Error("投注报错: " + WebHelper.Agent.CurrentPlatform.Expect + " " + response);
                    return false;
                }
                else
                {
                    // A 200 reply counts as success only when its message contains 下注成功. Otherwise
                    // the message, or the raw body when parsing failed, becomes the hint.
                    if (result == null || !result.message.Contains("下注成功"))
                    {
                        pHint = result != null ? result.message : response;
                        return false;
                    }
                    return true;
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteError(ex.ToString(), "");
                WebLogAgent.Error("投注报错: " + ex.Message + " " + ex.StackTrace);
                pHint = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Formats the numbers into the bet_content string. Outside the GPSSC group it returns an
        /// empty string.
        /// </summary>
        public override string GetNumberList(List<string> pNumberList, string playName, List<int> pRXWZ = null)
        {
            string result = "";
            if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPSSC)
            {
                // For single-entry plays, each number's characters are joined back without
                // separators, the list is joined with commas through CommFunc.JoinNumbers, and
                // every '*' is removed.
                if (CommFunc.IsSingleEntryPlay(playName))
                {
                    var tmpList = new List<string>();
                    for (int i = 0; i < pNumberList.Count; i++)
                    {
                        string number = pNumberList[i];
                        number = string.Join("", number.ToCharArray().Select(t => t.ToString()).ToArray());
                        tmpList.Add(number);
                    }
                    result = CommFunc.JoinNumbers(tmpList, ",");
                    result = result.Replace("*", "");
                }
                else if (playName.Contains("定位胆"))
                {
                    // Places all chosen digits in one of five comma-separated slots, picked by the
                    // first of 万, 千, 百, 十, 个 found in the name. For example, ["1","3"] for a 百
                    // play gives ",,13,,". A 定位胆 name with none of these yields "".
                    if (playName.Contains("万"))
                    {
                        result = string.Join("", pNumberList.ToArray()) + ",,,,";
                    }
                    else if (playName.Contains("千"))
                    {
                        result = "," + string.Join("", pNumberList.ToArray()) + ",,,";
                    }
                    else if (playName.Contains("百"))
                    {
                        result = ",," + string.Join("", pNumberList.ToArray()) + ",,";
                    }
                    else if (playName.Contains("十"))
                    {
                        result = ",,," + string.Join("", pNumberList.ToArray()) + ",";
                    }
                    else if (playName.Contains("个"))
                    {
                        result = ",,,," + string.Join("", pNumberList.ToArray());
                    }
                }
                else
                {
                    // Other plays send the numbers comma-separated, so ["1","2"] becomes "1,2".
                    result = string.Join(",", pNumberList.ToArray());
                }
            }
            return result;
        }

        /// <summary>
        /// Maps a play name to the rule ID that GetPrize matches in the rules list and BetsMain
        /// sends as rule_id. Names not listed, and every play outside GPSSC, give an empty string.
        /// </summary>
        public override string GetPlayMethodID(ConfigurationStatus.LotteryType pType, string playName)
        {
            string ruleID = "";
            if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPSSC)
            {
                switch (playName)
                {
                    case "前三直选复式":
                        ruleID = "1";
                        break;
                    case "前三直选单式":
                        ruleID = "2";
                        break;
                    case "前三组三复式":
                        ruleID = "6";
                        break;
                    case "前三组六复式":
                        ruleID = "7";
                        break;
                    case "前三组选包胆":
                        ruleID = "9";
                        break;
                    case "前三混合组选":
                        ruleID = "10";
                        break;
                    case "中三直选复式":
                        ruleID = "14";
                        break;
                    case "中三直选单式":
                        ruleID = "15";
                        break;
                    case "中三组三复式":
                        ruleID = "19";
                        break;
                    case "中三组六复式":
                        ruleID = "20";
                        break;
                    case "中三组选包胆":
                        ruleID = "22";
                        break;
                    case "中三混合组选":
                        ruleID = "23";
                        break;
                    case "后三直选复式":
                        ruleID = "26";
                        break;
                    case "后三直选单式":
                        ruleID = "27";
                        break;
                    case "后三组三复式":
                        ruleID = "31";
                        break;
                    case "后三组六复式":
                        ruleID = "32";
                        break;
                    case "后三组选包胆":
                        ruleID = "34";
                        break;
                    case "后三混合组选":
                        ruleID = "35";
                        break;
                    case "前二直选复式":
                        ruleID = "38";
                        break;
                    case "前二直选单式":
                        ruleID = "39";
                        break;
                    case "前二组选复式":
                        ruleID = "42";
                        break;
                    case "前二组选单式":
                        ruleID = "43";
                        break;
                    case "前二组选包胆":
                        ruleID = "45";
                        break;
                    case "后二直选复式":
                        ruleID = "46";
                        break;
                    case "后二直选单式":
                        ruleID = "47";
                        break;
                    case "后二组选复式":
                        ruleID = "50";
                        break;
                    case "后二组选单式":
                        ruleID = "51";
                        break;
                    case "后二组选包胆":
                        ruleID = "53";
                        break;
                    case "不定位前三一码":
                        ruleID = "113";
                        break;
                    case "不定位前三二码":
                        ruleID = "114";
                        break;
                    case "不定位中三一码":
                        ruleID = "115";
                        break;
                    case "不定位中三二码":
                        ruleID = "116";
                        break;
                    case "不定位后三一码":
                        ruleID = "117";
                        break;
                    case "不定位后三二码":
                        ruleID = "118";
                        break;
                    case "龙虎万千":
                        ruleID = "54";
                        break;
                    case "龙虎万百":
                        ruleID = "55";
                        break;
                    case "龙虎万十":
                        ruleID = "56";
                        break;
                    case "龙虎万个":
                        ruleID = "57";
                        break;
                    case "龙虎千百":
                        ruleID = "58";
                        break;
                    case "龙虎千十":
                        ruleID = "59";
                        break;
                    case "龙虎千个":
                        ruleID = "60";
                        break;
                    case "龙虎百十":
                        ruleID = "61";
                        break;
                    case "龙虎百个":
                        ruleID = "62";
                        break;
                    case "龙虎十个":
                        ruleID = "63";
                        break;
                    case "新龙虎万千":
                        ruleID = "64";
                        break;
                    case "新龙虎万百":
                        ruleID = "65";
                        break;
                    case "新龙虎万十":
                        ruleID = "66";
                        break;
                    case "新龙虎万个":
                        ruleID = "67";
                        break;
                    case "新龙虎千百":
                        ruleID = "68";
                        break;
                    case "新龙虎千十":
                        ruleID = "69";
                        break;
                    case "新龙虎千个":
                        ruleID = "70";
                        break;
                    case "新龙虎百十":
                        ruleID = "71";
                        break;
                    case "新龙虎百个":
                        ruleID = "72";
                        break;
                    case "新龙虎十个":
                        ruleID = "73";
                        break;
                    case "任二直选复式":
                        ruleID = "74";
                        break;
                    case "任二直选单式":
                        ruleID = "75";
                        break;
                    case "任二直选和值":
                        ruleID = "76";
                        break;
                    case "任二组选复式":
                        ruleID = "77";
                        break;
                    case "任二组选单式":
                        ruleID = "78";
                        break;
                    case "任二组选和值":
                        ruleID = "79";
                        break;
                    case "任三直选复式":
                        ruleID = "80";
                        break;
                    case "任三直选单式":
                        ruleID = "81";
                        break;
                    case "任三直选和值":
                        ruleID = "82";
                        break;
                    case "任三组三复式":
                        ruleID = "83";
                        break;
                    case "任三组三单式":
                        ruleID = "84";
                        break;
                    case "任三组六复式":
                        ruleID = "85";
                        break;
                    case "任三组六单式":
                        ruleID = "86";
                        break;
                    case "任三混合组选":
                        ruleID = "87";
                        break;
                    case "任三组选和值":
                        ruleID = "88";
                        break;
                }
                // Any name containing 定位胆 maps to rule 13, overriding whatever the switch chose.
                if (playName.Contains("定位胆"))
                {
                    ruleID = "13";
                }
            }
            return ruleID;
        }

        /// <summary>
        /// When the base line contains "dev", the eight V6 types get fixed IDs. Otherwise, and for
        /// any other type, the ID comes from LotteryPlatformMapping, with the out value returned as
        /// is on a miss.
        /// </summary>
        public override string GetBetsLotteryID(ConfigurationStatus.LotteryType pType)
        {
            if (GetLine().Contains("dev"))
            {
                switch (pType)
                {
                    case ConfigurationStatus.LotteryType.V6TRXHFC:
                        return "26";
                    case ConfigurationStatus.LotteryType.V6TRXFFC:
                        return "27";
                    case ConfigurationStatus.LotteryType.V6TRX3FC:
                        return "28";
                    case ConfigurationStatus.LotteryType.V6TRX5FC:
                        return "29";
                    case ConfigurationStatus.LotteryType.V6HASHHFC:
                        return "25";
                    case ConfigurationStatus.LotteryType.V6HASHFFC:
                        return "21";
                    case ConfigurationStatus.LotteryType.V6HASH3FC:
                        return "22";
                    case ConfigurationStatus.LotteryType.V6HASH5FC:
                        return "23";
                }
            }
            string result;
            if (WebHelper.Agent.AccountData.Configuration.LotteryPlatformMapping.TryGetValue(pType.ToString(), out result))
            {
                return result;
            }
            return result;
        }
    }
}
