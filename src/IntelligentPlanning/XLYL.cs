/*
 * Adjusts DZYL like XBYL, turning IsPrizeFromApi on and IsDoRefreshToken off, and also sets IsXl.
 * It reads the balance from an XlylMoneyResponse and takes bet lottery IDs only from
 * LotteryPlatformMapping.
 */
using Newtonsoft.Json;
using System;
using Utility;
using WebLog;

namespace IntelligentPlanning
{
    public class XLYL : DZYL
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


        protected override bool IsXl
        {
            get
            {
                return true;
            }
        }

        public override void GetAccountsMem(ConfigurationStatus.LotteryType pType, ConfigurationStatus.SCAccountData pInfo)
        {
            try
            {
                string pUrl = GetAccountsMemLine(pType);
                string indexURL = GetIndexLine();
                string strSource = "";
                // Posts an empty body to the account line and writes data.money to
                // AccountData.BankBalance.
                HttpHelper.GetResponse(ref strSource, pUrl, "POST", "", indexURL, 10000, "UTF-8", true, "", false);

                var result = Newtonsoft.Json.JsonConvert.DeserializeObject<XlylMoneyResponse>(strSource);
                WebHelper.Agent.AccountData.BankBalance = result.data.money;
            }
            catch (Exception ex)
            {
                // Failures go to the console rather than the web log and leave the previous
                // balance unchanged.
                Console.WriteLine($"GetAccountsMem ex: {ex}");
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
