/*
 * Keeps one WebSocket to the game server and turns its lottery messages into round changes for the
 * running agent. Start clears the current round, closes any open socket, builds the wss address
 * from the given host and token, wires the handlers and connects. The message handler stores each
 * lottery's next round in expectDic. When a message concerns the configured lottery, it starts a
 * worker that waits until no sending plan holds the current round, then sets the new round and
 * hands the draw line to LotteryData.SetOpenCode. The close and error handlers reconnect the same
 * socket.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using IntelligentPlanning;
using WebSocketSharp;
using static IntelligentPlanning.ConfigurationStatus;

namespace Utility
{
    public class WebSocketHelper
    {
        /// <summary>
        /// The socket in use; Start replaces it, and the close and error handlers compare their
        /// sender with it so that a replaced socket stops retrying.
        /// </summary>
        public static WebSocket ws = null;
        private static readonly int retryInterval = 3000; // 断线后重连间隔时间(毫秒)
        private static readonly int maxRetries = 20; // 最大重连次数
        /// <summary>
        /// Maps a lottery type name to its next round and is filled from every lottery message; a
        /// frame whose type matches no case and that has no log block stores its round under the
        /// empty name.
        /// </summary>
        private static Dictionary<string, string> expectDic = new Dictionary<string, string>();

        private static Dictionary<string, string> openCodeDic = new Dictionary<string, string>();
        /// <summary>
        /// Holds only the latest round worker; each matching message assigns a new one without
        /// waiting for the one before.
        /// </summary>
        private static BackgroundWorker backgroundWorker;

        /// <summary>
        /// The token is read once here into the address, so HttpHelper.BetsToken must be set before
        /// Start is called.
        /// </summary>
        public static void Start(string line)
        {
            // Both round values are cleared so that the next matching lottery message sets them
            // afresh.
            WebHelper.Agent.CurrentPlatform.Expect = string.Empty;
            CommFunc.NextExpect = string.Empty;

            // A socket that is not open is simply replaced, and its handlers then stop because ws
            // no longer equals their sender.
            if (ws != null && ws.ReadyState == WebSocketState.Open)
            {
                // Lets go of the old socket first, so its close handler does not connect it again.
                var old = ws;
                ws = null;
                old.Close();
            }

            // Only the first label of the host is swapped: "api.example.com" becomes
            // "ws.example.com", while any host containing "dev" anywhere, such as
            // "api.dev.example.com", becomes "hash-game-ws.dev.example.com".
            var lines = line.Split('.');
            lines[0] = "hash-game-ws";
            if (!line.Contains("dev"))
            {
                lines[0] = "ws";
            }
            var url = string.Join(".", lines);
            var wsUrl = "wss://" + url + "/?token=" + IntelligentPlanning.HttpHelper.BetsToken;
            ws = new WebSocket(wsUrl);

            ws.OnMessage += (sender, e) =>
            {
                var message = JsonConvert.DeserializeObject<Models.VELTERIX.V6WebSocketMessage>(e.Data);

                if (!message.message.type.Contains("lottery"))
                    return;

                // expect is assigned only by TryGetValue below, and lotteryName stays empty unless
                // a type or a log block matches, which keeps such frames from starting a worker.
                string expect;
                string lotteryName = string.Empty;
                string periods = string.Empty;

                // For example, type "lottery3_wsds" with next_periods set stores that round under
                // V6HASH3FC and keeps periods for the draw line.
                if (!string.IsNullOrEmpty(message.message.next_periods))
                {
                    switch (message.message.type)
                    {
                        case "lottery1_wsds":
                            lotteryName = LotteryType.V6HASHFFC.ToString();
                            break;
                        case "lottery3_wsds":
                            lotteryName = LotteryType.V6HASH3FC.ToString();
                            break;
                        case "lottery5_wsds":
                            lotteryName = LotteryType.V6HASH5FC.ToString();
                            break;
                        default:
                            break;
                    }
                    expectDic[lotteryName] = message.message.next_periods;
                    periods = message.message.periods;
                }

                // The log blocks are checked in this order. When several are present, the last one
                // sets lotteryName and periods.
                if (message.message.lottery_log05 != null)
                {
                    lotteryName = LotteryType.V6HASHHFC.ToString();
                    expectDic[lotteryName] = message.message.lottery_log05.next_periods;
                    periods = message.message.lottery_log05.periods;
                }
                if (message.message.lottery_log033 != null)
                {
                    lotteryName = LotteryType.V6TRXHFC.ToString();
                    expectDic[lotteryName] = message.message.lottery_log033.next_periods;
                    periods = message.message.lottery_log033.periods;
                }
                if (message.message.lottery_log103 != null)
                {
                    lotteryName = LotteryType.V6TRXFFC.ToString();
                    expectDic[lotteryName] = message.message.lottery_log103.next_periods;
                    periods = message.message.lottery_log103.periods;
                }
                if (message.message.lottery_log303 != null)
                {
                    lotteryName = LotteryType.V6TRX3FC.ToString();
                    expectDic[lotteryName] = message.message.lottery_log303.next_periods;
                    periods = message.message.lottery_log303.periods;
                }
                if (message.message.lottery_log503 != null)
                {
                    lotteryName = LotteryType.V6TRX5FC.ToString();
                    expectDic[lotteryName] = message.message.lottery_log503.next_periods;
                    periods = message.message.lottery_log503.periods;
                }

                // TryGetValue succeeds whenever the name matches, because the same message has
                // just written that key.
                if (lotteryName.Equals(WebHelper.Agent.AppConfig.Lottery.Type.ToString())
                    && expectDic.TryGetValue(WebHelper.Agent.AppConfig.Lottery.Type.ToString(), out expect))
                {
                    // Each matching message starts its own worker, and earlier workers keep
                    // running with their own captured expect and periods.
                    backgroundWorker = new BackgroundWorker();
                    backgroundWorker.DoWork += (obj, args) =>
                    {
                        int n = 0;
                        int count = 100;
                        while (n < count)
                        {
                            try
                            {
                                // Polls every 500 ms, at most 100 times (about 50 s), until no
                                // entry of SendingPlanList has the current round. It then advances to
                                // expect and passes periods and last5_num as one tab-separated
                                // line.
                                if (!WebHelper.Agent.SendingPlanList.Any(t => t.CurrentExpect.Equals(WebHelper.Agent.CurrentPlatform.Expect)))
                                {
                                    string openCode = $"{periods}\t{message.message.last5_num}";
                                    Console.WriteLine(openCode);
                                    // The round is set before SetOpenCode, so at the time of that
                                    // call both Expect and CommFunc.NextExpect already hold the
                                    // new round.
                                    WebHelper.Agent.CurrentPlatform.Expect = expect;
                                    CommFunc.NextExpect = WebHelper.Agent.CurrentPlatform.Expect;
                                    WebHelper.Agent.LotteryData.SetOpenCode(openCode);
                                    return;
                                }
                                n++;
                                Thread.Sleep(500);
                            }
                            catch (Exception ex)
                            {
                                Console.WriteLine(ex.StackTrace);
                            }
                        }
                    };
                    backgroundWorker.RunWorkerAsync();
                }

                // Every lottery message saves the whole round map, as it stands now, to v6.txt, one
                // write at a time, retrying every 500 ms up to 100 times while the write throws.
                string json = JsonConvert.SerializeObject(expectDic);
                BackgroundWorker backgroundWorker2 = new BackgroundWorker();
                backgroundWorker2.DoWork += (obj, args) =>
                {
                    int n = 0;
                    int count = 100;
                    while (n < count)
                    {
                        try
                        {
                            lock (expectDic)
                            {
                                CommFunc.WriteTextFile("v6.txt", json);
                            }
                            // The first write that does not throw ends the retries; after 100
                            // failures this snapshot is not written.
                            break;
                        }
                        catch (Exception)
                        {
                        }
                        n++;
                        Thread.Sleep(500);
                    }
                };
                backgroundWorker2.RunWorkerAsync();

                return;
            };

            // Retries the same socket up to 20 times, 3 s apart, and stops as soon as it is alive or
            // another Start has replaced it. OnError below repeats this loop.
            ws.OnClose += (sender, e) =>
            {
                for (int i = 0; i < maxRetries; i++)
                {
                    // When Start has just set ws to null, the first test is already true, so
                    // IsAlive is never read on null; a Start made during the retries ends them at
                    // the next pass.
                    if (ws != sender || ws.IsAlive)
                    {
                        break;
                    }
                    try
                    {
                        Console.WriteLine($"Attempting to connect, attempt {i + 1}/{maxRetries}...");
                        // ws equals sender at this point, so the same socket is reconnected; after
                        // 20 failed attempts and about 60 s of waiting, the loop gives up.
                        ws.Connect();
                        if (ws.IsAlive)
                        {
                            Console.WriteLine("WebSocket connected successfully.");
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Connection attempt failed: " + ex.Message);
                    }
                    Thread.Sleep(retryInterval);
                }
            };

            // This is the same loop as OnClose; if both handlers run, each stops as soon as the
            // socket is alive.
            ws.OnError += (sender, e) =>
            {
                for (int i = 0; i < maxRetries; i++)
                {
                    if (ws != sender || ws.IsAlive)
                    {
                        break;
                    }
                    try
                    {
                        Console.WriteLine($"Attempting to connect, attempt {i + 1}/{maxRetries}...");
                        ws.Connect();
                        if (ws.IsAlive)
                        {
                            Console.WriteLine("WebSocket connected successfully.");
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Connection attempt failed: " + ex.Message);
                    }
                    Thread.Sleep(retryInterval);
                }
            };

            // The handlers are attached before connecting so that the first frames and any failure
            // of this connect reach them.
            ws.Connect();
        }

        /// <summary>
        /// Returns false before any Start and while the socket is down between reconnect attempts.
        /// </summary>
        public static bool IsConnected()
        {
            return ws != null && ws.IsAlive;
        }
    }
}
