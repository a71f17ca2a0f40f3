/*
 * Keeps process-wide status and simple logging: a shared balance-currency code, an in-memory list
 * of error histories, an appender for timestamped lines in log/error.txt, and console warn and
 * error writers. Everything is static, so every caller shares the same list and values.
 */
using Models;
using System;
using System.Collections.Generic;

namespace IntelligentPlanning
{
    public class AppStatus
    {
        /// <summary>
        /// 余额币种 (见 PTBase.GetBalanceTypeDic)
        /// </summary>
        public static string BalanceType { get; set; } = "0";

        /// <summary>
        /// AddErrorMessage locks on this list instance, so any code that reads or enumerates it
        /// across threads must lock the same object to see a consistent list.
        /// </summary>
        public static List<ExecutionHistory> ErrorMessages { get; } = new List<ExecutionHistory>();

        public static void AddErrorMessage(ExecutionHistory pHistory)
        {
            lock (ErrorMessages)
            {
                ErrorMessages.Add(pHistory);
            }
            // The console echo happens outside the lock, so lines from concurrent calls may print
            // in a different order than the list holds them.
            Console.WriteLine($"{pHistory.DateTime:yyyy-MM-dd HH:mm:ss} {pHistory.Type}: {pHistory.Message}");
        }
    }

    public class LogHelper
    {
        /// <summary>
        /// 错误写入 log/error.txt
        /// </summary>
        public static void WriteError(string pMessage, string pTitle)
        {
            // CreateDirectory does nothing when log already exists, so calling it every time is
            // harmless. The relative path resolves against the current working directory.
            System.IO.Directory.CreateDirectory("log");
            System.IO.File.AppendAllText(System.IO.Path.Combine("log", "error.txt"), $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {pTitle} {pMessage}{Environment.NewLine}");
        }
    }
}

namespace WebLog
{
    public class WebLogAgent
    {
        public static void Warn(string pMessage)
        {
            Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [WARN] {pMessage}");
        }

        public static void Error(string pMessage)
        {
            Console.WriteLine($"{DateTime.Now:yyyy-MM-dd HH:mm:ss} [ERROR] {pMessage}");
        }
    }
}
