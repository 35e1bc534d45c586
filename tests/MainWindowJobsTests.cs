using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Libraries;
using Spectrum;
using Xunit;
using static Tests.StartTests;

namespace Tests
{
    // The main window's right strip, non-test top buttons, keys, mouse, sequences, patient window,
    // background threads and remote, run in the program behind the expired licence's message
    // (left unanswered, as VideosScreensaverTests does); the Exit button ends the process.
    [Collection("Spectrum.dat")]
    public class MainWindowJobsTests
    {
        static string Build = AppDomain.CurrentDomain.BaseDirectory;
        static Lazy<string[]> Run = new Lazy<string[]>(() => RunInOwnProcess("ProgramRunsTheMainWindowJobsBehindTheLicenceMessage", false));
        static Lazy<string[]> ThreadsRun = new Lazy<string[]>(() => RunInOwnProcess("ProgramRunsItsDailyFunctionsAt23", true));
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        // The start sequence: a test shown for 3 s, then two that wait for the user.
        const string ShortSequence = "1,12,Eye Anatomy,SecondLevel,3,none;2,1,VA: Logmar|Wide|Row,SecondLevel,-1,none;3,1,VA: Logmar|Wide|Column,SecondLevel,-1,none";
        static string[] UserButtons = { "1,12,Eye Anatomy,SecondLevel,10,none", "1,1,VA: Logmar|Wide|Row,SecondLevel,10,none",
            "1,1,VA: Logmar|Wide|Column,SecondLevel,10,none", "1,1,VA: Logmar|Wide|Single,SecondLevel,10,none" };
        static frmSpectrum main;
        static string remote, cursors;
        static bool daily;
        static StandIns.StandInServers standIns;

        // The program's time zone may be set by the test.
        static string[] RunInOwnProcess(string method, bool clock)
        {
            string hid = null;
            string[] lines = RunStartInOwnProcess("Tests.MainWindowJobsTests." + method, delegate(ProcessStartInfo psi)
            {
                // The remote's receiver: the device stand-in reads the reports written to this file.
                hid = psi.EnvironmentVariables["SPECTRUM_START_REPORT"] + ".hid";
                File.WriteAllText(hid, "");
                psi.EnvironmentVariables["USBHIDDRIVER_SOURCE"] = hid;
                if (clock)
                {
                    // The local clock of the program is at 21:00, and the driver moves it on to 23:00, as
                    // after a sleep, before the daily functions thread first wakes: the run starts early
                    // enough in an hour to stay within it.
                    while (DateTime.UtcNow.Minute >= 54)
                        Thread.Sleep(1000);
                    int hours = 21 - DateTime.UtcNow.Hour;
                    hours = hours > 12 ? hours - 24 : hours;
                    psi.EnvironmentVariables["TZ"] = Zone(hours);
                    Assert.True(File.Exists("/usr/share/zoneinfo/" + psi.EnvironmentVariables["TZ"]), "the apt package tzdata is needed");
                }
            });
            File.Delete(hid);
            return lines;
        }

        // The time zone whose clock is the given hours ahead of UTC (the Etc zones' signs are reversed).
        static string Zone(int hours)
        {
            return "Etc/GMT" + (hours > 0 ? "-" : "+") + Math.Abs(hours);
        }

        static Form OpenForm(Func<Form, bool> match)
        {
            return StartTests.OpenForm(match, 120) ?? throw new TimeoutException();
        }

        static object Get(object o, string name)
        {
            Type t = o as Type ?? o.GetType();
            FieldInfo f = t.GetField(name, Any);
            return f != null ? f.GetValue(o is Type ? null : o) : t.GetProperty(name, Any).GetValue(o is Type ? null : o);
        }

        static void Set(object o, string name, object value)
        {
            FieldInfo f = o.GetType().GetField(name, Any);
            if (f != null)
                f.SetValue(o, value);
            else
                o.GetType().GetProperty(name, Any).SetValue(o, value);
        }

        static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethods(Any).First(m => m.Name == name && m.GetParameters().Length == args.Length).Invoke(o, args);
        }

        static object VA(string name)
        {
            return Get(Get(main, "VATool"), name);
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(string name);

        [DllImport("libXfixes.so.3")]
        static extern IntPtr XFixesGetCursorImage(IntPtr display);

        [DllImport("libX11.so.6")]
        static extern int XQueryTree(IntPtr display, IntPtr window, out IntPtr root, out IntPtr parent, out IntPtr children, out int count);

        static IntPtr Display = XOpenDisplay(null);

        // The pixels of the pointer the X server shows that are not transparent (XFixesCursorImage:
        // width and height at 4 and 6, then the ARGB pixels, one a long, at 24).
        static int PointerPixels()
        {
            IntPtr image = XFixesGetCursorImage(Display);
            IntPtr pixels = Marshal.ReadIntPtr(image, 24);
            int n = 0;
            for (int i = 0; i < Marshal.ReadInt16(image, 4) * Marshal.ReadInt16(image, 6); i++)
                if ((Marshal.ReadInt64(pixels, i * 8) >> 24 & 0xff) != 0)
                    n++;
            return n;
        }

        // Whether the X window of a lies under that of b among their parent's windows (listed bottom
        // first); Mono puts the window of each control in a frame window of its own.
        static bool Below(Control a, Control b)
        {
            IntPtr root, frameA, frameB, children;
            int count;
            XQueryTree(Display, a.Handle, out root, out frameA, out children, out count);
            XQueryTree(Display, b.Handle, out root, out frameB, out children, out count);
            XQueryTree(Display, a.Parent.Handle, out root, out root, out children, out count);
            List<IntPtr> order = new List<IntPtr>();
            for (int i = 0; i < count; i++)
                order.Add(Marshal.ReadIntPtr(children, i * IntPtr.Size));
            return order.IndexOf(frameA) < order.IndexOf(frameB);
        }

        static T On<T>(Func<T> f)
        {
            return (T)main.Invoke(f);
        }

        static void Do(Action a)
        {
            main.Invoke(a);
        }

        static ToolStripItem Item(string strip, string text)
        {
            return ((ToolStrip)main.Controls.Find(strip, true)[0]).Items.Cast<ToolStripItem>().First(i => i.Text == text || i.Name == text || (i.Text ?? "").StartsWith(text + "\n"));
        }

        // A click on an item of the strip: the strip raises ItemClicked with it.
        static void ClickStrip(string strip, string name)
        {
            Do(() =>
            {
                ToolStripItem item = Item(strip, name);
                Call(item.Owner, "OnItemClicked", new ToolStripItemClickedEventArgs(item));
            });
        }

        static ToolStripItem DropDownItem(string button, string text)
        {
            return ((ToolStripSplitButton)Item("tsTop", button)).DropDownItems.Cast<ToolStripItem>().First(i => i.Text == text);
        }

        static Control PbTest
        {
            get { return main.Controls.Find("pbTest", true)[0]; }
        }

        static void Key(Keys keys)
        {
            Do(() => Call(main, "OnKeyUp", new KeyEventArgs(keys)));
        }

        static void Mouse(string what, MouseButtons button, int x, int y)
        {
            Do(() => Call(PbTest, what, new MouseEventArgs(button, 1, x, y, 0)));
        }

        // Forms opened by what runs later than this call: waits for one, reports its type, closes all.
        static void CloseNewForms(string step, Form[] before, Action open)
        {
            main.BeginInvoke(open);
            Form f = OpenForm(x => x.Visible && !before.Contains(x));
            Thread.Sleep(300);
            Report(step + " " + f.GetType().Name);
            foreach (Form x in Application.OpenForms.Cast<Form>().Where(x => x.Visible && !before.Contains(x)).Reverse().ToArray())
                x.Invoke(new MethodInvoker(x.Close));
            Thread.Sleep(300);
        }

        // Runs what asks the running-sequence question and answers Yes.
        static void AnswerYes(Action ask)
        {
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            main.BeginInvoke(ask);
            Form box = OpenForm(f => f.Visible && f.Text == "Sequence" && !before.Contains(f));
            box.Invoke(new MethodInvoker(() => box.DialogResult = DialogResult.Yes));
            Thread.Sleep(500);
        }

        static int SeqPos()
        {
            return On(() => (bool)Get(main, "SequenceRunning") ? (int)Get(main, "curSeqTestPos") : -1);
        }

        // Waits until the running sequence shows the item at pos and has taken it in.
        static void ReportSeqPos(string step, int pos)
        {
            for (int i = 0; i < 60 && SeqPos() != pos; i++)
                Thread.Sleep(100);
            Thread.Sleep(400);
            Report(step + " " + SeqPos() + " " + GlobalCollection.curTest.Name);
        }

        // A report of the remote's receiver; the window takes a code only 250 ms after it has
        // handled the last one.
        static void Remote(string report)
        {
            Do(() => { });
            Thread.Sleep(400);
            File.AppendAllText(remote, report + Environment.NewLine);
            Thread.Sleep(600);
        }

        [OwnProcessFact]
        public void ProgramRunsTheMainWindowJobsBehindTheLicenceMessage()
        {
            RunProgram(StartDriver);
        }

        [OwnProcessFact]
        public void ProgramRunsItsDailyFunctionsAt23()
        {
            RunProgram(StartThreadsDriver);
        }

        static void StartThreadsDriver()
        {
            daily = true;
            StartDriver();
            // The daily functions last ran two days ago.
            SpectrumSettings.Settings["-1", "LastDailyRun"].Data = DateTime.Now.AddDays(-2).ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat);
            SpectrumSettings.Settings["-1", "LastDailyRun"].Save();
        }

        static void DriveThreads()
        {
            Form splash = OpenForm(f => f is frmSplash && f.Controls.Find("btnStart", true)[0].Enabled);
            splash.BeginInvoke(new MethodInvoker(delegate() { ((Button)splash.Controls.Find("btnStart", true)[0]).PerformClick(); }));
            main = (frmSpectrum)OpenForm(f => f is frmSpectrum && f.Visible);
            // On the window's thread, so after its Load has started the sleep detection thread.
            Do(() =>
            {
                int hours = 23 - DateTime.UtcNow.Hour;
                Environment.SetEnvironmentVariable("TZ", Zone(hours > 14 ? hours - 24 : hours));
                TimeZoneInfo.ClearCachedData();
            });
            Do(() => Item("tsTop", "Info").PerformClick());
            string updates = Path.Combine(Application.StartupPath, "Updates");
            bool hadUpdates = Directory.Exists(updates);
            // The loader reports the version once, 5 s after the start; the daily functions report it again.
            for (int i = 0; i < 200 && !standIns.Auth.Refused.Contains("UpdateVersionNumber"); i++)
                Thread.Sleep(100);
            int refused = standIns.Auth.Refused.Count(m => m == "UpdateVersionNumber");
            Report("CLICKS TO UPLOAD " + (((System.Collections.Generic.List<string>)Get(typeof(UsageTracking), "Clicks")).Count > 0));
            Report("LOCAL HOUR " + DateTime.Now.Hour);
            object lastRun = SpectrumSettings.Settings["-1", "LastDailyRun"].Data;
            for (DateTime end = DateTime.Now.AddSeconds(100); DateTime.Now < end; Thread.Sleep(20))
            {
                if (standIns.Auth.Refused.Count(m => m == "UpdateVersionNumber") > refused && !Reported("VERSION REPORT REFUSED"))
                    Report("VERSION REPORT REFUSED");
                if (SpectrumSettings.Settings["-1", "LastSleepDetected"].Data != null && !Reported("SLEEP DETECTED"))
                    Report("SLEEP DETECTED");
                if (SpectrumSettings.Settings["-1", "LastDailyRun"].Data != lastRun && !Reported("DAILY RUN"))
                {
                    // With no account email (the licence stand-in refuses the lookup) the usage
                    // stand-in refuses the upload, and the clicks are kept for the next one.
                    Report("DAILY RUN " + Directory.Exists(updates) + " " + standIns.Suri.Uploads.Count + " " + (((System.Collections.Generic.List<string>)Get(typeof(UsageTracking), "Clicks")).Count > 0));
                    if (!hadUpdates)
                        Directory.Delete(updates);
                }
            }
            Report("STILL RUNNING");
        }

        static bool Reported(string line)
        {
            return File.ReadAllLines(Environment.GetEnvironmentVariable("SPECTRUM_START_REPORT")).Any(l => l.StartsWith(line));
        }

        static void StartDriver()
        {
            CopyOfSpectrumDat();
            // The user's settings, as the Options dialog stores them: toolbars shown at the edges
            // only, the pointer hidden after 1 s, the start sequence, the remote's user buttons.
            string[,] settings = { { "ShowToolbars", "0" }, { "MouseIdleTime", "1" }, { "SequenceOnStart", "Short" }, { "MirrorPatientScreen", "Yes" },
                { "RemoteUserButton1", UserButtons[0] }, { "RemoteUserButton2", UserButtons[1] }, { "RemoteUserButton3", UserButtons[2] }, { "RemoteUserButton4", UserButtons[3] } };
            for (int i = 0; i < settings.GetLength(0); i++)
            {
                SpectrumSettings.Settings["1", settings[i, 0]].Data = settings[i, 1];
                SpectrumSettings.Settings["1", settings[i, 0]].Save();
            }
            GlobalCollection.UserID = 1;
            GlobalCollection.Sequence seq = new GlobalCollection.Sequence(0, "Short", ShortSequence);
            seq.isNewSequence = true;
            seq.Save();
            remote = Environment.GetEnvironmentVariable("USBHIDDRIVER_SOURCE");
            // The cursor files beside the program: under the runner its start folder is the runner's.
            cursors = Path.Combine(Application.StartupPath, "Cursors");
            if (daily || Directory.Exists(cursors))
                cursors = null;
            else
            {
                Directory.CreateDirectory(cursors);
                foreach (string f in Directory.GetFiles(Path.Combine(Build, "Cursors")))
                    File.Copy(f, Path.Combine(cursors, Path.GetFileName(f)));
            }
            try
            {
                standIns = new StandIns.StandInServers(Path.Combine(Build, "StandIns"));
                standIns.Start();
            }
            catch (System.Net.Sockets.SocketException)
            {
            }
            new Thread(() => { if (daily) DriveThreads(); else Drive(); }) { IsBackground = true }.Start();
        }

        static void Drive()
        {
            Form splash = OpenForm(f => f is frmSplash && f.Controls.Find("btnStart", true)[0].Enabled);
            splash.BeginInvoke(new MethodInvoker(delegate() { ((Button)splash.Controls.Find("btnStart", true)[0]).PerformClick(); }));
            main = (frmSpectrum)OpenForm(f => f is frmSpectrum && f.Visible);
            try
            {
                Sequences();
                Form box = OpenForm(f => f.Text == "Warning" && f.Visible);
                Report("BOX " + Get(main, "MessageBoxText").ToString().Replace("\n", " "));
                RightStrip();
                TopButtons(box);
                Keyboard(box);
                MouseAndThreads();
                RemoteControl();
                PatientWindow();
            }
            catch (Exception e)
            {
                Report("ERROR " + e);
            }
            if (cursors != null)
                Directory.Delete(cursors, true);
            Report("EXIT");
            Do(() => DropDownItem("Exit", "Exit Spectrum").PerformClick());
            Thread.Sleep(30000);
            Report("STILL RUNNING");
        }

        static void Sequences()
        {
            // The user's start sequence runs from the start: its first item for its 3 s, then the second.
            ReportSeqPos("SEQ START", 0);
            ReportSeqPos("SEQ AFTER DURATION", 1);
            Thread.Sleep(1500);
            ReportSeqPos("SEQ WAITS", 1);
            Mouse("OnMouseDown", MouseButtons.Right, 400, 400);
            Mouse("OnMouseUp", MouseButtons.Right, 400, 400);
            ReportSeqPos("SEQ RIGHT BUTTON", 2);
            Do(() => Call(PbTest, "OnDoubleClick", EventArgs.Empty));
            ReportSeqPos("SEQ DOUBLE CLICK", 1);
            Key(Keys.Space);
            ReportSeqPos("SEQ SPACE", 2);
            // Past the last item the sequence starts again at its first.
            Key(Keys.Space);
            ReportSeqPos("SEQ SPACE AT END", 0);
            ReportSeqPos("SEQ AFTER DURATION", 1);
            Key(Keys.Back);
            ReportSeqPos("SEQ BACKSPACE", 0);
            // Back from the first item stays on it.
            Key(Keys.Back);
            ReportSeqPos("SEQ BACKSPACE AT START", 0);
            ReportSeqPos("SEQ AFTER DURATION", 1);
            // Another sequence chosen from the drop-down: the running one is stopped when the user says so.
            AnswerYes(() => DropDownItem("Sequence", "Quick Check").PerformClick());
            Report("SEQ ASKED " + Get(main, "MessageBoxText").ToString().Replace("\n", " "));
            ReportSeqPos("SEQ QUICK CHECK", 0);
            Report("SEQ NAME " + GlobalCollection.CurrentSequence.SequenceName);
            AnswerYes(() => DropDownItem("Sequence", "Stop Sequence").PerformClick());
            Report("SEQ STOPPED " + SeqPos());
        }

        static void RightStrip()
        {
            Do(() => Item("tsTop", "VA").PerformClick());
            Mouse("OnMouseMove", MouseButtons.None, main.Width - 3, 300);
            foreach (string name in new[] { "tsCurRedRt", "tsCurRedLt", "tsCurRedUp", "tsCurRedCir", "tsCurWin" })
                Do(() =>
                {
                    ClickStrip("tsCurWhiteArrow", name);
                    Report("CURSOR " + name + " " + (main.Cursor == Cursors.Default ? "default" : main.Cursor.Size.ToString()) + " indicator=" + GlobalCollection.ShowArrowIndicator);
                });
            Do(() =>
            {
                int before = GlobalCollection.PatientViewDistance;
                ClickStrip("tsCurWhiteArrow", "tsBtnWheelChair");
                Report("WHEELCHAIR " + before + " " + GlobalCollection.PatientViewDistance);
                ClickStrip("tsCurWhiteArrow", "tsBtnWheelChair");
                Report("VOICE TOOLTIPS " + string.Join("|", new[] { "tsVoice1", "tsVoice2", "tsVoice3", "tsVoice4" }.Select(n => Item("tsCurWhiteArrow", n).ToolTipText)));
                ClickStrip("tsCurWhiteArrow", "tsVoice1");
                System.Media.SoundPlayer player = (System.Media.SoundPlayer)Get(typeof(GlobalCollection), "Player");
                Report("VOICE PLAYS " + (player != null ? player.Stream.Length : 0));
                ClickStrip("tsCurWhiteArrow", "tsBtnStop");
            });
        }

        static void TopButtons(Form box)
        {
            Do(() => Item("tsTop", "Timer").PerformClick());
            Thread.Sleep(2200);
            Report("TIMER " + On(() => Item("tsTop", "Timer").Text.Replace("\n", " ")));
            Do(() => Item("tsTop", "Timer").PerformClick());
            string stopped = On(() => Item("tsTop", "Timer").Text);
            Thread.Sleep(1200);
            Report("TIMER STOPPED " + (On(() => Item("tsTop", "Timer").Text) == stopped));
            Do(() => Item("tsTop", "Timer").PerformClick());
            Report("TIMER RESET " + On(() => Item("tsTop", "Timer").Text));
            // The top bar shown as the pointer reaches the top edge.
            Mouse("OnMouseMove", MouseButtons.None, 300, 2);
            foreach (string name in new[] { "Sequence", "Displays", "Options", "Exit" })
                Do(() =>
                {
                    ToolStripSplitButton b = (ToolStripSplitButton)Item("tsTop", name);
                    b.PerformClick();
                    Report("DROPDOWN " + name + " " + b.DropDown.Visible + " " + string.Join(",", b.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text)));
                    b.HideDropDown();
                });
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            CloseNewForms("OPTIONS", before, () => DropDownItem("Options", "Options").PerformClick());
            // Print: a test whose ExtraAction shows the Print button, printed through the preview.
            Do(() => Item("tsTop", "Info").PerformClick());
            Do(() => Item("tsBottom", "Eye Anatomy").PerformClick());
            CloseNewForms("PRINT", before, () => Item("tsBottom", "Print").PerformClick());
            // The outside programs are not installed: Live Help and Help do nothing, OcuTouch shows its picture.
            Do(() =>
            {
                Item("tsTop", "Live Help").PerformClick();
                Item("tsTop", "Help").PerformClick();
                Item("tsTop", "OcuTouch").PerformClick();
                PictureBox pb = (PictureBox)PbTest;
                Report("OCUTOUCH " + pb.BackColor.Name + " " + (pb.Image != null));
                pb.Image = null;
            });
            Report("OPEN FORMS " + Application.OpenForms.Cast<Form>().Count(f => f.Visible && !before.Contains(f)));
        }

        static void Keyboard(Form box)
        {
            Do(() => Item("tsTop", "VA").PerformClick());
            Form[] before = Application.OpenForms.Cast<Form>().ToArray();
            PictureBox pb = (PictureBox)PbTest;
            Key(Keys.B);
            Report("KEY B " + On(() => pb.BorderStyle) + ", under the top strip " + On(() => Below(pb, main.Controls.Find("tsTop", true)[0])));
            Key(Keys.B);
            string modes = "";
            for (int i = 0; i < 3; i++)
            {
                Key(Keys.S);
                modes += GlobalCollection.SizeMode + " ";
            }
            Report("KEY S " + modes.Trim());
            Key(Keys.F);
            Report("KEY F " + On(() => main.FormBorderStyle));
            Key(Keys.F);
            Key(Keys.T);
            Report("KEY T " + On(() => main.TopMost));
            Key(Keys.T);
            Key(Keys.D);
            Report("KEY D " + Get(main, "ShowScreenNames"));
            Key(Keys.D);
            // Read at once: a pointer event on the window sets it again from the toolbars shown.
            Do(() =>
            {
                bool was = (bool)Get(main, "DisableMouseHide");
                Call(main, "OnKeyUp", new KeyEventArgs(Keys.H));
                Report("KEY H " + (was != (bool)Get(main, "DisableMouseHide")));
            });
            Key(Keys.H);
            Key(Keys.Alt | Keys.S);
            Report("KEY ALT+S " + GlobalCollection.DebugSettings.ScreenShotsAllowed);
            Key(Keys.Alt | Keys.S);
            double height = main.VALineHeightRatio;
            Key(Keys.Oemplus);
            Report("KEY + " + Math.Round(main.VALineHeightRatio - height, 2));
            Key(Keys.OemMinus);
            Report("KEY - " + Math.Round(main.VALineHeightRatio - height, 2));
            Key(Keys.F12);
            Report("KEY F12 " + VA("ContrastMode"));
            Key(Keys.F12);
            Key(Keys.D6);
            Report("KEY 6 " + VA("DisplayMode"));
            Key(Keys.D7);
            Report("KEY 7 " + VA("DisplayMode"));
            Key(Keys.D3);
            Report("KEY 3 " + VA("DisplayMode"));
            Key(Keys.D3);
            Bitmap chart = On(() => new Bitmap(GlobalCollection.CurrentImage));
            // R shuffles the letters of each row: a row of five letters keeps its order once in 120
            // shuffles, and few rows of the largest size fit the screen, so up to three are tried.
            bool shuffled = false;
            for (int i = 0; i < 3 && !shuffled; i++)
            {
                Key(Keys.R);
                shuffled = !SameImage(chart, On(() => new Bitmap(GlobalCollection.CurrentImage)));
            }
            Report("KEY R " + shuffled);
            chart = On(() => new Bitmap(GlobalCollection.CurrentImage));
            Key(Keys.Down);
            Report("KEY DOWN " + !SameImage(chart, On(() => new Bitmap(GlobalCollection.CurrentImage))));
            Key(Keys.Up);
            Key(Keys.Right);
            Key(Keys.Left);
            Key(Keys.U);
            Key(Keys.F1);
            Key(Keys.F9);
            Key(Keys.I);
            string primary = GlobalCollection.PrimaryDisplayName;
            Key(Keys.F7);
            Report("KEY F7 " + (GlobalCollection.PrimaryDisplayName == primary) + " " + Screen.AllScreens.Length);
            CloseNewForms("KEY CTRL+I", before, () => Call(main, "OnKeyUp", new KeyEventArgs(Keys.Control | Keys.I)));
            CloseNewForms("KEY ALT+F10", before, () => Call(main, "OnKeyUp", new KeyEventArgs(Keys.Alt | Keys.F10)));
            // 5 starts the sequence; pressed again within 2 s it moves on to the next sequence.
            Key(Keys.D5);
            ReportSeqPos("KEY 5", 0);
            Report("KEY 5 SEQUENCE " + GlobalCollection.CurrentSequence.SequenceName);
            Key(Keys.D5);
            ReportSeqPos("KEY 5 AGAIN", 0);
            Report("KEY 5 AGAIN SEQUENCE " + GlobalCollection.CurrentSequence.SequenceName);
            Thread.Sleep(2100);
            AnswerYes(() => Call(main, "OnKeyUp", new KeyEventArgs(Keys.D5)));
            Report("KEY 5 LATER " + SeqPos());
        }

        static bool SameImage(Bitmap a, Bitmap b)
        {
            for (int x = 0; x < a.Width; x += 7)
                for (int y = 0; y < a.Height; y += 7)
                    if (a.GetPixel(x, y) != b.GetPixel(x, y))
                        return false;
            return true;
        }

        static void MouseAndThreads()
        {
            Control top = main.Controls.Find("tsTop", true)[0], bottom = main.Controls.Find("tsBottom", true)[0];
            Control right = main.Controls.Find("tsCurWhiteArrow", true)[0], side = main.Controls.Find("tsSide", true)[0];
            Func<string> shown = () => On(() => (top.Visible ? "top " : "") + (bottom.Visible ? "bottom " : "") + (right.Visible ? "right " : "") + (side.Visible ? "side" : "")).Trim();
            int w = On(() => PbTest.Width), h = On(() => PbTest.Height);
            Mouse("OnMouseMove", MouseButtons.None, w / 2, 2);
            Report("MOUSE TOP " + shown());
            // The licence message answered Yes (it comes back 10 s later): the window takes input, and
            // over a top button the label under the bar shows the button's description.
            Form box = OpenForm(f => f.Text == "Warning" && f.Visible);
            box.Invoke(new MethodInvoker(() => box.DialogResult = DialogResult.Yes));
            for (int i = 0; i < 50 && !On(() => main.Enabled); i++)
                Thread.Sleep(100);
            Rectangle videos = On(() => Item("tsTop", "Videos").Bounds);
            Do(() => Call(top, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, videos.X + 5, videos.Y + 5, 0)));
            Report("HOVER " + On(() => main.Controls.Find("lblTopTooltip", true)[0].Text));
            Mouse("OnMouseMove", MouseButtons.None, w / 2, h - 2);
            Report("MOUSE BOTTOM " + shown());
            Mouse("OnMouseMove", MouseButtons.None, main.Width - 3, h / 2);
            Report("MOUSE RIGHT " + shown());
            int sideY = On(() => side.Top + side.Height / 2);
            Mouse("OnMouseMove", MouseButtons.None, 10, sideY);
            Report("MOUSE LEFT " + shown());
            Cursor.Position = On(() => PbTest.PointToScreen(new Point(w / 2, h / 2)));
            Mouse("OnMouseMove", MouseButtons.None, w / 2, h / 2);
            Report("MOUSE MIDDLE " + shown());
            // The idle monitor hides the pointer after the user's idle time (1 s); a move of more than 100 px shows it.
            Report("POINTER HIDDEN " + GlobalCollection.MouseHidden);
            Thread.Sleep(1800);
            Report("POINTER IDLE HIDDEN " + GlobalCollection.MouseHidden + ", pixels shown " + PointerPixels());
            Mouse("OnMouseMove", MouseButtons.None, w / 2 + 150, h / 2);
            Report("POINTER MOVED HIDDEN " + GlobalCollection.MouseHidden);
            // The interaction delay counts down in 10 ms steps.
            Do(() => Set(main, "ExtraActionDelay", 50));
            Thread.Sleep(300);
            Report("INTERACTION DELAY " + Get(main, "ExtraActionDelay"));
        }

        static void RemoteControl()
        {
            Point at = new Point(300, 300);
            Cursor.Position = at;
            Remote("80 40 42 00 00 00 00 00");
            Report("REMOTE RIGHT " + (Cursor.Position.X - at.X) + "," + (Cursor.Position.Y - at.Y));
            Remote("80 40 22 00 00 00 00 00");
            Report("REMOTE DOWN " + (Cursor.Position.X - at.X) + "," + (Cursor.Position.Y - at.Y));
            Do(() => Item("tsTop", "Info").PerformClick());
            Remote("80 40 A4 00 00 00 00 00");
            Report("REMOTE VA " + Get(main, "VAMode") + " " + GlobalCollection.curTest.Name);
            string[] tests = { "Eye Anatomy", "Row", "Column", "Single" };
            for (int i = 0; i < 4; i++)
            {
                Remote("80 40 " + new[] { "48", "88", "28", "08" }[i] + " 00 00 00 00 00");
                for (int t = 0; t < 30 && GlobalCollection.curTest.Name != tests[i]; t++)
                    Thread.Sleep(100);
                Report("REMOTE USER BUTTON " + (i + 1) + " " + GlobalCollection.curTest.Name);
            }
        }

        static void PatientWindow()
        {
            Do(() => Item("tsTop", "VA").PerformClick());
            Do(() => DropDownItem("Displays", "Clone Display").PerformClick());
            Form clone = (Form)Get(main, "DualDisplayView");
            Report("CLONE " + On(() => clone.Visible) + " " + SpectrumSettings.Settings["-1", "ClonedVisible"].Data);
            // The profile mirrors the patient's image; the same image unmirrored is the other way round.
            Func<Bitmap> paint = () => On(() =>
            {
                Control pb = clone.Controls.Find("pbClone", true)[0];
                Bitmap b = new Bitmap(pb.Width, pb.Height);
                using (Graphics g = Graphics.FromImage(b))
                    Call(pb, "OnPaint", new PaintEventArgs(g, new Rectangle(Point.Empty, pb.Size)));
                return b;
            });
            Bitmap mirrored = paint();
            GlobalCollection.SetMirrorPatientScreen(false);
            Bitmap plain = paint();
            GlobalCollection.SetMirrorPatientScreen(true);
            int same = 0, flipped = 0, n = 0;
            for (int x = 0; x < plain.Width; x += 5)
                for (int y = 0; y < plain.Height; y += 5, n++)
                {
                    same += plain.GetPixel(x, y) == mirrored.GetPixel(x, y) ? 1 : 0;
                    flipped += plain.GetPixel(plain.Width - 1 - x, y) == mirrored.GetPixel(x, y) ? 1 : 0;
                }
            Report("CLONE MIRRORED " + (flipped > n * 0.97) + " " + (same < n * 0.97));
            Do(() => DropDownItem("Exit", "Minimize").PerformClick());
            // With no window manager the states are not kept; the main window notes that the clone follows it.
            Report("MINIMIZED " + Get(main, "RestoredClone"));
            Do(() =>
            {
                Message restore = Message.Create(main.Handle, 0x112, new IntPtr(0xF120), IntPtr.Zero);
                Call(main, "WndProc", restore);
            });
            Report("RESTORED " + Get(main, "RestoredClone"));
            clone.Invoke(new Action(() => Call(clone, "OnKeyUp", new KeyEventArgs(Keys.F7))));
            Report("CLONE F7 " + ((frmCloned)clone).CurScreenBoundsIndex + " " + (On(() => clone.Bounds.Location) == Screen.AllScreens[0].Bounds.Location));
        }

        [Fact]
        public void TheStartSequenceStepsByDurationRightButtonDoubleClickSpaceAndBackspaceAndAnotherIsChosenFromTheDropDown()
        {
            string[] run = Run.Value;
            Assert.DoesNotContain(run, l => l.StartsWith("ERROR"));
            string[] seq = run.Where(l => l.StartsWith("SEQ")).ToArray();
            Assert.Equal(new[] { "SEQ START 0 Eye Anatomy", "SEQ AFTER DURATION 1 Row", "SEQ WAITS 1 Row", "SEQ RIGHT BUTTON 2 Column",
                "SEQ DOUBLE CLICK 1 Row", "SEQ SPACE 2 Column", "SEQ SPACE AT END 0 Eye Anatomy", "SEQ AFTER DURATION 1 Row",
                "SEQ BACKSPACE 0 Eye Anatomy", "SEQ BACKSPACE AT START 0 Eye Anatomy", "SEQ AFTER DURATION 1 Row",
                "SEQ ASKED A sequence is running.  Stop the current sequence?", "SEQ QUICK CHECK 0 Full", "SEQ NAME Quick Check", "SEQ STOPPED -1" }, seq);
        }

        [Fact]
        public void TheRightStripSetsTheCursorsFromTheirFilesTheWheelchairDistanceAndPlaysTheVoicePrompt()
        {
            string[] run = Run.Value;
            foreach (string name in new[] { "tsCurRedRt", "tsCurRedLt", "tsCurRedUp", "tsCurRedCir" })
                Assert.Contains("CURSOR " + name + " {Width=32, Height=32} indicator=True", run);
            Assert.Contains("CURSOR tsCurWin default indicator=False", run);
            Assert.Contains("WHEELCHAIR 6000 3000", run);
            Assert.Contains("VOICE TOOLTIPS Read the letters|||", run);
            Assert.Contains("VOICE PLAYS 52", run);
        }

        [Fact]
        public void TheTopButtonsRunTheTimerOpenTheirDropDownsAndDialogsPrintThroughThePreviewAndPassOverAbsentPrograms()
        {
            string[] run = Run.Value;
            Assert.Contains(run, l => l.StartsWith("TIMER Timer 00:00:0"));
            Assert.Contains("TIMER STOPPED True", run);
            Assert.Contains("TIMER RESET Timer", run);
            Assert.Contains(run, l => l.StartsWith("DROPDOWN Sequence True Quick Check,Short,,Stop Sequence"));
            Assert.Contains("DROPDOWN Displays True Clone Display,Swap Displays,Displays", run);
            Assert.Contains("DROPDOWN Exit True Exit Spectrum,Log Out,Minimize", run);
            Assert.Contains("OPTIONS dlgOptions", run);
            Assert.Contains("PRINT PrintPreviewDialog", run);
            Assert.Contains("OCUTOUCH Black True", run);
            Assert.Contains("OPEN FORMS 0", run);
        }

        [Fact]
        public void TheKeysToggleTheDisplayChangeTheChartAndRunSequences()
        {
            string[] run = Run.Value;
            Assert.Contains("KEY B FixedSingle, under the top strip True", run);
            Assert.Contains("KEY S Normal StretchImage Zoom", run);
            Assert.Contains("KEY F Sizable", run);
            Assert.Contains("KEY T True", run);
            Assert.Contains("KEY D True", run);
            Assert.Contains("KEY H True", run);
            Assert.Contains("KEY ALT+S True", run);
            Assert.Contains("KEY + 0.1", run);
            Assert.Contains("KEY - 0", run);
            Assert.Contains("KEY F12 True", run);
            Assert.Contains("KEY 6 Row", run);
            Assert.Contains("KEY 7 Column", run);
            Assert.Contains("KEY 3 Full", run);
            Assert.Contains("KEY R True", run);
            Assert.Contains("KEY DOWN True", run);
            Assert.Contains("KEY F7 True 1", run);
            Assert.Contains("KEY CTRL+I MessageBoxForm", run);
            Assert.Contains("KEY ALT+F10 DebugOptions", run);
            Assert.Contains("KEY 5 0 Full", run);
            Assert.Contains("KEY 5 SEQUENCE Quick Check", run);
            Assert.Contains("KEY 5 AGAIN 0 Eye Anatomy", run);
            Assert.Contains("KEY 5 AGAIN SEQUENCE Short", run);
            Assert.Contains("KEY 5 LATER -1", run);
        }

        [Fact]
        public void TheMouseShowsTheToolbarsAtTheEdgesAndTheIdleMonitorHidesThePointer()
        {
            string[] run = Run.Value;
            Assert.Contains("MOUSE TOP top bottom", run);
            Assert.Contains("HOVER Patient Videos", run);
            Assert.Contains("MOUSE RIGHT right", run);
            Assert.Contains("MOUSE LEFT side", run);
            Assert.Contains("MOUSE MIDDLE ", run);
            Assert.Contains("POINTER HIDDEN False", run);
            Assert.Contains("POINTER IDLE HIDDEN True, pixels shown 0", run);
            Assert.Contains("POINTER MOVED HIDDEN False", run);
            Assert.Contains("INTERACTION DELAY 0", run);
        }

        [Fact]
        public void RemoteCodesMoveThePointerAndRunTheVATestAndTheUserButtonsTests()
        {
            string[] run = Run.Value;
            Assert.Contains("REMOTE RIGHT 30,0", run);
            Assert.Contains("REMOTE DOWN 30,30", run);
            Assert.Contains("REMOTE VA True Full", run);
            Assert.Contains("REMOTE USER BUTTON 1 Eye Anatomy", run);
            Assert.Contains("REMOTE USER BUTTON 2 Row", run);
            Assert.Contains("REMOTE USER BUTTON 3 Column", run);
            Assert.Contains("REMOTE USER BUTTON 4 Single", run);
        }

        [Fact]
        public void ThePatientWindowShowsTheMirroredImageFollowsMinimiseAndRestoreAndF7CyclesTheScreens()
        {
            string[] run = Run.Value;
            Assert.Contains("CLONE True 1", run);
            Assert.Contains("CLONE MIRRORED True True", run);
            Assert.Contains("MINIMIZED True", run);
            Assert.Contains("RESTORED False", run);
            Assert.Contains("CLONE F7 0 True", run);
            Assert.Contains("EXIT", run);
            Assert.DoesNotContain("STILL RUNNING", run);
            Assert.Equal("PROCESS ENDED", run[run.Length - 1]);
        }

        [Fact]
        public void At23TheDailyFunctionsReportTheVersionUploadTheUsageCheckForUpdatesAndRestart()
        {
            string[] run = ThreadsRun.Value;
            Assert.Contains("CLICKS TO UPLOAD True", run);
            Assert.Contains("LOCAL HOUR 23", run);
            Assert.Contains("VERSION REPORT REFUSED", run);
            Assert.Contains("DAILY RUN True 0 True", run);
            Assert.DoesNotContain("STILL RUNNING", run);
            Assert.Equal("PROCESS ENDED", run[run.Length - 1]);
        }

        [Fact]
        public void AClockTwoHoursOnBetweenTwoWakesIsRecordedAsASleep()
        {
            Assert.Contains("SLEEP DETECTED", ThreadsRun.Value);
        }
    }
}
