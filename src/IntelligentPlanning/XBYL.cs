/*
 * Adjusts DZYL for this platform: it turns IsPrizeFromApi on and IsDoRefreshToken off, reads the
 * balance from its own money response, and takes bet lottery IDs only from LotteryPlatformMapping.
 */
using Newtonsoft.Json;
using Utility;
using WebLog;

namespace IntelligentPlanning
{
    public class XBYL : DZYL
    {
        protected override bool IsPrizeFromApi
        {
            get
            {
                return true;
            }
        }

        protected override bool IsDoRefreshToken
        {
            get
            {
                return false;
            }
        }

        public override void GetAccountsMem(ConfigurationStatus.LotteryType pType, ConfigurationStatus.SCAccountData pInfo)
        {
            try
            {
                string pUrl = GetAccountsMemLine(pType);
                string indexURL = GetIndexLine();
                string strSource = "";
                // Posts an empty body to the account line, with the index line as the referring
                // page, then writes data.money to AccountData.BankBalance. Any failure, including
                // a reply without data, is logged as a warning and leaves the balance unchanged.
                HttpHelper.GetResponse(ref strSource, pUrl, "POST", "", indexURL, 10000, "UTF-8", true, "", false);

                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<XbylMoneyResponse>(strSource);
                WebHelper.Agent.AccountData.BankBalance = result.data.money;
            }
            catch (System.Exception ex)
            {
                WebLogAgent.Warn("查询余额失败 " + ex.Message);
            }
        }

        public override string GetBetsLotteryID(ConfigurationStatus.LotteryType pType)
        {
            string result;
            // The lookup key is the enum member name. On a miss the out value is returned as is.
            if (WebHelper.Agent.AccountData.Configuration.LotteryPlatformMapping.TryGetValue(pType.ToString(), out result))
            {
                return result;
            }
            return result;
        }
    }
}
