/*
 * Overrides GDYL's key choice: a URL containing "yxtest1" gets the second key and every other URL
 * gets the first.
 */
using Models.VELTERIX;
using Newtonsoft.Json;
using System;
using System.Linq;
using Utility;

namespace IntelligentPlanning
{
    public class YXYL : GDYL
    {
        public override string GetKey(string pUrl)
        {
            string key = "YOUR_API_KEY";
            // The match is a case-sensitive substring test, and a null pUrl throws here.
            if (pUrl.Contains("yxtest1"))
            {
                key = "YOUR_TEST_API_KEY";
            }
            return key;
        }
    }
}
