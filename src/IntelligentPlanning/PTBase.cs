/*
 * Implements the default platform protocol, which subclasses adjust by overriding the line
 * builders, request decoration and reply parsing. Login posts JSON credentials, puts the returned
 * token into HttpHelper's static header and keeps the prize group in Prize; the balance, draw and
 * bet calls made after login send that header. Betting turns each plan's number groups into
 * DzylBetNumber records, takes the count from CommFunc.GetBetsCodeCount and the amount from count,
 * times and unit, and posts them all in one request. A 401 on betting triggers up to ten login
 * attempts, and DoRefreshToken logs in again once three hours have passed since the last login.
 */
using Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using Utility;
using WebLog;

namespace IntelligentPlanning
{
    /// <summary>
    /// 各盘口的基类. 虚成员是默认的盘口协议 (JSON: 登录拿 token, 余额, 投注, 开奖)
    /// </summary>
    public abstract class PTBase
    {
        /// <summary>
        /// 当前期号
        /// </summary>
        public string Expect { get; set; } = string.Empty;

        /// <summary>
        /// 奖金组, 例如 "1960"
        /// </summary>
        public string Prize { get; set; } = string.Empty;

        /// <summary>
        /// 账号_彩种_玩法 → 赔率
        /// </summary>
        public Dictionary<string, string> PrizeStorage { get; } = new Dictionary<string, string>();

        protected DateTime LoginTime { get; set; }

        public string GetLine()
        {
            // Every line comes from the shared agent's account Line. Trailing slashes are trimmed
            // so that appended paths such as /api/login get a single slash.
            return WebHelper.Agent.AccountData.Line.TrimEnd('/');
        }

        /// <summary>
        /// 盘口首页, 请求时当 referer
        /// </summary>
        public string GetIndexLine()
        {
            return GetLine() + "/";
        }

        public virtual string GetLoginLine()
        {
            return GetLine() + "/api/login";
        }

        public virtual string GetAccountsMemLine(ConfigurationStatus.LotteryType pType)
        {
            return GetLine() + "/api/balance";
        }

        public virtual string GetBetsLine(ConfigurationStatus.LotteryType pType)
        {
            return GetLine() + "/api/bets";
        }

        /// <summary>
        /// 当前期号及开奖的线路
        /// </summary>
        public virtual string GetIndexCode(ConfigurationStatus.LotteryType pType)
        {
            // A lottery with no mapping gives a null ID, so the URL ends in /api/draws/.
            return GetLine() + "/api/draws/" + GetBetsLotteryID(pType);
        }

        /// <summary>
        /// 请求前加上盘口要的参数 (例如 key)
        /// </summary>
        protected virtual string GetRequestLine(string pUrl)
        {
            return pUrl;
        }

        protected static string AddQuery(string pUrl, string pName, string pValue)
        {
            // Only the value is escaped; the name is appended as is. For example,
            // AddQuery("/a?x=1", "key", "a b") gives "/a?x=1&key=a%20b".
            return pUrl + (pUrl.Contains("?") ? "&" : "?") + pName + "=" + Uri.EscapeDataString(pValue);
        }

        /// <summary>
        /// 币种代码 → 名称, 盘口没有币种时为空
        /// </summary>
        public virtual Dictionary<string, string> GetBalanceTypeDic()
        {
            return new Dictionary<string, string>();
        }

        /// <summary>
        /// 开奖回覆读取前的转换, 默认原样返回
        /// </summary>
        public virtual string ConvertResponseText(string pResponseText)
        {
            return pResponseText;
        }

        public virtual bool WebLoginMain(string pID, string pW, ref string pHint)
        {
            try
            {
                string strSource = string.Empty;
                var postData = new { username = pID, password = pW }.ToJson();
                var statusCode = HttpHelper.GetResponse(ref strSource, GetRequestLine(GetLoginLine()), "POST", postData, GetIndexLine(), 10000, "UTF-8", true, "", false);
                // The reply is parsed before the status check, so a non-JSON or empty body throws
                // and ends in the network-failure hint below.
                var result = JsonConvert.DeserializeObject<DzylResponse<Dictionary<string, string>>>(strSource);
                if (statusCode != HttpStatusCode.OK || result.code != 0)
                {
                    pHint = "登录失败 - " + result.message;
                    return false;
                }
                // These values are stored statically in HttpHelper, so every later request from
                // any platform instance sends this Bearer token.
                HttpHelper.BetsTokenKey = "Authorization";
                HttpHelper.BetsTokenValue = "Bearer " + result.data["token"];
                HttpHelper.BetsToken = result.data["token"];
                // Prize from the login reply feeds GetPrize and the XlylBetNumber mode. A reply
                // without a token or prize key throws KeyNotFoundException, which the catch
                // reports as a network failure.
                Prize = result.data["prize"];
                // Starts the three-hour window that DoRefreshToken checks.
                LoginTime = DateTime.Now;
                return true;
            }
            catch (Exception)
            {
                pHint = "登录失败 - 网络异常";
            }
            return false;
        }

        /// <summary>
        /// 登录超过 3 小时就重新登录
        /// </summary>
        public virtual void DoRefreshToken()
        {
            // Before any login, LoginTime is default(DateTime), so the first call always logs in.
            if (DateTime.Now - LoginTime < TimeSpan.FromHours(3))
            {
                return;
            }
            // Makes one attempt and does not refresh the balance. A failed attempt leaves
            // LoginTime unchanged, so the next call tries again.
            AgainLoginMain(WebHelper.Agent.AppConfig.Lottery.Type, string.Empty, 1, false);
        }

        /// <summary>
        /// 登录失效 (401) 后用账号密码重新登录, 最多 pCount 次
        /// </summary>
        public bool AgainLoginMain(ConfigurationStatus.LotteryType pType, string pResponseText, int pCount, bool pRefreshData)
        {
            WebLogAgent.Warn("重新登录 " + pResponseText);
            var account = WebHelper.Agent.AccountData;
            // A pCount of 0 or less makes no attempt and returns false.
            for (int i = 0; i < pCount; i++)
            {
                string hint = string.Empty;
                if (WebLoginMain(account.PTID, account.PTPW, ref hint))
                {
                    if (pRefreshData)
                    {
                        GetAccountsMem(pType, account);
                    }
                    return true;
                }
                WebLogAgent.Warn($"重新登录失败 ({i + 1}/{pCount}) {hint}");
                // Waits one second after each failed attempt, so when all ten attempts from
                // BetsMain fail the caller sleeps ten seconds in total on top of the request time.
                Thread.Sleep(1000);
            }
            return false;
        }

        public virtual void GetAccountsMem(ConfigurationStatus.LotteryType pType, ConfigurationStatus.SCAccountData pInfo)
        {
            try
            {
                string strSource = string.Empty;
                HttpHelper.GetResponse(ref strSource, GetRequestLine(GetAccountsMemLine(pType)), "GET", string.Empty, GetIndexLine(), 10000, "UTF-8", true, "", false);
                // Any error, including a reply that is not JSON, is only logged and leaves
                // BankBalance as it was.
                pInfo.BankBalance = JsonConvert.DeserializeObject<DzylResponse<DzylMoney>>(strSource).data.money;
            }
            catch (Exception ex)
            {
                WebLogAgent.Warn("查询余额失败 " + ex.Message);
            }
        }

        /// <summary>
        /// 读取当前期号及开奖, 开奖交给 LotteryData
        /// </summary>
        public void RefreshOpenCode(ConfigurationStatus.LotteryType pType)
        {
            string strSource = string.Empty;
            // This method has no catch, so network and parse errors reach the caller. The returned
            // status code is ignored.
            HttpHelper.GetResponse(ref strSource, GetRequestLine(GetIndexCode(pType)), "GET", string.Empty, GetIndexLine(), 10000, "UTF-8", true, "", false);
            var codeList = new List<string>();
            // ConvertResponseText runs first so that subclasses can reshape the reply before it is
            // parsed.
            string expect = ReadOpenCode(ConvertResponseText(strSource), codeList);
            foreach (var code in codeList)
            {
                WebHelper.Agent.LotteryData.SetOpenCode(code);
            }
            // Expect changes only after every code has been handed to LotteryData, and it stays
            // unchanged if parsing throws.
            Expect = expect;
        }

        /// <summary>
        /// 开奖回覆: 各期加进 pCodeList ("期号\t号码"), 返回当前期号
        /// </summary>
        protected virtual string ReadOpenCode(string pResponseText, List<string> pCodeList)
        {
            var openCode = JsonConvert.DeserializeObject<OpenCode>(pResponseText);
            pCodeList.AddRange(openCode.Data.Select(t => $"{t.issue}\t{t.code}"));
            // The default reply has no current-issue field, so the next issue is the largest
            // numeric issue plus one, e.g. issues 1001 and 1002 give 1003. An empty Data list
            // makes Max throw.
            return (openCode.Data.Max(t => long.Parse(t.issue)) + 1).ToString();
        }

        public decimal GetUnitMoney(ConfigurationStatus.SCUnitType pUnitType)
        {
            // 元 1, 角 0.1, 分 0.01, 厘 0.001, 毫 0.0001
            return 1m / (decimal)Math.Pow(10, (int)pUnitType);
        }

        public virtual string GetBetsLotteryID(ConfigurationStatus.LotteryType pType)
        {
            string result;
            // A missing mapping leaves result null rather than throwing.
            WebHelper.Agent.AccountData.Configuration.LotteryPlatformMapping.TryGetValue(pType.ToString(), out result);
            return result;
        }

        /// <summary>
        /// 盘口以玩法名称认玩法
        /// </summary>
        public virtual string GetPlayMethodID(ConfigurationStatus.LotteryType pType, string playName)
        {
            return playName;
        }

        public virtual string GetNumberList(List<string> pNumberList, string playName, List<int> pRXWZ = null)
        {
            // Joins positions with '|', e.g. ["012","34"] gives "012|34". playName and pRXWZ are
            // not used by this default format.
            return CommFunc.JoinNumbers(pNumberList, "|");
        }

        /// <summary>
        /// 一注的奖金: 奖金组 × N ÷ 1000, N 是一注中奖机率的倒数
        /// </summary>
        public virtual string GetPrize(ConfigurationStatus.LotteryType pType, string playName)
        {
            // 和值和值 returns a ':'-joined list of prizes instead of a single value.
            if (playName.Contains("和值和值"))
            {
                return GetSumPrize();
            }
            // Multiplies Prize by the play's multiplier, e.g. Prize "1960" with a 定位胆 play gives
            // 1960 × 10 = 19600 before ToDecimalString(1000) formats it. An empty Prize makes
            // decimal.Parse throw.
            return (decimal.Parse(Prize) * GetPrizeTimes(playName)).ToString().ToDecimalString(1000);
        }

        private static decimal GetPrizeTimes(string playName)
        {
            // Tests run in order and the first match wins, so 组选24 must stay before the 四 rule,
            // and 组六 and 组三 before the general 组选 rule.
            if (playName.Contains("龙虎"))
            {
                return playName.Contains("新") ? 2 : 1 / 0.45m;
            }
            if (playName.Contains("定位胆"))
            {
                return 10;
            }
            if (playName.Contains("不定位"))
            {
                // 五星 不定位 gets 0, so its prize is 0.
                return playName.Contains("五星") ? 0 : playName.Contains("二码") ? 1000 / 54m : 1000 / 271m;
            }
            if (playName.Contains("猜前"))
            {
                // 猜前 picks ordered distinct numbers out of 10: 二 gives 10×9=90, 三 gives 720 and 四
                // gives 5040. Names with none of these get 30240.
                return playName.Contains("二") ? 90 : playName.Contains("三") ? 720 : playName.Contains("四") ? 5040 : 30240;
            }
            if (playName.Contains("组选24"))
            {
                return 10000 / 24m;
            }
            // Every remaining name containing 四 lands here, so these names never reach the 三, 组选
            // or 直选 rules below.
            if (playName.Contains("四"))
            {
                return 10000;
            }
            if (playName.Contains("组六"))
            {
                return 1000 / 6m;
            }
            if (playName.Contains("组三") || (playName.Contains("三") && playName.Contains("组选")))
            {
                return 1000 / 3m;
            }
            if (playName.Contains("组选"))
            {
                return 50;
            }
            if (playName.Contains("直选"))
            {
                // 直选 names without 三 get 100.
                return playName.Contains("三") ? 1000 : 100;
            }
            if (playName.Contains("不同号"))
            {
                // The dice plays divide the 216 outcomes of three dice by a fixed count for each
                // play.
                return playName.Contains("二") ? 216 / 30m : 216 / 6m;
            }
            if (playName.Contains("二同号"))
            {
                return playName.Contains("复选") ? 216 / 16m : 216 / 3m;
            }
            if (playName.Contains("三同号"))
            {
                return playName.Contains("通选") ? 216 / 6m : 216;
            }
            if (playName.Contains("三连号"))
            {
                return 216 / 24m;
            }
            // Names that match no rule get 0, so their prize is 0.
            return 0;
        }

        /// <summary>
        /// 快三和值: 和 3 到 18 各一个奖金, 以 : 隔开, N = 216 ÷ 三个骰子凑成该和的组合数
        /// </summary>
        private string GetSumPrize()
        {
            var prizeList = new List<string>();
            for (int sum = 3; sum <= 18; sum++)
            {
                // Each t in 0 to 215 encodes three dice as base-6 digits, and adding 3 turns faces
                // 0 to 5 into 1 to 6. Sum 3 has 1 combination and sum 10 has 27.
                int count = Enumerable.Range(0, 216).Count(t => t / 36 + t / 6 % 6 + t % 6 + 3 == sum);
                // For example, Prize 1960 and sum 3 give 1960 × 216 ÷ 1 before formatting.
                prizeList.Add((decimal.Parse(Prize) * 216 / count).ToString().ToDecimalString(1000));
            }
            return string.Join(":", prizeList);
        }

        public virtual bool BetsMain(ConfigurationStatus.SCPlan plan, ref string pHint)
        {
            // Wraps the single plan in a list and uses the list overload.
            return BetsMain(new List<ConfigurationStatus.SCPlan> { plan }, ref pHint);
        }

        public virtual bool BetsMain(List<ConfigurationStatus.SCPlan> planList, ref string pHint)
        {
            try
            {
                var bets = new List<DzylBetNumber>();
                // Simulated plans are left out. If every plan is simulated, no request is sent and
                // success is reported below.
                foreach (var plan in planList.Where(t => !t.IsMNBets))
                {
                    foreach (var numberDic in plan.BetNumberDic.Values)
                    {
                        // Groups are skipped using rounded times, so the same rounding decides
                        // both whether a group is skipped and its bet.times.
                        foreach (var key in numberDic.Keys.Where(t => !plan.IsSkip(t, true)))
                        {
                            var numberList = plan.GetPTNumberList(numberDic[key]);
                            var bet = NewBetNumber();
                            bet.lottery_id = GetBetsLotteryID(plan.Type);
                            bet.issue = plan.CurrentExpect;
                            bet.play_id = GetPlayMethodID(plan.Type, plan.Play);
                            bet.number = GetNumberList(numberList, plan.Play, plan.RXWZ);
                            // count and amount come from the same list, so amount = count × times
                            // × unit, e.g. 6 bets × 2 times × 0.01 = 0.12.
                            bet.count = CommFunc.GetBetsCodeCount(numberList, plan.Play, plan.RXWZ);
                            bet.times = (int)plan.AutoTimes(key, true);
                            bet.unit = GetUnitMoney(plan.UnitType);
                            bet.amount = bet.count * bet.times * bet.unit;
                            bets.Add(bet);
                        }
                    }
                }
                if (bets.Count == 0)
                {
                    pHint = "投注成功";
                    return true;
                }
                string strSource = string.Empty;
                // The URL is chosen from the first plan's type only, and every bet in this call
                // goes to it.
                string pUrl = GetRequestLine(GetBetsLine(planList[0].Type));
                // Betting uses the agent's own timeout and keep-alive, unlike the fixed 10000 ms
                // of the other calls.
                var statusCode = HttpHelper.GetResponse(ref strSource, pUrl, "POST", bets.ToJson(), GetIndexLine(), WebHelper.Agent.BetsTimeout, "UTF-8", true, "", true);
                if (statusCode == HttpStatusCode.Unauthorized)
                {
                    // After a 401 it tries to log in up to ten times but still returns false with
                    // pHint unchanged. The bets are not resent here.
                    AgainLoginMain(WebHelper.Agent.AppConfig.Lottery.Type, strSource, 10, false);
                    return false;
                }
                // A body that is not JSON throws, and the catch below handles it.
                var result = JsonConvert.DeserializeObject<DzylResponse<object>>(strSource);
                if (statusCode != HttpStatusCode.OK || result.code != 0)
                {
                    pHint = result.message;
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                // The full exception text goes to log/error.txt, and the message and stack trace
                // go to the console.
                LogHelper.WriteError(ex.ToString(), "");
                WebLogAgent.Error("投注报错: " + ex.Message + " " + ex.StackTrace);
                pHint = ex.Message;
                return false;
            }
        }

        protected virtual DzylBetNumber NewBetNumber()
        {
            return new DzylBetNumber();
        }
    }
}
