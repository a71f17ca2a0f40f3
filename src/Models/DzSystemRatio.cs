/*
 * Ratio settings: a list of integer level ratios and a list of pairs, each giving a multiple and a
 * decimal ratio.
 */
using System.Collections.Generic;

namespace Models
{
    public class DzSystemRatio
    {
        public List<int> level_ratios { get; set; }

        public List<DzRatio> ratios { get; set; }
    }

    public class DzRatio
    {
        public int multiple { get; set; }

        public decimal ten_thousand_ratio { get; set; }
    }
}
