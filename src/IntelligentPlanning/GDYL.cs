/*
 * Adds a key query parameter to each request, with the subclass choosing the key for each URL.
 */
namespace IntelligentPlanning
{
    public abstract class GDYL : PTBase
    {
        /// <summary>
        /// 送到该线路的 key
        /// </summary>
        public abstract string GetKey(string pUrl);

        protected override string GetRequestLine(string pUrl)
        {
            return AddQuery(pUrl, "key", GetKey(pUrl));
        }
    }
}
