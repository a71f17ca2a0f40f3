/*
 * JSON shapes for the CYYL site: the login request and its token, a generic envelope with success,
 * errorMessage and items, the member balance, the group configuration with maxMode, and the
 * limit-order bet body. The lowercase property names are the JSON keys, because Json.NET matches
 * properties by name.
 */
namespace IntelligentPlanning.Models.CYYL
{
    public class CyLoginInput
    {
        public string username { get; set; }
        public string password { get; set; }
        public string equip { get; set; }
        public long deviceID { get; set; }
    }

    /// <summary>
    /// items is typed per call, for example CyResult&lt;CyLoginResult&gt; for a login.
    /// </summary>
    public class CyResult<T>
    {
        public bool success { get; set; }
        public string errorMessage { get; set; }
        public T items { get; set; }
    }

    public class CyLoginResult
    {
        public string token { get; set; }
    }

    public class CyMemberInfo
    {
        public decimal balanceAmount { get; set; }
    }

    public class CyGroupConfig
    {
        public decimal maxMode { get; set; }
    }

    public class CyLimitOrder
    {
        public int betCount { get; set; }
        public decimal betAmount { get; set; }
        public string lotteryID { get; set; }
        public string gameID { get; set; }
        public string orgNum { get; set; }
        public string betNum { get; set; }
        public string issueNO { get; set; }
        public int multiCount { get; set; }
        public int mode { get; set; }
        public decimal unit { get; set; }
        public int compress { get; set; }
        public int killDouble { get; set; }
    }

    /// <summary>
    /// Has no members, so Json.NET ignores whatever items contains when deserializing into it.
    /// </summary>
    public class CyLimitOrderResult
    {
    }
}
