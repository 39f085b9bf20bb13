using System;
using System.Threading;
using System.Windows.Forms;
using Lapdog.CodeBlocks;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Gardadex.Tests
{
    /// <summary>
    /// One UI thread with a message loop, as the program's start has; it is the first to touch
    /// BlockThread, so control blocks run on it. Message boxes shown on it are closed at once and
    /// their captions kept in Dismissed.
    /// </summary>
    public static class UiHost
    {
        private static Control invoker;
        public static readonly System.Collections.Generic.List<string> Dismissed = new System.Collections.Generic.List<string>();
        public static Thread Thread;

        public static void Run(Action action)
        {
            lock (typeof(UiHost))
            {
                if (invoker == null)
                {
                    ManualResetEvent ready = new ManualResetEvent(false);
                    Thread = new Thread(delegate()
                    {
                        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BlockThread).TypeHandle);
                        invoker = new Control();
                        IntPtr handle = invoker.Handle;
                        System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
                        closer.Interval = 200;
                        closer.Tick += delegate
                        {
                            foreach (Form form in new System.Collections.ArrayList(Application.OpenForms))
                                if (form.GetType().Name == "MessageBoxForm")
                                {
                                    lock (Dismissed) Dismissed.Add(form.Text);
                                    form.Close();
                                }
                        };
                        closer.Start();
                        ready.Set();
                        Application.Run();
                    });
                    Thread.IsBackground = true;
                    Thread.SetApartmentState(ApartmentState.STA);
                    Thread.Start();
                    ready.WaitOne();
                }
            }
            invoker.Invoke(action);
        }

        /// <summary>
        /// Starts the program's services once, as Main does, in a fresh data folder; returns it.
        /// </summary>
        public static string StartApp()
        {
            lock (Dismissed)
            {
                if (DataPath == null)
                {
                    string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "gardadex-tests-" + Guid.NewGuid().ToString("N"));
                    Gardadex.Properties.Settings.Default.Reset();
                    Gardadex.Properties.Settings.Default.ShowPopupNotifications = false;
                    Gardadex.Properties.Settings.Default.ShowWelcomeScreen = false;
                    Gardadex.Properties.Settings.Default.StartupLoadOption = (int)GeneralOptionsPane.LoadOptions.DontLoadAnyTabs;
                    Gardadex.Properties.Settings.Default.AdMode = false;
                    Run(delegate { GardadexApp.Init(path); });
                    WaitFor(() => GardadexApp.dbInitBlock.IsFinished);
                    DataPath = path;
                }
                return DataPath;
            }
        }

        public static string DataPath;

        /// <summary>
        /// Starts the services and opens the main window and the popup as Main does.
        /// </summary>
        public static FeedBrowser3 StartWindow()
        {
            StartApp();
            Run(delegate
            {
                if (GardadexApp.MainWindow == null)
                {
                    GardadexApp.CreateWindows();
                    GardadexApp.MainWindow.Show();
                }
            });
            return GardadexApp.MainWindow;
        }

        public static bool WaitFor(Func<bool> condition)
        {
            return SpinWait.SpinUntil(condition, 10000);
        }
    }
}
