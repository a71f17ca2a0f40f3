/*
 * Counts how many bets (注数) a number selection stands for under a given play name, which is the
 * count that bet amounts are multiplied from, and also provides small text helpers.
 * GetBetsCodeCount picks a counting rule by testing substrings of the play name in a fixed order,
 * so the first match wins. It hands the combinatorics to Combination, SumCount and CountDistinct.
 * NextExpect is a static value shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Utility;

namespace IntelligentPlanning
{
    public class CommFunc
    {
        /// <summary>
        /// 实时开奖的下一期
        /// </summary>
        public static string NextExpect { get; set; } = string.Empty;

        public static void WriteTextFile(string pFileName, string pText)
        {
            File.WriteAllText(pFileName, pText);
        }

        /// <summary>
        /// 直选复式 (含任选): 每个位置一项, 数字连在一起
        /// </summary>
        public static bool IsSingleEntryPlay(string playName)
        {
            // Matches every name containing 直选复式, including 任选 variants. GetBetsCodeCount tests
            // this rule before all others.
            return playName.Contains("直选复式");
        }

        public static string JoinNumbers(List<string> pNumberList, string pSeparator)
        {
            return string.Join(pSeparator, pNumberList.ToArray());
        }

        /// <summary>
        /// 注数: 金额 = 注数 × 倍数 × 单位
        /// </summary>
        public static int GetBetsCodeCount(List<string> pNumberList, string playName, List<int> pRXWZ)
        {
            int count = pNumberList.Count;
            // The star count comes from the first of 五, 四, 三, 二 found in that order, e.g. 前三直选复式
            // gives 3 and a name holding both 五 and 三 gives 5. A name with none of them gives 1.
            int star = playName.Contains("五") ? 5 : playName.Contains("四") ? 4 : playName.Contains("三") ? 3 : playName.Contains("二") ? 2 : 1;
            // For 任 plays the multiplier is the number of ways to choose star positions from the
            // selected ones, e.g. 4 positions with star 2 gives C(4,2)=6. A null RXWZ counts as 0
            // positions, which gives 0.
            int rx = playName.StartsWith("任") ? Combination(pRXWZ?.Count ?? 0, star) : 1;
            if (IsSingleEntryPlay(playName))
            {
                // 各选 star 个有号码的位置, 位置个数相乘后加总 ("*" 是没选的位置)
                var sum = new long[star + 1];
                // sum[j] is the number of ways to pick j filled positions, weighted by the product
                // of their digit counts. For ["12","3","*","45"] with star 2 it grows [1,2,0] →
                // [1,3,2] → [1,5,8], giving 8.
                sum[0] = 1;
                foreach (var item in pNumberList.Where(t => t != "*"))
                {
                    // Counting j downward means sum[j-1] still holds its value from before this
                    // position, so no position is used twice in a single pick.
                    for (int j = star; j > 0; j--)
                    {
                        sum[j] += sum[j - 1] * item.Length;
                    }
                }
                return (int)sum[star];
            }
            if (playName.Contains("猜前") && playName.Contains("复式"))
            {
                // Each entry is a space-separated list for one position, and the result counts the
                // ordered picks with no number repeated. For example, ["01 02","02 03"] gives 3:
                // 01-02, 01-03 and 02-03.
                return CountDistinct(pNumberList.Select(t => t.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)).ToList(), 0, new HashSet<string>());
            }
            if (playName.Contains("单式") || playName.Contains("混合组选"))
            {
                // Each 单式 entry is already one bet, so the count is the number of entries times
                // the 任 multiplier.
                return count * rx;
            }
            if (playName.Contains("胆拖"))
            {
                // Only the first entry is read, split as 胆-拖 on '-'. Each character of the 胆 part
                // fills one slot and the 拖 characters fill the rest, e.g. "1-2345" with star 3
                // gives C(4,2)=6.
                var danTuo = pNumberList[0].Split('-');
                return Combination(danTuo[1].Length, star - danTuo[0].Length);
            }
            if (playName.Contains("二同号单选"))
            {
                var sameOther = pNumberList[0].Split('-');
                // Only the first entry is read, split on '-'. Every character on one side pairs
                // with every character on the other, e.g. "12-345" gives 6.
                return sameOther[0].Length * sameOther[1].Length;
            }
            if (playName.Contains("通选"))
            {
                return 1;
            }
            if (playName.Contains("和值"))
            {
                // For each chosen sum s, the 猜前二 rule counts the first numbers a in 1 to 10 whose
                // partner s-a is also in range and differs from a. For example, s=3 gives 2 (1+2
                // and 2+1).
                if (playName.Contains("猜前二"))
                {
                    // 1 到 10 两个不同号码, 分先后
                    return pNumberList.Select(int.Parse).Sum(s => Enumerable.Range(1, 10).Count(a => s - a >= 1 && s - a <= 10 && s - a != a));
                }
                if (playName.Contains("直选") || playName.Contains("组选"))
                {
                    // Each sum expands to the digit strings with that total. For example, star 2
                    // and sum 1 gives 2 for 直选 (01 and 10) but 1 for 组选.
                    return pNumberList.Sum(t => SumCount(star, int.Parse(t), playName.Contains("组选"))) * rx;
                }
                // A plain 和值 play is one bet per chosen sum.
                return count;
            }
            if (playName.Contains("不定位"))
            {
                // Picks as many numbers as the 码 count, e.g. 5 numbers under 二码 give C(5,2)=10.
                // Names without 二码 or 三码 pick one number.
                return Combination(count, playName.Contains("三码") ? 3 : playName.Contains("二码") ? 2 : 1);
            }
            if (playName.Contains("组三"))
            {
                // 组三 counts ordered pairs of different numbers (one doubled, one single), e.g. 3
                // numbers give 6.
                return count * (count - 1) * rx;
            }
            if (playName.Contains("组六"))
            {
                return Combination(count, 3) * rx;
            }
            if (playName.Contains("组选24"))
            {
                return Combination(count, 4) * rx;
            }
            if (playName.Contains("包胆"))
            {
                // 包胆 uses one fixed count per number for 3-star names and another for all other
                // names.
                return count * (star == 3 ? 54 : 9);
            }
            // Because 组六 and 组选24 are tested above, this rule only receives the remaining 组选 names
            // and counts them as pairs.
            if (playName.Contains("组选"))
            {
                return Combination(count, 2) * rx;
            }
            if (playName.Contains("不同号"))
            {
                return Combination(count, star);
            }
            // 定位胆, 龙虎, 趣味, 二同号复选, 三同号单选, 快三和值: 一个号码一注
            return count;
        }

        private static int Combination(int n, int k)
        {
            // Out-of-range picks return 0 instead of failing, and k=0 returns 1.
            if (k < 0 || k > n)
            {
                return 0;
            }
            long result = 1;
            for (int i = 1; i <= k; i++)
            {
                // Multiplying before dividing keeps every step exact, since after step i the value
                // is C(n-k+i, i). For example, n=5 and k=2 give 4/1=4, then 4×5/2=10.
                result = result * (n - k + i) / i;
            }
            return (int)result;
        }

        /// <summary>
        /// star 个数字和为 pSum 的组合数; 组选时不分顺序, 也不含豹子 (对子)
        /// </summary>
        private static int SumCount(int star, int pSum, bool isGroup)
        {
            int result = 0;
            // Tries every star-digit string, 10^star of them, so a 5-star sum scans 100000 numbers
            // for each sum value.
            for (int n = 0; n < (int)Math.Pow(10, star); n++)
            {
                string digits = n.ToString().PadLeft(star, '0');
                if (digits.Sum(t => t - '0') != pSum)
                {
                    continue;
                }
                // 组选 keeps only the sorted form of each digit set and drops strings whose digits
                // are all equal. For example, sum 3 with star 3 counts 003 and 012 but not 111,
                // giving 2.
                if (!isGroup || (digits.Distinct().Count() > 1 && digits == StringHelper.SortString(digits)))
                {
                    result++;
                }
            }
            return result;
        }

        /// <summary>
        /// 每个位置选一个号码, 且号码都不相同的组合数
        /// </summary>
        private static int CountDistinct(List<string[]> pPositions, int pIndex, HashSet<string> pUsed)
        {
            // Every position has a number picked, so this branch is one complete combination.
            if (pIndex == pPositions.Count)
            {
                return 1;
            }
            int result = 0;
            foreach (var number in pPositions[pIndex])
            {
                // Add fails when an earlier position already used the number, which prunes that
                // branch. Removing it after the recursion restores the set for the next sibling.
                if (pUsed.Add(number))
                {
                    result += CountDistinct(pPositions, pIndex + 1, pUsed);
                    pUsed.Remove(number);
                }
            }
            return result;
        }
    }
}
