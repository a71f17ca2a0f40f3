/*
 * Returns the input's characters sorted as one-character strings with the default string
 * comparison and joined back, so "cba" becomes "abc".
 */
using System.Collections.Generic;
using System.Linq;

namespace Utility
{
    public class StringHelper
    {
        public static string SortString(string input)
        {
            List<char> charList = input.ToList();          //将字符串转换集合
            //输出以排序后的char
            var result = from t in charList select t.ToString() into t orderby t select t;
            return string.Join("", result.ToArray());

        }
    }

}
