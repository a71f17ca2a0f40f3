/*
 * Gives DDYL a Key through XHUI and declares plain data classes: one holding a time string, a
 * current issue with serial, sequence, date and start and close timestamps, and a list of past
 * issues with winning numbers. WindowWrap adapts a raw window handle to WinForms' IWin32Window, so
 * it can be passed where an owner window is expected.
 */
using System;
using System.Collections.Generic;
using Utility;

namespace IntelligentPlanning
{
    public class XHUI : DDYL
    {
        protected override string Key => "YOUR_API_KEY";
    }
    public class XhuiOpenCode
    {
        public string DateTimeNow { get; set; }
        public CurrentIssue CurrentIssue { get; set; }
        public List<OldIssue> OldIssues { get; set; }

    }

    public class CurrentIssue
    {
        public string SerialNumber { get; set; }
        public string SequenceNumber { get; set; }
        public string Date { get; set; }
        public string StartTimeStamp { get; set; }
        public string CloseTimeStamp { get; set; }
    }
    public class OldIssue
    {
        public string SerialNumber { get; set; }
        public string WinningNumber { get; set; }
        public string OriginalWinningNumber { get; set; }
        public string SequenceNumber { get; set; }
        public string Date { get; set; }
    }

    public class WindowWrap : System.Windows.Forms.IWin32Window
    {
        /// <summary>
        /// Keeps the handle exactly as given; the wrapper neither checks nor releases it.
        /// </summary>
        public WindowWrap(IntPtr handle)
        {
            _hwnd = handle;
        }
        private IntPtr _hwnd;
        public IntPtr Handle
        {
            get { return _hwnd; }
        }
    }
}
