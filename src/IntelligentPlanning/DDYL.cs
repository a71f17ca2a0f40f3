/*
 * Base for platforms that add a key query parameter to every request and return draw results as
 * one object holding past issues and the current issue. Each past issue becomes an "issue\tnumber"
 * line, and the current issue's serial number is returned as the expected issue.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace IntelligentPlanning
{
    public abstract class DDYL : PTBase
    {
        protected abstract string Key { get; }

        protected override string GetRequestLine(string pUrl)
        {
            return AddQuery(pUrl, "key", Key);
        }

        protected override string ReadOpenCode(string pResponseText, List<string> pCodeList)
        {
            var openCode = JsonConvert.DeserializeObject<XhuiOpenCode>(pResponseText);
            foreach (var item in openCode.OldIssues)
            {
                pCodeList.Add($"{item.SerialNumber}\t{item.WinningNumber}");
            }
            return openCode.CurrentIssue.SerialNumber;
        }
    }
}
