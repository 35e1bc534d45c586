/*
 * Runs a single shared DataLoader's load on a background thread and forwards that loader's status,
 * progress and account-screen notifications to this class's own static events. StartLoadThread
 * hooks up the status and progress relays and starts a thread running LoadSpectrum. LoadSpectrum
 * hooks up the account-screen relay, calls Load and polls until the loader stops reporting
 * Loading. It then sets LoadingDone and raises LoadingCompleted on that background thread. The
 * DataLoader is created in the static constructor, so SetParentForm and ShowSpectrum act on the
 * same instance the load used.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Spectrum
{
    public static class Loader
    {
        private delegate void BoolDelegate(bool Val);

        public delegate void NumDelegate(int Num);

        public delegate void TextDelegate(string Text);

        public delegate void VoidDelegate();

        /// <summary>
        /// Backing fields for the public events below; each relay method reads one and skips the
        /// call when it is null, meaning nobody has subscribed.
        /// </summary>
        private static Loader.TextDelegate statusMessageUpdated;

        private static Loader.NumDelegate progressUpdated;

        private static Loader.VoidDelegate loadingCompleted;

        private static Loader.VoidDelegate showAccountScreenRequested;

        /// <summary>
        /// Set to false when a load run begins and to true once polling sees loading finished; it
        /// is written on the load thread.
        /// </summary>
        public static bool LoadingDone;

        private static DataLoader myLoader;

        public static event Loader.TextDelegate StatusMessageUpdated
        {
            // Synchronized on a static accessor locks on the Loader type, so concurrent subscribe
            // and unsubscribe calls cannot overwrite each other's result from Delegate.Combine or
            // Delegate.Remove.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Loader.statusMessageUpdated = (Loader.TextDelegate)Delegate.Combine(Loader.statusMessageUpdated, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Loader.statusMessageUpdated = (Loader.TextDelegate)Delegate.Remove(Loader.statusMessageUpdated, value);
            }
        }

        public static event Loader.NumDelegate ProgressUpdated
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Loader.progressUpdated = (Loader.NumDelegate)Delegate.Combine(Loader.progressUpdated, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Loader.progressUpdated = (Loader.NumDelegate)Delegate.Remove(Loader.progressUpdated, value);
            }
        }

        public static event Loader.VoidDelegate LoadingCompleted
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Loader.loadingCompleted = (Loader.VoidDelegate)Delegate.Combine(Loader.loadingCompleted, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Loader.loadingCompleted = (Loader.VoidDelegate)Delegate.Remove(Loader.loadingCompleted, value);
            }
        }

        public static event Loader.VoidDelegate ShowAccountScreenRequested
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Loader.showAccountScreenRequested = (Loader.VoidDelegate)Delegate.Combine(Loader.showAccountScreenRequested, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Loader.showAccountScreenRequested = (Loader.VoidDelegate)Delegate.Remove(Loader.showAccountScreenRequested, value);
            }
        }

        static Loader()
        {
            Loader.myLoader = new DataLoader();
        }

        /// <summary>
        /// Runs on the thread started by StartLoadThread; the parameter must be a boxed bool,
        /// because the unboxing cast below throws for anything else, including null.
        /// </summary>
        private static void LoadSpectrum(object IgnoreLicence)
        {
            // Attached before Load is called, so an account-screen request raised while loading
            // reaches Loader's subscribers.
            Loader.myLoader.ShowAccountScreenRequested += new DataLoader.VoidDelegate(Loader.myLoader_ShowAccountScreenRequested);
            Libraries.Logging.Log.Addline(string.Concat("LoadSpectrum <", IgnoreLicence));
            Loader.LoadingDone = false;
            Loader.myLoader.IgnoreLicense = (bool)IgnoreLicence;
            Loader.myLoader.Load();
            // Blocks this background thread until the loader reports Loading as false, checking
            // about every 10 ms, so completion is signalled only after the load has actually
            // ended.
            while (Loader.myLoader.Loading)
            {
                System.Threading.Thread.Sleep(10);
            }
            Loader.LoadingDone = true;
            // Handlers run on the background load thread, so any handler that touches Windows
            // Forms controls has to marshal to the UI thread itself.
            if (Loader.loadingCompleted != null)
            {
                Loader.loadingCompleted();
            }
            Libraries.Logging.Log.Addline("EOB: LoadSpectrum");
        }

        /// <summary>
        /// Relay methods like this one are subscribed to the DataLoader and pass its argument
        /// unchanged to the matching Loader event.
        /// </summary>
        private static void myLoader_ProgressUpdated(int Num)
        {
            if (Loader.progressUpdated != null)
            {
                Loader.progressUpdated(Num);
            }
        }

        private static void myLoader_ShowAccountScreenRequested()
        {
            if (Loader.showAccountScreenRequested != null)
            {
                Loader.showAccountScreenRequested();
            }
        }

        private static void myLoader_StatusMessageUpdated(string Text)
        {
            if (Loader.statusMessageUpdated != null)
            {
                Loader.statusMessageUpdated(Text);
            }
        }

        public static void SetParentForm(Form Parent)
        {
            Loader.myLoader.SetParent(Parent);
        }

        public static void ShowSpectrum(int UserID)
        {
            // The session start time is stamped before the main screen is shown for the given
            // user.
            GlobalCollection.SessionStartTime = DateTime.Now;
            Loader.myLoader.ShowMain(UserID);
        }

        /// <summary>
        /// Returns as soon as the thread starts; callers learn the load has finished through
        /// LoadingCompleted or by reading LoadingDone. The bool is boxed when passed to
        /// Thread.Start and unboxed in LoadSpectrum.
        /// </summary>
        public static void StartLoadThread(bool IgnoreLicence)
        {
            Libraries.Logging.Log.Addline(string.Concat("StartLoadThread < ", IgnoreLicence));
            Loader.myLoader.StatusMessageUpdated += new DataLoader.TextDelegate(Loader.myLoader_StatusMessageUpdated);
            Loader.myLoader.ProgressUpdated += new DataLoader.NumDelegate(Loader.myLoader_ProgressUpdated);
            System.Threading.Thread thread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(Loader.LoadSpectrum));
            Libraries.Logging.Log.Addline("events created");
            thread.Start(IgnoreLicence);
        }
    }
}
