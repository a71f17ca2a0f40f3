/*
 * Drives one betting site over HTTP with JSON: it logs in, keeps the session token, reads the
 * balance, looks up and caches prize settings, converts planned bets into the site's number format
 * and play codes, and posts them as a batch. WebLoginMain stores the token and sets the static
 * expiry time that DoRefreshToken checks before logging in again. BetsMain calls GetPrize for
 * every order before it reads the Prize property. GetPrize sets Prize to this lottery type's prize
 * group, so the order's mode field holds that value. The strings from GetNumberList and
 * GetPlayMethodID depend on the configured lottery group, not on pType.
 */
using IntelligentPlanning.Models.CYYL;
using Newtonsoft.Json;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Utility;

namespace IntelligentPlanning
{
    public class CYYL : PTBase
    {
        /// <summary>
        /// 加密固定值
        /// </summary>
        protected virtual string Key { get; } = "<EQUIP_KEY>";
        /// <summary>
        /// Token lifetime in seconds: 3 * 60 * 60 = 10800, so a session is renewed about three
        /// hours after each successful login.
        /// </summary>
        private static int TokenExpireTime { get; set; } = 3 * 60 * 60;
        /// <summary>
        /// Static, so every instance shares one expiry time; it stays at DateTime.MinValue until
        /// the first successful login, so DoRefreshToken logs in on its first call.
        /// </summary>
        private static DateTime ExpireTime { get; set; }
        private int BasePrize { get; set; }
        /// <summary>
        /// 获取盘口期号
        /// </summary>
        /// <param name="pType">彩种类别</param>
        /// <returns>期号</returns>
        public override string GetIndexCode(ConfigurationStatus.LotteryType pType)
        {
            // The issue URL ends with the site's lottery ID from GetBetsLotteryID, so a type with
            // no mapping yields a path ending in a bare slash.
            return $"{GetLine()}/web/cty/issue/{GetBetsLotteryID(pType)}";
        }

        /// <summary>
        /// 获取登入线路
        /// </summary>
        /// <returns>登入线路</returns>
        public override string GetLoginLine()
        {
            // All four URL builders prefix GetLine(), so changing the host there moves login,
            // issue, member info and betting together.
            return $"{GetLine()}/web/login?ga=1";
        }

        /// <summary>
        /// 获取账户资讯线路
        /// </summary>
        /// <param name="pType">彩种类别</param>
        /// <returns>账户资讯线路</returns>
        public override string GetAccountsMemLine(ConfigurationStatus.LotteryType pType)
        {
            return $"{GetLine()}/web/member/info";
        }

        /// <summary>
        /// 获取投注线路
        /// </summary>
        /// <param name="pType">彩种类别</param>
        /// <returns>投注线路</returns>
        public override string GetBetsLine(ConfigurationStatus.LotteryType pType)
        {
            return $"{GetLine()}/web/limit_order";
        }

        /// <summary>
        /// 登入主要核心
        /// </summary>
        /// <param name="pID">账号</param>
        /// <param name="pW">密码</param>
        /// <param name="pHint">提示资讯</param>
        /// <returns>成功状态</returns>
        public override bool WebLoginMain(string pID, string pW, ref string pHint)
        {
            try
            {
                // deviceID is the current Unix time, so each login request carries a different
                // device value.
                var model = new CyLoginInput { username = pID, password = pW, equip = Key, deviceID = Utility.DateTimeUtility.GetUnixTime() };
                string memo = "";

                // 发出请求
                var response = HttpHelper.GetResponse(ref memo, GetLoginLine(), "POST", model.ToJson(), memo, 10000, "UTF-8", true, "", false);
                CyResult<CyLoginResult> obj;
                try
                {
                    // A body that is not valid JSON for this shape lands in the catch, which logs
                    // the username and raw body and reports a plain failure.
                    obj = JsonConvert.DeserializeObject<CyResult<CyLoginResult>>(memo);
                }
                catch
                {
                    pHint = "登录失败";
                    WebLog.WebLogAgent.Warn($"登录失败, {model.username} - {memo}");
                    return false;
                }

                // Login counts as successful only when the HTTP status is OK and the JSON success
                // flag is true; otherwise the site's errorMessage is appended to the hint.
                if (response != System.Net.HttpStatusCode.OK || !obj.success)
                {
                    var err = obj == null ? string.Empty : obj.errorMessage;

                    pHint = $"登录失败 - {err}";
                    return false;
                }
                // The token from the login reply is stored on HttpHelper under the name
                // Authorization, replacing any earlier token.
                HttpHelper.BetsTokenKey = "Authorization";
                HttpHelper.BetsTokenValue = obj.items.token;
                // The expiry is set only on success, so a failed login leaves the previous expiry
                // in place and the next DoRefreshToken call tries again.
                ExpireTime = DateTime.Now.AddSeconds(TokenExpireTime);
                return true;
            }
            catch (Exception)
            {
                pHint = "登录失败 - 网络异常";
            }
            return false;
        }

        /// <summary>
        /// 查询账号信息
        /// </summary>
        /// <param name="pType">彩种類型</param>
        /// <param name="pInfo">屬性</param>
        public override void GetAccountsMem(ConfigurationStatus.LotteryType pType, ConfigurationStatus.SCAccountData pInfo)
        {
            try
            {
                // The member info URL does not depend on pType; the index URL is passed to the
                // request together with it.
                string url = GetAccountsMemLine(pType);
                string indexUrl = GetIndexLine();

                string memo = "";
                HttpHelper.GetResponse(ref memo, url, "GET", string.Empty, indexUrl, 10000, "UTF-8", true, "", false);
                var obj = JsonConvert.DeserializeObject<CyResult<CyMemberInfo>>(memo);
                if (obj.success)
                {
                    // The balance is written to the shared WebHelper.Agent.AccountData, not to
                    // pInfo. A false success flag leaves the old balance, and any exception is
                    // only logged as a warning.
                    WebHelper.Agent.AccountData.BankBalance = (double)obj.items.balanceAmount;
                }
            }
            catch (Exception ex)
            {
                WebLog.WebLogAgent.Warn("查询余额失败 " + ex.Message);
            }
        }

        /// <summary>
        /// 盘口玩法赔率 开盘拿到期数的赔率
        /// </summary>
        /// <param name="pType">彩种</param>
        /// <param name="playName">玩法</param>
        /// <returns>赔率</returns>
        public override string GetPrize(ConfigurationStatus.LotteryType pType, string playName)
        {
            var gameID = GetBetsLotteryID(pType);
            string requestUrl = GetLine() + $"/web/cty/group/config/{gameID}";
            string strPrize = string.Empty;
            try
            {
                // The cache has two kinds of key: PTID_type_play holds the prize string for one
                // play, and PTID_type holds the lottery type's prize group (mode).
                string key = $"{WebHelper.Agent.AccountData.PTID}_{pType}_{playName}";
                // On a cache hit, Prize is restored from the type-level entry as well, so that
                // BetsMain reads the mode of this lottery type rather than one left over from
                // another type.
                if (PrizeStorage.TryGetValue(key, out string pValue))
                {
                    // 投注的 mode 要用这个彩种的奖金组
                    Prize = PrizeStorage[$"{WebHelper.Agent.AccountData.PTID}_{pType}"];
                    return pValue;
                }

                // Only reached on a cache miss: the group config for this lottery ID is fetched,
                // and its maxMode becomes the type's prize group.
                HttpHelper.GetResponse(ref strPrize, requestUrl, "GET", string.Empty, GetIndexLine(), 10000, "UTF-8", true, "", false);
                var obj = JsonConvert.DeserializeObject<CyResult<CyGroupConfig>>(strPrize);
                // The "#.#" format keeps at most one decimal and drops a trailing zero, e.g.
                // 1956.0 becomes "1956" and 1956.5 becomes "1956.5"; BetsMain later truncates this
                // to an int.
                Prize = obj.items.maxMode.ToString("#.#");
                // The type-level entry is written before the play-level one, so a later cache hit
                // for any play of this type can restore Prize.
                PrizeStorage[$"{WebHelper.Agent.AccountData.PTID}_{pType}"] = Prize;

                // Plays that need a combined prize string (several values joined by ':') are
                // handled by GetMixPrize; all other plays use the base-class prize.
                if (GetMixPrize(pType, playName, Prize, out string mixPrize))
                {
                    PrizeStorage.Add(key, mixPrize);
                    return mixPrize;
                }

                // The base prize is cached under the play key, so later calls for the same play
                // return it without a request.
                var prize = base.GetPrize(pType, playName);
                PrizeStorage.Add(key, prize);
                return prize;
            }
            catch
            {
            }

            // Any failure (network, JSON, missing items, duplicate key) falls through to the base
            // prize without caching, so the next call fetches again.
            return base.GetPrize(pType, playName);
        }

        /// <summary>
        /// Builds colon-separated prize strings for some SSC plays from the site's prize group and
        /// the base-class prize. It returns false for every other group or play, and then the
        /// caller uses the base prize unchanged.
        /// </summary>
        private bool GetMixPrize(ConfigurationStatus.LotteryType pType, string playName, string prize, out string mixPrize)
        {
            mixPrize = string.Empty;

            // Only the SSC group has combined prizes; for other groups mixPrize stays empty and
            // the method returns false.
            if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPSSC)
            {
                // Dragon-tiger plays whose name does not contain 新 get three parts: the halved
                // base prize twice, then the prize group divided by 100 and by 2.
                if (playName.Contains("龙虎") && !playName.Contains("新"))
                {
                    var basePrize = base.GetPrize(pType, playName);
                    // Example: with prize "1900" and a base prize of "4", dragonPrize = 1900 / 100
                    // / 2 = 9.5 and tigerPrize = 2, giving "2:2:9.5".
                    decimal dragonPrize = decimal.Parse(prize) / 100m / 2m;
                    decimal tigerPrize = decimal.Parse(basePrize) / 2m;
                    mixPrize = $"{tigerPrize}:{tigerPrize}:{dragonPrize}";
                    return true;
                }

                // Mixed group and bundle plays get two parts: the base prize, then half of it.
                if (playName.Contains("混合组选") || playName.Contains("三组选包胆"))
                {
                    var basePrize = base.GetPrize(pType, playName);
                    // Example: a base prize of "320" gives pair 160 and mixPrize "320:160".
                    decimal pair = decimal.Parse(basePrize) / 2m;
                    mixPrize = $"{basePrize}:{pair}";
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 延展Token
        /// </summary>
        public override void DoRefreshToken()
        {
            // Does nothing until the stored expiry has passed; after that, each call logs in again
            // with the saved account ID and password.
            if (DateTime.Now < ExpireTime)
                return;

            try
            {
                string memo = string.Empty;
                // A successful login resets ExpireTime, so the next renewal waits another
                // TokenExpireTime seconds.
                var status = WebLoginMain(WebHelper.Agent.AccountData.PTID, WebHelper.Agent.AccountData.PTPW, ref memo);

                // Failures, whether reported by WebLoginMain or thrown, are added to the app's
                // error list and the log; they are never passed to the caller.
                if (!status)
                {
                    AppStatus.AddErrorMessage(new global::Models.ExecutionHistory()
                    {
                        Type = "登入展延失败",
                        Message = "无法自动重新登入(" + memo + ")"
                    });

                    WebLog.WebLogAgent.Error("无法自动重新登入(" + memo + ")");
                }
            }
            catch (Exception ex)
            {
                AppStatus.AddErrorMessage(new global::Models.ExecutionHistory()
                {
                    Type = "登入展延失败",
                    Message = "无法自动重新登入(" + ex.Message + ")"
                });
                WebLog.WebLogAgent.Error("无法自动重新登入(" + ex.Message + ") " + ex.StackTrace);
            }
        }

        /// <summary>
        /// 投注
        /// </summary>
        /// <param name="plan">投注资料</param>
        /// <param name="pHint">提示资讯</param>
        /// <returns>成功状态</returns>
        public override bool BetsMain(ConfigurationStatus.SCPlan plan, ref string pHint)
        {
            List<ConfigurationStatus.SCPlan> pModelList = new List<ConfigurationStatus.SCPlan> { plan };
            // Wraps the single plan in a list so that single and batch bets use the same request
            // path.
            return BetsMain(pModelList, ref pHint);
        }

        public override string ConvertResponseText(string pResponseText)
        {
            // This site needs no conversion of response text, so the text is returned as is.
            return pResponseText;
        }
        

        /// <summary>
        /// 投注
        /// </summary>
        /// <param name="planList">集合投注资料</param>
        /// <param name="pHint">提示资讯</param>
        /// <returns>成功状态</returns>
        public override bool BetsMain(List<ConfigurationStatus.SCPlan> planList, ref string pHint)
        {
            // An empty list returns false at once, before any request is made.
            if (planList?.Count == 0)
                return false;

            try
            {
                var firstPlan = planList[0];

                string url = GetBetsLine(firstPlan.Type);
                string strResult = "";

                string lotteryID = string.Empty;

                var orders = new List<CyLimitOrder>();

                // Builds one limit order for each number group of each non-simulated plan that
                // IsSkip does not exclude; all orders go out in one POST.
                foreach (var plan in planList)
                {
                    // 模拟下注不需要到网页下
                    if (plan.IsMNBets) continue;

                    lotteryID = GetBetsLotteryID(plan.Type);
                    var dic = plan.BetNumberDic;
                    foreach (var key in dic.Keys)
                    {
                        var info = dic[key];
                        foreach (var key2 in info.Keys)
                        {
                            // Every order uses the first plan's URL and lottery type for its
                            // prize, while its lotteryID comes from its own plan.
                            if (!plan.IsSkip(key2, true))
                            {
                                decimal unitMoney = GetUnitMoney(plan.UnitType);

                                // 每个号码都会有期数倍数及X倍出现
                                var ptNumberList = plan.GetPTNumberList(info[key2]);

                                // The multiplier comes from the plan's AutoTimes and is converted
                                // to an int for the multiCount field.
                                int times = Convert.ToInt32(plan.AutoTimes(key2, true));
                                int betCount = CommFunc.GetBetsCodeCount(ptNumberList, plan.Play, plan.RXWZ);

                                // The amount is multiplier × bet count × unit money, e.g. 2 × 10 ×
                                // 0.1 = 2.0.
                                decimal betAmount = times * betCount * unitMoney;
                                // GetPrize must run before the order is built, because it sets the
                                // Prize property that the mode field reads.
                                var sAllprize = GetPrize(firstPlan.Type, plan.Play);
                                // For a combined prize such as "2:2:9.5", only the first part
                                // before ':' is parsed here.
                                var allprize = decimal.Parse(sAllprize.Split(':')[0]);

                                // The site gets the converted number string twice: as plain text
                                // in orgNum, and LZ-string compressed to Base64 in betNum.
                                var numberList = GetNumberList(ptNumberList, plan.Play, null);

                                // The mode is the cached prize group, truncated to an integer
                                // (e.g. "1956.5" becomes 1956).
                                CyLimitOrder order = new CyLimitOrder
                                {
                                    betCount = betCount,
                                    betAmount = betAmount,
                                    lotteryID = lotteryID,
                                    gameID = GetPlayMethodID(plan.Type, plan.Play),

                                    orgNum = numberList,
                                    betNum = LzStringHelper.CompressToBase64(numberList),

                                    issueNO = plan.CurrentExpect,
                                    multiCount = times,
                                    mode = (int)decimal.Parse(Prize),
                                    unit = unitMoney,
                                    compress = 2,
                                    killDouble = 0
                                };
                                orders.Add(order);
                            }
                        }
                    }
                }

                // When every plan is simulated or skipped, no request is sent and the method
                // reports success with the hint 投注成功.
                if (orders.Count == 0)
                {
                    pHint = "投注成功";
                    return true;
                }

                // The POST uses the agent's bet timeout rather than the fixed 10000 used by the
                // other requests, and it passes the bet URL itself as the fifth argument.
                var response = HttpHelper.GetResponse(ref strResult, url, "POST", orders.ToJson(), url, WebHelper.Agent.BetsTimeout, "UTF-8", true, "", true);
                // A 401 starts AgainLoginMain with the response text and returns false, leaving
                // pHint unchanged; other non-OK statuses log the current issue number and the
                // body.
                if (response == HttpStatusCode.Unauthorized)
                {
                    AgainLoginMain(WebHelper.Agent.AppConfig.Lottery.Type, strResult, 10, false);
                    return false;
                }
                else if (response != HttpStatusCode.OK)
                {
                    pHint = "投注失败";
                    WebLog.WebLogAgent.Error("投注报错: " + WebHelper.Agent.CurrentPlatform.Expect + " " + strResult);
                    return false;
                }

                // An OK status alone is not enough: the JSON success flag decides, and on failure
                // the site's errorMessage becomes the hint.
                var obj = JsonConvert.DeserializeObject<CyResult<CyLimitOrderResult>>(strResult);

                if (!obj.success)
                {
                    pHint = obj.errorMessage;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.WriteError(ex.ToString(), "");
                WebLog.WebLogAgent.Error("投注报错: " + ex.Message + " " + ex.StackTrace);
                pHint = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// 取得各种彩票对应盘口ID
        /// </summary>
        /// <param name="pType">彩票类型</param>
        /// <returns>盘口ID</returns>
        public override string GetBetsLotteryID(ConfigurationStatus.LotteryType pType)
        {
            string val;
            // Looks up the lottery type's name in the account's platform mapping; a missing entry
            // returns null, the default that TryGetValue leaves in val.
            if (WebHelper.Agent.AccountData.Configuration.LotteryPlatformMapping.TryGetValue(pType.ToString(), out val))
            {
                return val;
            }
            return val;
        }

        /// <summary>
        /// 获取列表号码各种转换
        /// </summary>
        /// <param name="pNumberList">号码列表</param>
        /// <param name="playName">玩法</param>
        /// <returns>转换后的号码</returns>
        public override string GetNumberList(List<string> pNumberList, string playName, List<int> pRXWZ = null)
        {
            string strNumberCode = "";
            // Which format applies depends on the configured lottery group, not on the play alone;
            // a group other than the three below returns an empty string.
            if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPSSC)
            {
                // For single-entry plays each number string is split into comma-separated digits,
                // and the entries are joined with '|'.
                if (CommFunc.IsSingleEntryPlay(playName))
                {
                    List<string> list = new List<string>();
                    for (int i = 0; i < pNumberList.Count; i++)
                    {
                        string item = pNumberList[i];
                        // Example: entries "123" and "456" become "1,2,3" and "4,5,6", which are
                        // then joined as "1,2,3|4,5,6".
                        item = string.Join(",", item.ToCharArray().Select(t => t.ToString()).ToArray());
                        list.Add(item);
                    }
                    strNumberCode = CommFunc.JoinNumbers(list, "|");

                    // Any '*' characters are removed from the joined string.
                    strNumberCode = strNumberCode.Replace("*", "");
                }
                else if (playName.Contains("定位胆"))
                {
                    // The position bet fills one of five '|'-separated slots, in the order 万, 千,
                    // 百, 十, 个; the first character that matches picks the slot.
                    if (playName.Contains("万"))
                    {
                        strNumberCode = string.Join(",", pNumberList.ToArray()) + "||||";
                    }
                    else if (playName.Contains("千"))
                    {
                        strNumberCode = "|" + string.Join(",", pNumberList.ToArray()) + "|||";
                    }
                    else if (playName.Contains("百"))
                    {
                        strNumberCode = "||" + string.Join(",", pNumberList.ToArray()) + "||";
                    }
                    else if (playName.Contains("十"))
                    {
                        // Example: numbers 1 and 2 on the 十 position give "|||1,2|", which is the
                        // fourth of five slots.
                        strNumberCode = "|||" + string.Join(",", pNumberList.ToArray()) + "|";
                    }
                    else if (playName.Contains("个"))
                    {
                        strNumberCode = "||||" + string.Join(",", pNumberList.ToArray());
                    }
                }
                else
                {
                    strNumberCode = string.Join(",", pNumberList.ToArray());
                }
            }
            else if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPPK10)
            {
                string[] arrayNum = pNumberList.ToArray();
                // PK10 plays that are not compound, single or sum fall through with an empty
                // string.
                if (playName.Contains("复式"))
                {
                    // For compound plays, spaces within an entry become commas and entries are
                    // joined with '|', e.g. "01 02" and "03" give "01,02|03".
                    strNumberCode = string.Join("|", pNumberList.Select(t => string.Join(",", t.Split(' ').ToArray())).ToArray());
                }
                else if (playName.Contains("单式"))
                {
                    // For single plays, spaces are removed and entries are joined with commas,
                    // e.g. "01 02" and "03 04" give "0102,0304".
                    strNumberCode = string.Join(",", pNumberList.Select(t => t.Replace(" ", "")).ToArray());
                }
                else if (playName.Contains("和值"))
                {
                    strNumberCode = string.Join(",", arrayNum);
                }

            }
            else if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GP3D)
            {
                string[] arrnum = pNumberList.ToArray();
                // The two all-pick plays return "全" whatever numbers are passed.
                if(playName.Contains("三同号通选三同号通选") || playName.Contains("三连号通选三连号通选")){
                    return "全";
                }
                // For banker-and-drag plays only the first entry is used: its '-'-separated parts
                // become comma-separated digits joined by '|', e.g. "12-345" gives "1,2|3,4,5".
                if(playName.Contains("胆拖")){
                    var tmpstr = pNumberList.FirstOrDefault();
                    arrnum = tmpstr.Split('-');
                    arrnum = arrnum.Select(t => string.Join(",", t.ToCharArray().Select(x => x.ToString()).ToArray())).ToArray();
                    strNumberCode = string.Join("|", arrnum.ToArray());
                    return strNumberCode;
                }
                if(playName.Contains("二同号单选复式")){
                    var tmpstr = pNumberList.FirstOrDefault();
                    arrnum = tmpstr.Split('-');
                    // The first part's digits are doubled into pairs and the second part's digits
                    // are kept single, e.g. "12-34" gives "11,22|3,4".
                    arrnum[0] = string.Join(",", arrnum.FirstOrDefault().Select(t => $"{t}{t}").ToArray());
                    arrnum[1] = string.Join(",", arrnum[1].Select(t => t.ToString()).ToArray());
                    strNumberCode = string.Join("|", arrnum.ToArray());
                    return strNumberCode;
                }
                if ( playName.Contains("二同号复选二同号复选"))
                {
                    // Each entry is doubled and a '*' is added, e.g. "1" becomes "11*"; all other
                    // 3D plays keep their entries as they are, joined by commas.
                    arrnum = pNumberList.Select(t => t + t+"*").ToArray();                    
                }
                strNumberCode = string.Join(",", arrnum.ToArray());
            }
            return strNumberCode;
        }
        /// <summary>
        /// 本盘口只有彩种ID是动态变换的，玩法ID（playedGroup）都是固定的
        /// </summary>
        public override string GetPlayMethodID(ConfigurationStatus.LotteryType pType, string playName)
        {
            string strMethodCode = "";
            // Play names are matched exactly within the configured group; a name with no match, or
            // a group other than these three, returns an empty string.
            if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPSSC)
            {
                switch (playName)
                {
                    case "前三直选单式":
                        strMethodCode = "ssc3x11100ixds";
                        break;
                    case "前三直选复式":
                        strMethodCode = "ssc3x11100ixfs";
                        break;
                    case "前三组三复式":
                        strMethodCode = "ssc3x11100u3fs";
                        break;
                    case "前三组三单式":
                        strMethodCode = "ssc3x11100u3ds";
                        break;
                    case "前三组六复式":
                        strMethodCode = "ssc3x11100u6fs";
                        break;
                    case "前三组六单式":
                        strMethodCode = "ssc3x11100u6ds";
                        break;
                    case "前三混合组选":
                        strMethodCode = "ssc3x11100uxhh";
                        break;
                    case "后三直选单式":
                        strMethodCode = "ssc3x00111ixds";
                        break;
                    case "后三直选复式":
                        strMethodCode = "ssc3x00111ixfs";
                        break;
                    case "后三组三复式":
                        strMethodCode = "ssc3x00111u3fs";
                        break;
                    case "后三组三单式":
                        strMethodCode = "ssc3x00111u3ds";
                        break;
                    case "后三组六复式":
                        strMethodCode = "ssc3x00111u6fs";
                        break;
                    case "后三组六单式":
                        strMethodCode = "ssc3x00111u6ds";
                        break;
                    case "后三混合组选":
                        strMethodCode = "ssc3x00111uxhh";
                        break;
                    case "中三直选单式":
                        strMethodCode = "ssc3x01110ixds";
                        break;
                    case "中三直选复式":
                        strMethodCode = "ssc3x01110ixfs";
                        break;
                    case "中三组三复式":
                        strMethodCode = "ssc3x01110u3fs";
                        break;
                    case "中三组三单式":
                        strMethodCode = "ssc3x01110u3ds";
                        break;
                    case "中三组六复式":
                        strMethodCode = "ssc3x01110u6fs";
                        break;
                    case "中三组六单式":
                        strMethodCode = "ssc3x01110u6ds";
                        break;
                    case "中三混合组选":
                        strMethodCode = "ssc3x01110uxhh";
                        break;
                    case "前二直选单式":
                        strMethodCode = "ssc2x11000ixds";
                        break;
                    case "前二直选复式":
                        strMethodCode = "ssc2x11000ixfs";
                        break;
                    case "前二组选单式":
                        strMethodCode = "ssc2x11000uxds";
                        break;
                    case "前二组选复式":
                        strMethodCode = "ssc2x11000uxfs";
                        break;
                    case "后二直选单式":
                        strMethodCode = "ssc2x00011ixds";
                        break;
                    case "后二直选复式":
                        strMethodCode = "ssc2x00011ixfs";
                        break;
                    case "后二组选单式":
                        strMethodCode = "ssc2x00011uxds";
                        break;
                    case "后二组选复式":
                        strMethodCode = "ssc2x00011uxfs";
                        break;
                    case "后四直选单式":
                        strMethodCode = "ssc4x01111ixds";
                        break;
                    case "后四直选复式":
                        strMethodCode = "ssc4x01111ixfs";
                        break;
                    case "后四组选24":
                        strMethodCode = "ssc4x01111ux24";
                        break;
                    case "任三直选单式":
                        strMethodCode = "ssc3rixds";
                        break;
                    case "任三直选复式":
                        strMethodCode = "ssc3rixfs";
                        break;
                    case "任三组三复式":
                        strMethodCode = "ssc3ru3fs";
                        break;
                    case "任三组六复式":
                        strMethodCode = "ssc3ru6fs";
                        break;
                    case "任二直选单式":
                        strMethodCode = "ssc2rixds";
                        break;
                    case "任二直选复式":
                        strMethodCode = "ssc2rixfs";
                        break;
                    case "任二组选单式":
                        strMethodCode = "ssc2ruxds";
                        break;
                    case "任二组选复式":
                        strMethodCode = "ssc2ruxfs";
                        break;
                    case "任三混合组选":
                        strMethodCode = "ssc3ruxhh";
                        break;
                    case "前三组选包胆":
                        strMethodCode = "ssc3x11100uxbd";
                        break;
                    case "中三组选包胆":
                        strMethodCode = "ssc3x01110uxbd";
                        break;
                    case "后三组选包胆":
                        strMethodCode = "ssc3x00111uxbd";
                        break;
                    case "前二组选包胆":
                        strMethodCode = "ssc2x11000uxbd";
                        break;
                    case "后二组选包胆":
                        strMethodCode = "ssc2x00011uxbd";
                        break;
                    case "趣味一帆风顺":
                        strMethodCode = "sscqw1yffs";
                        break;
                    case "趣味好事成双":
                        strMethodCode = "sscqw2hscs";
                        break;
                    case "任二直选和值":
                        strMethodCode = "ssc2rixhz";
                        break;
                    case "任三直选和值":
                        strMethodCode = "ssc3rixhz";
                        break;
                    case "任二组选和值":
                        strMethodCode = "ssc2ruxhz";
                        break;
                    default:
                        // Position plays share one code for every position and are matched by
                        // substring only after every exact name has failed; the slot itself is
                        // carried by GetNumberList's string.
                        if (playName.Contains("定位胆"))
                        {
                            strMethodCode = "ssc1xdwd";
                        }
                        else
                            switch (playName)
                            {
                                case "龙虎万千":
                                    strMethodCode = "sscqw2wqlh";
                                    break;
                                case "龙虎万百":
                                    strMethodCode = "sscqw2wblh";
                                    break;
                                case "龙虎万十":
                                    strMethodCode = "sscqw2wslh";
                                    break;
                                case "龙虎万个":
                                    strMethodCode = "sscqw2wglh";
                                    break;
                                case "龙虎千百":
                                    strMethodCode = "sscqw2qblh";
                                    break;
                                case "龙虎千十":
                                    strMethodCode = "sscqw2qslh";
                                    break;
                                case "龙虎千个":
                                    strMethodCode = "sscqw2qglh";
                                    break;
                                case "龙虎百十":
                                    strMethodCode = "sscqw2bslh";
                                    break;
                                case "龙虎百个":
                                    strMethodCode = "sscqw2bglh";
                                    break;
                                case "龙虎十个":
                                    strMethodCode = "sscqw2sglh";
                                    break;
                                case "不定位后三一码":
                                    strMethodCode = "ssc3x001111mbdw";
                                    break;
                                case "不定位后三二码":
                                    strMethodCode = "ssc3x001112mbdw";
                                    break;
                                case "不定位前三一码":
                                    strMethodCode = "ssc3x111001mbdw";
                                    break;
                                case "不定位前三二码":
                                    strMethodCode = "ssc3x111002mbdw";
                                    break;
                                case "不定位中三一码":
                                    strMethodCode = "ssc3x011101mbdw";
                                    break;
                                case "不定位中三二码":
                                    strMethodCode = "ssc3x011102mbdw";
                                    break;
                                case "不定位五星一码":
                                    strMethodCode = "ssc5x111111mbdw";
                                    break;
                                case "不定位五星二码":
                                    strMethodCode = "ssc5x111112mbdw";
                                    break;
                                case "不定位五星三码":
                                    strMethodCode = "ssc5x111113mbdw";
                                    break;
                            }
                        break;
                }
            }
            else if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GPPK10)
            {
                // PK10 codes cover only the guess-first plays listed here.
                switch (playName)
                {
                    case "猜前三单式":
                        strMethodCode = "pk10q3ixds";
                        break;
                    case "猜前三复式":
                        strMethodCode = "pk10q3ixfs";
                        break;
                    case "猜前二单式":
                        strMethodCode = "pk10q2ixds";
                        break;
                    case "猜前二复式":
                        strMethodCode = "pk10q2ixfs";
                        break;
                    case "猜前四单式":
                        strMethodCode = "pk10q4ixds";
                        break;
                    case "猜前四复式":
                        strMethodCode = "pk10q4ixfs";
                        break;
                    case "猜前五单式":
                        strMethodCode = "pk10q5ixds";
                        break;
                    case "猜前五复式":
                        strMethodCode = "pk10q5ixfs";
                        break;
                    case "猜前二和值":
                        strMethodCode = "pk10q2hz";
                        break;
                }
            }
            else if (WebHelper.Agent.AppConfig.Lottery.Group == ConfigurationStatus.LotteryGroup.GP3D)
            {
                // Several 3D names repeat their category twice, e.g. "和值和值", and these must match
                // exactly what callers pass in.
                switch (playName)
                {
                    case "和值和值":
                        strMethodCode = "k33xhz";
                        break;
                    case "二不同号标准":
                        strMethodCode = "k32btbz";
                        break;
                    case "二不同号胆拖":
                        strMethodCode = "k32btdt";
                        break;
                    case "二同号复选二同号复选":
                        strMethodCode = "k32thfs";
                        break;
                    case "三不同号标准":
                        strMethodCode = "k33btbz";
                        break;
                    case "三不同号胆拖":
                        strMethodCode = "k33btdt";
                        break;
                    case "三同号单选三同号单选":
                        strMethodCode = "k33thbz";
                        break;
                    case "三同号通选三同号通选":
                        strMethodCode = "k33thtx";
                        break;
                    case "三连号通选三连号通选":
                        strMethodCode = "k33lhtx";
                        break;
                }
            }
            // An empty code is sent as the order's gameID without any check in BetsMain.
            return strMethodCode;
        }
    }
}
