/*
 * Holds delegate signatures and enums that are nested in ConfigurationStatus and used across the
 * program. The delegates fix the shape of refresh and login callbacks. The enums name account,
 * multiplier, scheme, unit, audit and management choices. Some enum members carry Description
 * attributes that give Chinese display text, which can be read through System.ComponentModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Windows.Forms;
using Utility;
using WebSocketSharp;

namespace IntelligentPlanning
{
    public partial class ConfigurationStatus
    {
        /// <summary>
        /// 读取信息后, 刷新Login Hint代理
        /// </summary>
        public delegate void RefreshLoginHintDelegate();

        /// <summary>
        /// Callback that gets an error text and a name, both as strings.
        /// </summary>
        public delegate void RemoveLoginLockDelegate(string pError, string pName);

        public delegate void RefreshLSDataDelegate(object pInfo);
       
        public delegate void RefreshFNPHLaterDelegate();
        /// <summary>
        /// Callback that gets a list of TimesData and one TimesCount.
        /// </summary>
        public delegate void TBToBTFNDelegate(List<TimesData> pTimesList, TimesCount pTimesInfo);
        

        public delegate void SpeedLineLaterDelegate();

        public delegate void RefreshLSDataLaterDelegate();

        public delegate void RefreshTJDataDelegate(object pInfo);

        /// <summary>
        /// LotteryData模块的委托类型
        /// </summary>
        /// <param name="pDataList">数据列表</param>
        /// <param name="pLottery">彩种</param>
        /// <param name="pDataCount">总期数</param>
        public delegate void RefreshListDelegate(List<String> pDataList, LotteryType pLottery, int pDataCount);

        public delegate void RefreshTJDataLaterDelegate();

        /// <summary>
        /// 读取信息后, 刷新User模块代理
        /// </summary>
        public delegate void RefreshUserMainDelegate(bool RefreshData);

        /// <summary>
        /// 读取网页数据代理
        /// </summary>
        public delegate void WebDataDelegate();

        /// <summary>
        /// SC账号类型
        /// </summary>
        public enum SCAccountType
        {
            /// <summary>
            /// FULL is 0 and Unknown is 1, the default numbering.
            /// </summary>
            FULL,
            Unknown,
        }

        public enum TimesType
        {
            /// <summary>
            /// 固定盈利比
            /// </summary>
            GainRatio,

            /// <summary>
            /// 固定盈利
            /// </summary>
            GainFix,

            /// <summary>
            /// 固定和值
            /// </summary>
            Sum,

            /// <summary>
            /// 自由倍数
            /// </summary>
            Free
        }

        /// <summary>
        /// Two values, Plan = 0 and FN = 1.
        /// </summary>
        public enum SCTimesType
        {
            Plan,
            FN,
        }

        /// <summary>
        /// 玩法模式
        /// </summary>
        public enum SchemeMode
        {
            /// <summary>
            /// Eleven members with implicit values 0 to 10, in the order listed; reordering them
            /// would change any number stored for them.
            /// </summary>
            QQHH,

            GHHH,

            ZHHH,

            LGNHH,

            LZNHH,

            JGNHH,

            JZNHH,

            ZHNHH,

            GHNHH,

            CBHH,

            QQG
        }

        /// <summary>
        /// 方案投注类型
        /// </summary>
        public enum SchemeCHType
        {
            /// <summary>
            /// DMLH is set to 0 and the members with descriptions that follow count up from it,
            /// ending with CJKMTM at 12.
            /// </summary>
            [Description("独胆六合")]
            DMLH = 0,

            [Description("感觉独胆六合")]
            GJDMLH,

            [Description("连肉尾六合")]
            LRWCH,

            [Description("尾巨盖号")]
            WJJH,

            [Description("水晶六合")]
            SJCH,

            [Description("感觉跨码条码")]
            GJKMTM,

            [Description("幽灵六合")]
            YLCH,

            [Description("斩将六合")]
            ZJCH,

            [Description("跨码条码")]
            KMTM,

            [Description("个独全码")]
            GDQM,

            [Description("两合跨码条码")]
            LHKMTM,

            [Description("内装尽號")]
            NZJH,

            [Description("常见跨码條码")]
            CJKMTM,
            /// <summary>
            /// The explicit 13 and 14 continue the sequence right after CJKMTM; these two members
            /// carry no Description attribute.
            /// </summary>
            ZHFNCH = 13,
            ZHFNLT = 14
        }

        public enum SCUnitType
        {
            /// <summary>
            /// 一元
            /// </summary>
            Yuan,

            /// <summary>
            /// 角元
            /// </summary>
            Jiao,

            /// <summary>
            /// 分元
            /// </summary>
            Fen,

            /// <summary>
            /// 厘元
            /// </summary>
            Li,

            /// <summary>
            /// 毫元
            /// </summary>
            Hao
        }

        /// <summary>
        /// 投注类型
        /// </summary>
        public enum StopBetsType
        {
            /// <summary>
            /// 下注
            /// </summary>
            Bets,

            /// <summary>
            /// 加飞
            /// </summary>
            AddFN
        }

        /// <summary>
        /// 大于小于等于
        /// </summary>
        public enum YLCHType
        {
            /// <summary>
            /// Comparison operators with values 0 to 4 in the order listed: greater, less,
            /// greater-or-equal, less-or-equal, equal.
            /// </summary>
            [Description("大于")]
            DaYu,

            [Description("小于")]
            XiaoYu,

            [Description("大于等于")]
            DaYuDeng,

            [Description("小于等于")]
            XiaoYuDeng,

            [Description("等于")]
            DengYu
        }

        /// <summary>
        /// 特殊上下单双
        /// </summary>
        public enum ZJCHType
        {
            /// <summary>
            /// Normal is 0, Even is 1 and Odd is 2; the descriptions are the text shown for each.
            /// </summary>
            [Description("上下单双")]
            Normal,

            [Description("上下双")]
            Even,

            [Description("上下单")]
            Odd
        }

        /// <summary>
        /// 期數計算顯示
        /// </summary>
        public enum TimeType
        {
            /// <summary>
            /// 封盤時間
            /// </summary>
            FW,

            /// <summary>
            /// 倒數時間
            /// </summary>
            DJS,
        }

        /// <summary>
        /// 审核状态
        /// </summary>
        public enum SchemeAuditState
        {
            /// <summary>
            /// 申请上传
            /// </summary>
            AuditUpload,

            /// <summary>
            /// 审核中
            /// </summary>
            AuditRun,

            /// <summary>
            /// 审核通过
            /// </summary>
            AuditYes,

            /// <summary>
            /// 审核失败
            /// </summary>
            AuditNo
        }

        /// <summary>
        /// 方案审核类型
        /// </summary>
        public enum SchemeAuditType
        {
            /// <summary>
            /// 模板
            /// </summary>
            Template,

            /// <summary>
            /// Template takes the implicit value 0, and the explicit values 1 to 4 continue from it
            /// without a gap.
            /// </summary>
            LiveMaster = 1,

            HappyMaster = 2,

            SingleStar = 3,

            MultiStar = 4
        }

        /// <summary>
        /// Values are User = 0, DL = 1 and PT = 2.
        /// </summary>
        public enum ManageType
        {
            /// <summary>
            /// 帐号
            /// </summary>
            User,

            DL,

            /// <summary>
            /// 平台
            /// </summary>
            PT
        }
    }
}
