/*
 * xUnit tests for bet counting (CommFunc.GetBetsCodeCount), odds from a prize group
 * (XOYL.GetPrize), how VELTERIX and CYYL format numbers and play ids, the order LotteryData keeps
 * draws in, and the LZ and Zip text packing. Parallel runs are turned off because several tests
 * assign WebHelper.Agent.AppConfig.Lottery, which lives on the shared singleton.
 */
using IntelligentPlanning;
using System.Collections.Generic;
using System.Linq;
using Utility;
using Xunit;
using static IntelligentPlanning.ConfigurationStatus;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace IntelligentPlanning.Tests
{
    public class RulesTests
    {
        /// <summary>
        /// Each comma-separated field is one position or one entry. rxwz gives the chosen positions
        /// for the 任 plays.
        /// </summary>
        private static int Count(string numbers, string play, params int[] rxwz)
        {
            return CommFunc.GetBetsCodeCount(numbers.Split(',').ToList(), play, rxwz.ToList());
        }

        [Fact]
        public void DirectPlaysMultiplyThePositions()
        {
            // Counts are 3 × 2 × 1 = 6. 任二 counts every pair of non-* positions, 2×1 + 2×2 + 1×2 =
            // 8. 任三 has a single triple, 2×1×2 = 4. An empty position makes the count 0.
            Assert.Equal(6, Count("012,34,5", "前三直选复式"));
            Assert.Equal(8, Count("12,*,3,*,45", "任二直选复式"));
            Assert.Equal(4, Count("12,*,3,*,45", "任三直选复式"));
            Assert.Equal(16, Count("01,23,45,67", "后四直选复式"));
            Assert.Equal(0, Count("012,,5", "前三直选复式"));
        }

        [Fact]
        public void EntryAndGroupPlaysCountTheirCombinations()
        {
            // Each 单式 entry is one bet. 任三混合组选 over 4 positions gives C(4,3) = 4 position sets × 2
            // entries = 8.
            Assert.Equal(2, Count("123,456", "前三直选单式"));
            Assert.Equal(8, Count("123,456", "任三混合组选", 0, 1, 2, 3));
            // 组三 from 4 digits pairs one digit with another, 4 × 3 = 12. 组六 is C(4,3) = 4, 前二组选 is
            // C(5,2) = 10, and 任二组选 is 3 position pairs × 10 = 30.
            Assert.Equal(12, Count("1,2,3,4", "前三组三复式"));
            Assert.Equal(4, Count("1,2,3,4", "后三组六复式"));
            Assert.Equal(10, Count("1,2,3,4,5", "前二组选复式"));
            Assert.Equal(30, Count("1,2,3,4,5", "任二组选复式", 0, 1, 2));
            // 组选24 is C(5,4) = 5. The 前三 包胆 on 3 counts 9 + 9 组三 plus C(9,2) = 36 组六, which is 54.
            // The 后二 包胆 gives 9 pairs per digit, 2 × 9 = 18.
            Assert.Equal(5, Count("1,2,3,4,5", "后四组选24"));
            Assert.Equal(54, Count("3", "前三组选包胆"));
            Assert.Equal(18, Count("3,4", "后二组选包胆"));
        }

        [Fact]
        public void SumPlaysCountTheDigitsThatMakeEachSum()
        {
            // Ordered digit triples that sum to 10 number C(12,2) = 66, minus the 3 that need a
            // 10, giving 63. Four positions give C(4,3) = 4 sets of 63. For 任二, sum 0 has 1 pair
            // and sum 9 has 10.
            Assert.Equal(63, Count("10", "任三直选和值", 0, 2, 4));
            Assert.Equal(4 * 63, Count("10", "任三直选和值", 0, 1, 2, 3));
            Assert.Equal(1 + 10, Count("0,9", "任二直选和值", 0, 1));
            // 组选和值 不含豹子/对子: 和 3 是 003 012; 和 2 只有 02
            Assert.Equal(2, Count("3", "任三组选和值", 0, 1, 2));
            // Positions 3 and 4 form a single pair.
            Assert.Equal(1, Count("2", "任二组选和值", 3, 4));
        }

        [Fact]
        public void PositionAndOtherPlaysCountItsNumbers()
        {
            // One bet per digit or per 龙/虎 entry. 二码 is C(3,2) = 3 and 五星三码 is C(5,3) = 10.
            Assert.Equal(3, Count("1,3,5", "定位胆万位"));
            Assert.Equal(2, Count("龙,虎", "龙虎万千"));
            Assert.Equal(3, Count("1,2,3", "不定位前三一码"));
            Assert.Equal(3, Count("1,2,3", "不定位前三二码"));
            Assert.Equal(10, Count("1,2,3,4,5", "不定位五星三码"));
        }

        [Fact]
        public void Pk10PlaysCountDifferentNumbersPerPosition()
        {
            // The pairs are 01-02, 01-03 and 02-03. 02-02 is left out, giving 3.
            Assert.Equal(3, Count("01 02,02 03", "猜前二复式"));
            Assert.Equal(2, Count("0102,0304", "猜前二单式"));
            // 和 3: 1+2, 2+1; 和 11: 1+10 ... 10+1
            Assert.Equal(2 + 10, Count("3,11", "猜前二和值"));
        }

        [Fact]
        public void QuickThreePlaysCountTheirCombinations()
        {
            // One bet per sum. 二不同号 is C(4,2) = 6 and 三不同号 is C(4,3) = 4.
            Assert.Equal(2, Count("4,10", "和值和值"));
            Assert.Equal(6, Count("1,2,3,4", "二不同号标准"));
            Assert.Equal(4, Count("1,2,3,4", "三不同号标准"));
            // Both tie 1 to the dragged numbers 234: 二不同号 gives 3 pairs and 三不同号 gives C(3,2) = 3
            // triples.
            Assert.Equal(3, Count("1-234", "二不同号胆拖"));
            Assert.Equal(3, Count("1-234", "三不同号胆拖"));
            Assert.Equal(2, Count("1,2", "二同号复选二同号复选"));
            // 2 pair digits × 3 single digits gives 6. 全 counts as one bet.
            Assert.Equal(6, Count("12-345", "二同号单选复式"));
            Assert.Equal(1, Count("全", "三同号通选三同号通选"));
        }

        [Fact]
        public void BaseOddsFollowThePrizeGroup()
        {
            // Each expected value equals 1960 / 1000 × all outcomes ÷ winning outcomes, shown to 3
            // decimals. 前二 is 1.96 × 100 = 196 and 组三 is 1.96 × 1000 / 3 = 653.333.
            var platform = new XOYL { Prize = "1960" };
            Assert.Equal("1960.000", platform.GetPrize(LotteryType.TXFFC, "前三直选复式"));
            Assert.Equal("196.000", platform.GetPrize(LotteryType.TXFFC, "前二直选复式"));
            Assert.Equal("19.600", platform.GetPrize(LotteryType.TXFFC, "定位胆万位"));
            Assert.Equal("653.333", platform.GetPrize(LotteryType.TXFFC, "前三组三复式"));
            Assert.Equal("653.333", platform.GetPrize(LotteryType.TXFFC, "前三混合组选"));
            Assert.Equal("326.667", platform.GetPrize(LotteryType.TXFFC, "后三组六复式"));
            Assert.Equal("98.000", platform.GetPrize(LotteryType.TXFFC, "前二组选包胆"));
            // 龙虎 is 1.96 × 100 / 45. 新龙虎 is 1.96 × 2. 不定位一码 is 1.96 × 1000 / 271, where 271
            // triples contain a given digit. 猜前二 is 1.96 × 90 ordered pairs.
            Assert.Equal("4.356", platform.GetPrize(LotteryType.TXFFC, "龙虎万千"));
            Assert.Equal("3.920", platform.GetPrize(LotteryType.TXFFC, "新龙虎万千"));
            Assert.Equal("7.232", platform.GetPrize(LotteryType.TXFFC, "不定位前三一码"));
            Assert.Equal("176.400", platform.GetPrize(LotteryType.XYFTPK10, "猜前二复式"));
            Assert.Equal("816.667", platform.GetPrize(LotteryType.TXFFC, "后四组选24"));
            // With 216 dice outcomes, 三同号单选 is 1.96 × 216, 二不同号 is 1.96 × 216 / 30, and 三连号 is
            // 1.96 × 216 / 24.
            Assert.Equal("423.360", platform.GetPrize(LotteryType.VR1F3D, "三同号单选三同号单选"));
            Assert.Equal("14.112", platform.GetPrize(LotteryType.VR1F3D, "二不同号标准"));
            Assert.Equal("26.460", platform.GetPrize(LotteryType.VR1F3D, "二同号复选二同号复选"));
            Assert.Equal("17.640", platform.GetPrize(LotteryType.VR1F3D, "三连号通选三连号通选"));
            // 和 3 到 18 各有 1, 3, 6, 10, 15, 21, 25, 27, 27, 25 ... 种组合
            Assert.Equal("423.360:141.120:70.560:42.336:28.224:20.160:16.934:15.680:15.680:16.934:20.160:28.224:42.336:70.560:141.120:423.360",
                platform.GetPrize(LotteryType.VR1F3D, "和值和值"));
        }

        [Fact]
        public void VelterixFormatsNumbersAndPlays()
        {
            // The shared lottery is set before the checks, and the PK10 case below reassigns it
            // and gets a different format from the same instance.
            WebHelper.Agent.AppConfig.Lottery = new Lottery { Type = LotteryType.V6HASHFFC, Group = LotteryGroup.GPSSC };
            var platform = new VELTERIX();
            // VELTERIX joins positions with commas and turns * into an empty field. 定位胆百位 puts its
            // digits in the third of five fields.
            Assert.Equal("012,34,5", platform.GetNumberList(new List<string> { "012", "34", "5" }, "前三直选复式"));
            Assert.Equal("1", platform.GetPlayMethodID(LotteryType.V6HASHFFC, "前三直选复式"));
            Assert.Equal(",,135,,", platform.GetNumberList(new List<string> { "1", "3", "5" }, "定位胆百位"));
            Assert.Equal("13", platform.GetPlayMethodID(LotteryType.V6HASHFFC, "定位胆百位"));
            Assert.Equal("12,,3,,45", platform.GetNumberList(new List<string> { "12", "*", "3", "*", "45" }, "任二直选复式"));
            Assert.Equal("74", platform.GetPlayMethodID(LotteryType.V6HASHFFC, "任二直选复式"));
        }

        [Fact]
        public void CyylFormatsNumbersAndPlays()
        {
            WebHelper.Agent.AppConfig.Lottery = new Lottery { Type = LotteryType.TXFFC, Group = LotteryGroup.GPSSC };
            var platform = new CYYL();
            // CYYL separates the digits within a position by commas and the positions by |. 定位胆万位
            // fills the first of five fields.
            Assert.Equal("0,1,2|3,4|5", platform.GetNumberList(new List<string> { "012", "34", "5" }, "前三直选复式"));
            Assert.Equal("ssc3x11100ixfs", platform.GetPlayMethodID(LotteryType.TXFFC, "前三直选复式"));
            Assert.Equal("1,3,5||||", platform.GetNumberList(new List<string> { "1", "3", "5" }, "定位胆万位"));
            Assert.Equal("ssc1xdwd", platform.GetPlayMethodID(LotteryType.TXFFC, "定位胆万位"));
            Assert.Equal("1,2||3||4,5", platform.GetNumberList(new List<string> { "12", "*", "3", "*", "45" }, "任二直选复式"));
            Assert.Equal("ssc2rixfs", platform.GetPlayMethodID(LotteryType.TXFFC, "任二直选复式"));
            WebHelper.Agent.AppConfig.Lottery = new Lottery { Type = LotteryType.XYFTPK10, Group = LotteryGroup.GPPK10 };
            // Space-separated PK10 numbers come out comma-separated.
            Assert.Equal("01,02|03", platform.GetNumberList(new List<string> { "01 02", "03" }, "猜前二复式"));
        }

        [Fact]
        public void LotteryDataKeepsDrawsNewestFirstOnce()
        {
            var data = new LotteryData();
            int reported = 0;
            data.RefreshList = (list, type, count) => reported = count;
            // Draws arrive as 0002, 0003, 0001 and then a repeat of 0003 with another code. The
            // repeat is dropped, and the list ends in descending order. reported stays at 3
            // because the repeat makes no callback.
            data.SetOpenCode("202612130002\t1,2,3,4,5");
            data.SetOpenCode("202612130003\t3,3,3,3,3");
            data.SetOpenCode("202612130001\t0,0,0,0,0");
            data.SetOpenCode("202612130003\t9,9,9,9,9");
            Assert.Equal(new[] { "202612130003\t3,3,3,3,3", "202612130002\t1,2,3,4,5", "202612130001\t0,0,0,0,0" }, data.DataList);
            Assert.Equal(3, reported);
        }

        [Fact]
        public void TextPackingMatchesItsFormats()
        {
            // Compared to fixed expected strings, including 16-bit literals for Chinese text.
            Assert.Equal("AwGgjCBMA+DMIBZoFYg=", LzStringHelper.CompressToBase64("0,1,2|3,4|5"));
            Assert.Equal("IwGgzCCsA+vUA===", LzStringHelper.CompressToBase64("1,3,5||||"));
            Assert.Equal("BYUwNmD2AEDukCcwBMg=", LzStringHelper.CompressToBase64("hello world"));
            Assert.Equal("rJKkg5QvbokAmLCajw+kA===", LzStringHelper.CompressToBase64("前三直选复式"));
            string text = "前三直选复式 012,34,5 前三直选复式 012,34,5";
            // ZipHelper.Encoder gives uppercase hex, and Decoder must return the original text.
            string packed = ZipHelper.Encoder(text);
            Assert.Matches("^[0-9A-F]+$", packed);
            Assert.Equal(text, ZipHelper.Decoder(packed));
        }
    }
}
