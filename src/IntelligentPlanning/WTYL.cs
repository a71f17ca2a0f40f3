/*
 * Gives FBAO this platform's App_Key and resolves each lottery type to the game ID used for
 * betting. An entry in the account's LotteryPlatformMapping, keyed by the enum member name, always
 * wins. The built-in switch is consulted only when the mapping has no entry for the type. IDs are
 * returned as strings, exactly as stored.
 */
namespace IntelligentPlanning
{
    public class WTYL : FBAO
    {
        protected override string App_Key => "YOUR_APP_KEY";

        public override string GetBetsLotteryID(ConfigurationStatus.LotteryType pType)
        {
            string result;
            // Because the key is pType.ToString(), mapping entries must use the enum member names.
            // A mapping entry overrides the built-in ID even for types that have a case below.
            if (WebHelper.Agent.AccountData.Configuration.LotteryPlatformMapping.TryGetValue(pType.ToString(), out result))
            {
                return result;
            }
            else
            {
                // The fallback table runs only after a failed lookup. Each case overwrites the
                // value the lookup left in result, and a type with no case returns that value
                // unchanged, which is null for a standard dictionary.
                switch (pType)
                {
                    //腾讯
                    case ConfigurationStatus.LotteryType.TXFFC:
                        result = "190";
                        break;
                    case ConfigurationStatus.LotteryType.TX5FC:
                        result = "191";
                        break;
                    case ConfigurationStatus.LotteryType.TXTFC:
                        result = "192";
                        break;
                    case ConfigurationStatus.LotteryType.LFDJSSC:
                        result = "227";
                        break;

                    case ConfigurationStatus.LotteryType.MD2FC:
                        result = "228";
                        break;

                    case ConfigurationStatus.LotteryType.TWSSC:
                        result = "235";
                        break;

                    case ConfigurationStatus.LotteryType.QQFFC:
                        result = "218";
                        break;

                    case ConfigurationStatus.LotteryType.HN5FC:
                        result = "271";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDGGFFC:
                        result = "251";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDSGFFC:
                        result = "250";
                        break;

                    case ConfigurationStatus.LotteryType.XYFTPK10:
                        result = "169";
                        break;

                    case ConfigurationStatus.LotteryType.SUND5FPK10:
                        result = "232";
                        break;

                    case ConfigurationStatus.LotteryType.SUNDCA5:
                        result = "312";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDMLT5:
                        result = "314";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDUS4:
                        result = "306";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDSL5:
                        result = "307";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDGR5:
                        result = "308";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDMXG:
                        result = "309";
                        break;
                    case ConfigurationStatus.LotteryType.SUNDKT4:
                        result = "310";
                        break;
                    //币安
                    case ConfigurationStatus.LotteryType.BALFC:
                        result = "343";
                        break;
                    case ConfigurationStatus.LotteryType.HBLFC:
                        result = "345";
                        break;
                    case ConfigurationStatus.LotteryType.BA5FC:
                        result = "344";
                        break;
                    case ConfigurationStatus.LotteryType.HB5FC:
                        result = "346";
                        break;
                    case ConfigurationStatus.LotteryType.BAETHLFC:
                        result = "347";
                        break;
                    case ConfigurationStatus.LotteryType.BABTCLFC:
                        result = "349";
                        break;
                    case ConfigurationStatus.LotteryType.BAETH5FC:
                        result = "348";
                        break;
                    case ConfigurationStatus.LotteryType.BABTC5FC:
                        result = "350";
                        break;


                    case ConfigurationStatus.LotteryType.VR1FC:
                        result = "288";
                        break;
                    case ConfigurationStatus.LotteryType.VR5FC:
                        result = "287";
                        break;
                    case ConfigurationStatus.LotteryType.VR1F3D:
                        result = "289";
                        break;
                    case ConfigurationStatus.LotteryType.VR5F3D:
                        result = "293";
                        break;
                    case ConfigurationStatus.LotteryType.VR1F11X5:
                        result = "291";
                        break;
                    case ConfigurationStatus.LotteryType.VR5F11X5:
                        result = "295";
                        break;
                    case ConfigurationStatus.LotteryType.VR1FPK10:
                        result = "292";
                        break;
                    case ConfigurationStatus.LotteryType.VR5FPK10:
                        result = "296";
                        break;

                    case ConfigurationStatus.LotteryType.SHYLFFC:
                        result = "20";
                        break;

                    case ConfigurationStatus.LotteryType.SHYL3FC:
                        result = "22";
                        break;

                    case ConfigurationStatus.LotteryType.SHYL3FPK10:
                        result = "149";
                        break;

                    case ConfigurationStatus.LotteryType.SHYLFF11X5:
                        result = "25";
                        break;

                    case ConfigurationStatus.LotteryType.SHYL5F11X5:
                        result = "28";
                        break;
                }
            }

            // Both fallback hits and unlisted types return from here, so a caller cannot tell a
            // built-in ID from a configured one.
            return result;
        }
    }
}
