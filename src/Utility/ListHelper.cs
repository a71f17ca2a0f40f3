/*
 * Lists the integers from start to end as decimal strings.
 */
using System.Collections.Generic;

namespace Utility
{
    public class ListHelper
    {
        public static List<string> GenSequenceList(int start, int end)
        {
            List<string> strings = new List<string>();
            // Both ends are included, so 1 and 3 give "1", "2", "3", and a start above end gives
            // an empty list.
            for (int i = start; i <= end; i++)
            {
                strings.Add(i.ToString());
            }
            return strings;
        }
    }
}
