/*
 * Rotates screensaver images for a patient display and a practitioner display. Init disposes any
 * loaded images, loads image files from the Wide and Square folders under ScreensaverDir into four
 * lists, and publishes the current pair through GlobalCollection. StartRotateThread starts a
 * background thread that waits DisplayTime, advances the shared CurPos and republishes the images
 * for the current display aspect, raising ImageUpdated each time. StopRotateThread and
 * HideScreenSaver clear the RunThreads and Active flags so the loop ends at its next check, and
 * HideScreenSaver also raises HideRequested.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Collections.Generic;

namespace Spectrum
{
    internal static class Screensaver
    {
        #region Evets
        public delegate void VoidDelegate();
        private static VoidDelegate HideRequestedDelegate;
        /// <summary>
        /// Custom accessors keep subscribers in the private delegate field, which HideScreenSaver
        /// invokes after a null check.
        /// </summary>
        public static event VoidDelegate HideRequested
        {
            add { HideRequestedDelegate += value; }
            remove { HideRequestedDelegate -= value; }
        }
        private static VoidDelegate ImageUpdatedDelegate;
        /// <summary>
        /// Subscribers are kept in the private delegate field, which UpdateLayout invokes after
        /// every refresh of the published images.
        /// </summary>
        public static event VoidDelegate ImageUpdated
        {
            add { ImageUpdatedDelegate += value; }
            remove { ImageUpdatedDelegate -= value; }
        }
        #endregion

        public static DateTime LastInputActivity;
        /// <summary>
        /// Root folder for the images, under the application's startup folder; LoadImages looks for
        /// Wide and Square subfolders here.
        /// </summary>
        public static string ScreensaverDir = Application.StartupPath + "\\Resources\\Screensaver";
        private static int MouseMoveCount = 0;
        /// <summary>
        /// Images are kept per display and per aspect. Every entry is its own Image instance, even
        /// when a shared folder feeds two lists, and ClearImages disposes each one.
        /// </summary>
        private static List<System.Drawing.Image> PatientDisplayImageListWide = new List<System.Drawing.Image>();
        private static List<System.Drawing.Image> PatientDisplayImageListSquare = new List<System.Drawing.Image>();
        private static List<System.Drawing.Image> PractitionerDisplayImageListWide = new List<System.Drawing.Image>();
        private static List<System.Drawing.Image> PractitionerDisplayImageListSquare = new List<System.Drawing.Image>();
        private static int CurPos
        {
            get { return _CurPos; }
            // Out-of-range values wrap around: with 3 images, setting 3 gives 0 and setting -1
            // gives 2. With an empty list any non-negative value gives 0.
            set
            {
                if (value < 0) _CurPos = CurListLength - 1;
                else if (value >= CurListLength) _CurPos = 0;
                else _CurPos = value;
            }
        }
        /// <summary>
        /// The length always comes from the patient list for the current aspect. The practitioner
        /// list is indexed with the same position, wrapped to its own count.
        /// </summary>
        private static int CurListLength
        {
            get
            {
                if (GlobalCollection.CurrentDisplayAspect == "Square")
                    return PatientDisplayImageListSquare.Count;
                else return PatientDisplayImageListWide.Count;
            }
        }
        private static int _CurPos = 0;
        #region Variable Declarations
        /// <summary>
        /// 10 * 1000 gives 10000 ms, which the rotate loop spends as 200 sleeps of 50 ms.
        /// </summary>
        public static int DisplayTime = 10 * 1000; //number of Milliseconds
        private static bool RunThreads = false;
        private static bool RotateThreadRunning = false;
        /// <summary>
        /// Set by the rotate thread when it starts; StartRotateThread, ShowScreenSaver and
        /// RotateImages return early while it is true.
        /// </summary>
        internal static bool Active = false;
        #endregion

        private static void ShowHideScreensaver(bool Visible)
        {
            ShowHideScreensaverInvoked(Visible);
        }

        internal static void ShowScreenSaver()
        {
            if (Active) return;
            ShowHideScreensaver(true);
        }

        /// <summary>
        /// ScreensaverActive is set before the thread starts. An exception while starting the
        /// thread is logged and not rethrown.
        /// </summary>
        private static void ShowHideScreensaverInvoked(bool Visible)
        {
            GlobalCollection.ScreensaverActive = Visible;
            if (Visible)
            {
                try
                {
                    StartRotateThread();
                }
                catch (Exception e)
                {
                    Libraries.Logging.Log.Addline("-- Show screensaver error: " + e.ToString());
                }
            }
            else
            {
                StopRotateThread();
            }
        }

        /// <summary>
        /// ClearImages must run first so old images are disposed and unpublished before the lists
        /// refill; UpdateLayout then publishes images from the new lists.
        /// </summary>
        public static void Init()
        {
            ClearImages();
            LoadImages();
            UpdateLayout(false);
        }

        /// <summary>
        /// TargetList selects the lists: a "Both" value adds each file to the patient and the
        /// practitioner list of that aspect, calling Image.FromFile once per list so each list owns
        /// its copy. Every file in the folder is tried; a file that fails to load is skipped.
        /// </summary>
        private static void AddImageFiles(string dirPath, string TargetList)
        {
            DirectoryInfo di = new DirectoryInfo(dirPath);
            FileInfo[] images = di.GetFiles();
            if (images.Length > 0)
            {
                foreach (FileInfo image in images)
                {
                    try
                    {
                        if (TargetList == "PatientDisplayWide" || TargetList == "BothWide") PatientDisplayImageListWide.Add(System.Drawing.Image.FromFile(image.FullName));
                        if (TargetList == "PatientDisplaySquare" || TargetList == "BothSquare") PatientDisplayImageListSquare.Add(System.Drawing.Image.FromFile(image.FullName));
                        if (TargetList == "PractitionerDisplayWide" || TargetList == "BothWide") PractitionerDisplayImageListWide.Add(System.Drawing.Image.FromFile(image.FullName));
                        if (TargetList == "PractitionerDisplaySquare" || TargetList == "BothSquare") PractitionerDisplayImageListSquare.Add(System.Drawing.Image.FromFile(image.FullName));
                    }
                    catch { }
                }
            }
        }

        private static void ClearImages()
        {
            // The published references are cleared before disposal so GlobalCollection never
            // points at a disposed image.
            GlobalCollection.ScreensaverPatientImage = null;
            GlobalCollection.ScreensaverPractitionerImage = null;
            foreach (System.Drawing.Image img in PatientDisplayImageListWide) img.Dispose();
            foreach (System.Drawing.Image img in PatientDisplayImageListSquare) img.Dispose();
            foreach (System.Drawing.Image img in PractitionerDisplayImageListWide) img.Dispose();
            foreach (System.Drawing.Image img in PractitionerDisplayImageListSquare) img.Dispose();
            PatientDisplayImageListWide.Clear();
            PatientDisplayImageListSquare.Clear();
            PractitionerDisplayImageListWide.Clear();
            PractitionerDisplayImageListSquare.Clear();
        }

        /// <summary>
        /// Per aspect, separate PatientDisplay and PractitionerDisplay folders are used only when
        /// both exist; otherwise every file in the aspect folder goes to both displays.
        /// </summary>
        private static void LoadImages()
        {
            if (Directory.Exists(ScreensaverDir))
            {
                if (Directory.Exists(ScreensaverDir + "\\Wide\\"))
                {
                    if (Directory.Exists(ScreensaverDir + "\\Wide\\PatientDisplay")
                       && Directory.Exists(ScreensaverDir + "\\Wide\\PractitionerDisplay"))
                    {
                        AddImageFiles(ScreensaverDir + "\\Wide\\PatientDisplay", "PatientDisplayWide");
                        AddImageFiles(ScreensaverDir + "\\Wide\\PractitionerDisplay", "PractitionerDisplayWide");
                    }
                    else
                        AddImageFiles(ScreensaverDir + "\\Wide\\", "BothWide");
                }
                else LoadDefaultWideImages();

                if (Directory.Exists(ScreensaverDir + "\\Square\\"))
                {
                    if (Directory.Exists(ScreensaverDir + "\\Square\\PatientDisplay")
                       && Directory.Exists(ScreensaverDir + "\\Square\\PractitionerDisplay"))
                    {
                        AddImageFiles(ScreensaverDir + "\\Square\\PatientDisplay", "PatientDisplaySquare");
                        AddImageFiles(ScreensaverDir + "\\Square\\PractitionerDisplay", "PractitionerDisplaySquare");
                    }
                    else
                        AddImageFiles(ScreensaverDir + "\\Square\\", "BothSquare");
                }
                else LoadDefaultSquareImages();
            }
            else
            {
                LoadDefaultImages();
            }
        }

        private static void LoadDefaultImages()
        {
            LoadDefaultWideImages();
            LoadDefaultSquareImages();
        }

        private static void LoadDefaultWideImages()
        {
        }

        private static void LoadDefaultSquareImages()
        {
        }

        /// <summary>
        /// Each list is indexed with CurPos wrapped to its own count, e.g. CurPos 4 with 3
        /// practitioner images gives index 1. An empty list leaves the published image as it was,
        /// which is null after ClearImages.
        /// </summary>
        private static void UpdateLayout(bool ForceUpdate)
        {
            switch (GlobalCollection.CurrentDisplayAspect)
            {
                case "Wide":
                    if (PatientDisplayImageListWide.Count > 0)
                        GlobalCollection.ScreensaverPatientImage = PatientDisplayImageListWide[CurPos % PatientDisplayImageListWide.Count];
                    if (PractitionerDisplayImageListWide.Count > 0)
                        GlobalCollection.ScreensaverPractitionerImage = PractitionerDisplayImageListWide[CurPos % PractitionerDisplayImageListWide.Count];
                    break;
                case "Square":
                    // Each list is checked and indexed with the position wrapped to its own count.
                    if (PatientDisplayImageListSquare.Count > 0)
                        GlobalCollection.ScreensaverPatientImage = PatientDisplayImageListSquare[CurPos % PatientDisplayImageListSquare.Count];
                    if (PractitionerDisplayImageListSquare.Count > 0)
                        GlobalCollection.ScreensaverPractitionerImage = PractitionerDisplayImageListSquare[CurPos % PractitionerDisplayImageListSquare.Count];
                    break;
                default: break;
            }
            if (ImageUpdatedDelegate != null) ImageUpdatedDelegate();
        }

        private static string GetAspectType()
        {
            string AspectType = "Wide";
            // Width over height decides the aspect: 1024x768 gives about 1.33, so "Square";
            // 1920x1080 gives about 1.78, so "Wide".
            if ((double)GlobalCollection.CurrentImage.Width / (double)GlobalCollection.CurrentImage.Height < 1.4) // determined by observation
            {
                return "Square";
            }
            else
                return AspectType;
        }

        public static void StartRotateThread()
        {
            if (Active) return;
            HideCursor();
            // RotateImages runs on this new thread, so UpdateLayout and the ImageUpdated handlers
            // run off the thread that called this method.
            Thread SSThread = new Thread(RotateImages);
            SSThread.Start();
        }

        private static void HideCursor()
        {
            try
            {
            }
            catch { }
        }

        private static void ShowCursor()
        {
            try
            {
            }
            catch { }
        }
        private static bool InitNeeded = true;
        /// <summary>
        /// Active is set before Init so a second call entering while Init loads images returns at
        /// once.
        /// </summary>
        private static void RotateImages()
        {
            if (Active) return;
            Active = true;
            if (InitNeeded) Init();
            RunThreads = true;
            try
            {
                int TimeLeft = DisplayTime;
                UpdateLayout(true);
                while (RunThreads && Active)
                {
                    TimeLeft = DisplayTime;
                    // The wait does not check RunThreads, so after a stop request the loop still
                    // finishes the current wait, advances CurPos and raises ImageUpdated once more
                    // before it exits.
                    while (TimeLeft > 0)
                    {
                        Thread.Sleep(50);
                        TimeLeft -= 50;
                    }

                    CurPos++;
                    UpdateLayout(true);
                }
            }
            catch { }
            // Reached when the loop ends or an exception is swallowed, so Active is cleared and a
            // later StartRotateThread can run again.
            Active = false;
        }

        /// <summary>
        /// Only flags are cleared; the method does not wait for the rotate thread to exit.
        /// </summary>
        public static void StopRotateThread()
        {
            ShowCursor();
            RunThreads = false;
            Active = false;
            GlobalCollection.ScreensaverActive = false;
        }

        /// <summary>
        /// Returns to Application
        /// </summary>
        internal static void HideScreenSaver()
        {
            // The rotation is stopped before HideRequested handlers run, and
            // GlobalCollection.ImageUpdated is called last.
            StopRotateThread();
            if (HideRequestedDelegate != null) HideRequestedDelegate();
            GlobalCollection.ImageUpdated();
        }
    }
}
