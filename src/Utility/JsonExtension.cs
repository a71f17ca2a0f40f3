/*
 * ToJson serializes any object with Json.NET's default settings. GetUnixTime returns whole seconds
 * since the Unix epoch, taken from UTC.
 */
using Newtonsoft.Json;
using System;

namespace Utility
{
    public static class JsonExtension
    {
        public static string ToJson(this object obj)
        {
            return JsonConvert.SerializeObject(obj);
        }
    }

    public class DateTimeUtility
    {
        /// <summary>
        /// 当前 Unix 时间 (秒)
        /// </summary>
        public static long GetUnixTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}
