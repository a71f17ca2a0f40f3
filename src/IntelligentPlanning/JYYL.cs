/*
 * Gives FBAO this platform's App_Key and takes bet lottery IDs only from the account's
 * LotteryPlatformMapping.
 */
namespace IntelligentPlanning
{
    public class JYYL : FBAO
    {
        protected override string App_Key => "YOUR_APP_KEY";

        public override string GetBetsLotteryID(ConfigurationStatus.LotteryType pType)
        {
            string result;
            // The lookup key is the enum member name. On a miss the out value is returned as is,
            // which is null for a standard dictionary.
            if (WebHelper.Agent.AccountData.Configuration.LotteryPlatformMapping.TryGetValue(pType.ToString(), out result))
            {
                return result;
            }

            return result;
        }
    }
}
