/*
 * Asynchronous file logger shared by the whole process. The first Addline runs Init, which picks
 * the log path, renames and archives any earlier log, writes a header and starts a background
 * thread. Addline only timestamps a line and queues it under a lock, and WriteThread drains the
 * queue to the file every 50 ms. CloseAndFinish stops the thread and clears InitDone, so the next
 * Addline starts a fresh log.
 */
using System;
using System.Management;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace Libraries.Logging
{
    public sealed class Log
    {
        private static System.IO.TextWriter tw;
        private static bool RunThread = false;
        private static bool InitDone = false;
        /// <summary>
        /// Location of the Log file used
        /// </summary>
        private static string Filename = "";

        /// <summary>
        /// Read only inside Init, so it must be set before the first Addline to change the file
        /// names.
        /// </summary>
        public static bool FromUpdater = false;
        private static void Init()
        {
            string NewName = "";
            try
            {
                if (FromUpdater)
                    Filename = Application.StartupPath + @"\Logs\Current-Updater.txt";
                else
                    Filename = Application.StartupPath + @"\Logs\Current.txt";

                if (!System.IO.Directory.Exists(Application.StartupPath + @"\Logs"))
                    System.IO.Directory.CreateDirectory(Application.StartupPath + @"\Logs");

                // A log left from a previous run is renamed with an
                // hour-minute-second-day-month-year stamp and passed to StaticMethods.Zip with
                // Older.zip, so CreateText below does not overwrite it.
                if (File.Exists(Filename))
                {
                    NewName = Application.StartupPath + @"\Logs\" + DateTime.Now.ToString("HH-mm-ss-dd-MM-yyyy") + ".txt";
                    if (FromUpdater)
                        NewName = Application.StartupPath + @"\Logs\" + DateTime.Now.ToString("HH-mm-ss-dd-MM-yyyy") + "-Updater.txt";
                    System.IO.File.Move(Filename, NewName);
                    StaticMethods.Zip(Application.StartupPath + @"\Logs\Older.zip", NewName, true);
                }
                tw = File.CreateText(Filename);
                {
                    tw.WriteLine("Log Created: " + DateTime.Now.ToString("HH:mm:ss dd-MM-yyyy"));
                    tw.WriteLine("----------------------------------------------------------------");

                    tw.Flush();
                    tw.Close();
                }
            }
            catch
            { }

            // The writer thread starts even if the file steps above threw, because the empty catch
            // swallows every error there.
            Thread th = new Thread(new ThreadStart(WriteThread));
            th.Start();

            InitDone = true;
        }

        private static void WriteThread()
        {
            RunThread = true;
            lock (WriteQueue)
                WriteQueue.Add(DateTime.Now.ToString("HH:mm:ss dd-MM-yyyy") + ":   WriteQueue Started");
            while (RunThread)
            {
                if (WriteQueue.Count > 0)
                {
                    try
                    {
                        // If opening or writing fails, the lines not yet removed stay queued and
                        // are retried on a later pass.
                        tw = File.AppendText(Filename);
                        {
                            // The list is shared with Addline callers under a lock, and lines
                            // are taken from the front to keep their order.
                            lock (WriteQueue)
                            while (WriteQueue.Count > 0)
                            {
                                tw.WriteLine(WriteQueue[0]);
                                WriteQueue.RemoveAt(0);
                            }

                            tw.Flush();
                            tw.Close();
                        }
                    }
                    catch { }
                }
                Thread.Sleep(50);
            }
        }

        private static Control Invoker = new Control();

        public static void Addline(string Line)
        {
            if (!InitDone)
                Init();
            // The lock stops callers from adding while WriteThread removes from the front of the
            // list.
            lock (WriteQueue)
                WriteQueue.Add(DateTime.Now.ToString("HH:mm:ss dd-MM-yyyy") + ":   " + Line);
        }

        static List<string> WriteQueue = new List<string>();
        private delegate void TextDelegate(string Text);

        public static void CloseAndFinish(string Source)
        {
            Addline("Closing application called by " + Source);
            // The count still includes the closing line queued just above unless the writer has
            // already taken it, so one is subtracted.
            Addline("WriteQueue Length: " + (WriteQueue.Count - 1));
            Addline("------------------------------------------------------------------------");
            // The 100 ms wait spans at least one 50 ms writer pass, giving the thread a chance to
            // write the closing lines before RunThread is cleared.
            Thread.Sleep(100);
            RunThread = false;
            InitDone = false;
        }
    }
}
